/*
 * Shows the logged-in tenant's subscription price and support contact on an account-expiry page.
 * On every load it counts the tenant's employees and picks a price tier from Mst_CloudPrice using
 * that count. It then shows either the support partner found for the tenant's database or a
 * fallback panel. Session["LblUsercountt"] and Session["LblAmountValue"] are left for the payment
 * page that LinkButton1 redirects to.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
public partial class AccountExpireMessage2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        try
        {
            // Any failure here, such as the named connection string being absent, is swallowed and
            // leaves Label4 as it was.
            Label4.Text = ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString;
        }
        catch (Exception)
        {


        }
        // Later steps read Session["DbName"] and Session["con"], so a request without a logged-in
        // user is sent back to the login page first.
        if (Session["uid"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        acc.Text = Session["DbName"].ToString() ;
        DataTable dtcount = new DataTable();

        // COUNT always yields one row, so the check below passes whenever this query succeeds
        // against the tenant database in Session["con"].
        dtcount = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select    count(empid)  as empid  from  mst_employee  ");

        if (dtcount.Rows.Count > 0)
        {
            try
            {
                Label1.Text = dtcount.Rows[0]["empid"].ToString();


               

                DataTable dt1 = new DataTable();

                // The employee count is placed straight into the query text, and the first row
                // returned whose total_user is at least that count gives the tier; with a count of
                // 37, a 25-user row can never be chosen.
                dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  select top 1 total_user,amount from Mst_CloudPrice  where total_user >= " + Label1.Text.Trim() + "");



                // If no tier qualifies, Rows[0] throws and the outer catch silently skips the
                // price, the support lookup and the panel toggling.
                Session["LblUsercountt"] = dt1.Rows[0]["total_user"].ToString();

                int ss = int.Parse(dt1.Rows[0]["amount"].ToString());


                // For a tier of 50 users at 12000 this reads "50 User. INR 12000 /Year.".
                Label12.Text = dt1.Rows[0]["total_user"].ToString() + " User. "+"INR"+" " + ss + " " + "/Year.";

                string db = Session["DbName"].ToString();

             
                

                // The support lookup matches on the Initial Catalog of the tenant connection
                // string, not on Session["DbName"].
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                string dbName = builder.InitialCatalog;


                DataTable dt11 = new DataTable();

                dt11 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select CompanyName,Engineer1Mobile, Engineer2Mobile from PelviTixSupportList where  Partnerid=(select Partnerid  from  user_info  where  domain='"+ dbName.Replace("'", "''") + "')");

                // A matching partner shows its name and both engineer numbers in div1/div2 and
                // hides div3 and the Label4 text; otherwise the reverse panels are shown.
                if (dt11.Rows.Count > 0)
                {
                    Label2.Text = dt11.Rows[0]["CompanyName"].ToString();
                    Label3.Text = dt11.Rows[0]["Engineer1Mobile"].ToString() + "  "+dt11.Rows[0]["Engineer2Mobile"].ToString();
                    div1.Style.Add("class", "bg-warning w-full py-2 text-center rounded");
                    div2.Style.Add("class", "bg-warning w-full py-2 text-center rounded");
                    div2.Style.Value = "bg-warning w-full py-2 text-center rounded";
                    div3.Style.Add("class", "bg-warning w-full py-2 text-center rounded d-none");
                    Label5.Visible = true;
                    div1.Visible = true;
                    div2.Visible = true;
                    div3.Visible = false;
                    Label4.Visible = false;
                }
                else
                {
                    Label4.Visible = true;
                    Label5.Visible = false;
                    div1.Style.Add("class", "bg-warning w-full py-2 text-center rounded d-none");
                    div1.Visible = false;
                    div2.Visible = false;
                    div3.Visible = true;
                    div2.Style.Add("class", "bg-warning w-full py-2 text-center rounded d-none");
                    div3.Style.Add("class", "bg-warning w-full py-2 text-center rounded");
                }

            }
            catch (Exception)

            {


            }
        }

    }
    void setprice(string Label1)
    {
        Session["LblUsercountt"] = Label1;

        int amtt = Database.getprice(int.Parse(Label1));

        Label12.Text = " " + "INR" + " " + amtt + " " + "/Year";
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {

    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Page_Load runs on every postback, so Label1 holds a fresh employee count; the price is
        // for that count, not for the tier shown in Label12.
        Session["LblUsercountt"] = Label1.Text;

        int amtt = Database.getprice(int.Parse(Label1.Text));

        Session["LblAmountValue"] = amtt.ToString();
        // Both session values are already set, but counts above 500 stay on this page instead of
        // going to payment.
        if (int.Parse(Label1.Text) > 500)
        {
            return;
        }

        Response.Redirect("RssPayment.aspx?Tranid=1");
    }
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        Response.Redirect("MachineManagements.aspx?RowId=0");
    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        // Only the last path segment is compared, which avoids redirecting when already on the
        // upgrade page.
        FileInfo nn = new FileInfo(Request.Url.AbsolutePath); string fileName = nn.Name;
        if (!fileName.Contains("AccountUpgradeMessage.aspx"))
        Response.Redirect("AccountUpgradeMessage.aspx");
    }
}
