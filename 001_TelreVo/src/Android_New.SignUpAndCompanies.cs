/*
 * Backs a mobile client with JSON-enabled web methods for sign-up by one-time code, provisioning a
 * database per new account, and maintaining designations, companies and branches. Most methods
 * first pick a connection string from loginname: one fixed value goes through setcon() and any
 * other value through setcon_Multiuser. They then run parameterized SQL through the three private
 * helpers below, or plain text through Database calls. SignUp creates a database named after
 * loginname, runs a script split on GO lines against it, and registers the account in User_Info
 * before sending mails. Insert_Company and Insert_Branch append new ids to comma lists in mst_user
 * that Select_All_Company and Select_All_Branch later place in an IN clause.
 */
using System;
using System.IO;
using System.Web;
using System.Data;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

public partial class Android_New : System.Web.Services.WebService
{
    /// <summary>
    /// Builds a command bound to the given connection without opening it, adding one parameter per
    /// dictionary entry, so callers decide whether the connection is opened explicitly or by an
    /// adapter.
    /// </summary>
    private static SqlCommand CreateParameterizedCommand(SqlConnection conn, string sql, Dictionary<string, object> parameters)
    {
        SqlCommand cmd = new SqlCommand(sql, conn);
        foreach (KeyValuePair<string, object> parameter in parameters)
        {
            // A parameter whose Value is null is treated by ADO.NET as not supplied and makes the
            // command fail, so null is mapped to DBNull.Value to send SQL NULL instead;
            // AddWithValue infers the SQL type from the runtime value.
            cmd.Parameters.AddWithValue(parameter.Key, parameter.Value ?? DBNull.Value);
        }
        return cmd;
    }

