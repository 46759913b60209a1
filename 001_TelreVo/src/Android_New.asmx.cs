/*
 * Exposes JSON-over-GET web methods that check for duplicate sign-up details, resolve a tenant
 * database from a corporate login name, and authenticate admins or employees against that tenant
 * database, plus logout, photo lookup and error logging. Each login-style method branches on the
 * same fixed key value: that key uses the main SqlConnFkWeb database directly, and any other login
 * name goes through setcon_Multiuser, which reads the tenant's SQLconstr from User_Info in the
 * main database. State is shared through statics on Database (_WF_APPLICATION and the
 * Connectionstrings cache) and WebSocketLoader (devicemodel, Useraccess). When a stored procedure
 * or column is missing, the code creates it after the first failure and then retries the call.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Linq;
using System.Data;
using System.Web.UI;
using System.Configuration;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Web.Script.Serialization;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;



[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public partial class Android_New : System.Web.Services.WebService
{


    /// <summary>
    /// Left-pads the text with zeros up to maxlength characters. For example, "42" with maxlength 5
    /// gives a padCount of 3 and returns "00042".
    /// </summary>
    string sReplicate(string sVal, int maxlength)
    {

        int padCount = 0; string padding = "";

        // When the text is already longer than maxlength, padCount is negative, the loop never
        // runs, and the trimmed text comes back unpadded.
        padCount = maxlength - (sVal.ToString().Length);


        for (int i = 0; i < padCount; i++)
        {

            padding = padding + "0";
        }

        return padding + sVal.ToString().Trim();

    }

    /// <summary>
    /// Opens a fresh connection for each call, runs one parameterized non-query, and returns the
    /// affected row count. Connection and command errors are not caught here, so they reach the
    /// caller.
    /// </summary>
    private static int ExecuteTextWithParams(string constr, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        {
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }

    #region "CHECK LICENCE"

    /// <summary>
    /// Returns false once the free subscription period recorded in User_Info has run out for this
    /// domain. It returns true when the check is switched off or when no User_Info row matches the
    /// domain.
    /// </summary>
    private bool Liccheck(string loginName)
    {
        bool brtn = true;
        // Assigns the shared static connection string, which VarifyEmail and VarifyPhone later
        // read.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.Trim();
         
            // The "showpricelist" connection-string entry works as an on/off switch. Only the
            // value "1" turns on the expiry check.
            if (ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
            {
                DataTable dt = new DataTable();
                // DiffDate is the whole number of days from On_Date to today, so it grows by one
                // each day after the subscription start.
                dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select DATEDIFF(day,convert(char(10),On_Date,101),getdate()) AS DiffDate,convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,freesub_month from User_Info where  Domain=@Domain", new SqlParameter[] { new SqlParameter("@Domain", loginName.Trim()) });
                if (dt.Rows.Count > 0)
                {
                    int DiffDate = int.Parse(dt.Rows[0]["DiffDate"].ToString().Trim());
                    // Account type "0" first refreshes the user count and may recompute the free
                    // months before the expiry test.
                    if (dt.Rows[0]["Account_type"].ToString().Trim() == "0")
                    {
                        // Counts active employees in the tenant database that setcon_Multiuser
                        // resolves for this login name. ISNULL keeps the count at 0 when there are
                        // none.
                        string smvlEMp = Database.ExecuteTextDataTable(setcon_Multiuser(loginName.Trim()), "Select  isnull(count(Empid),0)   as totalEmployee from dbo.mst_employee where Active=1").Rows[0]["totalEmployee"].ToString();


                        try
                        {
                            try
                            {
                                // Stores the employee count back in User_Info.totaluser. A failure
                                // here is ignored so the licence check can still go on.
                                ExecuteTextWithParams(Database._WF_APPLICATION, " update  user_info set totaluser=@totaluser  where Domain =@Domain ", new SqlParameter("@totaluser", smvlEMp), new SqlParameter("@Domain", loginName));
                            }
                            catch (Exception)
                            {
                            }
                            // When the start date equals the creation date, the free months are
                            // chosen by head count: more than 25 active employees gives 2 months,
                            // otherwise 12. These values change only the in-memory row and are
                            // never written back.
                            if (dt.Rows[0]["OnDate"].ToString().Trim() == dt.Rows[0]["CreateDate"].ToString().Trim())
                            {
                                if (int.Parse(smvlEMp) > 25)
                                {
                                    dt.Rows[0]["freesub_month"] = "2";
                                    dt.Rows[0]["users"] = ConfigurationManager.ConnectionStrings["freesub_employee"].ConnectionString.Trim();
                                }

                                else
                                {
                                    dt.Rows[0]["freesub_month"] = "12";
                                    dt.Rows[0]["users"] = "25";
                                }
                            }
                        }


                        catch (Exception)
                        {
                        }




                        // Account type "0" counts 32 days per month. For example, 12 months with
                        // DiffDate 400 gives 384 - 400 = -16, which is not positive, so the
                        // licence is reported as expired.
                        if ((int.Parse(dt.Rows[0]["freesub_month"].ToString()) * 32 - DiffDate) <= 0)
                        {
                            brtn = false;
                        }
                    }

                    else
                    {
                        // Other account types count 31 days per month. For example, 2 months with
                        // DiffDate 50 gives 62 - 50 = 12, so the licence is still valid.
                        if ((int.Parse(dt.Rows[0]["freesub_month"].ToString()) * 31 - DiffDate) <= 0)
                        {
                            brtn = false;
                        }
                    }

                }
            }
            else
            {
                brtn = true;
            }
        
        return brtn;
    }

    /// <summary>
    /// Gets the remaining licence days from Database.Liccheck when Database.ismultiusers is "1",
    /// and from the local-host check otherwise. It adds a 3-day margin and drops the fraction.
    /// </summary>
    private double Liccheckdays(string loginName)
    {
        double lt = -10;

        if (Database.ismultiusers == "1")
        {
            lt = Database.Liccheck(loginName) + 3;
        }
        else
        {
            lt = Database.checklicday_LocalHost() + 3;
        }
        // Rounds down after adding the margin. For example, 4.7 remaining days becomes 7.7 and
        // then 7.
        lt = Convert.ToInt32(Math.Floor(lt));

        return lt;
    }

    #endregion

    #region "SQLCONN SETTING"

    /// <summary>
    /// Returns the main SqlConnFkWeb connection string without trimming. The fixed-key login paths
    /// use it directly as their working database.
    /// </summary>
    public string setcon()
    {


        return ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

    }




    /// <summary>
    /// Posts one admin-login record to a fixed cloud endpoint after a successful admin login in
    /// Login. Every failure is swallowed so that the login result never depends on this call.
    /// </summary>
    private void upload_dataindorbetro(string corporateid, string userName, string constr, string user_email, string user_phone)
    {
        // The fixed key value never posts anything.
        if (corporateid.Trim() == "5550100500")
        {
        }
        else
        {
            // Posting happens only when the "IsRealtimeCloud" connection-string entry is exactly
            // "1".
            if (ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
            {
                try
                {


                    string origin = "Lorlerio";
                    string Login_Date = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    string user_role = "Admin";
                    string password_match = "1";
                    string total_user = "1";
                    try
                    {
                        // Counts active employees in the tenant database. If the query fails,
                        // total_user keeps its default of "1".
                        total_user = Database.ExecuteTextDataTable(constr, "select isnull (count(empid),0) as empid from mst_employee where active=1").Rows[0]["empid"].ToString();
                    }
                    catch (Exception ex)
                    {
                    }

                    string user_device = "Mobile";
                    // Builds the JSON body by plain string concatenation, with role, password
                    // match and device all fixed values. The response text is discarded.
                    SendAnSMSMessage("{\"origin\":\"" + origin + "\",\"corporate_id\":\"" + corporateid + "\",\"login_datetime\":\"" + Login_Date + "\",\"user_name\":\"" + userName + "\",\"user_role\":\"" + user_role + "\",\"password_match\":\"" + password_match + "\",\"total_users\":\"" + total_user + "\",\"user_IP\":\"192.168.1.12\",\"user_device\":\"" + user_device + "\",\"user_email\":\"" + user_email + "\",\"user_phone\":\"" + user_phone + "\"}", "https://cloudlogin.example/api/cloud/v2/cloudlogin.php");

                }
                catch (Exception ex)
                {
                }
            }
        }

    }

    /// <summary>
    /// Sends the data as a JSON POST to the url and returns the response body. On any failure it
    /// returns the exception message instead, so a caller cannot tell a body from an error by the
    /// return type.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {



        string returnString = "";
        try
        {




            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            // The timeout is 3000 milliseconds, which caps how long a login can wait on this
            // remote call.
            httpWebRequest.Timeout = 3000;

            httpWebRequest.ContentType = "application/json";

            // Disposing the writer closes the request stream, which finishes the body before
            // GetResponse sends the request.
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(data);
            }

            var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
            {
                returnString = streamReader.ReadToEnd();
            }
        }

        catch (Exception ex)
        {
            // The error text takes the place of the response body in the return value.
            returnString = ex.Message.ToString();
        }


        return returnString;
    }


    /// <summary>
    /// Earlier resolver, not called from this class; the methods here call setcon_Multiuser. It
    /// returns the tenant SQLconstr for a domain, or an empty string when no row matches.
    /// </summary>
    public string setcon_Multiuser_old(string loginname)
    {
        loginname = loginname.Trim();

        string constr = "";

        var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(aWebConfig);

        // Device model 3 also requires AppAccess=1 on the User_Info row.
        if (WebSocketLoader.devicemodel == 3)
        {
            try
            {
                DataTable ds1 = new DataTable();

                ds1 = Database.ExecuteTextDataTable(aWebConfig, "Select SQLconstr,Domain   from User_Info where   companyPhone is not null and  Domain=@Domain and AppAccess=1 and Active=1", new SqlParameter[] { new SqlParameter("@Domain", loginname.Trim()) });
                if (ds1.Rows.Count > 0)
                {

                    constr = ds1.Rows[0]["SQLconstr"].ToString();
                }
                else
                {
                    constr = "";
                }
            }
            catch (Exception ex)
            {
                // Any failure of the lookup is handled by trying to add the AppAccess column, and
                // constr stays empty for this call.
                Database.ExecuteText(aWebConfig, "Alter Table User_Info Add  AppAccess int");
            }
        }
        else
        {
            try
            {
                // Other device models first try the static Connectionstrings cache, which is keyed
                // by the trimmed login name.
                if (Database.Connectionstrings.ContainsKey(loginname))
                {
                    try
                    {
                        String conn = "";
                        Database.Connectionstrings.TryGetValue(loginname, out conn);
                        constr = conn;
                    }
                    catch (Exception ex)
                    {
                    }

                }
                else
                {
                    DataTable ds1 = null;


                    ds1 = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "Select SQLconstr,Domain, on_date,CreateDate  from User_Info where   companyPhone is not null and  Domain=@Domain  and Active=1", new SqlParameter[] { new SqlParameter("@Domain", loginname.Trim()) });
                    try
                    {
                        // Stamps Lastlogin for the domain only when the cache misses. A failure to
                        // update is ignored.
                        ExecuteTextWithParams(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "update user_info  set  Lastlogin=getdate()  where domain=@Domain", new SqlParameter("@Domain", loginname.Trim()));
                    }
                    catch (Exception ex)
                    {

                    }

                    // Only a found connection string is cached, so an unknown domain is looked up
                    // again on every call.
                    if (ds1.Rows.Count > 0)
                    { constr = ds1.Rows[0]["SQLconstr"].ToString(); Database.Connectionstrings.Add(loginname, constr); }


                }
            }
            catch (Exception ex)
            {
            }
        }



        return constr;
    }

    /// <summary>
    /// Resolves the tenant connection string for a login name. It returns the SQLconstr, the
    /// sentinel "APP_Access=NO" when device model 3 is denied access, or an empty string when
    /// nothing is found or an unhandled error occurs.
    /// </summary>
    public string setcon_Multiuser(string loginname)
    {
        loginname = loginname.Trim();
        string constr = "";
        var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Device model 3 reads User_Info directly and adds the AppAccess=1 condition.
        if (WebSocketLoader.devicemodel == 3)
        {
            try
            {
                string query = "SELECT SQLconstr FROM User_Info WHERE companyPhone IS NOT NULL AND Domain = @Domain AND AppAccess = 1 AND Active = 1";

                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@Domain", loginname)
                };

                DataTable ds1 = Database.ExecuteTextDataTable(aWebConfig, query, parameters);

                if (ds1.Rows.Count > 0)
                {
                    constr = ds1.Rows[0]["SQLconstr"].ToString();
                }
                else
                {
                    // This sentinel is 13 characters long, so LoginNew sees it as a short value
                    // and reports a missing app permission.
                    constr = "APP_Access=NO";
                }
            }
            catch (SqlException sqlEx)
            {
                // A missing AppAccess column is detected from the error message text. The column
                // is then added with default 1, but this call still returns the denial sentinel.
                if (sqlEx.Message.Contains("Invalid column name 'AppAccess'"))
                {
                    try
                    {
                        Database.ExecuteText(aWebConfig, "ALTER TABLE User_Info ADD AppAccess INT DEFAULT 1");
                    }
                    catch (Exception) { }
                    constr = "APP_Access=NO";
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            // Cache handling
            try
            {
                // Other device models call Insert_setcon_Multiuser on the main database. The
                // procedure both selects the SQLconstr and updates Lastlogin, so every call
                // touches the database even when the cache already holds the domain.
                using (SqlConnection conn = new SqlConnection(aWebConfig))
                {
                    using (SqlCommand cmd = new SqlCommand("Insert_setcon_Multiuser", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@Domain", loginname);

                        conn.Open();
                        // The procedure wraps the result in ISNULL(..., ''), so an unknown domain
                        // yields an empty string rather than null.
                        object result = cmd.ExecuteScalar();
                        if (result != null)
                        {
                            constr = result.ToString();
                        }
                    }
                }

                // The cache is only written here, never read. The ContainsKey check stops
                // Dictionary.Add from throwing on a duplicate key.
                if (!string.IsNullOrEmpty(constr) && !Database.Connectionstrings.ContainsKey(loginname))
                {
                    Database.Connectionstrings.Add(loginname, constr);
                }
            }
            catch (SqlException sqlEx)
            {
                // Only this exact message triggers the create-and-retry path. Any other
                // SqlException leaves constr empty.
                if (sqlEx.Message.ToString() == "Could not find stored procedure 'Insert_setcon_Multiuser'.")
                {
                    try
                    {
                        // The procedure copies the lookup rules of the old inline query (non-null
                        // companyPhone, matching Domain, Active=1) and takes the first match. It
                        // returns an empty string when no row matches.
                        string createProc = @"
                                CREATE PROCEDURE [dbo].[Insert_setcon_Multiuser]
                                    @Domain NVARCHAR(100)
                                AS
                                BEGIN
                                    SET NOCOUNT ON;

                                    DECLARE @SQLconstr NVARCHAR(MAX);

                                    SELECT TOP 1 @SQLconstr = SQLconstr
                                    FROM User_Info
                                    WHERE companyPhone IS NOT NULL
                                      AND Domain = @Domain
                                      AND Active = 1;

                                    BEGIN TRY
                                        UPDATE User_Info
                                        SET Lastlogin = GETDATE()
                                        WHERE Domain = @Domain;
                                    END TRY
                                    BEGIN CATCH
                                        -- Ignore errors
                                    END CATCH

                                    SELECT ISNULL(@SQLconstr, '') AS SQLconstr;
                                END
                                ";

                        using (SqlConnection conn = new SqlConnection(aWebConfig))
                        {
                            using (SqlCommand cmd = new SqlCommand(createProc, conn))
                            {
                                conn.Open();
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // Retry the procedure call
                        using (SqlConnection conn = new SqlConnection(aWebConfig))
                        {
                            using (SqlCommand cmd = new SqlCommand("Insert_setcon_Multiuser", conn))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                cmd.Parameters.AddWithValue("@Domain", loginname);

                                conn.Open();
                                object result = cmd.ExecuteScalar();
                                if (result != null)
                                {
                                    constr = result.ToString();
                                }
                            }
                        }

                        // After the one retry, the cache is filled under the same non-empty and
                        // no-duplicate rules as the first attempt.
                        if (!string.IsNullOrEmpty(constr) && !Database.Connectionstrings.ContainsKey(loginname))
                        {
                            Database.Connectionstrings.Add(loginname, constr);
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception)
            {
            }
        }

        return constr;
    }
    #endregion

    #region "VERIFY DOMAIN AND PHONE API"

    /// <summary>
    /// Returns "1" when no User_Info row already has this CompanyEmail, and a message string
    /// otherwise.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string VarifyEmail(string Email, int isOEM)
    {
        string res = "1";
        var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // Queries through Database._WF_APPLICATION, the shared static that Liccheck,
        // Login_fromMobile and Database itself may assign. The main-database value comes from
        // whichever of those last set it.
        if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select CompanyEmail from user_info Where CompanyEmail=@Email", new SqlParameter[] { new SqlParameter("@Email", Email.Trim()) }).Rows.Count > 0)
        {
            res = "This Email Id Already Exist please try Another";
        }

        return res;
    }


    /// <summary>
    /// Returns "1" when no User_Info row already has this CompanyPhone, and a message string
    /// otherwise. It reads the same shared static connection as VarifyEmail.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string VarifyPhone(string Email, string Phone, int isOEM)
    {
        string res = "1";
        var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        if (Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select CompanyEmail from user_info Where CompanyPhone=@Phone", new SqlParameter[] { new SqlParameter("@Phone", Phone.Trim()) }).Rows.Count > 0)
        {
            res = "This Phone No. Already Exist please try Another";
        }

        return res;
    }

    #endregion

    #region "(LOGIN) SCREEN 03"

    /// <summary>
    /// Maps a phone number to its corporate domain. It returns ["1", domain, "User Found"] only
    /// when exactly one distinct domain matches.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Login_fromMobile(string txtphone, string Otp, string keys)
    {
        string[] result = new string[3];

        // When keys is not the fixed value, the three slots are returned as nulls.
        if (keys == "5550100500")
        {
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;



            var dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select Distinct domain from  user_info where companyphone=@Phone", new SqlParameter[] { new SqlParameter("@Phone", txtphone.Trim()) });
            if (dt.Rows.Count > 0)
            {
                // A phone shared by two or more domains is treated as not found, because the
                // domain would be ambiguous.
                if (dt.Rows.Count > 1)
                {
                    result[0] = "0";
                    result[1] = "";
                    result[2] = "User Not Found";
                }
                else
                {
                    result[0] = "1";
                    result[1] = dt.Rows[0]["domain"].ToString();
                    result[2] = "User Found";
                }
            }
            else
            {
                result[0] = "0";
                result[1] = "";
                result[2] = "User Not Found";
            }
        }
        return result;
    }

    #endregion

    #region "LOGIN API Authentication Web API"

    /// <summary>
    /// Earlier seven-slot login with inline queries. Slot 0 is the status, 1 the user type, 2 the
    /// name, 3 the permission flag, 4 the database name, 5 ActiveGeo and 6 a message, and failure
    /// fills slots 0 to 5 with "no".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    
    public string[] LoginNew_old(string loginname, string username, string pwd)
    {
        string databaseName = "";
        string[] result = new string[7];
        string constr = "";



        if (loginname == "5550100500")
        {
            constr = setcon();
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);
            databaseName = builder.InitialCatalog;
            // On the fixed-key path, login also requires WebSocketLoader.Useraccess to be
            // "yeswillwork_mobile".
            if (WebSocketLoader.Useraccess != "yeswillwork_mobile")
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                result[6] = "Sorry, you don't have a license to access this mobile application";
                return result;
            }

        }
        else
        {

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
            string main = builder.InitialCatalog;
            constr = setcon_Multiuser(loginname.Trim());
            // A resolved connection string of 50 characters or fewer, including the empty string,
            // counts as an unknown corporate id.
            if (constr.Length <= 50)
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                result[6] = "Sorry, this corporate id not found in our Database!";
                return result;
            }
        }

        try
        {
            DataTable userIds = null;

            try
            {
                // If mst_User cannot be read, the exception message is returned in slot 6.
                userIds = Database.ExecuteTextDataTable(constr, "Select user_id from  mst_User");
            }
            catch (Exception ex)
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                result[6] = ex.Message.ToString();
                return result;
            }

            // An empty mst_User table is reported the same way as bad credentials.
            if (userIds.Rows.Count <= 0)
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                result[6] = "Invalid User Name Or password";
                return result;
            }

            string Userlogin_id = string.Empty;
            string user_password = string.Empty;

            Userlogin_id = username.Trim();
            user_password = pwd.Trim();

            // Admin accounts in mst_user are checked first. Employees are checked only when no
            // admin row matches.
            DataTable adminRows = Database.ExecuteTextDataTable(constr, "select User_Name,per,email,Mobile from  mst_user where  user_login_id=@username and user_password=@pwd", new SqlParameter[] { new SqlParameter("@username", Userlogin_id), new SqlParameter("@pwd", user_password) });

            if (adminRows.Rows.Count > 0)
            {
                string email = adminRows.Rows[0]["email"].ToString();
                string mobile = adminRows.Rows[0]["Mobile"].ToString();

                result[0] = "1";
                result[1] = "Admin";
                result[2] = adminRows.Rows[0]["User_Name"].ToString();
                // Slot 3 becomes "1" when the per text contains "32" anywhere. For example, "5,32"
                // and "132" both give "1".
                if (adminRows.Rows[0]["per"].ToString().Contains("32"))
                {
                    result[3] = "1";
                }
                else
                {
                    result[3] = "0";
                }

                result[4] = databaseName.ToString();
                result[5] = "";
                result[6] = "Admin login successful";
            }
            else
            {
                // Employees must match empcode and pwd and also be active. Slot 5 carries their
                // ActiveGeo value.
                DataTable employeeRows = Database.ExecuteTextDataTable(constr, "Select Empname,ActiveGeo from mst_Employee where empcode = @username and pwd = @pwd     and active=1", new SqlParameter[] { new SqlParameter("@username", username.Trim()), new SqlParameter("@pwd", pwd.Trim()) });

                if (employeeRows.Rows.Count > 0)
                {
                    result[0] = "1";
                    result[1] = "Emp";
                    result[2] = employeeRows.Rows[0]["Empname"].ToString();
                    result[3] = "0";
                    result[4] = databaseName.ToString();
                    result[5] = employeeRows.Rows[0]["ActiveGeo"].ToString();
                    result[6] = "welcome  :" + employeeRows.Rows[0]["Empname"].ToString() + " login successful";
                }
                else
                {
                    result[0] = "no";
                    result[1] = "no";
                    result[2] = "no";
                    result[3] = "no";
                    result[4] = "no";
                    result[5] = "no";
                    result[6] = "Invalid User Name Or password";
                }

            }
        }
        catch (Exception ex)
        {
        }


        return result;
    }



    /// <summary>
    /// Current seven-slot login with the same slot layout as LoginNew_old. All credential checks
    /// are delegated to the Insert_LoginNewram stored procedure in the target database.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string[] LoginNew(string loginname, string username, string pwd)
    {
        string[] result = new string[7];
        string constr = "";
        string databaseName = "";

        if (loginname == "5550100500")
        {
            constr = setcon();
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);
            databaseName = builder.InitialCatalog;
        }
        else
        {
            SqlConnectionStringBuilder mainBuilder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
            string main = mainBuilder.InitialCatalog;
            constr = setcon_Multiuser(loginname.Trim());

            // Short results are split into two cases: the exact "APP_Access=NO" sentinel gets a
            // permission message, and anything else of 50 characters or fewer is an unknown
            // corporate id.
            if (constr.Length <= 50)
            {
                if (constr == "APP_Access=NO")
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        result[i] = "no";
                    }
                    result[6] = "Sorry, you Dont have Mobile Application Permission!";
                    return result;
                }
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                result[6] = "Sorry, this corporate id not found in our Database!";
                return result;
            }
        }

        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);
            string connDatabaseName = builder.InitialCatalog;

            bool loginFound = false;

            // First attempt: Try to use the stored procedure
            using (SqlConnection conn = new SqlConnection(constr))
            {
                // The procedure takes the trimmed username, password and login name. Its result
                // sets carry Status, UserType, User_Name, Per, Catalog, ActiveGeo, Message, email
                // and Mobile.
                using (SqlCommand cmd = new SqlCommand("Insert_LoginNewram", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@username", username.Trim());
                    cmd.Parameters.AddWithValue("@pwd", pwd.Trim());
                    cmd.Parameters.AddWithValue("@loginname", loginname.Trim());

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The procedure can return up to three result sets (admin, employee,
                        // failure). An empty admin set still comes back as a result set, so the
                        // loop moves on with NextResult until the first set that has a row.
                        do
                        {
                            if (reader.Read())
                            {
                                result[0] = reader["Status"].ToString();
                                result[1] = reader["UserType"].ToString();
                                result[2] = reader["User_Name"].ToString();
                                result[3] = reader["Per"].ToString();
                                // Slot 4 carries the database name only for the fixed key; tenant
                                // logins get an empty string.
                                if (loginname == "5550100500")
                                {
                                    result[4] = reader["Catalog"]?.ToString() ?? connDatabaseName;
                                }
                                else
                                {
                                    result[4] = ""; 
                                }
                              
                                result[5] = reader["ActiveGeo"].ToString();
                                result[6] = reader["Message"].ToString();

                                // Extract additional fields from the reader
                                string email = reader["email"]?.ToString();
                                string mobile = reader["Mobile"]?.ToString();

                                loginFound = true;
                                break;
                            }
                        } while (reader.NextResult());
                    }
                }
            }

            // Reached when every result set was empty, for example if the procedure in the
            // database returns no rows.
            if (!loginFound)
            {
                for (int i = 0; i <= 5; i++)
                {
                    result[i] = "no";
                }
                result[6] = "Invalid login details or user not found";
            }
        }
        catch (SqlException ex)
        {
            // A missing procedure is detected by its exact message. The code then creates it in
            // the tenant database and repeats the whole login.
            if (ex.Message.ToString() == "Could not find stored procedure 'Insert_LoginNewram'.")
            {
                // First, try to create the stored procedure
                try
                {
                    // The procedure mirrors the inline logic: the admin match is tested first, and
                    // the permission flag is '1' when per contains '32'. Employees are tried only
                    // when @@ROWCOUNT shows no admin row, and a final set of 'no' values is
                    // returned when neither matches.
                    string createProc = @"
                CREATE PROCEDURE [dbo].[Insert_LoginNewram]
                    @username NVARCHAR(100),
                    @pwd NVARCHAR(100),
                    @loginname NVARCHAR(100)
                AS
                BEGIN
                    SET NOCOUNT ON;

                    SELECT 
                        '1' AS Status,
                        'Admin' AS UserType,
                        User_Name,
                        CASE WHEN CHARINDEX('32', per) > 0 THEN '1' ELSE '0' END AS Per,
                        DB_NAME() AS Catalog,
                        '' AS ActiveGeo,
                        'Admin login successful' AS Message,
                        ISNULL(email, '') AS email,
                        ISNULL(Mobile, '') AS Mobile
                    FROM mst_user 
                    WHERE user_login_id = @username AND user_password = @pwd;

                    IF @@ROWCOUNT = 0
                    BEGIN
                        SELECT 
                            '1' AS Status,
                            'Emp' AS UserType,
                            Empname AS User_Name,
                            '0' AS Per,
                            DB_NAME() AS Catalog,
                            ISNULL(ActiveGeo, '') AS ActiveGeo,
                            'Welcome: ' + Empname + ' login successful' AS Message,
                            '' AS email,
                            '' AS Mobile
                        FROM mst_Employee 
                        WHERE empcode = @username AND pwd = @pwd AND active = 1;

                        IF @@ROWCOUNT = 0
                        BEGIN
                            SELECT 
                                'no' AS Status,
                                'no' AS UserType,
                                'no' AS User_Name,
                                'no' AS Per,
                                'no' AS Catalog,
                                'no' AS ActiveGeo,
                                'Invalid User Name Or password' AS Message,
                                '' AS email,
                                '' AS Mobile;
                        END
                    END
                END";

                    // After a successful create, the recursive LoginNew call finds the procedure
                    // and takes the normal path. If the create fails, the error is returned in
                    // slot 6.
                    using (SqlConnection conn = new SqlConnection(constr))
                    {
                        using (SqlCommand cmd = new SqlCommand(createProc, conn))
                        {
                            conn.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Now retry the original call
                    return LoginNew(loginname, username, pwd);
                }
                catch (Exception ex2)
                {
                    for (int i = 0; i <= 5; i++)
                    {
                        result[i] = "no";
                    }
                    result[6] = "SP creation failed: " + ex2.Message;
                }
            }
            else
            {
                // Other SqlExceptions return their message in slot 6. Exceptions that are not
                // SqlException are not caught here and reach the caller.
                for (int i = 0; i <= 5; i++)
                {
                    result[i] = "no";
                }
                result[6] = ex.Message;
            }
        }

        return result;
    }


    /// <summary>
    /// Clears the stored DeviceToken for the user in either mst table. It returns 1 whether or not
    /// any row was updated.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public int Log_Out(string loginname, string username, string pwd, string UserType)
    {
        int a = 0;
        string constr = "";
        if (loginname == "5550100500")
        {
            constr = setcon();
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);
            string databaseName = builder.InitialCatalog;

            // "Admin" clears Mst_User by User_Login_Id and "User" clears Mst_Employee by Empcode.
            // Any other UserType changes nothing.
            if (UserType == "Admin")
            {
                ExecuteTextWithParams(constr, "update Mst_User set  DeviceToken ='' where  User_Login_Id=@username  ", new SqlParameter("@username", username ?? ""));
            }

            if (UserType == "User")
            {
                ExecuteTextWithParams(constr, "update Mst_Employee set  DeviceToken ='' where  Empcode=@username ", new SqlParameter("@username", username ?? ""));
            }
            a = 1;
        }
        else
        {

            var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(aWebConfig);
            // a is set to 1 before the domain lookup, so an unknown domain also returns 1.
            string main = builder.InitialCatalog; a = 1;


            DataTable ds1 = null;

            // This lookup reads User_Info directly and does not filter on Active, unlike
            // setcon_Multiuser. The update errors raised inside ExecuteTextWithParams are not
            // caught.
            ds1 = Database.ExecuteTextDataTable(aWebConfig, "Select SQLconstr,Domain from User_Info where  companyPhone is not null  and  Domain=@Domain", new SqlParameter[] { new SqlParameter("@Domain", loginname.Trim()) });
            if (ds1.Rows.Count > 0)
            {

                constr = ds1.Rows[0]["SQLconstr"].ToString();
                string trimmedLoginName = loginname.Trim();


                if (UserType == "Admin")
                {
                    ExecuteTextWithParams(constr, "update Mst_User set  DeviceToken ='' where  User_Login_Id=@username  ", new SqlParameter("@username", username ?? ""));
                }

                if (UserType == "User")
                {
                    ExecuteTextWithParams(constr, "update Mst_Employee set  DeviceToken ='' where  Empcode=@username ", new SqlParameter("@username", username ?? ""));
                }
            }

        }



        return a;
    }

    /// <summary>
    /// Six-slot login without a message slot, using inline queries. Slot 0 is the status, 1 the
    /// type, 2 the name, 3 the permission flag, 4 the database name and 5 ActiveGeo.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Login(string loginname, string username, string pwd)
    {
        string databaseName = "";
        string[] result = new string[6];
        string constr = "";



        if (loginname == "5550100500")
        {

            constr = setcon();

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(constr);

            databaseName = builder.InitialCatalog;

        }
        else
        {
            var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(aWebConfig);
            try
            {
                // Stamps Lastlogin before resolving the tenant, so a login name with no matching
                // tenant still gets the update. Failures are ignored.
                ExecuteTextWithParams(aWebConfig, "update user_info  set  Lastlogin=getdate()  where domain=@Domain", new SqlParameter("@Domain", loginname.Trim()));



            }
            catch (Exception ex)
            {

            }
            string main = builder.InitialCatalog;
            constr = setcon_Multiuser(loginname.Trim());
            // Only results of 10 characters or fewer, such as the empty string, are rejected here.
            // This is a lower cutoff than the 50 used by LoginNew.
            if (constr.Length <= 10)
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";

                return result;
            }
        }



        // Any exception escaping this block is swallowed, and the caller receives whatever slots
        // were already filled, possibly all null.
        try
        {
            DataTable userIds = null;
            try
            {
                userIds = Database.ExecuteTextDataTable(constr, "Select user_id from  mst_User");
            }

            catch (Exception ex)
            {


                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                return result;


            }


            if (userIds.Rows.Count <= 0)
            {
                result[0] = "no";
                result[1] = "no";
                result[2] = "no";
                result[3] = "no";
                result[4] = "no";
                result[5] = "no";
                return result;
            }

            string Userlogin_id = string.Empty;
            string user_password = string.Empty;

            Userlogin_id = username.Trim();
            user_password = pwd.Trim();


            DataTable adminRows = Database.ExecuteTextDataTable(constr, "select User_Name,per,email,Mobile from  mst_user where  user_login_id=@username and user_password=@pwd", new SqlParameter[] { new SqlParameter("@username", Userlogin_id), new SqlParameter("@pwd", user_password) });

            if (adminRows.Rows.Count > 0)
            {
                string email = adminRows.Rows[0]["email"].ToString();
                string mobile = adminRows.Rows[0]["Mobile"].ToString();
                // A successful admin login triggers the cloud login post before the result is
                // filled in.
                upload_dataindorbetro(loginname.Trim(), Userlogin_id.Trim(), constr, email, mobile);
                result[0] = "1";
                result[1] = "Admin";
                result[2] = adminRows.Rows[0]["User_Name"].ToString();
                // The same "32" substring rule as LoginNew_old sets the permission flag.
                if (adminRows.Rows[0]["per"].ToString().Contains("32"))
                {
                    result[3] = "1";
                }
                else
                {
                    result[3] = "0";
                }

                result[4] = databaseName.ToString();
                result[5] = "";
            }
            else
            {
                DataTable employeeRows = Database.ExecuteTextDataTable(constr, "Select Empname,ActiveGeo from mst_Employee where empcode = @username and pwd = @pwd and active=1", new SqlParameter[] { new SqlParameter("@username", username.Trim()), new SqlParameter("@pwd", pwd.Trim()) });

                if (employeeRows.Rows.Count > 0)
                {
                    result[0] = "1";
                    result[1] = "Emp";
                    result[2] = employeeRows.Rows[0]["Empname"].ToString();
                    result[3] = "0";
                    result[4] = databaseName.ToString();
                    result[5] = employeeRows.Rows[0]["ActiveGeo"].ToString();
                }
                else
                {
                    result[0] = "no";
                    result[1] = "no";
                    result[2] = "no";
                    result[3] = "no";
                    result[4] = "no";
                    result[5] = "no";
                }

            }

        }
        catch (Exception I)
        {

        }

        return result;
    }
    #endregion


    #region "(NOTIFICTION) SCREEN 10"

    /// <summary>
    /// Returns the Imagedata text of one Temprature_data row whose tran_machinerawpunch equals
    /// User_id, or an empty string when none match.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetNotificationPhoto(string loginname, string username, string Mobileno, string User_id)
    {
        string imageData = "";
        string constr = "";

        if (loginname == "5550100500")
        {
            constr = setcon();
        }
        else
        {
            var aWebConfig = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(aWebConfig);
            string main = builder.InitialCatalog;
            constr = setcon_Multiuser(loginname.Trim());
        }

        // A null User_id is sent as an empty string. Failures in the connection or query are not
        // caught.
        DataTable dt = Database.ExecuteTextDataTable(constr, "select top 1 Imagedata from Temprature_data where tran_machinerawpunch =@User_id", new SqlParameter[] { new SqlParameter("@User_id", User_id ?? "") });
        if (dt.Rows.Count > 0)
        {
            imageData = dt.Rows[0]["Imagedata"].ToString();
        }
        return imageData;
    }


    #endregion


    public static void SendErrorToText(string ex)
    {
        string blankLines = System.Environment.NewLine + System.Environment.NewLine;
        try
        {
            string path = "d://Error//";
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            // The file name is the current day in day-month-two-digit-year form, so every call on
            // the same day appends to one file.
            path = path + DateTime.Today.ToString("ddMMyy") + ".txt";
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
            using (StreamWriter sw = File.AppendText(path))
            {
                sw.WriteLine(ex);
                // blankLines already holds two line breaks, so WriteLine adds a third and leaves
                // blank space between entries.
                sw.WriteLine(blankLines);
                sw.Flush();
                sw.Close();
            }
        }
        catch (Exception ex1)
        {
            // The exception text is computed but not kept, so logging failures leave no trace.
            ex1.ToString();
        }
    }
}
