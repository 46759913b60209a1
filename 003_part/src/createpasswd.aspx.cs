/*
 * Lets a user whose mobile number is held in session set a new password. A first request without
 * that session value is transferred to default.aspx, and a postback writes the password and
 * confirms it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;


public partial class createpasswd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the click handler always has a
        // connection string.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        if (!IsPostBack)
        {
            if (HttpContext.Current.Session["UidMob"] == null)
            {
                // This guard runs only on the first load, so a session that expires before the
                // postback still reaches btn_process_Click.
                Server.Transfer("default.aspx");
            }

        }

    
         
    }

    protected void btn_process_Click(object sender, EventArgs e)
    {

        // Single quotes are doubled before the value goes into the SQL text; a missing UidMob here
        // throws.
        string Mobileno = HttpContext.Current.Session["UidMob"].ToString().Replace("'", "''");
        Database.ExecuteTextDataTable(Database._WF_APPLICATION, "update user_info set user_pwd='" + paswd.Value.Trim().Replace("'", "''") + "'  where  mobileNO='" + Mobileno + "' ");
        // The row is read back after the update; when no user matches, no message is shown.
        DataTable userRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Mobileno,user_type,DB_number  from user_info  where mobileNO='" + Mobileno + "'");
        if (userRows.Rows.Count > 0)
        {
            // Both user_type branches show the same alert.
            if (userRows.Rows[0]["user_type"].ToString() == "1")
            {
                string script = "<script> alert('Message: password successfully created ! please login Now')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }
            else
            {
                string script = "<script> alert('Message: password successfully created ! please login Now')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }
          
          

        }           
    }
}