    /// <summary>
    /// Runs a parameterized query and returns its rows; the connection is left closed so the
    /// adapter's Fill opens and closes it itself. A query that matches nothing yields a table with
    /// zero rows rather than null, which the callers' Rows.Count checks depend on.
    /// </summary>
    private static DataTable QueryWithParameters(string constr, string sql, Dictionary<string, object> parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = CreateParameterizedCommand(conn, sql, parameters))
        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
        {
            adapter.Fill(table);
        }
        return table;
    }

    /// <summary>
    /// Runs a parameterized statement with no result set; unlike QueryWithParameters the connection
    /// must be opened here because ExecuteNonQuery needs an open connection. Disposal closes it
    /// even when the statement throws, and the exception still reaches the caller.
    /// </summary>
    private static void ExecuteWithParameters(string constr, string sql, Dictionary<string, object> parameters)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = CreateParameterizedCommand(conn, sql, parameters))
        {
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetSms_Config(string loginname, string username)
    {
        string strdata = "";
        DataTable dt = null;
        string Constr = "";
        // Connection selection repeated by most methods: only this exact loginname value uses
        // setcon(); every other value is trimmed and passed to setcon_Multiuser.
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        // Confirms that username exists in mst_user of the chosen database before any SMS settings
        // are read.
        DataTable dt1 = QueryWithParameters(Constr, "select user_login_id from mst_user   Where  user_login_id=@username", new Dictionary<string, object> { { "@username", username.Trim() } });
        if (dt1.Rows.Count > 0)
        {
            try
            {
                // Reads every SMS_API row; a failure here is swallowed, leaving dt unassigned by
                // this call.
                dt = Database.ExecuteTextDataTable(Constr, "select * from SMS_API");
            }
            catch (Exception ex)
            {

            }
        }

        // The table name becomes the element name wrapping each row in the XML that WriteXml
        // produces.
        dt.TableName = "tabledata";

        using (TextWriter writer = new StringWriter())
        {
            // The whole table, including its rows, is serialized to an XML string and returned as
            // the method's result.
            dt.WriteXml(writer);
            strdata = writer.ToString();
        }
        return strdata;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Insert_Designation(string loginname,string username,string Designation)
    {
        string strdata;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }

        // An exact Desig_name match means the designation exists and nothing is inserted.
        DataTable dt = QueryWithParameters(Constr, "Select Desig_name from mst_designation  Where  Desig_name=@Designation", new Dictionary<string, object> { { "@Designation", Designation } });
        if (dt.Rows.Count > 0)
        {
            strdata = "This  Designation Already Exist";
        }
        else
        {
            // The stored name is trimmed before the insert.
            ExecuteWithParameters(Constr, "Insert into mst_designation (Desig_name) Values(@Designation)", new Dictionary<string, object> { { "@Designation", Designation.ToString().Trim() } });
            strdata = "New Designation Saved";
        }
           
        return strdata;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Update_Designation(string loginname, string username, string DesigId, string Designation, string Desig_Description)
    {
        string Constr = "";
        string strdata;
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            // Updates the row whose DesigId matches; a DesigId that matches no row raises no error
            // and still returns the success text.
            ExecuteWithParameters(Constr, "update  mst_designation set Desig_name=@Designation,Desig_Description=@Desig_Description where DesigId=@DesigId", new Dictionary<string, object>
            {
                { "@Designation", Designation.ToString().Trim() },
                { "@Desig_Description", Desig_Description },
                { "@DesigId", DesigId }
            });
            strdata = "New Designation Saved";
        }
        catch (Exception ex)
        {
            // Any database error is returned to the client as its message text instead of being
            // thrown.
            strdata = ex.Message.ToString();
        }
        return strdata;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string VerifyOtp(string txtemail, string txtphone, string Otp, string keys)
    {
        // Result codes: "-1" when keys is not the expected value, "1" for a matching unexpired
        // code, and "0" otherwise.
        string otpstr = "-1";

        //Check Otp
        if (keys == "9000000000")
        {
            // Assigns a static field on Database, so the connection string is shared with every
            // later caller that reads it, including SignUp.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // A row matches only when email, mobile number and code all agree and its expiry is at
            // or after the database server's current time; GetOtp sets that expiry five minutes
            // ahead.
            if (QueryWithParameters(Database._WF_APPLICATION, "select    OTP  from ValidOTP    where EMail=@email and mobileno=@mobileno    and OTP=@otp  and Validtop>=getdate()", new Dictionary<string, object>
                {
                    { "@email", txtemail.Trim() },
                    { "@mobileno", txtphone.Trim() },
                    { "@otp", Otp.Trim() }
                }).Rows.Count > 0)
            {
                otpstr = "1";
            }
            else
            {
                otpstr = "0";
            }
        }
        return otpstr;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetOtp(string txtemail, string txtphone, string keys)
    {
        // int.Parse throws on a non-numeric setting, and these lines run outside any try block, so
        // a bad value fails the whole request.
        Database.freesub_employee = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString);
        Database.freesub_month = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);
        string otpstr = "-1";
        // Only the expected keys value does any work; any other value returns "-1" at once.
        if (keys == "9000000000")
        {
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                // The code sent by SMS and email and returned to the caller comes from
                // BusinessObject.GetOTP.
                string NewOTP = TelreVo.BusinessObject.GetOTP(txtemail.Trim(), txtphone.Trim());
                // Records the request in ValidOTP with an expiry five minutes after the server's
                // time, which is the window VerifyOtp accepts.
                ExecuteWithParameters(Database._WF_APPLICATION, "insert into ValidOTP(EMail,Mobileno,OTP,validTOP) values(@email,@mobileno, right(replace(RAND(),'.', '2'),6 ) ,DATEADD(MINUTE,5,GETDATE() ))", new Dictionary<string, object>
                {
                    { "@email", txtemail.Trim() },
                    { "@mobileno", txtphone }
                });

                // The email body is a template file in which the "#name1" placeholder is replaced
                // with the code.
                string Exerstr = System.IO.File.ReadAllText(Server.MapPath("~/App_Data/otp.txt"));
                Exerstr = Exerstr.Replace("#name1", NewOTP);

                try
                {
                    // The phone number is URL-escaped; the code and message text are appended as
                    // they are.
                    System.Net.WebRequest request = System.Net.WebRequest.Create("http://msg.jmdinfotek.in/api/mt/SendSMS?user=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&senderid=YOUR_SENDER_ID&channel=Trans&DCS=0&flashsms=0&number=" + Uri.EscapeDataString(txtphone.Trim()) + "&text=" + NewOTP + " is your verification code for signup on cloud.example  Cloud Attendance Software. Do not share the details.&route=7");
                    // The response is only closed and never read; any failure of the SMS request
                    // is swallowed, so the email is still attempted.
                    System.Net.WebResponse response = request.GetResponse();
                    response.Close();
                    request = null;
                }
                catch (Exception ex)
                {

                }


                SendEmail sendEmail = new SendEmail();
                sendEmail.sendmail_Admin(txtemail.Trim(), Exerstr, "Cloud OTP For Sign-up : " + NewOTP.ToString());
                sendEmail.Dispose();
                // The code is returned only after the insert and the email both succeed; an
                // exception in either leaves the result at "-1".
                otpstr = NewOTP;
            }
            catch (Exception ex)
            {

            }
        }
        return otpstr;
    }
    /// <summary>
    /// Returns false only when MailAddress raises FormatException; a null or empty address makes
    /// the constructor throw ArgumentNullException or ArgumentException, which are not caught and
    /// reach the caller.
    /// </summary>
    public bool IsValidemailaddress(string emailaddress)
    {
        try
        {
            System.Net.Mail.MailAddress mailadd = new System.Net.Mail.MailAddress(emailaddress);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string SignUp(string CompnayName, string address, string Email, string Phone, string loginname, string username, string password)
    {
        // Loads the free-subscription settings into static fields; freesub_month is used later to
        // compute the expiry date sent to the external API.
        Database.freesub_employee = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString);
        Database.freesub_month = int.Parse(System.Configuration.ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString);
        if (!IsValidemailaddress(Email))
        {
            return "Invalid Email Address format";
        }
        // The same two settings are also kept as raw strings and stored in User_Info as they are.
        string FREESUBMONTH = System.Configuration.ConfigurationManager.ConnectionStrings["freesub_month"].ConnectionString;//Free Sub Month
        string FREESUBEMPLOYEE = System.Configuration.ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString;//Free Sub Employee
        string FormMassage = "";
        string sqlConstr1 = "";
        string Constr = "";
        string DBname;
        // Unlike the other methods, a non-fixed loginname uses the SqlConnFkWeb connection
        // directly, because the account's own database does not exist yet.
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        }
        SqlConnection sqlConnection = new SqlConnection(Constr);
        sqlConnection.Open();
        // The account name must be new: an existing User_Info.domain equal to the trimmed
        // loginname stops the sign-up with a message and nothing is created.
        if (QueryWithParameters(Constr, "Select domain from user_info Where domain=@domain ", new Dictionary<string, object> { { "@domain", loginname.Trim() } }).Rows.Count > 0)
        {
            FormMassage = "This  Corporate ID UserId Already Exist";
            sqlConnection.Close();
        }
        else
        {
            try
            {
                SqlConnection sqlConnection1 = new SqlConnection();
                sqlConnection1.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"].ConnectionString;
                DBname = loginname.Trim();
                // The database name comes from loginname and is placed in brackets, with each ']'
                // doubled so the name cannot end the bracketed identifier early; for example, a]b
                // becomes [a]]b].
                SqlCommand sqlCmd = new SqlCommand(" CREATE DATABASE [" + DBname.Replace("]", "]]") + "]", sqlConnection1);
                try
                {
                    sqlConnection1.Open();
                    sqlCmd.ExecuteNonQuery();

                    // The new database's connection string is derived by replacing the configured
                    // initial catalog text with DBname; for example, "Initial Catalog=Main"
                    // becomes "Initial Catalog=acme". Because this is a plain string replace,
                    // every occurrence of that text in the connection string is changed.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"].ConnectionString);
                    string InitialCatalogs = builder.InitialCatalog;
                    sqlConstr1 = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_DataServer"].ConnectionString.ToString().Replace(InitialCatalogs, DBname);

                    // The schema script runs against the newly created database before any data is
                    // written to it.
                    string script = System.IO.File.ReadAllText(Server.MapPath("~/App_Data/DbScript.sql"));
                    ExecuteSqlScript(script, sqlConstr1);
                    // This update has no WHERE clause, so it sets the login, name, password and
                    // date on every mst_user row the script created.
                    ExecuteWithParameters(sqlConstr1, " update   mst_user  set User_Login_Id=@username,User_Name=@username,User_Password=@password,On_Date=getdate()", new Dictionary<string, object>
                    {
                        { "@username", username.Trim() },
                        { "@password", password.Trim() }
                    });
                    //Insert In user_info

                    string InsertuserInfo = "Insert into User_Info(CompanyName,CompanyAddress,CompanyEmail,companyPhone,SecurityQuestion,SecirityAns,Sqlcon,remark,Domain,UserId,Pwd,Account_type,on_date,active,freesub_month, users,Partnerid,SQLconstr)";

                    // One parameter set serves both the primary insert and the optional second
                    // insert below, so both rows hold identical values.
                    Dictionary<string, object> userInfoValues = new Dictionary<string, object>
                    {
                        { "@CompanyName", CompnayName.Trim() },
                        { "@CompanyAddress", address.Trim() },
                        { "@CompanyEmail", Email.Trim() },
                        { "@companyPhone", Phone.Trim() },
                        { "@Sqlcon", DBname },
                        { "@Domain", loginname.Trim() },
                        { "@UserId", username.Trim() },
                        { "@Pwd", password.Trim() },
                        { "@freesub_month", FREESUBMONTH },
                        { "@users", FREESUBEMPLOYEE },
                        { "@SQLconstr", sqlConstr1 }
                    };
                    // Besides the parameters, the row takes fixed literals for security question
                    // and answer, remark, account type, active flag and partner id, and the
                    // database server's current date.
                    var values = "Values(@CompanyName,@CompanyAddress,@CompanyEmail,@companyPhone,'','',@Sqlcon,'',@Domain,@UserId,@Pwd,7,GetDate(),1,@freesub_month,@users,'2376',@SQLconstr)";
                    // The account record always goes to the SqlConnFkWeb database, whatever
                    // connection was chosen at the start.
                    ExecuteWithParameters(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, InsertuserInfo + values, userInfoValues);

                    // The second insert runs only when IsRealtimeCloud is "1", and its failure is
                    // ignored so the sign-up still succeeds.
                    if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                    {
                        try
                        {
                            string InsertuserInfo1 = "Insert into User_Info(CompanyName,CompanyAddress,CompanyEmail,companyPhone,SecurityQuestion,SecirityAns,Sqlcon,remark,Domain,UserId,Pwd,Account_type,on_date,active,freesub_month, users,Partnerid,SQLconstr)";
                            var values1 = "Values(@CompanyName,@CompanyAddress,@CompanyEmail,@companyPhone,'','',@Sqlcon,'',@Domain,@UserId,@Pwd,7,GetDate(),1,@freesub_month,@users,'2376',@SQLconstr)";
                            ExecuteWithParameters(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb_Backup_Selmeliowebuser"].ConnectionString, InsertuserInfo1 + values1, userInfoValues);

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    //End Insert In user_info
                    //Email
                    string DomainLINk = System.Configuration.ConfigurationManager.ConnectionStrings["domain"].ConnectionString + "/Default.aspx?Id=" + DBname;
                    // The welcome template's placeholder words are replaced with the company
                    // details and the login link; both capitalizations of the domain-link
                    // placeholder are replaced.
                    string Exerstr = System.IO.File.ReadAllText(Server.MapPath("~/App_Data/Welcomemsg.txt"));

                    string addressv = CompnayName.Trim();
                    addressv = addressv + " </br> Contact No : " + Phone.Trim() + " </br> Address : " + address.Trim();


                    Exerstr = Exerstr.Replace("Wellera", addressv);
                    Exerstr = Exerstr.Replace("Domainlink", DomainLINk);
                    Exerstr = Exerstr.Replace("domainlink", DomainLINk);
                    Exerstr = Exerstr.Replace("ClickHere", DomainLINk);
                    SendEmail em = new SendEmail();

                    string adminemail = System.Configuration.ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    // The success message is set only on this branch; when ActiveDisable is not
                    // "1" no email is sent and the method returns an empty string even though the
                    // database and records were created.
                    if (System.Configuration.ConfigurationManager.ConnectionStrings["ActiveDisable"].ConnectionString == "1")
                    {
                        em.sendmail_Admin(adminemail, Exerstr, "");
                        em.Dispose();
                        FormMassage = "Account Successfully Created";
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(200);
                        Session["language"] = "English";
                    }

                    // Reporting to the external service also depends on IsRealtimeCloud being "1",
                    // and any error in this block is swallowed.
                    if (System.Configuration.ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                    {
                        string partnerid = "2376";
                        try
                        {
                            string PartnerName = "";
                            string PartnerCompanyName = "";
                            string PartnerEmail = "";
                            string PartnerMobile = "";
                            // Reads through Database._WF_APPLICATION, which in this file is
                            // assigned only by VerifyOtp and GetOtp. The partner fields stay empty
                            // when no row matches.
                            DataTable dttp = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select CompanyName,Email ,Engineer1,Engineer1Mobile  from PelviTixSupportList where PartnerId='" + partnerid + "'");
                            if (dttp.Rows.Count > 0)
                            {
                                PartnerName = dttp.Rows[0]["Engineer1"].ToString();
                                PartnerCompanyName = dttp.Rows[0]["CompanyName"].ToString();
                                PartnerEmail = dttp.Rows[0]["Email"].ToString();
                                PartnerMobile = dttp.Rows[0]["Engineer1Mobile"].ToString();
                            }

                            string TotalUser = "1";
                            // The expire date is now plus freesub_month months; AddMonths clamps
                            // to the last valid day, so the 31st plus one month lands on the last
                            // day of the next month.
                            DateTime dt = DateTime.Now;
                            dt = dt.AddMonths(Database.freesub_month);
                            string ExpireDate = dt.ToString("yyyy-MM-dd HH:mm:ss");
                            // The JSON is built by concatenation with no escaping, so a quote in
                            // the company name or email becomes part of the payload text.
                            // subscription_months is the fixed text "12", independent of
                            // freesub_month.
                            string jsonData = "{\"corporate_id\":\"" + loginname.Trim() + "\",\"origin\":\"Onlineselmelio\",\"company_name\":\"" + CompnayName + "\",\"company_number\":\"" + Phone + "\",\"company_email\":\"" + Email + "\",\"total_user\":\"" + TotalUser + "\",\"create_date\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\",\"subscription_months\":\"12\",\"partner_id\":\"" + partnerid + "\",\"partner_name\":\"" + PartnerName + "\",\"partner_company_name\":\"" + PartnerCompanyName + "\",\"partner_number\":\"" + PartnerMobile + "\",\"partner_email\":\"" + PartnerEmail + "\",\"expire_date\":\"" + ExpireDate + "\"}";
                            // The service's response is not checked; it is only copied into the
                            // report email below.
                            string myAPIResponse = SendAnSMSMessage(jsonData, "https://visitor-api.example/api/cloud/v2/clouduser.php");

                            string html = "</br>Your Corporate Id: " + loginname.Trim() + " </br>Customer Email: " + Email + " </br> Customer Phone: " + Phone.Trim() + " </br > Datetime: " + DateTime.Now.ToString() + " </br > API Response: " + myAPIResponse;
                            SendEmail emv = new SendEmail();
                            emv.sendmail_Admin("signup-report@vendor.example", html, "(Mobile APP ) New Sign Up Account");
                            emv.Dispose();


                        }
                        catch (Exception ex)
                        {

                        }
                    }


                }
                catch (Exception ex)
                {
                    // Any failure from database creation onward returns the full exception text,
                    // and steps already completed, such as the created database, remain in place.
                    FormMassage = ex.ToString();
                }
            }
            catch (Exception ex)
            {

            }
        }
        return FormMassage;
    }
    /// <summary>
    /// Matches lines made up of only GO, in any case, with surrounding whitespace. Multiline makes
    /// ^ and $ apply to each line, and \s* absorbs the \r of CRLF endings. Compiled is worthwhile
    /// because the regex is built once per instance.
    /// </summary>
    private readonly System.Text.RegularExpressions.Regex _sqlScriptSplitRegEx
     = new System.Text.RegularExpressions.Regex(@"^\s*GO\s*$",
     System.Text.RegularExpressions.RegexOptions.IgnoreCase |
     System.Text.RegularExpressions.RegexOptions.Multiline |
     System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Splits the script at GO lines and runs each batch separately, since GO is a client-side
    /// separator the server does not accept. For example, "CREATE TABLE a(x int)\nGO\nINSERT a
    /// VALUES(1)" runs as two commands. An empty or null script does nothing.
    /// </summary>
    public void ExecuteSqlScript(string scriptText, string constr)
    {
        if (String.IsNullOrEmpty(scriptText))
            return;

        var sqlCommands = _sqlScriptSplitRegEx.Split(scriptText);
        using (SqlConnection conn = new SqlConnection(constr))
        {
            for (int i = 0; i < sqlCommands.Length; ++i)
            {
                // Blank segments, such as text after a trailing GO, are skipped so no empty
                // command is sent.
                if (sqlCommands[i].Trim().Length == 0)
                    continue;

                // The connection is opened and closed around each batch; an exception stops the
                // remaining batches and the using block disposes the connection.
                conn.Open();
                var cmd = new SqlCommand(sqlCommands[i], conn);
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Company(string loginname, string username, string CompanyNAme, string addresss, string Phoneno)
    {
        string[] result = new string[1];
        DataTable dt;
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        int Flag = 0;
        // The highest companyId is read before the insert, so it tells whether the table was
        // empty: isnull turns no rows into 0.
        dt = Database.ExecuteTextDataTable(Constr, "select isnull(Max(companyId),0)as companyId from dbo.mst_company");
        DataTable Mst_Company = QueryWithParameters(Constr, "Select * from Mst_COmpany   Where CompanyName=@CompanyName", new Dictionary<string, object> { { "@CompanyName", CompanyNAme.Trim() } });
        result[0] = "Message: This Record Alaready Exist";
        // The insert runs unconditionally, passing the company name, address and phone with empty
        // strings and zeros for every other field.
        TelreVo.BusinessObject.InsertMst_Company_Android(Constr, CompanyNAme, "", addresss, Phoneno, "", "", "", "", "", "", "", 0, 0, 0, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", 0);
        if (dt.Rows.Count > 0)
        {
            // With no earlier companies, the new id is appended without a separator. Otherwise a
            // comma comes first; for example, company_per "1,2" gets ",3" when the new maximum is
            // 3, giving "1,2,3". Only the mst_user row with user_id 1 is changed.
            if (dt.Rows[0]["companyId"].ToString() == "0")
            {
                string strg = "Update dbo.mst_user set company_per=company_per+convert(varchar(2),(select Max(companyId) from dbo.mst_company)) where user_id=1";
                Database.ExecuteTextDataTable(Constr, strg);
            }
            else
            {
                string strg = "Update dbo.mst_user set company_per=company_per+','+convert(varchar(2),(select Max(companyId) from dbo.mst_company)) where user_id=1";
                Database.ExecuteTextDataTable(Constr, strg);
            }
        }

        // The message is chosen by Flag: 1 reports an existing record, 9 a query error, and any
        // other value success.
        if (Flag == 1)
        {
            result[0] = "Message: This Record Alaready Exist";
        }
        else if (Flag == 9)
        {
            result[0] = "Message: Error In Executing Query";
        }
        else
        {
            result[0] = "Message: Your Record Successfully Saved";
        }
        return result;

    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Update_Company(string loginname, string username, string CompanyID, string CompanyNAme, string addresss, string Phoneno)
    { 
        string Constr = "";
        string strdata = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        try
        { 
            // The success text is set before the update and replaced only if the update throws;
            // values are stored untrimmed.
            strdata = "Company Successfully update";
            ExecuteWithParameters(Constr, "Update Mst_Company set   CompanyName=@CompanyName,Address=@Address,Phoneno=@Phoneno where CompanyId=@CompanyId", new Dictionary<string, object>
            {
                { "@CompanyName", CompanyNAme },
                { "@Address", addresss },
                { "@Phoneno", Phoneno },
                { "@CompanyId", CompanyID }
            });
        }
        catch (Exception ex)
        {
            strdata = ex.Message.ToString();
        }
        return strdata;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Select_All_Company(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        string Company_Per = "";
        // Company_per holds the comma list of company ids the user may see, maintained by
        // Insert_Company.
        DataTable dtbranch = QueryWithParameters(Constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@username", new Dictionary<string, object> { { "@username", username } });
        DataTable dt = null;
        if (dtbranch.Rows.Count > 0)
        {
            // A missing user or an empty list both become "0", so the IN clause still has one
            // value and the query stays valid.
            if (dtbranch.Rows[0]["Company_per"].ToString().Trim() != "")
            {
                Company_Per = dtbranch.Rows[0]["Company_per"].ToString().Trim();
                if (Company_Per.Length == 0)
                {
                    Company_Per = "0";
                }
            }
            else
            { Company_Per = "0"; }
        }
        else
        { Company_Per = "0"; }
        // The list is inserted as text into the IN clause; for example, "1,3" yields IN(1,3). The
        // result is serialized by ConvertDataTabletoString.
        dt = Database.ExecuteTextDataTable(Constr, "Select  CompanyID,CompanyName ,Address,PhoneNo,EmailId    from  Mst_Company  Where CompanyID in(" + Company_Per + ") ");
        return ConvertDataTabletoString(dt);
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Select_All_Branch(string loginname, string username)
    {
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        string Branch_per = "";
        DataTable dtbranch = QueryWithParameters(Constr, "Select Branch_per  from Mst_User Where user_Login_Id=@username", new Dictionary<string, object> { { "@username", username } });
        DataTable dt = null;
        // When no mst_user row matches, Branch_per becomes "0" so the IN clause below still has a
        // value.
        if (dtbranch.Rows.Count > 0)
        {
            if (dtbranch.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dtbranch.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }
            }
        }
        else
        { Branch_per = "0"; }
        // The branch id list from mst_user becomes the IN clause text, in the same way as in
        // Select_All_Company.
        dt = Database.ExecuteTextDataTable(Constr, "Select    Branch_Name,BranchId,CompanyId,  Address,PhoneNo,EmailId,lat,log,Arera,chk1    from  Mst_Branch where BranchId in (" + Branch_per + ")");
        return ConvertDataTabletoString(dt);
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Insert_Branch(string loginname, string username, string CompanyNAme,string BranchName, string BranchAddress, string PhoneNo, string EmailId, string lat, string log, string Arera, string chk1)
    {
       
          string[] result = new string[1]; string chk2 = "", chk3 = "", chk4 = "", chk5 = "",
            lat2 = "", log2 = "", lat3 = "", log3 = "", lat4 = "", log4 = "", lat5 = "", log5 = "";
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
           
        // Branch names are unique across all companies: an existing name stops the insert before
        // the company is even looked up.
        if (QueryWithParameters(Constr, "Select BranchId from Mst_branch  where Branch_Name=@BranchName", new Dictionary<string, object> { { "@BranchName", BranchName.Trim() } }).Rows.Count > 0)
        {
            result[0] = "this Branch Already Exist";
        }
        else
        {
            // The company is found by its name, and the branch cannot be created when no company
            // matches.
            DataTable dtCompanyId = QueryWithParameters(Constr, "Select CompanyId from mst_company  where companyname=@CompanyName", new Dictionary<string, object> { { "@CompanyName", CompanyNAme.Trim() } });
            if (dtCompanyId.Rows.Count > 0)
            {
                // The highest BranchId is read before the insert so the permission update below
                // knows whether to prefix a comma; the column is aliased branchid but DataRow
                // lookup ignores case, so "BranchId" still finds it.
                DataTable dt = Database.ExecuteTextDataTable(Constr, "select isnull(max(BranchId),0) as branchid from dbo.mst_Branch");
                // The company id is passed in two argument positions.
                int insertResult = TelreVo.BusinessObject.InsertMst_Branchandroid(BranchName, BranchAddress, PhoneNo, EmailId, int.Parse(dtCompanyId.Rows[0]["CompanyId"].ToString()), int.Parse(dtCompanyId.Rows[0]["CompanyId"].ToString()), Constr);

                try
                {
                    // Location fields are written afterwards by branch name. The extra coordinate
                    // and check slots numbered 2 to 5 are always blank here, and a failure is
                    // ignored, so the branch still reports "Inserted".
                    ExecuteWithParameters(Constr, "update   mst_branch set   lat =@lat,log=@log,Arera=@Arera,chk1=@chk1, chk2=@chk2,chk3=@chk3,chk4=@chk4,chk5=@chk5,lat2=@lat2, log2=@log2, lat3=@lat3, log3=@log3, lat4=@lat4, log4 =@log4 ,lat5=@lat5, log5=@log5  where branch_name=@BranchName", new Dictionary<string, object>
                    {
                        { "@lat", lat },
                        { "@log", log },
                        { "@Arera", Arera },
                        { "@chk1", chk1 },
                        { "@chk2", chk2 },
                        { "@chk3", chk3 },
                        { "@chk4", chk4 },
                        { "@chk5", chk5 },
                        { "@lat2", lat2 },
                        { "@log2", log2 },
                        { "@lat3", lat3 },
                        { "@log3", log3 },
                        { "@lat4", lat4 },
                        { "@log4", log4 },
                        { "@lat5", lat5 },
                        { "@log5", log5 },
                        { "@BranchName", BranchName }
                    });
                }
                catch (Exception ex)
                {

                }
                if (dt.Rows.Count > 0)
                {
                     
                        // Same append rule as Insert_Company: no comma for the first branch, a
                        // leading comma otherwise, applied to the row with user_id 1.
                        if (dt.Rows[0]["BranchId"].ToString() == "0")
                        {
                            string strg = "Update dbo.mst_user set Branch_per=Branch_per+convert(varchar(2),(select Max(BranchId) from dbo.Mst_Branch)) where user_id=1";
                            Database.ExecuteText(Constr, strg);
                        }
                        else
                        {
                            string strg = "Update dbo.mst_user set Branch_per=Branch_per+','+convert(varchar(2),(select Max(BranchId) from dbo.Mst_Branch)) where user_id=1";
                            Database.ExecuteText(Constr, strg);
                        }                 
                  
                }
                result[0] = "Inserted";
            }
            else
            {
                result[0] = "Create Company First";
            }
        }
          
        return result;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] update_Branch(string loginname, string username, string CompanyID, string BranchID, string BranchName, string BranchAddress, string PhoneNo,
       string EmailId, string lat, string log, string Arera, string chk1)
    {
         string chk2 = "", chk3 = "", chk4 = "", chk5 = "",
              lat2 = "", log2 = "", lat3 = "", log3 = "", lat4 = "", log4 = "",
              lat5 = "", log5 = "";
        string[] result = new string[1];
        // Commas in the address become spaces before anything is stored.
        BranchAddress = BranchAddress.Replace(",", " ");
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        // Normalizes a degree-minute-second string into a compact value. For example, 12° 58' 17"
        // loses its apostrophes and spaces to give 12°5817", the degree sign becomes a dot to give
        // 12.5817", and the trailing quote is then cut to leave 12.5817.
        lat = lat.Replace("'", "");
        lat = lat.Replace(" ", "");
        lat = lat.Replace("°", ".");
        lat = lat.Replace("\"\"", "");
        // When any double quote remains, the last character is removed, whether or not that
        // character is the quote.
        try { if (lat.Contains('"')) lat = lat.Remove(lat.Length - 1); }
        catch (Exception ex) { }

        // Longitude gets the same cleanup, except that doubled quotes are not removed first.
        log = log.Replace("'", "");
        log = log.Replace(" ", "");
        log = log.Replace("°", ".");
        try { if (log.Contains('"')) log = log.Remove(log.Length - 1); }
        catch (Exception ex) { }
        // When a branch with this name exists, its stored BranchId and CompanyId replace the ids
        // the caller passed, so the update targets the row found by name.
        DataTable dtcomapnybranch = QueryWithParameters(Constr, "select BranchId,CompanyId from mst_branch where Branch_Name=@BranchName", new Dictionary<string, object> { { "@BranchName", BranchName.Trim() } });
        if (dtcomapnybranch.Rows.Count > 0)
        {
            BranchID = dtcomapnybranch.Rows[0]["BranchID"].ToString();
            CompanyID = dtcomapnybranch.Rows[0]["CompanyId"].ToString();
        }
        try
        {
            BranchAddress = BranchAddress.Replace(",", "");
            // All fields, including the blank extra slots, are overwritten on the row matching the
            // trimmed BranchID; a BranchID that matches nothing updates no rows and still reports
            // success.
            ExecuteWithParameters(Constr, "update   Mst_branch  set  CompanyID=@CompanyID,Branch_Name=@BranchName,PhoneNo=@PhoneNo,EmailId=@EmailId,  Address=@Address, lat =@lat,log=@log,Arera=@Arera,chk1=@chk1, chk2=@chk2,chk3=@chk3,chk4=@chk4,chk5=@chk5,lat2=@lat2, log2=@log2, lat3=@lat3, log3=@log3, lat4=@lat4, log4 =@log4 ,lat5=@lat5, log5=@log5 where BranchID=@BranchID ", new Dictionary<string, object>
            {
                { "@CompanyID", CompanyID },
                { "@BranchName", BranchName },
                { "@PhoneNo", PhoneNo },
                { "@EmailId", EmailId },
                { "@Address", BranchAddress },
                { "@lat", lat },
                { "@log", log },
                { "@Arera", Arera },
                { "@chk1", chk1 },
                { "@chk2", chk2 },
                { "@chk3", chk3 },
                { "@chk4", chk4 },
                { "@chk5", chk5 },
                { "@lat2", lat2 },
                { "@log2", log2 },
                { "@lat3", lat3 },
                { "@log3", log3 },
                { "@lat4", lat4 },
                { "@log4", log4 },
                { "@lat5", lat5 },
                { "@log5", log5 },
                { "@BranchID", BranchID.Trim() }
            });
            result[0] = "Branch Successfully update";
        }
        catch (Exception ex)
        {
            result[0] = ex.Message.ToString();
        }
        return result;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Delete_Branch(string loginname, string username, string BranchID)
    { 
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        string strdata = "";
        try
        {
            // Deletes by id only; any database error, such as one raised by a constraint, is
            // returned as message text.
            ExecuteWithParameters(Constr, "Delete from Mst_Branch where BranchID=@BranchID", new Dictionary<string, object> { { "@BranchID", BranchID } });
            strdata = "Branch Deleted";
        }
        catch (Exception ex)
        {
            strdata = ex.Message.ToString();
        }
        return strdata;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Delete_Company(string loginname, string username, string CompanyID)
    {
        string Constr = "";
        if (loginname == "9000000000")
        {
            Constr = setcon();
        }
        else
        {
            Constr = setcon_Multiuser(loginname.Trim());
        }
        string strdata = "";
        try
        {
            // Removes the company row by id. Ids in mst_user company_per lists are not touched,
            // and errors are returned as message text.
            ExecuteWithParameters(Constr, "Delete from Mst_Company where CompanyID=@CompanyID", new Dictionary<string, object> { { "@CompanyID", CompanyID } });
            strdata = "Branch Deleted";
        }
        catch (Exception ex)
        {
            strdata = ex.Message.ToString();
        }
        return strdata;
    }
}
