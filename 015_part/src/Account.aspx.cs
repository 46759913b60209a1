/*
 * Serves an admin-only page that renews, upgrades, activates and looks up customer accounts held
 * in the user_info table. Page_Load turns away requests that lack the adminlogin session value.
 * Each button handler then reads its text boxes, builds SQL text with values passed through
 * SqlText, and runs it through the static Database helper, whose connection string is set again
 * from configuration before use. When the IsRealtimeCloud setting is "1", renewals and upgrades
 * also post JSON to a remote API through SendAnSMSMessage and mail a summary that includes the API
 * reply. Results and errors reach the user as label text or as alert scripts registered under one
 * key.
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
using System.Net;
using System.IO;


public partial class Account : System.Web.UI.Page
{ private static bool setConsoleColor;

    /// <summary>
    /// Changes the console text color only after CheckCanSetConsoleColor has set the flag; the flag
    /// starts false, so until then the call does nothing.
    /// </summary>
    private static void SetConsoleColor(ConsoleColor color)
    {
        if (setConsoleColor)
        {
            Console.ForegroundColor = color;
        }
    }

    /// <summary>
    /// Probes whether the process has a console whose color can be changed; setting the color
    /// throws when it cannot, and the catch records false instead of letting the error escape.
    /// </summary>
    private static void CheckCanSetConsoleColor()
    {
        try
        {
            Console.ForegroundColor = ConsoleColor.Green;
            Console.ResetColor();
            setConsoleColor = true;
        }
        catch
        {
            setConsoleColor = false;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // _WF_APPLICATION is reached through the type name, so it is static and shared by every
        // request and page; the handlers below assign it again before they query.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // A missing adminlogin value means no admin session; Redirect sends the browser away and
        // the return stops the rest of the method.
        if (Session["adminlogin"] == null)
        {
            Response.Redirect("default.aspx");
            return;
        }

        if (!IsPostBack)
        {
            // Only on the first load. Database.colorcss is filled in this document only by
            // ExpireAccount's first load, from the colors table.
            main123.Attributes.Add("class",Database.colorcss);
        }
    }


  

    protected void txtViewDetails1_Click(object sender, EventArgs e)
    {
        
    }
    protected void txtViewDetails4_Click(object sender, EventArgs e)
    {
       
    }
    protected void LinkButton1_Click1(object sender, EventArgs e)
    {
        

    }

    protected void txtViewDetails1_Click1(object sender, EventArgs e)
    {
        
    }


    /// <summary>
    /// Left empty so that a control rendered outside the page's server form does not make the base
    /// check throw.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// Sends data as the body of a JSON POST to url and returns the response body as text. Any
    /// failure, from creating the request to an HTTP error status, is caught and its message is
    /// returned instead. Callers therefore always get a string and cannot tell a reply from an
    /// error by its type.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {
        string response = "";
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";
            // The writer is disposed before GetResponse, which closes the request stream so that
            // the body is complete when the response is requested.
            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(data);
            }

            using (var responseReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
            {
                response = responseReader.ReadToEnd();
            }

        }
        catch (Exception exp)
        {
            response = exp.Message.ToString();
        }

        return response;
    }
    /// <summary>
    /// Renews an account: the entered user count replaces the stored one, On_Date becomes the
    /// entered date, and the account is set active with freesub_month=12. All nine fields must be
    /// filled, the corporate id must exist in user_info, and the count must parse as an int. Each
    /// failure shows an alert and returns before any update.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // The lookup runs before the empty-field check, but its rows are tested only after that
        // check passes; an empty id searches for Domain=''.
        DataTable dt2 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Domain  from  user_info where Domain='" + SqlText(Textcorprateid.Text.Trim()) + "'");
        if (txtuserName.Text.Trim() == "" || Textnumberofuser.Text.Trim() == "" || TxtPunchDate.Text.Trim() == "" || Textcorprateid.Text.Trim() == "" || Textinvoice.Text == "" || Textamount.Text == "" || Textcustomername.Text == "" || Textcustomerephone.Text == "" || Textcustomeremail.Text == "")
        {
            string open1 = "<script> alert('Message: Required Data Missing')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }
        if (dt2.Rows.Count == 0)
        {
            string open1 = "<script> alert('Message: this Corporate id not found in Database')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }
        int numberOfUsers;
        // A count such as "10 " trims and parses to 10; "ten", or a value above int.MaxValue,
        // fails TryParse and is reported as missing data.
        if (!int.TryParse(Textnumberofuser.Text.Trim(), out numberOfUsers))
        {
            string open1 = "<script> alert('Message: Required Data Missing')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }


        string date1;

        // Rearranges dd/MM/yyyy text into yyyy-MM-dd by position: characters 6-9 give the year,
        // 3-4 the month and 0-1 the day. Text shorter than 10 characters makes Substring throw,
        // because the format itself is not checked.
        date1 = TxtPunchDate.Text.Substring(6, 4) + "-" + TxtPunchDate.Text.Substring(3, 2) + "-" + TxtPunchDate.Text.Substring(0, 2);

        // users is overwritten here, while Button2_Click adds to it; the id is matched against
        // domain after SqlText doubles its quotes.
        Database.ExecuteText(Database._WF_APPLICATION, " update  user_info  set  users=" + numberOfUsers.ToString() + ", On_Date='" + SqlText(date1) + "', active=1,freesub_month=12 where domain='" + SqlText(Textcorprateid.Text.Trim()) + "'");
        txtmessage.Text = "Corporate id :" + Textcorprateid.Text.Trim() + " Renew done";
        // The IsRealtimeCloud entry is read from connectionStrings and used as a flag; only the
        // exact text "1" turns on the remote calls and the mail.
        string chkiscloud = ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString();
        if (chkiscloud == "1")
        {
            string invoiceno = Textinvoice.Text.Trim();
            string paystatus = "success";
            string paymentmode = CboPaymentmode.Text.Trim();
            string amount = Textamount.Text;
            string origin = "Onlineselmelio";
            string corporateid = Textcorprateid.Text.Trim();
            string customername = Textcustomername.Text.Trim(); ;
            string customerphone = Textcustomerephone.Text.Trim(); ;
            string customeremail = Textcustomeremail.Text.Trim(); ;
            string productinfo = "Online- Activation";
            string marchaneTransactionId = Textinvoice.Text.Trim();
            string paymentdate;
            string jsondata;
            string response;
            string subject;
            string to;
            DateTime dt = DateTime.Now;

            paymentdate = dt.ToString("yyyy-MM-dd HH:mm:ss");
            // The expiry sent below is 366 days after this moment, while paymentdate keeps the
            // current time.
            dt = DateTime.Now; dt = dt.AddDays(366);

            // Values are inserted as typed. amount is written without quotes, so it forms a JSON
            // number only when the box holds numeric text such as 1500.
            jsondata = "{\"transaction_id\":\"" + invoiceno.Trim() + "\",\"pay_status\":\"" + paystatus.Trim() + "\",\"payment_mode\":\"" + paymentmode.Trim() + "\",\"amount\":" + amount.Trim() + ",\"origin\":\"" + origin.Trim() + "\",\"corporate_id\":\"" + corporateid.Trim() + "\",\"customer_name\":\"" + customername.Trim() + "\",\"customer_phone\":\"" + customerphone.Trim() + "\",\"customer_email\":\"" + customeremail.Trim() + "\",\"product_info\":\"" + productinfo.Trim() + "\",\"merchant_transactionId\":\"" + marchaneTransactionId.Trim() + "\",\"payment_date\":\"" + paymentdate.Trim() + "\"}";
            // The reply, or the error message, is kept and later copied into the mail body.
            response = Account.SendAnSMSMessage(jsondata, "https://cloud-api.example/api/cloud/v2/cloudrenewal.php");
            try
            {
                string  months = "12";
               
                    
                    // Sends the new expiry date and a 12-month subscription length for the same
                    // corporate id; its reply is not kept.
                    Account.SendAnSMSMessage("{\"origin\":\"Onlineselmelio\",\"corporate_id\":\"" + corporateid.Trim() + "\",\"expire_date\":\"" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "\",\"subscription_months\":" + months + "}", "https://cloud-api.example/api/cloud/v2/cloudexpire.php");
              
            }
            catch (Exception ex)
            {
            }

            // Uses </br> tags as line breaks and ends with the API reply and the full JSON that
            // was sent, so the recipient can compare the two.
            subject = "</br>Payment Date :" + DateTime.Now.ToString("dd-MM-yyyy") + " </br>Your transaction_id Id: " + invoiceno.Trim() + " </br>pay_status: " + paystatus.Trim() + " </br> payment_mode: " + paymentmode + " </br> amount: " + amount + " </br> Corporate id : " + corporateid + " </br> Users : " + Textnumberofuser.Text.Trim() + " </br>  Customer Name :" + Textcustomername.Text.Trim() + "</br> Email-id :" + customeremail.Trim() + "</br> Phone-No :" + customerphone.Trim() + " </ br > Account Updated By :" + txtuserName.Text.Trim()+ " </br>API Response: "+response+ " </br> Json Date : "+jsondata;
            to = "accounts@vendor.example";

            SendEmail send12 = new SendEmail();
            send12.sendmail_Admin(to, subject, "Cloud Payment Status(Manual Update)");
            send12.Dispose();
        }
    }
    /// <summary>
    /// Upgrades an account by adding the entered count to users. Unlike Button1_Click, it leaves
    /// On_Date unchanged, though it still sets active=1 and freesub_month=12. Validation is the
    /// same. With the flag on, it posts only the renewal JSON and mails a shorter summary without
    /// the payment date or the JSON sent.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dt2 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Domain  from  user_info where Domain='" + SqlText(Textcorprateid.Text.Trim()) + "'");
        if (txtuserName.Text.Trim() == "" || Textnumberofuser.Text.Trim() == "" || TxtPunchDate.Text.Trim() == "" || Textcorprateid.Text.Trim() == "" || Textinvoice.Text == "" || Textamount.Text == "" || Textcustomername.Text == "" || Textcustomerephone.Text == "" || Textcustomeremail.Text == ""
           )
        {
            string open1 = "<script> alert('Message: Required Data Missing')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }
        if (dt2.Rows.Count == 0)
        {
            string open1 = "<script> alert('Message: this Corporate id not found in Database')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }
        int numberOfUsers;
        if (!int.TryParse(Textnumberofuser.Text.Trim(), out numberOfUsers))
        {
            string open1 = "<script> alert('Message: Required Data Missing')</script>";
            this.Page.RegisterStartupScript("vv", open1.ToString());
            return;
        }


        string date1;

        date1 = TxtPunchDate.Text.Substring(6, 4) + "-" + TxtPunchDate.Text.Substring(3, 2) + "-" + TxtPunchDate.Text.Substring(0, 2);

        // For example, stored users 5 and an entered 3 leave users at 8; clicking again adds 3
        // more.
        Database.ExecuteText(Database._WF_APPLICATION, " update  user_info  set  users=users+" + numberOfUsers.ToString() + " , active=1,freesub_month=12 where domain='" + SqlText(Textcorprateid.Text.Trim()) + "'");
        txtmessage.Text = "Corporate id :" + Textcorprateid.Text.Trim() + " Renew done";
        string chkiscloud = ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString();
        if (chkiscloud == "1")
        {
            string invoiceno = Textinvoice.Text.Trim();
            string paystatus = "success";
            string paymentmode = CboPaymentmode.Text.Trim();
            string amount = Textamount.Text;
            string origin = "Onlineselmelio";
            string corporateid = Textcorprateid.Text.Trim();
            string customername = Textcustomername.Text.Trim(); ;
            string customerphone = Textcustomerephone.Text.Trim(); ;
            string customeremail = Textcustomeremail.Text.Trim(); ;
            string productinfo = "Online- Activation";
            string marchaneTransactionId = Textinvoice.Text.Trim();
            string paymentdate;
            string response;
            string subject;
            string to;
            paymentdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Same payload fields as the renewal post in Button1_Click; no expiry post follows
            // here.
            response = Account.SendAnSMSMessage("{\"transaction_id\":\"" + invoiceno + "\",\"pay_status\":\"" + paystatus + "\",\"payment_mode\":\"" + paymentmode + "\",\"amount\":" + amount + ",\"origin\":\"" + origin + "\",\"corporate_id\":\"" + corporateid + "\",\"customer_name\":\"" + customername + "\",\"customer_phone\":\"" + customerphone + "\",\"customer_email\":\"" + customeremail + "\",\"product_info\":\"" + productinfo + "\",\"merchant_transactionId\":\"" + marchaneTransactionId + "\",\"payment_date\":\"" + paymentdate + "\"}", "https://cloud-api.example/api/cloud/v2/cloudrenewal.php");

            subject = "</br>Your transaction_id Id: " + invoiceno + " </br>pay_status: " + paystatus + " </br> payment_mode: " + paymentmode + " </br> amount: " + amount + " </br> Corporate id : " + corporateid + " </br> Users : " + Textnumberofuser.Text.Trim() + " </br>  Customer Name :" + Textcustomername.Text.Trim() + "</br> Email-id :" + customeremail.Trim() + "</br> Phone-No :" + customerphone.Trim() + " </ br > Account Updated By :" + txtuserName.Text.Trim() + " </br>API Response: " + response;
            to = "info@vendor.example";

            SendEmail send12 = new SendEmail();
            send12.sendmail_Admin(to, subject, "Cloud Payment Status(Manual Upgrade)");
            send12.Dispose();
        }
    }
    /// <summary>
    /// Shows an account summary for the corporate id in TextBox1, or a No Data Found alert when no
    /// user_info row matches. Dates come back as dd/mm/yyyy text through SQL Server style 103.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {


        if (TextBox1.Text.Trim() == "")
        {
            string script = "<script> alert('Message: Required Corporate id')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
           
        }
        DataTable dt;

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select   SQLconstr ,CompanyName,companyPhone,CompanyEmail, Domain,convert(char(10),on_date,103) as On_date, convert(char(10),CreateDate,103) as CreateDate,users ,Partnerid from  user_info where Domain='" + SqlText(TextBox1.Text.Trim()) + "'");
        if (dt.Rows.Count > 0)
        {

            string UserNametext = "";
            try
            {
                DataTable adminRows;
                // SQLconstr holds a connection string to the account's own database. The first
                // mst_user row with Parent_User_Id '1' supplies the login id and stored password
                // that are added to the summary.
                adminRows = Database.ExecuteTextDataTable(dt.Rows[0]["SQLconstr"].ToString(), " select  User_Login_Id,User_Password from mst_user  where Parent_User_Id='1'");
                if (adminRows.Rows.Count > 0)
                {
                    UserNametext = " User Name :" + adminRows.Rows[0]["User_Login_Id"].ToString() + ", password  :" + adminRows.Rows[0]["User_Password"].ToString() + ", ";
                }

            }
            catch (Exception exp)
            {
            }


            // If that second database cannot be reached or queried, the catch leaves UserNametext
            // empty and the summary is still written, without credentials.
            TextBox2.Text = "Corporate ID :" + dt.Rows[0]["Domain"].ToString() + ", " + UserNametext + "   Account Create Date :" + dt.Rows[0]["CreateDate"].ToString() + " , Last Renew Date:" + dt.Rows[0]["on_date"].ToString() + ", Company Name :" + dt.Rows[0]["CompanyName"].ToString() + ", Phoneno :" + dt.Rows[0]["companyPhone"].ToString() + " , EmailID :" + dt.Rows[0]["CompanyEmail"].ToString() + ", No Of Users Account : " + dt.Rows[0]["Users"].ToString() + " , PartnerID: " + dt.Rows[0]["Partnerid"].ToString();
            return;

        }
        // Clearing the box keeps an earlier summary from staying next to the not-found alert.
        TextBox2.Text = "";
       
        string noDataScript = "<script> alert('Message:No Data Found')</script>";
        this.Page.RegisterStartupScript("vv", noDataScript.ToString());
    }
    /// <summary>
    /// Looks the account up by machine serial number. machinedetails.srno gives a loginid, which is
    /// then matched to user_info.Domain, and the summary is built as in Button3_Click. If either
    /// lookup comes back empty, the handler ends with the same No Data Found alert.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {

        string loginid = "";
        DataTable dt,accountRows;

        if (TextBox1.Text.Trim() == "")
        {
            string script = "<script> alert('Message: Required Corporate id Or Serial no')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select loginid from  machinedetails where srno='" + SqlText(TextBox1.Text.Trim()) + "'");
        if (dt.Rows.Count > 0)
        {
            loginid = dt.Rows[0]["loginid"].ToString();
      

            accountRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select   SQLconstr ,CompanyName,companyPhone,CompanyEmail, Domain,convert(char(10),on_date,103) as On_date, convert(char(10),CreateDate,103) as CreateDate,users ,Partnerid from  user_info where Domain='" + SqlText(loginid) + "'");

            if (accountRows.Rows.Count > 0)
            {
                string UserNametext = "";
                try
                {
                    DataTable adminRows;
                    adminRows = Database.ExecuteTextDataTable(accountRows.Rows[0]["SQLconstr"].ToString(), " select  User_Login_Id,User_Password from mst_user  where Parent_User_Id='1'");
                    if (adminRows.Rows.Count > 0)
                    {
                        UserNametext = " User Name :" + adminRows.Rows[0]["User_Login_Id"].ToString() + ", password  :" + adminRows.Rows[0]["User_Password"].ToString() + ", ";
                    }

                }
                catch (Exception exp)
                {
                }


                TextBox2.Text = "Corporate ID :" + accountRows.Rows[0]["Domain"].ToString() + ", " + UserNametext + "   Account Create Date :" + accountRows.Rows[0]["CreateDate"].ToString() + " , Last Renew Date:" + accountRows.Rows[0]["on_date"].ToString() + ", Company Name :" + accountRows.Rows[0]["CompanyName"].ToString() + ", Phoneno :" + accountRows.Rows[0]["companyPhone"].ToString() + " , EmailID :" + accountRows.Rows[0]["CompanyEmail"].ToString() + ", No Of Users Account : " + accountRows.Rows[0]["Users"].ToString() + " , PartnerID: " + accountRows.Rows[0]["Partnerid"].ToString();
               
                return;
                

            }
            string noAccountScript = "<script> alert('Message:No Data Found')</script>";
            this.Page.RegisterStartupScript("vv", noAccountScript.ToString());
            return;
           


        }

        string noDataScript = "<script> alert('Message:No Data Found')</script>";
        this.Page.RegisterStartupScript("vv", noDataScript.ToString());
    }
    /// <summary>
    /// Sets Active=1 for the id in Textcorprateid without the field or existence checks of the
    /// other handlers, so the alert appears even when no row changed.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {

        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database.ExecuteText(Database._WF_APPLICATION, " update  user_info  set    Active=1  where domain='" + SqlText(Textcorprateid.Text.Trim()) + "'");
        string open2 = "<script> alert('Message: Account Active Now')</script>";
        this.Page.RegisterStartupScript("vv", open2.ToString());
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal; for example, a'b
    /// becomes a''b. null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
