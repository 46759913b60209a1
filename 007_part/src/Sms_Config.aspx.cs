/*
 * Shows and saves the single row of SMS/notification settings in table SMS_API for the database
 * named by Session["con"], and reports the status of a linked WhatsApp gateway. On the first GET,
 * Page_Load adds needed columns and tables, sets label texts from a per-language XML file, checks
 * that the user holds right 53, and then calls binddata. binddata fills the controls from SMS_API,
 * then looks up this tenant's gateway URL in the application database (Database._WF_APPLICATION)
 * and asks the gateway for its status, showing a QR image when it waits for a scan. cmdsave_Click
 * may prefix the API text with Database.whatsappdomainName, stores a derived reconnect URL back in
 * user_info, replaces the SMS_API row in one transaction and rebinds. BtnSendRequest_Click records
 * a WhatsApp request in the application database and mails it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Net;
using System.IO.Ports;
using System.Xml;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class Sms_Config : System.Web.UI.Page
{

    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
    /// becomes O''Neil; null becomes the empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Loads the user row for Session["uid"] and reads its "per" column as a comma-separated list
    /// of form ids; the user stays on the page only if formID appears in it, otherwise they are
    /// sent to welcome.aspx.
    /// </summary>
    private void CheckRights()
    { 
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        if (dt.Rows.Count > 0)
        {

            string currentId = "";
            // The id this page looks for in the user's rights list.
            int formID = 53;
            bool FormRight = false;

            string rights;
            rights = dt.Rows[0]["per"].ToString();

            // An id is compared only when a comma closes it: for "12,53," the loop builds "12",
            // compares and clears it at the first comma, then builds "53" and matches at the
            // second.
            for (int i = 0; i < rights.Length; i++)
            {
                Object ch = rights[i];
                if (ch.ToString() == ",")
                {
                    int parsedRight;
                    // TryParse skips entries that are not numbers, such as the empty text between
                    // two adjacent commas.
                    if (int.TryParse(currentId, out parsedRight) && formID == parsedRight) { FormRight = true; }

                    currentId = "";
                }
                else
                {
                    // Spaces are trimmed per character, so " 53 ," still collects as "53".
                    currentId = currentId + ch.ToString().Trim();

                }
            }

            if (FormRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
        else
        {
            Response.Redirect("welcome.aspx");
        }



    }

    private void update()
    { 

    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Stops browsers and proxies from caching the page, so each visit reloads the settings and
        // the gateway status.
        HttpContext.Current.Response.AddHeader("Cache-Control", "no-cache, no-store, must-revalidate"); // HTTP 1.1.
        HttpContext.Current.Response.AddHeader("Pragma", "no-cache"); // HTTP 1.0.
        HttpContext.Current.Response.AddHeader("Expires", "0"); // Proxies.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
         
        // All setup runs only on the first GET; on postbacks the controls keep their values
        // through view state.
        if (!IsPostBack)
        {
            // Any error in these schema checks is swallowed, so the page still loads when they
            // fail.
            try
            {
                // Only DeviceToken is tested; if it is absent, DeviceToken, type and
                // adminnotification are added to mst_user in one batch, so the three are treated
                // as a set.
                string query = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='mst_user')";
                DataTable userColumns = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                if (userColumns.Rows.Count == 0)
                {
                    string alterSql = "ALTER TABLE mst_user  ADD  DeviceToken VARCHAR(MAX);";
                    alterSql = alterSql + "ALTER TABLE mst_user  ADD  type int;";
                    alterSql = alterSql + "alter table mst_user add  adminnotification int";
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), alterSql);
                }

                // Same check and batch for MST_EMPLOYEE.
                string employeeColumnQuery = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='MST_EMPLOYEE')";
                DataTable employeeColumns = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), employeeColumnQuery);
                if (employeeColumns.Rows.Count == 0)
                {
                    string alterSql = "ALTER TABLE MST_EMPLOYEE  ADD  DeviceToken VARCHAR(MAX);";
                    alterSql = alterSql + "ALTER TABLE MST_EMPLOYEE  ADD  type int;";
                    alterSql = alterSql + "alter table mst_employee add  adminnotification int";
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), alterSql);
                }
            }
            catch
            { }
            update();

            // Menu type "H" gets the full-width container class; any other value gets the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                smsconfig12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                smsconfig12.Attributes.Add("class", "container");
            }

            if (Session["language"] != null)
            {
                string selectedlanguage = Session["language"].ToString().Trim();
                // The file App_Data/<language>.xml is read into a DataSet; the first row of its
                // Sms_Config table holds the label and button texts.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + selectedlanguage + ".xml"));

                // Load data into the DataSet.

                DataSet dsResult = new DataSet();
                dsResult.ReadXml(reader);
                reader.Close();

                // A file that yields no tables leaves the default texts in place.
                if (!(dsResult.Tables.Count == 0))
                {

                    lblSmsApiConfiguration.Text = dsResult.Tables["Sms_Config"].Rows[0]["lblSmsApiConfiguration"].ToString();
                    CheckBox1.Text = dsResult.Tables["Sms_Config"].Rows[0]["Checkbox1"].ToString();
                    Chkin.Text = dsResult.Tables["Sms_Config"].Rows[0]["Chkin"].ToString();
                    chkout.Text = dsResult.Tables["Sms_Config"].Rows[0]["chkout"].ToString();
                    chkabsent.Text = dsResult.Tables["Sms_Config"].Rows[0]["chkabsent"].ToString();
                    cmdsave.Text = dsResult.Tables["Sms_Config"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = dsResult.Tables["Sms_Config"].Rows[0]["cmdcancel"].ToString();
                }
            }

            // Without a signed-in user id the request goes to Default.aspx before the rights
            // check, which needs Session["uid"].
            if (Session["uid"] == null) { Response.Redirect("Default.aspx"); return; }
            try
            {
                // Response.Redirect ends the request by throwing ThreadAbortException, which the
                // runtime raises again after this catch, so a failed rights check still redirects.
                CheckRights();
                // CREATE TABLE throws once SMS_API exists; the error is ignored, so the table is
                // created only on the first run.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Create Table SMS_API(S_API varchar(5000),SenderID varchar(50),Uname varchar(25),pwd varchar(50),Active int,inSms varchar(500),OutSms varchar(500),AbsentSms varchar(500),instat int,OutStat int, AbsentStat int )");

            }
            catch (Exception ex)
            { }

            try
            {
                // Adds the SMTP columns; after the first success this ALTER throws and the error
                // is ignored.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter table SMS_API Add Smtp_Name varchar(250) ,Smtp_port  varchar(10) ,Smtp_Email varchar(250) ,smtp_pwd  varchar(250)");
            }
            catch (Exception ex)
            { }

            binddata();
        }
    }

    /// <summary>
    /// Fills the controls from the first row of SMS_API, then finds and checks the tenant's
    /// WhatsApp gateway. Flags stored as "1" tick their box; any other value clears it.
    /// </summary>
    private void binddata()
    {
        DataTable smsSettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  SMS_API");
        if (smsSettings.Rows.Count > 0)
        {
            string activessms = "";

            activessms = smsSettings.Rows[0]["Active"].ToString().Trim();


            if (smsSettings.Rows[0]["chtemp"].ToString().Trim() == "1")
            {
                chtemp.Checked = true;
            }
            else { chtemp.Checked = false; }

            // Active holds the delivery mode: 0 stop, 1 SMS, 2 mail, 3 notification; any other
            // value leaves every radio button as it was.
            if (activessms == "0")
            {
                rdstopsms.Checked = true;
            }
            else if (activessms == "1")
            {
                ChkActive.Checked = true;
            }
            else if (activessms == "2")
            {
                rdmail.Checked = true;
            }
            else if (activessms == "3")
            {
                Radionotification.Checked = true;
            }

            txtsmsApi.Value = smsSettings.Rows[0]["S_API"].ToString();
            txtLate.Value = smsSettings.Rows[0]["Latesms"].ToString();
            chklate.Checked = smsSettings.Rows[0]["LateStat"].ToString().Trim() == "1" ? true : false;

            txtinsms.Value = smsSettings.Rows[0]["inSms"].ToString();
            txtoutsms.Value = smsSettings.Rows[0]["outSms"].ToString();
            txtabsent.Text = smsSettings.Rows[0]["absentSms"].ToString();
            Chkin.Checked = smsSettings.Rows[0]["instat"].ToString().Trim() == "1" ? true : false;
            chkout.Checked = smsSettings.Rows[0]["OutStat"].ToString().Trim() == "1" ? true : false;
            chkabsent.Checked = smsSettings.Rows[0]["AbsentStat"].ToString().Trim() == "1" ? true : false;

            CheckBox1.Checked = smsSettings.Rows[0]["andriodstate"].ToString().Trim() == "1" ? true : false;
            // The SMTP fields are read in their own try, so a row without those columns still
            // binds everything above.
            try
            {
                txtsmtp.Text = smsSettings.Rows[0]["Smtp_Name"].ToString();
                txtmailport.Text = smsSettings.Rows[0]["Smtp_port"].ToString();
                txtemail.Text = smsSettings.Rows[0]["Smtp_Email"].ToString();
                txtemailpwd.Text = smsSettings.Rows[0]["smtp_pwd"].ToString();
            }
            catch (Exception ex)
            { }



}
        try
        {
             // The database name in the session connection string is the Domain key that ties this
             // tenant to its row in user_info.
             SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
            // len > 20 drops empty or short values; only the first matching URL is used.
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select distinct WhatsappAPi from  user_info       where len(WhatsappAPi)>20  and Domain='" + builder.InitialCatalog + "'");

            if (dt.Rows.Count > 0)
            {
                string webAddr = dt.Rows[0]["WhatsappAPi"].ToString();
                try
                {
                    // The stored URL is the reconnect URL written by cmdsave_Click; swapping
                    // "reconnect" for "is_connected" gives the status call, whose JSON "message"
                    // field is shown as is.
                    webAddr = webAddr.Replace("reconnect", "is_connected");
                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(webAddr);
                    var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        var result = streamReader.ReadToEnd();
                        JObject json = JObject.Parse(result);

                        string status = json["message"].ToString();
                        whatsapps.Text = status;

                        // When the gateway is not linked, a second call asks for a QR code so the
                        // user can scan it.
                        if (status.Trim() == "Waiting for scan" || status.Trim()=="Not Connected")
                        {
                            try
                            {
                                whatsapps.Text = whatsapps.Text + "  Please scan QR Code...";

                                // Reloads the stored URL because webAddr was already changed to
                                // the status form.
                                webAddr = dt.Rows[0]["WhatsappAPi"].ToString();
                                webAddr = webAddr.Replace("reconnect", "get_qrcode");

                                var qrWebRequest = (HttpWebRequest)WebRequest.Create(webAddr);
                                var qrWebResponse = (HttpWebResponse)qrWebRequest.GetResponse();

                                using (var qrReader = new StreamReader(qrWebResponse.GetResponseStream()))
                                {
                                    var qrResult = qrReader.ReadToEnd();
                                    JObject qrJson = JObject.Parse(qrResult);
                                    // The "base64" field of the reply is used directly as the
                                    // image source; its length later tells cmdsave_Click that a QR
                                    // code is shown.
                                    string qrCode = qrJson["base64"].ToString();
                                    idwhatsapps.Src = qrCode;
                                    whatsapps.Visible = true;
                                    idwhatsapps.Visible = true;
                                    whatsapps.ForeColor = System.Drawing.Color.Blue;
                                }

                                qrWebResponse.Close();
                            }
                            catch (Exception ex)
                            {
                                // A failed QR call hides both the label and the image.
                                whatsapps.Text = "Disconnected";
                                whatsapps.Visible = false;
                                whatsapps.ForeColor = System.Drawing.Color.Red;
                                idwhatsapps.Visible = false;

                            }
                        }
                        // Only an exact "Connected" reply makes the image visible without a QR
                        // fetch; the later ForeColor assignment leaves the text black.
                        if (status.Trim() == "Connected")
                        {
                            whatsapps.ForeColor = System.Drawing.Color.Green;
                            whatsapps.Text = "Connected";
                            whatsapps.Visible = true;
                            whatsapps.ForeColor = System.Drawing.Color.Black;
                            idwhatsapps.Visible = true;
                        }
                    }

                    httpWebResponse.Close();

                }
                catch (Exception ex)
                {
                    // Any error in the status call, such as no reply or a reply without "message",
                    // shows the disconnected state with the label and image hidden.
                    whatsapps.Text = "Disconnected";
                    whatsapps.Visible = false;
                    whatsapps.ForeColor = System.Drawing.Color.Red;
                    idwhatsapps.Visible = false;
                }
            }
            else
            {
                // No gateway URL for this tenant: same hidden disconnected state.
                whatsapps.Text = "Disconnected";
                whatsapps.Visible = false;
                whatsapps.ForeColor = System.Drawing.Color.Red;
                idwhatsapps.Visible = false;
            }
        }
        catch (Exception ex)
        {
            // Errors before the gateway call, such as a connection string that cannot be parsed,
            // end in the same state.
            whatsapps.Text = "Disconnected";
            whatsapps.Visible = false;
            whatsapps.ForeColor = System.Drawing.Color.Red;
            idwhatsapps.Visible = false;
        }
    }
    protected void txtNew_TextChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Turns the form into one SMS_API row, replaces the stored row and rebinds the page; when the
    /// API text points to the WhatsApp gateway it also stores a reconnect URL in user_info.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // Text without "http" is treated as a gateway query part and gets
        // Database.whatsappdomainName in front, but only when a QR image (Src longer than 100
        // characters) or the visible default image shows a gateway is in use.
        if (!txtsmsApi.Value.Contains("http"))
        {
            try
            {


                
                if (idwhatsapps.Src.Length>100 || (idwhatsapps.Src == "images/whatsappImg.png" && idwhatsapps.Visible) )
                {
                    txtsmsApi.Value = Database.whatsappdomainName + txtsmsApi.Value.Trim();
                }

            }
            catch (Exception ex)
            { }
        }

        // Stays 0, the stop mode, if no delivery radio button is checked.
        int activessms = 0;
        int insms;
        int outsms;
        int absentsms;
        int latesms;


        if (rdstopsms.Checked)
        {
            activessms = 0;
        }
        else if (ChkActive.Checked)
        {
            activessms = 1;
        }
        else if (rdmail.Checked)
        {
            activessms = 2;
        }
        else if (Radionotification.Checked)
        {
            activessms = 3;
        }
        if (Chkin.Checked)
        {
            insms = 1;
        }
        else
        {
            insms = 0;
        }
        if (chkout.Checked)
        {
            outsms = 1;
        }
        else
        {
            outsms = 0;
        }
        if (chkabsent.Checked)
        {
            absentsms = 1;
        }
        else
        {
            absentsms = 0;
        }
        if (chklate.Checked)
        {
            latesms = 1;
        }
        else
        {
            latesms = 0;
        }
        // The Android and chtemp flags are kept as "1" or "0" text and written into the insert as
        // is.
        string androidFlag = "";
        if (CheckBox1.Checked)
        {
            androidFlag = "1";
        }
        else
        { androidFlag = "0"; }

        string chtempValue = "";
        if (chtemp.Checked)
        {
            chtempValue = "1";
        }
        else { chtempValue = "0"; }


        // Unlike the check above, the default image counts here even when hidden; the branch still
        // needs the API text to hold the gateway domain.
        if (idwhatsapps.Src.Length >100 || idwhatsapps.Src == "images/whatsappImg.png" )
        {
            if (txtsmsApi.Value.Contains(Database.whatsappdomainName))
            {
                try
                {
                    SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
                    DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select distinct WhatsappAPi from  user_info       where   Domain='" + builder.InitialCatalog + "'");

                    if (dt.Rows.Count > 0)
                    {
                        try
                        {
                            string apiUrl = "";
                            if (txtsmsApi.Value.Contains(Database.whatsappdomainName))
                            {
                                apiUrl = txtsmsApi.Value;
                            }



                            // Builds the reconnect URL from the API text's query: with
                            // "...?instance=A1&apikey=K9" it becomes whatsappdomainName +
                            // "api/reconnect?instance_id=A1&access_token=K9". binddata later
                            // derives the status and QR calls from it.
                            string reconnectUrl = Database.whatsappdomainName + "api/reconnect?instance_id=instance_idKey&access_token=access_token_key";
                            // An empty apiUrl makes the Uri constructor throw; the catch below
                            // skips the update.
                            var uri = new Uri(apiUrl);
                            string instance = System.Web.HttpUtility.ParseQueryString(uri.Query).Get("instance");
                            string token = System.Web.HttpUtility.ParseQueryString(uri.Query).Get("apikey");
                          

                            reconnectUrl = reconnectUrl.Replace("instance_idKey", instance); reconnectUrl = reconnectUrl.Replace("access_token_key", token);
                            Database.ExecuteText(Database._WF_APPLICATION, "update user_info  set WhatsappAPi ='" + SqlText(reconnectUrl) + "' where Domain='" + builder.InitialCatalog + "'");
                        }
                        catch (Exception ex)
                        { }
                    }
                }
                catch (Exception ex)
                { }

            }
        }

        // With XACT_ABORT ON, any error in the batch rolls back the whole transaction, so the
        // delete and insert succeed or fail together and the old row stays on failure.
        string replaceSmsApi = "SET XACT_ABORT ON; BEGIN TRAN; Delete from  SMS_API; ";

        // Writes the full row including SMTP fields; N'...' literals keep non-Latin text in the
        // message templates. If this insert throws, for example because the SMTP columns were
        // never added, the catch repeats it without them.
        try
        { Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms, Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd,chtemp) Values('" + SqlText(txtsmsApi.Value.Trim()) + "','','','',"
         + activessms + ",N'" + SqlText(txtinsms.Value.Trim()) + "',N'" + SqlText(txtoutsms.Value.Trim()) + "',N'" + SqlText(txtabsent.Text.Trim()) + "'," + insms + "," + outsms + "," + absentsms + "," + androidFlag + "," + latesms + ",N'" + SqlText(txtLate.Value.Trim()) + "','" + SqlText(txtsmtp.Text.Trim()) + "','" + SqlText(txtmailport.Text.Trim()) + "','" + SqlText(txtemail.Text.Trim()) + "','" + SqlText(txtemailpwd.Text.Trim()) + "','" + chtempValue + "'); COMMIT"); }
        catch (Exception ex)
        { Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), replaceSmsApi + "Insert INto SMS_API(S_API ,SenderID ,Uname ,pwd ,Active,inSms,OutSms,AbsentSms,instat,OutStat,AbsentStat,andriodstate,LateStat,Latesms,chtemp) Values('" + SqlText(txtsmsApi.Value.Trim()) + "','','','',"
         + activessms + ",N'" + SqlText(txtinsms.Value.Trim()) + "',N'" + SqlText(txtoutsms.Value.Trim()) + "',N'" + SqlText(txtabsent.Text.Trim()) + "'," + insms + "," + outsms + "," + absentsms + "," + androidFlag + "," + latesms + ",N'" + SqlText(txtLate.Value.Trim()) + "','" + chtempValue + "'); COMMIT"); } activessms = 0;



        // These prefixes are removed only after the insert, so S_API keeps the full URL.
        txtsmsApi.Value = txtsmsApi.Value.ToString().Replace(Database.whatsappdomainName, "");
        if (txtsmsApi.Value.Contains("http://203.0.113.10"))
        {
            txtsmsApi.Value = txtsmsApi.Value.ToString().Replace("http://203.0.113.10/", "");
        }

        if (txtsmsApi.Value.Contains("http://203.0.113.20:8090"))
        {
            txtsmsApi.Value = txtsmsApi.Value.ToString().Replace("http://203.0.113.20:8090/", "");
        }
        // Reloads the controls from the saved row and checks the gateway status again.
        binddata();
        // The startup script shows a confirmation alert once the postback page renders.
        string scriptString = "<script> alert('Message: API Saved Successfully')</script>";
        this.Page.RegisterStartupScript("vv", scriptString.ToString());
    }

    /// <summary>
    /// Leaves without saving.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {

        Response.Redirect("welcome.aspx");
    }


    /// <summary>
    /// Records a request for WhatsApp service in Whatsapp_Request and mails its details. The button
    /// is disabled while the request is handled, and every early exit for bad input shows the popup
    /// again through the client function show() and enables the button again.
    /// </summary>
    protected void BtnSendRequest_Click(object sender, EventArgs e)
    {
        BtnSendRequest.Enabled = false;
        // Company, number, person, address and corporate id are required; the email field may be
        // empty.
        if (txtcompanyname.Text.Trim() == "" || txtnumber.Text.Trim() == "" || txtpersonname.Text.Trim() == "" || txtaddress.Text == "" || txtcorporateid.Text == "")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true);
            BtnSendRequest.Enabled = true;
            return;
        }

        try
        {
            // A field holding any of = < > / is cleared, and the request stops so the user can
            // correct it.
            char[] badChars = { '=', '<', '>', '/' };

            if (txtcompanyname.Text.IndexOfAny(badChars) >= 0) { txtcompanyname.Text = ""; ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true); BtnSendRequest.Enabled = true; return; }
            if (txtemailadd.Text.IndexOfAny(badChars) >= 0) { txtemailadd.Text = ""; ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true); BtnSendRequest.Enabled = true; return; }
            if (txtpersonname.Text.IndexOfAny(badChars) >= 0) { ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true); txtpersonname.Text = ""; BtnSendRequest.Enabled = true; return; }
            if (txtaddress.Text.IndexOfAny(badChars) >= 0) { ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true); txtaddress.Text = ""; BtnSendRequest.Enabled = true; return; }
            if (txtcorporateid.Text.IndexOfAny(badChars) >= 0) { ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "show();", true); txtcorporateid.Text = ""; BtnSendRequest.Enabled = true; return; }

            
            // A company name of one character skips the insert and goes straight to clearing the
            // form.
            if (txtcompanyname.Text.Length > 1)
            {
                // The WhatsApp number is the duplicate key: a number already on file only closes
                // the popup and clears the form.
                if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select  CompanyName from  Whatsapp_Request where Whatsappnumber= '" + SqlText(txtnumber.Text.Trim()) + "' ").Rows.Count == 0)
                {
                    Database.ExecuteText(Database._WF_APPLICATION, "insert into  Whatsapp_Request(CompanyName,PersonName,Whatsappnumber,Address1,Corporateid,Emailid)  Values('" + SqlText(txtcompanyname.Text.Trim()) + "','" + SqlText(txtpersonname.Text.Trim()) + "','" + SqlText(txtnumber.Text) + "','" + SqlText(txtaddress.Text.Trim()) + "','" + SqlText(txtcorporateid.Text.Trim()) + "','" + SqlText(txtemailadd.Text.Trim()) + "')");

                    // The row is already inserted; if mailing throws, the empty catch lets control
                    // reach the clearing below without closing the popup.
                    try
                    {
                        if (txtcompanyname.Text.Length > 1)
                        {
                            // The same HTML table of field values goes to two admin mailboxes,
                            // with the company name in the subject.
                            SendEmail mail = new SendEmail();
                            string body = "<table border=\"1\"><tbody><tr style=\"background:#FFFFCC;\"><td>Company Name</td><td>" + txtcompanyname.Text + "</td></tr>"
                                + "<tr><td>Contact Person Name</td><td>" + txtpersonname.Text + "</td></tr><tr style=\"background:#FFFFCC;\"><td>Whatsapp Number</td><td>" + txtnumber.Text + "</td></tr>"
                                + "<tr><td>Email</td><td>" + txtemailadd.Text + "  </td></tr><tr style=\"background:#FFFFCC;\"><td>Address</td><td>" + txtaddress.Text + "</td></tr><tr ><td>Corporate ID</td><td>" + txtcorporateid.Text + "</td></tr></tbody></table>";
                            mail.sendmail_Admin("requests@vendor.example", body, "New Whatsapp Request : " + txtcompanyname.Text);
                            mail.sendmail_Admin("sales@vendor.example", body, "New Whatsapp Request : " + txtcompanyname.Text);
                            mail.Dispose();
                        }

                        ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "unloadpop();", true);

                        txtcompanyname.Text =""; txtpersonname.Text ="";
                        txtnumber.Text=""; txtaddress.Text=""; txtcorporateid.Text="";  txtemailadd.Text="";
                        BtnSendRequest.Enabled = true;
                        return;
                    }
                    catch (Exception mailex)
                    {

                    }
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "unloadpop();", true);
                    txtcompanyname.Text = ""; txtpersonname.Text = "";
                    txtnumber.Text = ""; txtaddress.Text = ""; txtcorporateid.Text = ""; txtemailadd.Text = "";
                    return;
                }
            }
            txtcompanyname.Text = ""; txtpersonname.Text = "";
            txtnumber.Text = ""; txtaddress.Text = ""; txtcorporateid.Text = ""; txtemailadd.Text = "";
            BtnSendRequest.Enabled = true;
        }
        catch (Exception ex)
        {
            // Any other error shows the full exception text in a browser alert and enables the
            // button again.
            string scriptString = "<script> alert('" + ex.ToString() + ".')</script>";
            this.Page.RegisterStartupScript("vv", scriptString.ToString());
            BtnSendRequest.Enabled = true;

        }
    }

    /// <summary>
    /// Only runs the client function loadsinghide().
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this, this.GetType(), "HidePopup", "loadsinghide();", true);
    }
}
