/*
 * Master page for visitor screens. It lets through only sessions whose VisitorAccess is "1", loads
 * branding and device settings from configuration, and on first load shows today's visitor counts
 * and the visitors still inside. That data comes from the tenant database named by the session's
 * con connection string. Most blocks sit in their own try with swallowed errors, so a missing
 * value leaves its labels empty rather than failing the page. It then requires uid, Branch_per,
 * con and Company_per in session and shows the first permitted company's name.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;


public partial class Visitor : System.Web.UI.MasterPage
{




    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {

            // A missing key and any value other than "1" both send the visitor to welcome.aspx.
            if (this.Session["VisitorAccess"] != null)
            {
                if (this.Session["VisitorAccess"].ToString() != "1")
                {

                    Response.Redirect("welcome.aspx");

                }

            }
            else
            {


                Response.Redirect("welcome.aspx");


            }




        }
        catch (Exception ex)
        {

        }



        Database.menutype = "H";
        try
        {
            // These settings are read by name from the connectionStrings section. A missing name
            // throws, is caught below, and leaves the later assignments in the block undone.
            Database.FingerDevicePort = ConfigurationManager.ConnectionStrings["FingerDevicePort"].ConnectionString;
            Database.FaceDevicePort = ConfigurationManager.ConnectionStrings["FaceDevicePort"].ConnectionString;
            lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
            s2.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        }
        catch (Exception ex)
        {

        }

        if (!IsPostBack)
        {
            try
            {
                // The per-tenant image folder is named after the session's catalog; for example,
                // sk9876543210 gives ~/VisitorImage/sk9876543210. It is created only if missing.
                SqlConnectionStringBuilder connectionStringBuilder
           = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                string databaseName = connectionStringBuilder.InitialCatalog.ToString();
                string imagePath = Server.MapPath("~/VisitorImage/" + databaseName);
                if (!Directory.Exists(imagePath))
                {
                    Directory.CreateDirectory(imagePath);
                }
            }
            catch (Exception ex)
            {
            }                   
         

            try
            {
                // The .NET format yyyyMMdd matches SQL Server style 112 output, so all three
                // counts cover visits whose InTime falls today. They count all visits, those with
                // no Outtime (still in), and those whose Outtime is longer than 8 characters
                // (out).
                DataTable totalVisitors = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select count(id) as totalin from Visitorinfo  where convert(char(10), InTime, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "'");
                lbltotal.Text = totalVisitors.Rows[0]["totalin"].ToString();
                DataTable visitorsIn = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select count(id) as totalin from Visitorinfo  where convert(char(10), InTime, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "'   and Outtime is null");
                lblin.Text = visitorsIn.Rows[0]["totalin"].ToString();
                DataTable visitorsOut = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select count(id) as totalin from Visitorinfo  where convert(char(10), InTime, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "'   and len(Outtime)> 8");
                lblout.Text = visitorsOut.Rows[0]["totalin"].ToString();
                
            }
            catch (Exception ex)
            {
            }


            try
            {
                SqlConnectionStringBuilder connectionStringBuilder
                    = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                string databaseName = connectionStringBuilder.InitialCatalog.ToString();

                string comName = "~/VisitorImage/" + databaseName;
                // Each image URL is built in SQL to match the folder above; id 42 gives
                // ~/VisitorImage/sk9876543210/42.Jpg. Rows kept have no Outtime, an InTime of
                // today, and an InTime later than that day's midnight plus carddvalidity.
                DataTable visitorRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT  '" + comName + "/'+cast(id as Nvarchar(10))+'.Jpg' as id, VisitorName,contactNumber,Tomeet, convert(char(5),intime,108) as intime,carddvalidity  from Visitorinfo  where Outtime is null   and   convert(char(10), intime, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "' and   intime > CONVERT(DATETIME, CONVERT(CHAR(8), Intime, 112)) + carddvalidity order by intime desc ");

                lblleavecount.Text = visitorRows.Rows.Count.ToString();

               Gpspunch.DataSource = visitorRows;
               Gpspunch.DataBind();
            }
            catch (Exception ex)
            {
            }


            // menutype was set to "H" earlier in this handler, so the horizontal class set is
            // applied unless a call in between changes it.
            if (Database.menutype == "H")
            {

                Database.menutype = "H";

                sitenavbarcollapse.Attributes.Add("class", "site-menubar site-menubar1 site-menubar-light");
                main12.Attributes.Add("class", Database.colorcss);
            }
            else
            {

                Database.menutype = "V";

                sitenavbarcollapse.Attributes.Add("class", "site-menubar site-menubar site-menubar-light");
                main12.Attributes.Add("class", Database.colorcss);

            }

            // If any of the four session keys is missing, the user goes to Default.aspx, and
            // return skips the rest.
            if (this.Session["uid"] == null || this.Session["Branch_per"] == null || this.Session["con"] == null || this.Session["Company_per"] == null)
            {

                this.Response.Redirect("Default.aspx");
                return;

            }
            else
            {


                if (this.Session["Company_per"].ToString().Length > 0)
                {
                    string companyIds = this.Session["Company_per"].ToString();

                    // Company_per holds ids placed directly into IN(...), so "1,3" gives in(1,3).
                    // The lowest CompanyId's name is shown, and the "CompanyNAme" lookup resolves
                    // because DataTable column names match case-insensitively.
                    DataTable companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT companyname  FROM dbo.Mst_Company  where companyId in(" + companyIds + ") Order by [CompanyId] ");
                    if (companies.Rows.Count > 0)
                    {
                        this.LblCompanyName.Text = companies.Rows[0]["CompanyNAme"].ToString();


                    }
                }


            }

            try
            {
                CountGpsPunch();
            }
            catch (Exception ex)
            {

            }
           
        }

    }
    public void CountGpsPunch()
    {
        string branchIds = this.Session["Branch_per"].ToString();
    }
   

   
    protected void lbllogout_Click(object sender, EventArgs e)
    {

    }
    protected void RadioV_CheckedChanged(object sender, EventArgs e)
    {
        Database.menutype = "V";
    }
    protected void RadioH_CheckedChanged(object sender, EventArgs e)
    {
        Database.menutype = "H";
    }
    protected void txtsearch_TextChanged(object sender, EventArgs e)
    {

    }
}
