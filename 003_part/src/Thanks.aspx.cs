/*
 * Records the result of a posted payment against its Cloud_Renew_Tran row and reacts to it. On
 * success it numbers the invoice, reads the row back with the tax split, chooses the
 * localhost-licence or cloud path, emails a rendered bill, and, when IsRealtimeCloud is "1", posts
 * JSON renewal and expiry notices through SendAnSMSMessage. It then updates the user_info account
 * and logs a partner commission row; on failure it only stores the returned status. Posted values
 * travel between steps in the labels (Label4 for the login/domain, Label5 for the user count or
 * licence marker) and in the local buynow. Nearly every step sits in an empty catch, so an error
 * skips the rest of its block while the page still renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Net.Mime;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System.Configuration;
using System.Data;
using System.Net.NetworkInformation;
public partial class Thanks : System.Web.UI.Page
{
    /// <summary>
    /// Settings are read on every request, postbacks included; the payment handling below runs only
    /// on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
        int offer = 0;

        // Stores the connection string on Database, where every later Database.ExecuteText and
        // ExecuteTextDataTable call on this page reads it.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        try
        {
            // Adds the Account_type column on each load; once the column exists the statement
            // errors and the empty catch swallows it, so later code can rely on the column.
            Database.ExecuteText(Database._WF_APPLICATION, " alter table   Cloud_Renew_Tran Add Account_type Nvarchar(255)");

        }
        catch (Exception r) { }

        // Contact email, phone and brand label texts come from connection-string entries used as
        // plain settings.
        lblemail.Text = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
        Label3.Text = System.Configuration.ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
        lblbrand.Text = System.Configuration.ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
        try
        {
            // Discount percent used for the commission below; a missing or non-integer setting
            // falls back to 0.
            offer = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["PartnerDiscount_percent"].ConnectionString);
        }
        catch (Exception y) { offer = 0; }

        // Tax starts at 18 and is replaced only when the "tax" setting parses as an int; a value
        // such as "18.5" fails int.Parse and leaves 18.
        Database.tax = (decimal)18;

        try
        {
            Database.tax = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["tax"].ConnectionString);
        }
        catch (Exception y) { }


        // Page theme comes from Database.colorcss.
        main135.Attributes.Add("class", Database.colorcss);
        // Posted payment fields are handled only on the first GET/POST, so a later postback such
        // as Button1 does not repeat the updates or emails.
        if (!IsPostBack)
        {

            // TXNIDMEA keeps the raw posted id for the JSON payloads, while TXNID.Text shows it;
            // "status" is shown in ORDERID and decides success or failure below.
            string TXNIDMEA = Request.Form["TXNID"];
            string buynow = "Online- Activation";
            TXNID.Text = Request.Form["TXNID"];
            ORDERID.Text = Request.Form["status"];
            lblamount.Text = Request.Form["amount"];
            // The displayed date is the server's current date, not a value from the row.
            Label6.Text = System.DateTime.Now.ToString("dd-MM-yyyy");
            try
            {
                Label4.Text = Request.Form["firstname"];
            }
            catch (Exception w) { }

            try
            {
                Label5.Text = Request.Form["address1"];
            }
            catch (Exception w) { }

            // A posted address1 of "Localhost-Licence" selects the licence path before the row is
            // read.
            if (Label5.Text == "Localhost-Licence")
            {
                buynow = "Localhost-Licence";
            }
            // fff ends up holding the user count: "15", then address1, then the row's users column
            // if a row is found; the renew update later passes it to int.Parse.
            string fff = "15";
            try
            {
                fff = Label5.Text;
            }
            catch (Exception w) { }
            // Only an exact "success" after trimming counts; any other status, including a
            // different letter case, goes to the failure branch.
            if (ORDERID.Text.Trim() == "success")
            {
                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                // ss4 holds the success view and printablediv the failure view; the failure branch
                // flips both.
                ss4.Visible = true;
                printablediv.Visible = false;


                // Account_type is filled only on the licence path when a row exists, so when it
                // stays empty neither licence email branch fires.
                string Account_type = ""; string companyName1 = "";
                try
                {



                    // Runs before the select so the row read back already has its number. The id
                    // becomes one more than the highest id among rows already marked success, and
                    // the invoice number is a fixed prefix plus that same value; with a highest
                    // success id of 41 the row gets id 42 and an invoice ending in 42.
                    Database.ExecuteText(Database._WF_APPLICATION, "update   Cloud_Renew_Tran  set  payment_status='success' ,id =(select  max(id)+1 from    Cloud_Renew_Tran where payment_status='success') ,InvoiceNUmber='BRIRALIN/22-23/'+ cast((select  max(id)+1 from    Cloud_Renew_Tran where payment_status='success' )  as Nvarchar) where TRan_id='" + SqlText(TXNID.Text) + "'");

                    // Tax split: when GSTNumber starts with '07' or is empty, TaxAmount is halved
                    // into CGST and SGST, cast to int, and IGST is 0; otherwise IGST carries the
                    // full TaxAmount. A TaxAmount of 181 in the first case gives CGST 90 and SGST
                    // 90.
                    DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Discount,InvoiceNUmber,id, Account_type, convert(char(10),PaymentDate,103) as in_date, TRan_id,Domain,Payamount_withoutTAX,TaxAmount,Payamount_withTAX,PaymentDate,Mobileno,Address,EmailAddress,noofmonth,Amount,users,GSTNumber,payment_status,companyName,Contactperson, CASE WHEN left(GSTNumber,2)='07' or len(GSTNumber)=0   THEN    cast(TaxAmount/2 as int)  ELSE 0 END  as 'CGST',CASE  WHEN left(GSTNumber,2)='07'  or len(GSTNumber)=0 THEN    cast(TaxAmount/2 as int) ELSE 0 END  as 'SGST', CASE WHEN left(GSTNumber,2)!='07'  and len(GSTNumber)>1  THEN    TaxAmount  ELSE 0 END  as 'IGST' from Cloud_Renew_Tran  where TRan_id='" + SqlText(TXNID.Text) + "' ");
                    if (dt.Rows.Count > 0)
                    {
                        try
                        {
                            // The stored users count replaces the posted value in fff.
                            fff = dt.Rows[0]["users"].ToString();
                        }
                        catch (Exception w) { }
                        companyName1 = dt.Rows[0]["companyName"].ToString();
                        // Either renew account type forces the licence path even when address1 did
                        // not ask for it.
                        if(dt.Rows[0]["Account_type"].ToString()=="Renew -Attendance & Payroll WithOut Mobile APP" || dt.Rows[0]["Account_type"].ToString() == "Renew -Attendance & Payroll with Mobile APP")
                        {
                            buynow = "Localhost-Licence";
                            Label5.Text = "Localhost-Licence";
                        }
                        if (buynow == "Localhost-Licence")
                        {
                            // Only the in-memory row is changed, so the stored noofmonth keeps its
                            // number and just the bound display text differs.
                            dt.Rows[0]["noofmonth"] = "Localhost Licence Valid for 12 Month ";
                            Account_type = dt.Rows[0]["Account_type"].ToString();
                        }
                        else
                        {
                            // On the cloud path buynow takes the stored Account_type, which later
                            // decides between the upgrade and renew updates.
                            buynow = dt.Rows[0]["Account_type"].ToString();
                            string discount_val = dt.Rows[0]["Discount"].ToString();
                            if (buynow == "upgradeAccount")
                            {
                                dt.Rows[0]["noofmonth"] = "Cloud software -";
                            }
                            else
                            {

                                // A stored noofmonth of 12 is displayed as "12  Months".
                                dt.Rows[0]["noofmonth"] = dt.Rows[0]["noofmonth"] + "  Months";
                            }
                        }
                    }
                    // buynow equals "Localhost-Licence" here either because address1 asked for it
                    // or because the row's account type is one of the two renew values.
                    if (buynow.Trim() == "Localhost-Licence")
                    {
                        try
                        {
                            
                            // Each account type pairs its own description text with its own key
                            // name, and the two branches differ only in those two values.
                            if (Account_type.Trim() == "Renew -Attendance & Payroll WithOut Mobile APP")
                            {
                                string passingredentialencrept1 = "Attendance and Payroll Renew";
                                // The encrypted login-plus-description text replaces InvoiceNUmber
                                // in the in-memory row, so it appears wherever that column is
                                // bound.
                                string addcloudcredential = CryptoEngine.Encrypt(Label4.Text.Trim() + "@" + passingredentialencrept1, "ENCRYPTION_KEY_1");
                                dt.Rows[0]["InvoiceNUmber"] = addcloudcredential;
                                SendEmail s = new SendEmail();
                                // The bill body is GridView1 rendered to HTML by GetGridviewData,
                                // sent to the customer's stored email with the account type as the
                                // last argument.
                                s.sendmail_Admin_Bill(dt.Rows[0]["EmailAddress"].ToString(), GetGridviewData(GridView1), Account_type);
                                s.Dispose();
                            }
                            if (Account_type.Trim() == "Renew -Attendance & Payroll with Mobile APP")
                            {
                                string passingredentialencrept1 = "Attendance and Payroll Renew with out Machine Only Gps punch";
                                string addcloudcredential = CryptoEngine.Encrypt(Label4.Text.Trim() + "@" + passingredentialencrept1, "ENCRYPTION_KEY_2");
                                dt.Rows[0]["InvoiceNUmber"] = addcloudcredential;
                                SendEmail s = new SendEmail();
                                s.sendmail_Admin_Bill(dt.Rows[0]["EmailAddress"].ToString(), GetGridviewData(GridView1), Account_type);
                                s.Dispose();
                            }
                        }
                        catch (Exception w) { }


                        // Outside notifications are sent only when the IsRealtimeCloud setting is
                        // exactly "1".
                        if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                        {
                            try
                            {
                                var transaction_id = TXNIDMEA;
                                var pay_status = ORDERID.Text.Trim();
                                var payment_mode = "";
                                try
                                {
                                    payment_mode = Request.Form["PG_TYPE"];
                                }
                                catch (Exception Ex)
                                {
                                }
                                var amount = lblamount.Text;
                                var origin = "Localhost";
                                var corporate_id = Label4.Text.Trim();
                                var customer_name = Request.Form["lastname"];
                                var customer_phone = Request.Form["phone"];
                                var customer_email = Request.Form["email"];
                                var product_info = buynow;
                                var merchant_transactionId = TXNIDMEA;
                                var payment_date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                // The JSON is built by concatenation: amount goes in unquoted as a
                                // number, and corporate_id carries the row's companyName here
                                // rather than the login. Transport errors come back from
                                // SendAnSMSMessage as text, so the admin email still goes out and
                                // includes the error.
                                string response = SendAnSMSMessage("{\"transaction_id\":\"" + transaction_id + "\",\"pay_status\":\"" + pay_status + "\",\"payment_mode\":\"" + payment_mode + "\",\"amount\":" + amount + ",\"origin\":\"" + origin + "\",\"corporate_id\":\"" + companyName1 + "\",\"customer_name\":\"" + customer_name + "\",\"customer_phone\":\"" + customer_phone + "\",\"customer_email\":\"" + customer_email + "\",\"product_info\":\"" + product_info + "\",\"merchant_transactionId\":\"" + merchant_transactionId + "\",\"payment_date\":\"" + payment_date + "\"}", "https://dorbetro.com/api/cloud/v2/cloudrenewal.php");
                                string MessageBody = "</br>Your transaction_id Id: " + transaction_id + " </br>pay_status: " + pay_status + " </br> payment_mode: " + payment_mode + " </br> amount: " + amount + " </br> Company Name : " + companyName1 + " Customer Name :" + customer_name + " </br>Customer_phone :" + customer_phone + " </br>Customer Email :" + customer_email + " </br>API Response: " + response;
                                SendEmail s = new SendEmail();
                                s.sendmail_Admin_Bill("admin@company.example", MessageBody, "Localhost Payment Status");
                                s.Dispose();
                                // An upgrade adds users without moving the expiry, so only
                                // non-upgrade purchases post an expiry notice.
                                if (buynow != "upgradeAccount")
                                {
                                    try
                                    {
                                        var subscription_months = "12";
                                        // The expiry is now plus 366 days, sent with
                                        // subscription_months as the unquoted number 12.
                                        SendAnSMSMessage("{\"origin\":\"Localhost-Licence\",\"corporate_id\":\"" + corporate_id + "\",\"expire_date\":\"" + System.DateTime.Now.AddDays(366).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"subscription_months\":" + subscription_months + "}", "https://dorbetro.com/api/cloud/v2/cloudexpire.php");
                                    }
                                    catch (Exception Ex) { }
                                }
                            }
                            catch (Exception Ex) { }

                        }

                        // On the licence path the row is shown through DataList1; the cloud path
                        // below binds GridView1 instead.
                        DataList1.DataSource = dt;
                        DataList1.DataBind();
                    }
                    else
                    {
                        // The cloud path notifies only when user_info already has a domain equal
                        // to the posted firstname.
                        if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                        {
                            try
                            {
                                if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select domain from   user_info where domain='" + SqlText(Label4.Text.Trim()) + "'").Rows.Count > 0)
                                {
                                    var transaction_id = TXNIDMEA;
                                    var pay_status = ORDERID.Text.Trim();
                                    var payment_mode = "";
                                    try
                                    {
                                        payment_mode = Request.Form["PG_TYPE"];
                                    }
                                    catch (Exception Ex)
                                    {
                                    }
                                    var amount = lblamount.Text;
                                    // The payload has the same shape as the licence one but a
                                    // different origin and the login as corporate_id.
                                    var origin = "Lorlerio";
                                    var corporate_id = Label4.Text.Trim();
                                    var customer_name = Request.Form["lastname"];
                                    var customer_phone = Request.Form["phone"];
                                    var customer_email = Request.Form["email"];
                                    var product_info = buynow;
                                    var merchant_transactionId = TXNIDMEA;
                                    var payment_date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    try
                                    {
                                        // A copy of the payload is kept so the admin email can
                                        // show the exact JSON that was sent.
                                        var String = "{\"transaction_id\":\"" + transaction_id + "\",\"pay_status\":\"" + pay_status + "\",\"payment_mode\":\"" + payment_mode + "\",\"amount\":" + amount + ",\"origin\":\"" + origin + "\",\"corporate_id\":\"" + corporate_id + "\",\"customer_name\":\"" + customer_name + "\",\"customer_phone\":\"" + customer_phone + "\",\"customer_email\":\"" + customer_email + "\",\"product_info\":\"" + product_info + "\",\"merchant_transactionId\":\"" + merchant_transactionId + "\",\"payment_date\":\"" + payment_date + "\"}";
                                        string response = SendAnSMSMessage("{\"transaction_id\":\"" + transaction_id + "\",\"pay_status\":\"" + pay_status + "\",\"payment_mode\":\"" + payment_mode + "\",\"amount\":" + amount + ",\"origin\":\"" + origin + "\",\"corporate_id\":\"" + corporate_id + "\",\"customer_name\":\"" + customer_name + "\",\"customer_phone\":\"" + customer_phone + "\",\"customer_email\":\"" + customer_email + "\",\"product_info\":\"" + product_info + "\",\"merchant_transactionId\":\"" + merchant_transactionId + "\",\"payment_date\":\"" + payment_date + "\"}", "https://dorbetro.com/api/cloud/v2/cloudrenewal.php");
                                        string MessageBody = " </br> Payment Date: " + System.DateTime.Now.ToString("dd-MM-yyyy") + " </br>Your transaction_id Id: " + transaction_id + " </br>pay_status: " + pay_status + " </br> payment_mode: " + payment_mode + " </br> amount: " + amount + " </br> Corporate id : " + corporate_id + " </br>  Json Data:" + String + "</br>API Response: " + response;
                                        SendEmail s = new SendEmail();
                                        s.sendmail_Admin("admin@company.example", MessageBody, "Cloud Payment Status");
                                        s.Dispose();
                                    }
                                    catch (Exception Ex) { }
                                    // Same rule as the licence path: upgrades skip the expiry
                                    // notice.
                                    if (buynow != "upgradeAccount")
                                    {
                                        try
                                        {
                                            var subscription_months = "12";
                                            SendAnSMSMessage("{\"origin\":\"Lorlerio\",\"corporate_id\":\"" + corporate_id + "\",\"expire_date\":\"" + System.DateTime.Now.AddDays(366).ToString("yyyy-MM-dd HH:mm:ss") + "\",\"subscription_months\":" + subscription_months + "}", "https://dorbetro.com/api/cloud/v2/cloudexpire.php");
                                        }
                                        catch (Exception Ex) { }
                                    }

                                }
                            }
                            catch (Exception Ex) { }
                        }


                        try
                        {
                            // The parse is a gate: when Label5 is not an integer it throws, and
                            // the grid bind and bill email are skipped.
                            int gtr = int.Parse(Label5.Text);

                            GridView1.DataSource = dt;
                            GridView1.DataBind();
                            SendEmail s = new SendEmail();
                            // Account_type is still empty on this path, so the bill is sent with
                            // an empty final argument.
                            s.sendmail_Admin_Bill(dt.Rows[0]["EmailAddress"].ToString(), GetGridviewData(GridView1), Account_type);
                            s.Dispose();
                        }
                        catch (Exception Ex)
                        {

                        }
                    }
                }
                catch (Exception e2) { }

                try
                {
                    // This block runs unless the posted firstname itself is the licence marker; it
                    // is separate from the try above, so it runs even if that part failed.
                    if (Label4.Text != "Localhost-Licence")
                    {


                        try
                        {
                            // A login of one character or less gets no account update.
                            if (Label4.Text.Length > 1)
                            {
                                if (buynow == "upgradeAccount")
                                {
                                    // An upgrade adds to the current count: 10 users plus a posted
                                    // "5" gives 15, and the account is reactivated.
                                    int users = int.Parse(Label5.Text);
                                    Database.ExecuteText(Database._WF_APPLICATION, "update  user_info   set  users=users+" + users + " ,active=1  where domain='" + SqlText(Label4.Text) + "'");
                                    lblresult.Text = "Account Successfully upgrade. ";
                                }
                                else
                                {
                                    // A renewal sets the count to fff outright, restarts on_date
                                    // and sets freesub_month to 12; when fff is not numeric
                                    // int.Parse throws and no update runs.
                                    Database.ExecuteText(Database._WF_APPLICATION, "update  user_info   set  on_date=getdate() ,users=" + int.Parse(fff) + ", active=1, freesub_month=12,Account_Type=7 where domain='" + SqlText(Label4.Text) + "'");
                                    lblresult.Text = "Account Successfully Renew. ";

                                }

                            }
                        }
                        catch (Exception e2) { }

                        try
                        {
                            // Any error from the create statement is swallowed, so the insert
                            // below runs whether or not this succeeds.
                            Database.ExecuteText(Database._WF_APPLICATION, "create table  payment_Details(id int identity(1, 1), PartnerId Nvarchar(10), Entry_Date datetime, AmountwithTax decimal(12, 3),commission   decimal(12, 3), Remark varchar(255),Add loginname Nvarchar(150))");
                        }
                        catch (Exception E3) { }
                        // "000000" stays as the partner when the login has no user_info row.
                        string PartnerId = "000000";

                        try
                        {

                            // Looks up the partner tied to the login so the commission row is
                            // credited to it.
                            DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select   PartnerId    from user_info  where domain='" + SqlText(Label4.Text) + "'");
                            if (dt1.Rows.Count > 0)
                            {
                                PartnerId = dt1.Rows[0]["PartnerId"].ToString();

                            }
                            decimal amount12 = default(decimal);
                            // A missing or unparsable posted amount leaves amount12 at 0, which
                            // gives a commission of 0.
                            try { amount12 = decimal.Parse(Request.Form["amount"].ToString().Trim()); }
                            catch (Exception edfsd) { }

                            // The amount minus the discount percent: 1000 with an offer of 10
                            // gives 1000 - 100 = 900.
                            decimal commissionmy = amount12 - ((amount12 * offer) / 100);
                            // Remark stores fff, the user count, and loginname stores the login.
                            Database.ExecuteText(Database._WF_APPLICATION, "insert into payment_Details( PartnerId ,Entry_Date , AmountwithTax,commission, Remark,loginname) values('" + SqlText(PartnerId) + "',getdate()," + amount12 + "," + commissionmy + ", '" + SqlText(fff) + "','" + SqlText(Label4.Text) + "')");
                        }
                        catch (Exception E34) { }
                        try
                        {

                            // Reads the support-list row for the partner found above; query errors
                            // are swallowed.
                            DataTable Dt12 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select CompanyName,Email ,Engineer1,Engineer1Mobile  from PelviTixSupportList where PartnerId='" + SqlText(PartnerId) + "'");
                            if (Dt12.Rows.Count > 0)
                            {
                                string sp_per = Dt12.Rows[0]["Engineer1"].ToString();

                                string sp_com = Dt12.Rows[0]["CompanyName"].ToString();
                                string sp_r = Dt12.Rows[0]["Email"].ToString();
                                string sp_m = Dt12.Rows[0]["Engineer1Mobile"].ToString();
                            }
                        }
                        catch (Exception E34) { }

                    }
                   



                }
                catch (Exception e2) { }

            }

            else
            {
                // Failure view: the printable section is shown and the success panel hidden.
                ss4.Visible = false;
                printablediv.Visible = true;
                try
                {
                    // Whatever status was posted is stored on the transaction row as its
                    // payment_status.
                    Database.ExecuteText(Database._WF_APPLICATION, "update   Cloud_Renew_Tran  set  payment_status='" + SqlText(ORDERID.Text.Trim()) + "'  where TRan_id='" + SqlText(TXNID.Text) + "'");
                }
                catch (Exception e2) { }



            }


        }

    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal: it's becomes it''s.
    /// Null stays null and adds nothing when joined into the SQL text.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Posts data as a JSON body to url and returns the response text. It never throws: any
    /// failure, including an HTTP error status raised by GetResponse, returns the exception message
    /// instead.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {
        String StrResult = "";
        try
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(url);
            oRequest.Method = "POST";
            oRequest.ContentType = "application/json";
            // The timeout is in milliseconds and applies to both GetRequestStream and GetResponse.
            oRequest.Timeout = 5000;
            using (var writer = new StreamWriter(oRequest.GetRequestStream()))
            {
                writer.Write(data);
            }
            // The writer above must be closed first, which the using block does, so the body is
            // complete before the response is requested.
            using (var reader = new StreamReader(oRequest.GetResponse().GetResponseStream()))
            {
                StrResult = reader.ReadToEnd();
            }

        }
        catch (Exception ex)
        {
            // Callers cannot tell an error message from a real reply except by its content.
            StrResult = ex.Message.ToString();
        }
        return StrResult;
    }

    protected void btnpayment_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Renders the given DataList to an HTML string by having it write into a StringBuilder through
    /// an HtmlTextWriter; the string becomes an email body.
    /// </summary>
    public string GetGridviewData(System.Web.UI.WebControls.DataList gv)
    {
        StringBuilder strbuilder = new StringBuilder();
        System.IO.StringWriter strwriter = new StringWriter(strbuilder);
        HtmlTextWriter htw = new HtmlTextWriter(strwriter);
        // Rendering uses the control's current data binding, so the caller must bind it first.
        gv.RenderControl(htw);
        return strbuilder.ToString();
    }
    /// <summary>
    /// Shows the success panel, loads one fixed transaction, binds it to GridView1, and emails the
    /// rendered bill to the admin.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        ss4.Visible = true;
        printablediv.Visible = false;
        // Uses the same tax-split query as Page_Load, minus the Discount column, with a fixed
        // transaction id.
        DataTable Dt12 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  Account_type,   InvoiceNUmber,id, convert(char(10),PaymentDate,103) as in_date, TRan_id,Domain,Payamount_withoutTAX,TaxAmount,Payamount_withTAX,PaymentDate,Mobileno,Address,EmailAddress,noofmonth,Amount,users,GSTNumber,payment_status,companyName,Contactperson, CASE WHEN left(GSTNumber,2)='07' or len(GSTNumber)=0   THEN    cast(TaxAmount/2 as int)  ELSE 0 END  as 'CGST',CASE  WHEN left(GSTNumber,2)='07'  or len(GSTNumber)=0 THEN    cast(TaxAmount/2 as int) ELSE 0 END  as 'SGST', CASE WHEN left(GSTNumber,2)!='07'  and len(GSTNumber)>1  THEN    TaxAmount  ELSE 0 END  as 'IGST' from Cloud_Renew_Tran  where  tran_id='6f43418638ea6a3f3112'   ");

        GridView1.DataSource = Dt12;
        GridView1.DataBind();
        GetGridviewData(GridView1);
        SendEmail s = new SendEmail();
        // The rendered grid is the body and "11" is passed as the last argument.
        s.sendmail_Admin_Bill("admin@company.example", GetGridviewData(GridView1), "11");
        s.Dispose();
    }

}
