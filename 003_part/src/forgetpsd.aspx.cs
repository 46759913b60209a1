/*
 * Mails a company's login details after a lookup by corporate id or by company email.
 * Button1_Click finds the User_Info row and switches the shared connection string to that
 * company's database. It reads the first mst_user record, fills the RecoverPassword.txt template
 * and sends it to the company email. Missing input or an unknown value stops early with an alert.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.IO;

public partial class forgetpsd : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {

        // The color CSS class is applied on every request, postbacks included.
        main128.Attributes.Add("class", Database.colorcss);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // The connection string is set here because Page_Load does not set it.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dt = null;
        // RadioButton2 picks the corporate id lookup on the domain column; otherwise the email
        // field is searched.
        if (RadioButton2.Checked)
        {

            // Corporate Id
            if (txtloginname.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Corporate Id !')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
                return;

            }
            // Single quotes are doubled before the value is placed in the query text.
            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where  domain='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
            if (dt.Rows.Count <= 0)
            {
                string message = "<script> alert('Message: This Corporate Id not Found In Our Database  !')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
                return;
            }

        }
        else
        {

            // Email Address
            if (txtemail.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Email Address !')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
                return;



            }
            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where   CompanyEmail ='" + txtemail.Text.Trim().Replace("'", "''") + "'");
            if (dt.Rows.Count <= 0)
            {
                string message = "<script> alert('Message: This Email Address not Found In Our Database  !')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
        }
       




        // Both branches return when no row matched, so this test always passes here.
        if (dt.Rows.Count>0)
        {
            try
            {
                // The company database is reached by replacing the "selmeliowebuser" token in the
                // shared connection string with the row's domain; the first user by user_id
                // supplies the details.
                DataTable users = Database.ExecuteTextDataTable(Database._WF_APPLICATION.Replace("selmeliowebuser", dt.Rows[0]["domain"].ToString().ToString()), "Select  * from mst_user  Order by user_id");
                // An empty mst_user table ends the click with no message.
                if (users.Rows.Count > 0)
                {
                    Session["Companyname"] = dt.Rows[0]["CompanyName"].ToString();
                    // The corporate id shown comes from the SqlCon column, not from domain.
                    string dataSendToClient = "Your Corporate Id: " + dt.Rows[0]["SqlCon"].ToString() + " </br>User Name: " + users.Rows[0]["user_login_id"].ToString() + " </br> Password: " + users.Rows[0]["user_password"].ToString() + "";

                    string MailBody = File.ReadAllText(MapPath("~/App_Data/RecoverPassword.txt"));
                    // "DataHere" in the template marks where the details block goes.
                    MailBody = MailBody.Replace("DataHere", dataSendToClient);

                    string CompanyName = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                    string Ph = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
                    string Email = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    

                    // The template's built-in company name, phone and email text are swapped for
                    // the configured values.
                    MailBody = MailBody.Replace("Sample Attendance Co.Limited", CompanyName);
                    MailBody = MailBody.Replace("Ph: (555)01000000,(555)01000001", Ph);
                    MailBody = MailBody.Replace("info@company.example", Email);

                    SendEmail mailer = new SendEmail();
                    string email1 = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    // The mail goes to the companyemail of the first User_Info row found, not to
                    // whatever the user typed.
                    mailer.sendmail_Admin(dt.Rows[0]["companyemail"].ToString(), MailBody, "Attendance Management Password Recover");

                    mailer.Dispose();


                    string message = "<script> alert('Message: Your Login Details send your email Please check your email !')</script>";
                    Page.RegisterStartupScript("vv", message.ToString());
                }
            }
            catch (Exception ey)
            {
                // Any failure in this block, such as a bad company database, a missing template
                // file or a failed send, gives this same alert.
                string message = "<script> alert('Message: Some issue with your Database !')</script>";
                Page.RegisterStartupScript("vv", message.ToString());
            }

        }
    }
}
