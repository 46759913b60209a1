/*
 * Lets a partner who is signed in change their password. The page reads the partner id from
 * session and checks the old password against the PelviTixSupportList table. If the old password
 * matches, it updates the stored password and sends the user to default.aspx. If it does not
 * match, an alert is shown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Net.Sockets;
using System.Configuration;
using System.Data.SqlClient;

public partial class C_pwd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Applies the shared colour class held in the static Database.colorcss to the page
        // container, so it reflects whatever another page last loaded.
        main143.Attributes.Add("class", Database.colorcss);

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The session check only runs on the first GET; postbacks are checked again in
        // Button1_Click.
        if (!IsPostBack)
        {
            if (Session["Partnerid"] == null)
            {
                Response.Redirect("default.aspx");
            }

        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The session check is repeated here because Page_Load skips it on postback, and the id is
        // concatenated into both queries below.
        if (Session["Partnerid"] == null)
        {
            Response.Redirect("default.aspx");
            return;
        }
        // Single quotes in the typed password are doubled before it goes into the SQL literal, so
        // ab'c is sent as 'ab''c'. The update below runs only when a row matches both the old
        // password and the partner id.
        if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Partnerid ,pwd,Email from PelviTixSupportList  where pwd ='" + TextBox1.Text.Trim().Replace("'", "''")+"'  and Partnerid=" + Session["Partnerid"].ToString() ?? "").Rows.Count > 0)
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Update PelviTixSupportList  set pwd='"+TextBox2.Text.Trim().Replace("'", "''")+"'     where  Partnerid=" + Session["Partnerid"].ToString() ?? "");
            Response.Redirect("default.aspx");
        }
        else
        {
            string script = @"<script> alert('Message:Invalid Old Password')</script>";

            this.Page.RegisterStartupScript("vv", script.ToString());
        }

    }
}
