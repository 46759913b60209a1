/*
 * Shows a yearly cloud price plan picker and hands the chosen amount to the payment page. On the
 * first request, Page_Load fills the contact labels, sets the shared connection string and tax on
 * the static Database class, clears the two price session keys and binds the plan list. Picking a
 * plan re-queries Mst_CloudPrice and writes the user count and amount into session and labels.
 * Button1_Click then copies the amount from Label1 into session and redirects.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;

public partial class NewPrice : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       

        // Setup runs only on the first GET, so the labels, tax and dropdown binding keep their
        // view state across postbacks.
        if (!Page.IsPostBack)
        {
            lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
            lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
            lblbrand.Text = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;

            main130.Attributes.Add("class", Database.colorcss);
            lblphoneno.Text = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            
            lblemail.Text = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
            try
            {
                // A missing or non-numeric "tax" entry falls back to zero instead of failing the
                // page load.
                Database.tax = decimal.Parse(ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
            }
            catch (Exception ex)
            {
                Database.tax = 0;
            }
            try
            {

                moreinfo.Text = ConfigurationManager.ConnectionStrings["showing_fo_Price_Renew_Section"].ConnectionString;
            }
            catch (Exception ex)
            {
            }
            

            // Both keys are reset to empty so a value from an earlier visit cannot reach the
            // payment page without a new selection.
            Session["LblUsercountt"] = "";
            Session["LblAmountValue"] = "";
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // The union adds a placeholder row with id 0 and total_user 0, so ordering by
            // total_user puts it first as long as real plans have positive user counts.
            DataTable dtcategory = Database.ExecuteTextDataTable(Database._WF_APPLICATION, " select  0 as id ,'---Select---' as User_Des,0 as total_user  union all  select id,User_Des,total_user from Mst_CloudPrice order by  total_user  ");
            DropDownList12.DataSource = dtcategory;
            DropDownList12.DataValueField = "id";
            DropDownList12.DataTextField = "User_Des";// from db;
            DropDownList12.DataBind();

        }

    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void users_SelectedIndexChanged(object sender, EventArgs e)
    {

        int selectedId;
        // A value that fails to parse leaves selectedId at 0, which normally matches only the
        // placeholder and yields no rows.
        int.TryParse(DropDownList12.SelectedValue, out selectedId);
        DataTable dtcategory = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "   select *  from Mst_CloudPrice where id=" + selectedId.ToString() + " ");
        if (dtcategory.Rows.Count > 0)
        {
            // The button is enabled only after a matching plan row is found; with no row it is
            // disabled below.
            Button1.Enabled = true;
            Session["LblUsercountt"] = dtcategory.Rows[0]["Total_User"].ToString();
            // Amount must be whole-number text, because int.Parse throws on values like "1200.50".
            int amt = (int.Parse(dtcategory.Rows[0]["Amount"].ToString()));
           
            
           
                // A devicemodel of 3 selects the PKR label; any other value shows INR, so an
                // amount of 1200 reads "INR. 1200 per Year ".
                if (WebSocketLoader.devicemodel == 3)
                {
                    Label6.Text = "PKR. " + amt.ToString() + " per Year ";
                }
                else
                {
                    Label6.Text = "INR. " + amt.ToString() + " per Year ";
                }

                // Label1 holds the bare number that Button1_Click reads back on the next postback.
                Label1.Text = amt.ToString();
                Session["LblAmountValue"] = amt.ToString();
            
        }
        else
        {
            Button1.Enabled = false;
        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // For devicemodel 3 the button does nothing at all.
        if (WebSocketLoader.devicemodel == 3)
        {
            return;
        }

        if (Session["DbName"] == null)
        {
            Session["DbName"] = "realtime";
        }

        string url;
        // Value "0" is the placeholder row, so an alert is shown and no redirect happens.
        if (DropDownList12.SelectedValue == "0")
        {
            string script = "<script> alert('Message: Please select Price user first!')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        Session["LblAmountValue"] = Label1.Text.Trim();
       
        
            url = Session["LblAmountValue"].ToString();

            Session["LblAmountValue"] = url;
            // The amount travels to RssPayment.aspx in session, not in the query string; Redirect
            // ends the current response here.
            Response.Redirect("RssPayment.aspx?Tranid=1");
        
    }
}
