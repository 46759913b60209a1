/*
 * Lets an account owner change the company email and phone in User_Info after confirming them with
 * a one-time password. Page_Load fills the boxes from the User_Info row whose Domain equals the
 * DbName query value. btnsendOTP_Click gets an OTP from BusinessObject.GetOTP and sends it by
 * email, and also by SMS when IsOem is "0". save_Click checks the typed OTP against ValidOTP
 * before updating the row. When IsOem is "1" the phone box is hidden, so only the email is checked
 * and saved.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TelreVo;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Net.Mail;
using System.IO;
using System.Net.Sockets;
using System.Configuration;
public class Update_Details : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected Label ddd;
    protected TextBox txtemailid;
    protected Label Label5;
    protected TextBox txtphoneno;
    protected Button btnsendOTP;
    protected TextBox txtOTPfor;
    protected Button save;
    protected Panel pnl;
    protected HtmlForm Form1;
    protected HtmlGenericControl main135;

    protected void Page_Load(object sender, EventArgs e)
    {

        // A missing IsOem entry throws here on every request.
        if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "1")
        {
            txtphoneno.Visible = false;
            Label5.Visible = false;
        }
        if (!IsPostBack)
        {
            string conn = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            // Runs only on first load. A missing DbName query value throws a
            // NullReferenceException, and an unknown account throws when Rows[0] is read.
            DataTable userRows = Database.ExecuteTextDataTable(conn, "Select CompanyEMail,companyPhone,paymentmode, DATEDIFF(day, On_Date ,getdate()) AS DiffDate,convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,users,freesub_month from User_Info where  Domain='" + Request.QueryString["DbName"].ToString().Replace("'", "''") + "'");
            txtemailid.Text = userRows.Rows[0]["CompanyEMail"].ToString().Trim();
            txtphoneno.Text = userRows.Rows[0]["companyPhone"].ToString().Trim();

        }

    }

    /// <summary>
    /// Returns the SQLconstr for a login and caches it in the shared Database.Connectionstrings
    /// dictionary, keyed by the trimmed login. Only rows with a non-null companyPhone count. When
    /// no row is found it returns an empty string and caches nothing, so the next call queries
    /// again. Any exception is swallowed, and whatever setcon holds at that point is returned.
    /// </summary>
    public string setcon_Multiuser(string loginname)
    {
        loginname = loginname.Trim();
        string setcon = "";

        try
        {
            if (Database.Connectionstrings.ContainsKey(loginname))
            {

                try
                {
                    string values = "";
                    Database.Connectionstrings.TryGetValue(loginname, out values);
                    setcon = values;
                    return setcon;
                }
                catch (Exception)
                {
                    return setcon;
                }
            }

            DataTable dt = Database.ExecuteTextDataTable(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select SQLconstr,Domain from User_Info where   companyPhone is not null and  Domain='" + loginname.Trim().Replace("'", "''") + "'");

            if (dt.Rows.Count > 0)
            {
                setcon = dt.Rows[0]["SQLconstr"].ToString();

                Database.Connectionstrings.Add(loginname, setcon);
            }
        }
        catch (Exception)
        {


        }

        return setcon;
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Sends a high-priority UTF-8 HTML mail to toadd with link as the body. sub becomes the
    /// sender's display name, while the subject is fixed. It returns false only when Send throws;
    /// errors while building the message or reading configuration reach the caller.
    /// </summary>
    public bool sendmail(string toadd, string link, String sub)
    {
        try
        {
            // ServicePointManager settings are process-wide, so this also changes the protocols
            // allowed for every later outgoing connection in the application.
            if (System.Configuration.ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString == "1")
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls |
               SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
        }
        catch (Exception) { }




        string fromAddress = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;



        string strTo = toadd;

        MailMessage mail = new MailMessage();

        mail.To.Add(strTo);

        mail.From = new MailAddress(fromAddress, sub, System.Text.Encoding.UTF8);

        mail.Subject = "Attendance Management System";

        mail.SubjectEncoding = System.Text.Encoding.UTF8;

        mail.Body = link;

        mail.BodyEncoding = System.Text.Encoding.UTF8;

        mail.IsBodyHtml = true;

        mail.Priority = MailPriority.High;

 

        SmtpClient smtpClient = new SmtpClient();
        // The sender address doubles as the SMTP user name, and pwd1 supplies the password.
        smtpClient.Credentials = new NetworkCredential(fromAddress, System.Configuration.ConfigurationManager.ConnectionStrings["pwd1"].ConnectionString.Trim());

        smtpClient.Port = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["port1"].ConnectionString.Trim());
        smtpClient.Host = System.Configuration.ConfigurationManager.ConnectionStrings["smtp1"].ConnectionString.Trim();
        // SSL is always enabled, whatever RequiredSSL says.
        smtpClient.EnableSsl = true;

        try
        {
            smtpClient.Send(mail);
            return true;
        }
        catch (Exception)
        {
            return false;

        }

    }




    protected void btnpayment_Click(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
    }

    protected void btnsendOTP_Click(object sender, EventArgs e)
    {
       
        // The +91 prefix is stripped from the phone number, the same way save_Click strips it when
        // it looks up ValidOTP.
        string otp = BusinessObject.GetOTP(txtemailid.Text.Trim(), txtphoneno.Text.Trim().Replace("+91", ""));

        // The template's #name3 marker gets the company name and #name1 gets the OTP.
        string messageBody = System.IO.File.ReadAllText(MapPath("~/App_Data/otp.txt"));

        string co_name = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        messageBody = messageBody.Replace("#name3", co_name);

        messageBody = messageBody.Replace("#name1", otp);
          ddd.Text = "We have send OTP on your Email id";
        try
        {
            // SMS is sent only when IsOem is "0", with a 5-second timeout. A failure is swallowed
            // so the email is still sent, and save is enabled either way.
            if (System.Configuration.ConfigurationManager.ConnectionStrings["IsOem"].ConnectionString == "0")
            {
                string smsText = "Thank you for choosing Contoso Systems. Your verification otp is " + otp + ".";
                WebRequest request = WebRequest.Create("http://sms-gateway.example/api/mt/SendSMS?user=<SMS_USER>&password=<SMS_PASSWORD>&senderid=<SENDER_ID>&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(txtphoneno.Text.Trim()) + "&text=" + smsText + "&route=7");

                request.Timeout = 5000;
                request.GetResponse().Close();

                // The message mentions the phone only after the gateway has responded.
                ddd.Text = "We have send OTP on your Phone & Email id";
                save.Enabled = true;
            }
        }
        catch (Exception)
        {

        }

        try
        {
            save.Enabled = true;
            // sendmail's false return is ignored, so the label still says the OTP was sent.
            sendmail(txtemailid.Text.Trim(), messageBody, "Cloud Attendance  OTP For Verification : " + otp.ToString());
        }
        catch (Exception)
        {

        }

        
         

    }

    /// <summary>
    /// Checks the typed OTP, then updates the account named by the DbName query. With the phone box
    /// visible, the ValidOTP row must match the email, the phone without +91 and the OTP. Otherwise
    /// only the email and OTP must match. In both cases Validtop must not have passed. A failed
    /// check shows the invalid message.
    /// </summary>
    protected void save_Click(object sender, EventArgs e)
    {
        string con = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        if (txtphoneno.Visible)
        {
            if (Database.ExecuteTextDataTable(con, "select    OTP  from ValidOTP    where EMail='" + txtemailid.Text.Trim().Replace("'", "''") + "' and mobileno='" + txtphoneno.Text.Trim().Replace("+91", "").Replace("'", "''") + "'    and OTP='" + txtOTPfor.Text.Trim().Replace("'", "''") + "'  and Validtop>=getdate()").Rows.Count > 0)
            {

                try
                {
                    // If the lengths are too short, nothing is saved and no message is shown.
                    if (txtemailid.Text.Trim().Length > 3 && txtphoneno.Text.Trim().Length >= 10)
                    {

                        // The phone is saved as typed, including any +91 prefix, though the OTP
                        // check used it stripped. paymentmode is reset to 0 together with the
                        // contact details.
                        Database.ExecuteText(con, "update user_info  set   CompanyEMail='" + txtemailid.Text.Trim().Replace("'", "''") + "', companyPhone='" + txtphoneno.Text.Trim().Replace("'", "''") + "',paymentmode=0 where  Domain='" + Request.QueryString["DbName"].ToString().Replace("'", "''") + "'");


                        ddd.Text = "OTP Verify & your Details successfully updated";

                        string script;

                        if (!string.IsNullOrEmpty(txtemailid.Text.Trim()))
                        {
                            script = string.Format("verifyOTP();");
                        }
                        else
                        {
                            script = string.Format("verifyOTP();");
                        }
                        // The last argument tells ASP.NET to wrap the call in script tags.
                        ClientScript.RegisterStartupScript(this.GetType(), "alert", script, true);


                    }
                }
                catch (Exception)
                {

                }
            }

            else
            {
                ddd.Text = "Invalid OTP please try Another";
                return;
            }
        }
        else
        {
            if (Database.ExecuteTextDataTable(con, "select    OTP  from ValidOTP    where EMail='" + txtemailid.Text.Trim().Replace("'", "''") + "'      and OTP='" + txtOTPfor.Text.Trim().Replace("'", "''") + "'  and Validtop>=getdate()").Rows.Count > 0)
            {

                try
                {
                    // Without a phone box, only the email length is checked before the update.
                    if (txtemailid.Text.Trim().Length > 3)
                    {
                        Database.ExecuteText(con, "update user_info  set   CompanyEMail='" + txtemailid.Text.Trim().Replace("'", "''") + "' ,paymentmode=0 where  Domain='" + Request.QueryString["DbName"].ToString().Replace("'", "''") + "'");


                        ddd.Text = "OTP Verify & your Details successfully updated";


                    }
                }
                catch (Exception)
                {

                }
            }

            else
            {
                ddd.Text = "Invalid OTP please try Another";
                return;
            }
        }
    }

}
