/*
 * Shows the account-expired notice with a renewal price and support contacts, and sends the user
 * on to payment. Page_Load hides the renew link for some device and pricing settings, counts
 * employees in the tenant database held in Session["con"], picks a price row from the central
 * Mst_CloudPrice table, and looks up the tenant's partner to choose which contact block is shown.
 * The chosen user tier goes into Session["LblUsercountt"]. LinkButton1_Click later stores the
 * count and its price in session before redirecting to RssPayment.aspx.
 */
using System;
using System.Web;

using AjaxControlToolkit;

using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Net.Mail;

using System.Data.SqlClient;

using System.Net.Sockets;
using System.Configuration;
public partial class AccountExpireMessage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (WebSocketLoader.devicemodel == 3)
        {
            LinkButton1.Visible = false;
        }
        if (Database.ismultiusers == "1" && System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1")
        {
            LinkButton1.Visible = false;
        }
        try
        {
            Session["upgradeAccount"] = "";
        }
        catch (Exception Ex) { }
        try
        {
            // Label4 starts with the configured renew-section text and stays visible only when no
            // support partner is found below; a missing entry is ignored.
            Label4.Text = System.Configuration.ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString;
        }
        catch (Exception Ex)
        {
        }
        Lblsupportno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString.Trim();
        // The session check comes after the labels are filled. The reads of Session["DbName"] and
        // Session["con"] below assume a signed-in session.
        if (Session["uid"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        acc.Text = Session["DbName"].ToString();


        DataTable DTEmp = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select    count(empid)  as empid  from  mst_employee  ");
        
        if (DTEmp.Rows.Count > 0)
        {
            try
            {
                Label1.Text = DTEmp.Rows[0]["empid"].ToString();

                // Takes one Mst_CloudPrice row whose total_user is at least the employee count;
                // for example, 42 employees match a row with total_user 50. If no row qualifies,
                // Rows[0] throws and the catch leaves the price and contact labels unset. The
                // amount must parse as a whole number for int.Parse.
                DataTable DtBalance = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "  select top 1 total_user,amount from Mst_CloudPrice  where total_user >= " + Label1.Text.Trim() + "");
                Session["LblUsercountt"] = DtBalance.Rows[0]["total_user"].ToString();
                int value = int.Parse(DtBalance.Rows[0]["amount"].ToString());
                if (WebSocketLoader.devicemodel == 1)
                {
                    Label12.Text = DtBalance.Rows[0]["total_user"].ToString() + " User.  Inr : " + value.ToString() + " /Year.";
                }
                else
                {
                    Label12.Text = DtBalance.Rows[0]["total_user"].ToString() + " User.  Amount : " + value.ToString() + " /Year.";
                }

                string db1 = Session["DbName"].ToString();
                SqlConnectionStringBuilder ConnectionString = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                // The database name in the tenant connection string serves as the domain key into
                // user_info, which selects the partner whose support row is read.
                string Company_name = ConnectionString.InitialCatalog;
               
                DataTable DtB = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select CompanyName,Engineer1Mobile,Partnerid, Engineer2Mobile from RealtimeBiometricsSupportList where  Partnerid=(select Partnerid  from  user_info  where  domain='" + Company_name.Replace("'", "''") + "')");
                if (DtB.Rows.Count > 0)
                {
                    Label2.Text = DtB.Rows[0]["CompanyName"].ToString();
                    // For this partner id the contact line comes from the same configuration entry
                    // used for Label4, not from the engineer numbers.
                    if (DtB.Rows[0]["Partnerid"].ToString().Trim() == "2376")
                    {
                        Label3.Text = System.Configuration.ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString.ToString().Trim();
                    }
                    else
                    {
                        Label3.Text = DtB.Rows[0]["Engineer1Mobile"].ToString() + "  " + DtB.Rows[0]["Engineer2Mobile"].ToString();
                    }

                    // A found partner shows div1, div2 and Label5 and hides div3 and Label4. The
                    // else branch does the reverse, so only one of the two contact sets is
                    // visible.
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
            catch (Exception Ex)
            {
            }
        }
    }

    /// <summary>
    /// Prices a user count the same way as LinkButton1_Click, but writes the amount to Label12
    /// without the currency prefix.
    /// </summary>
    private void setprice(string Label1)
    {
        Session["LblUsercountt"] = Label1;

        int amount = Database.getprice(int.Parse(Label1));
        Label12.Text = " Amount : " + amount.ToString() + " /Year";
    }

    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
    }

    /// <summary>
    /// Page_Load runs before this handler on every postback and refreshes Label1 from the employee
    /// count, which must be an integer or int.Parse throws. The count and its Database.getprice
    /// amount go into session for the payment page. Counts above 500 return without redirecting, so
    /// the user stays on this page.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {

        Session["LblUsercountt"] = Label1.Text;
        int amount = Database.getprice(int.Parse(Label1.Text));
        Session["LblAmountValue"] = amount.ToString();
        if (int.Parse(Label1.Text) > 500)
        {
            return;
        }
        Response.Redirect("RssPayment.aspx?Tranid=1");
    }
}
