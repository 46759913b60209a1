/*
 * Loads a report date from session and fills an employee drop-down with staff who have manual
 * location punches on that day. It then binds those punches' coordinates, times, locations and
 * image paths to two marker repeaters and a grid. Page_Load sets the layout class and, on the
 * first request, seeds the date boxes and the list, while cmdShowReport_Click rebuilds the list
 * for a newly typed date. Choosing an entry binds markers for one employee or for all of them, and
 * Button1_Click binds one employee's punches in time order. Every query runs through GetData,
 * which takes its connection string from session.
 */
using Aspose.Excel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Map1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A menutype of "H" gives the map a full-width fluid container; any other value gives a
        // fixed-width container.
        if (Database.menutype == "H")
        {
            map123.Attributes.Add("class", "container-fluid");
        }
        else
        {
            map123.Attributes.Add("class", "container");
        }
        // Only the first request seeds the dates and the list; postbacks keep what view state
        // restored, including the selection.
        if (!IsPostBack)
        {
            Hidden1.Value = "0";
            try
            {

                txttodate.Text = Session["rpttodt"].ToString();
                txtdate.Text = Session["rpttodt"].ToString();
                string branchIds = Session["Branch_per"].ToString();

                // Expects the text as dd/mm/yyyy: characters 6–9 are the year, 3–4 the month and
                // 0–1 the day, so the result is yyyymmdd. This matches the style-112 text the
                // query compares against, so the string comparison orders dates correctly.
                string fromDate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);

                // From and to are built from the same text, so the range covers exactly one day.
                string toDate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
                // The union adds a first row with id 0 labelled "Select All", which the handlers
                // below read as all employees; sorting by empid keeps it ahead of any larger id.
                string employeeQuery = " Select 0 as empid, 'Select All' as empname union all  SELECT empid, empname+'/'+empcode as empname from  mst_employee where  BranchId in(" + branchIds + ")  and  cardno in(select distinct cardno from Tran_ManualPunch_loc where convert(char(10), punchdatetime, 112) between @d1 and  @d2) Order by  empid";
                DataTable employees = this.GetData(employeeQuery, new SqlParameter("@d1", fromDate), new SqlParameter("@d2", toDate));
                cbodeptname.DataSource = employees;
                cbodeptname.DataTextField = "empname";
                cbodeptname.DataValueField = "empid";
                cbodeptname.DataBind();
            }
            catch (Exception ex)
            {

            }
          

        }

    }
    private DataTable GetData(string query, params SqlParameter[] parameters)
    {
        // Throws if the "con" session entry is absent, because ToString is called on null.
        string conString = System.Web.HttpContext.Current.Session["con"].ToString();
        SqlCommand cmd = new SqlCommand(query);
        // A call with no trailing arguments passes an empty array, which adds nothing.
        if (parameters != null)
        {
            cmd.Parameters.AddRange(parameters);
        }
        // Fill opens the closed connection itself and closes it again when it finishes, so no
        // explicit Open is needed.
        using (SqlConnection con = new SqlConnection(conString))
        {
            using (SqlDataAdapter sda = new SqlDataAdapter())
            {
                cmd.Connection = con;
                sda.SelectCommand = cmd;
                using (DataTable dt = new DataTable())
                {
                    sda.Fill(dt);
                    return dt;
                }
            }
        }
    }

    protected void cbodeptname_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Reads txttodate, not txtdate, so a date edited after load takes effect here.
            string fromDate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);

            string toDate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            DataTable dt;
            string servweradd = "https://app.example/";
            // Id "0" selects every employee joined through temp_empid rather than one id.
            if (cbodeptname.SelectedValue.ToString().Trim()=="0")
            {
               // Joins punches to employees by card number and skips rows missing either
               // coordinate. The query strips "~/" from the image path and prefixes the server
               // address. Dates are returned as dd/mm/yyyy (style 103) and times as hh:mm (first
               // five characters of style 108).
               dt= this.GetData("select '" + servweradd + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @d1 and  @d2 and e.cardno=l.cardno     and  lan is not NULL and long is not NULL ",
                   new SqlParameter("@d1", fromDate), new SqlParameter("@d2", toDate));

            }
            else
            {
              dt=  this.GetData("select '" + servweradd + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @d1 and  @d2 and e.cardno=l.cardno    and e.empid=@empid and  lan is not NULL and long is not NULL ",
                  new SqlParameter("@d1", fromDate), new SqlParameter("@d2", toDate), new SqlParameter("@empid", cbodeptname.SelectedValue.ToString()));


            }
            // Both repeaters get the same rows and are bound even when the table is empty.
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();

            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();

            // Only an empty result acts: it registers a startup alert under the key "vv".
            if (dt.Rows.Count > 0)
            {
                
                
            }
            else
            {
                
              
                string message = "<script> alert('" + "Message:  No Data Found" + "')</script>";
                Page.RegisterStartupScript("vv", message.ToString());

            }

        }
        catch (Exception ex)
        {

        }

    }
    /// <summary>
    /// Refreshes the employee list for the typed date. Unlike Button1_Click, it leaves the session
    /// dates unchanged.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        string branchIds = Session["Branch_per"].ToString();
        string toDate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);

        string fromDate = toDate;
        string employeeQuery = " Select 0 as empid, 'Select All' as empname union all  SELECT empid, empname+'/'+empcode as empname from  mst_employee where  BranchId in(" + branchIds + ")  and  cardno in(select distinct cardno from Tran_ManualPunch_loc where convert(char(10), punchdatetime, 112) between @d1 and  @d2) Order by  empid";
        DataTable employees = this.GetData(employeeQuery, new SqlParameter("@d1", fromDate), new SqlParameter("@d2", toDate));
        cbodeptname.DataSource = employees;
        cbodeptname.DataTextField = "empname";
        cbodeptname.DataValueField = "empid";
        cbodeptname.DataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Set before any query, so it stays "1" even when the request exits early or fails.
        Hidden1.Value = "1";
        string toDate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);

        string fromDate = toDate;
        try
        {
            // Saving the date means a later first load of this page seeds both boxes with it.
            Session["rptfrdt"] = txttodate.Text;
            Session["rpttodt"] = txttodate.Text;
            string servweradd = "https://app.example/";
            DataTable dt = null;
            // The all-employees entry is refused, and the method returns before the grid or
            // repeaters are rebound.
            if (cbodeptname.SelectedValue.ToString().Trim() == "0")
            {
                string message = "<script> alert('" + "Message: Sorry you cant get all Employee Route Map" + "')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
            else
            {

                // ROW_NUMBER adds an ItemNo counter alongside the rows, and the outer ORDER BY
                // sorts them by punch time, so the rows follow the employee's route through the
                // day.
                dt = this.GetData("select ROW_NUMBER() OVER(ORDER BY (SELECT 1)) AS ItemNo ,'" + servweradd + "'  + replace(l.imagepath,'~/','')  as ImageData,convert(char(10), punchdatetime,103) as date1,convert(char(5), punchdatetime,108) as time1, Empname as Name,lan as  Latitude,long as Longitude ,location as Description   from Tran_ManualPunch_loc l  cross apply (select ImageData as '*' for xml path('')) T (baze64), mst_employee e,temp_empid s  where  e.empid=s.empid and  convert(char(10), punchdatetime,112) between @d1 and  @d2 and e.cardno=l.cardno    and e.empid=@empid and  lan is not NULL and long is not NULL  order by punchdatetime  ",
                    new SqlParameter("@d1", fromDate), new SqlParameter("@d2", toDate), new SqlParameter("@empid", cbodeptname.SelectedValue.ToString()));


            }
            Gpspunch.DataSource = dt;
            Gpspunch.DataBind();
            
            if (dt.Rows.Count > 0)
            {
                // The heading takes the name from the first row, HTML-encoded before it is placed
                // in the label.
                this.lblempname.Text = "Details of : " + HttpUtility.HtmlEncode(dt.Rows[0]["Name"].ToString()) + " GPS Punch ";
            }
            else
            {
                this.lblempname.Text = "No Data Found";
            }
           
            rptMarkers.DataSource = dt;
            rptMarkers.DataBind();

            rptMarkers12.DataSource = dt;
            rptMarkers12.DataBind();
            // As in the selection handler, only an empty result raises the alert.
            if (dt.Rows.Count > 0)
            {
            }
            else
            {
                string message = "<script> alert('" + "Message:  No Data Found" + "')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
            }
        }
         
        
        catch (Exception ex)
        {
            // Any exception in this handler sends the user to default.aspx instead of showing the
            // page.
            Response.Redirect("default.aspx");

        }


        
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        // Leaves the map page for the welcome page.
        Response.Redirect("welcome.aspx");

    }
}
