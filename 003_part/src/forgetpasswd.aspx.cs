/*
 * Recovers a company's login details and sends them to the contact email and phone number on
 * record. Button1_Click finds a row in the central User_Info table by whichever lookup mode is
 * selected: corporate id, email, phone or device serial. It then opens that company's own database
 * through its stored SQLconstr and takes the first user from mst_user. The details are merged into
 * a text template and mailed through sendmail, then sent as text through two HTTP gateways.
 * Settings such as the sender address, phone and SMTP values are read from the connectionStrings
 * section, and Database._WF_APPLICATION must be set before any query runs.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public partial class forgetpasswd : System.Web.UI.Page
{
    /// <summary>
    /// Returns true only when the SMTP send succeeds. The recipient is toadd, the HTML body is
    /// link, and sub becomes the sender's display name, while the subject is fixed.
    /// </summary>
    public bool sendmail(string toadd, string link, string sub)
    {
        // A missing "RequiredSSL" entry throws here and is swallowed, so the protocol setting is
        // simply left as it was.
        try
        {
            if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString == "1")
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3 | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            }
        }
        catch (System.Exception ex)
        {

        }
        string frmadd = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        string recipient = toadd;

        System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();
        mail.To.Add(recipient);
        mail.From = new System.Net.Mail.MailAddress(frmadd, sub, System.Text.Encoding.UTF8);
        mail.Subject = "Attendance Management System";
        mail.SubjectEncoding = System.Text.Encoding.UTF8;
        mail.Body = link;
        mail.BodyEncoding = System.Text.Encoding.UTF8;
        mail.IsBodyHtml = true;
        mail.Priority = System.Net.Mail.MailPriority.High;

        System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
        // The sender address doubles as the SMTP user name, paired with the "pwd1" password.
        smtp.Credentials = new System.Net.NetworkCredential(frmadd, System.Configuration.ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());
        // This line runs outside any try, so a non-numeric "port1" value makes int.Parse throw out
        // of sendmail.
        smtp.Port = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtp.Host = System.Configuration.ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        smtp.EnableSsl = true;
        
        try
        {
            smtp.Send(mail);
            return true;
        }
        catch (System.Exception ex)
        {

            string errorText = string.Empty;
            // Walks the InnerException chain so that wrapped SMTP errors are collected along with
            // the outer one.
            while (ex != null)
            {
                errorText += ex.ToString();
                ex = ex.InnerException;
            }
            return false;
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Pricelist.Visible = System.Configuration.ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString == "1";
        lblemail.Text = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        lblphoneno.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        // The page's root element takes its CSS class from the shared Database.colorcss value.
        main128.Attributes.Add("class", Database.colorcss);


    }



    protected void Button1_Click(object sender, EventArgs e)
    {
        dd.Text = "";
        // The static connection setting is assigned first, because every lookup below passes it to
        // Database.ExecuteTextDataTable.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dt = null;
        // Each radio branch is a separate if, and each one that runs replaces dt. Only a checked
        // branch with a non-empty input and at least one match reaches the send step.
        if (rdcorp.Checked)
        {
            if (txtloginname.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Corporate Id !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
            // Single quotes are doubled so the input stays inside the SQL string literal.
            // Corporate-id and email lookups also require a stored phone longer than 5 characters,
            // while the phone lookup does not.
            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where  domain='" + txtloginname.Text.Trim().Replace("'", "''") + "' and  len(Companyphone)>5");
            if (dt.Rows.Count <= 0)
            {
                string message = "<script> alert('Message: This Corporate Id not Found In Our Database  !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;

            }
        }
        if (rdem.Checked)
        {
            if (txtloginname.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Email id !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where  companyEMail='" + txtloginname.Text.Trim().Replace("'", "''") + "' and  len(Companyphone)>5");
            if (dt.Rows.Count <= 0)
            {
                string message = "<script> alert('Message: This Email Address not Found In Our Database  !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;

            }
        }
        if (rdmob.Checked)
        {
            if (txtloginname.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Phone No !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where  CompanyPhone='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
            if (dt.Rows.Count <= 0)
            {
                string message = "<script> alert('Message: This Phone Number not Found In Our Database  !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;
            }

        }

        if (rdser.Checked)
        {
            if (txtloginname.Text.Trim() == "")
            {
                string message = "<script> alert('Message: Required Device Serial number !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;
            }
            // Machinedetails.Domain holds a SQL Server connection string, not a plain domain name.
            DataTable machineRows= Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select Domain from Machinedetails where  srno='" + txtloginname.Text.Trim().Replace("'", "''") + "'");
            if (machineRows.Rows.Count > 0)
            {
           
                System.Data.SqlClient.SqlConnectionStringBuilder scsFK = new System.Data.SqlClient.SqlConnectionStringBuilder(machineRows.Rows[0]["Domain"].ToString());
                // The database name is the link to User_Info. For example, "Data Source=s1;Initial
                // Catalog=Db7" yields "Db7", which is then matched against User_Info.domain.
                string initCatFK = scsFK.InitialCatalog;
                string machinedbname = initCatFK;
                
                dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where  domain='" + machinedbname.Trim() + "'");
            
                if (dt.Rows.Count <= 0)
                {
                    string message = "<script> alert('Message: This Serial number not Found In Our Database  !')</script>";
                    this.Page.RegisterStartupScript("vv", message.ToString());
                    return;
                }
            }
            else
            {
                string message = "<script> alert('Message: This Serial number not Found In Our Database  !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
                return;

            }
        }

        // Assumes that one branch above has assigned dt. If no radio button is checked, dt is
        // still null when Rows is read here.
        if (dt.Rows.Count > 0)
        {
            try
            {
                // Takes the company's own connection string from the first matched row's domain,
                // so a match on several rows uses only the first.
                DataTable  connectionRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select SQLconstr  from  User_info where domain='" + dt.Rows[0]["domain"].ToString().ToString() +"'");
                if (connectionRows.Rows.Count > 0)
                {
                    // The first user by user_id order is the account whose login and password are
                    // sent. If the table is empty, nothing is sent and no message is shown.
                    DataTable users = Database.ExecuteTextDataTable(connectionRows.Rows[0]["SQLconstr"].ToString(), "Select  * from mst_user  Order by user_id");
                    if (users.Rows.Count > 0)
                    {
                        Session["Companyname"] = dt.Rows[0]["CompanyName"].ToString();

                        // "SqlCon" is read as the corporate id shown to the customer, and the
                        // lines are joined with HTML breaks because the mail body is HTML.
                        string accountDetails = "</br>Your Corporate Id: " + dt.Rows[0]["SqlCon"].ToString() + " </br>User Name: " + users.Rows[0]["user_login_id"].ToString() + " </br> Password: " + users.Rows[0]["user_password"].ToString();
                        string body = System.IO.File.ReadAllText(MapPath("~/App_Data/RecoverPassword.txt"));
                        // The template's "DataHere" marker receives the account lines. The next
                        // replacements swap fixed sample contact text in the template for the
                        // configured name, phone and email.
                        body = body.Replace("DataHere", accountDetails);

                        string name = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                        string PhoneNum = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
                        string emailadd = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                        body = body.Replace("Example Devices Co.Limited", name);
                        body = body.Replace("Ph: (555)0100000,(555)0100001", PhoneNum);
                        body = body.Replace("info@company.example", emailadd);
                        // sendmail's result is not checked, so the confirmation in dd and the
                        // final alert appear even when the mail send fails.
                        sendmail(dt.Rows[0]["companyemail"].ToString(), body, "Password Recover");

                        string emailadd2 = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                        dd.Text = "We have send Account details on : " + dt.Rows[0]["companyemail"].ToString();
                        try
                        {
                            // The gateway call uses the stored company phone and sends the
                            // credentials in plain query text. Any failure is swallowed, so it
                            // cannot cancel the confirmation.
                            System.Net.WebRequest req = System.Net.WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=SMS_USERNAME&password=SMS_PASSWORD&senderid=SENDER_ID&channel=Trans&DCS=0&flashsms=0" +
                                        "&number=" +  dt.Rows[0]["Companyphone"].ToString().Trim() + "&text=Dear Customer your User Name is " + users.Rows[0]["user_login_id"].ToString().Trim()
                                        + " and password is  " + users.Rows[0]["user_password"].ToString().Trim() + "  of your Corporate id " + dt.Rows[0]["SqlCon"].ToString() +
                                        " Attendance Cloud&route=7");
                            req.GetResponse().Close();
                        }
                        catch (System.Exception ex)
                        {

                        }
                        try
                        {
                          
                            // A second gateway gets the same text through the apikey request. Its
                            // failure is also swallowed, independently of the first.
                            System.Net.WebRequest req = System.Net.WebRequest.Create("http://203.0.113.161/wapp/api/send?apikey=WAPP_API_KEY&mobile=" 
                          + dt.Rows[0]["Companyphone"].ToString().Trim() + "&msg=Dear Customer your User Name is " + users.Rows[0]["user_login_id"].ToString().Trim()
                           + " and password is  " + users.Rows[0]["user_password"].ToString().Trim() + "  of your Corporate id " + dt.Rows[0]["SqlCon"].ToString() + 
                        " Attendance Cloud");
                            req.GetResponse().Close();
                        }
                        catch (System.Exception ex)
                        {

                        }
                        string message = "<script> alert('Message: Your Login Details send  on your Phone number & Email Address  !')</script>";

                        this.Page.RegisterStartupScript("vv", message.ToString());
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any exception in the lookup or send block, such as an unusable SQLconstr or a
                // missing column, ends with this one generic alert.
                string message = "<script> alert('Message: Some issue with your Database !')</script>";
                this.Page.RegisterStartupScript("vv", message.ToString());
            }


        }
    }

}
