/*
 * Exposes JSON-over-GET web methods for a mobile attendance client: login checks, device token
 * registration and clearing, password recovery, fingerprint enrollment storage and sync, punch
 * photos and GPS attendance punches. Most methods first pick a connection string. A fixed
 * loginname value selects the master "SqlConnFkWeb" string through setcon. Any other value is
 * treated as a domain and resolved by setcon_Multiuser, which reads User_Info in the master
 * database and caches the result in Database.Connectionstrings. SQL is built as text with user
 * input passed through SqlText, then run by the Database helpers. Some methods assign the static
 * Database._WF_APPLICATION1 or _WF_APPLICATION, and VarifyEmail and VarifyPhone read
 * _WF_APPLICATION1 without assigning it.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data;
using System.IO;
using System.Web.Configuration;
using System.Configuration;
using Google.Apis.Auth.OAuth2;
using Newtonsoft.Json;
using System.Net.Mail;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Net.Security;
using System.Drawing;
using System.Drawing.Imaging;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public partial class Android : System.Web.Services.WebService
{
    /// <summary>
    /// Left-pads sVal with zeros up to maxlength, e.g. "42" with maxlength 5 gives n = 3 and
    /// "00042". The pad count uses the untrimmed length but the trimmed value is appended, so " 42"
    /// with maxlength 5 gives only two zeros, "0042". When sVal is already maxlength or longer, n
    /// is zero or negative, the loop does not run and the trimmed value comes back unpadded.
    /// </summary>
    private string sReplicate(string sVal, int maxlength)
    {
        int n;
        string sReplicate = "";
        n = maxlength - (sVal.ToString().Length);
        for (int i = 0; i < n; i++)
        {
            sReplicate = sReplicate + "0";
        }
        return sReplicate + sVal.ToString().Trim();
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a single-quoted SQL literal, e.g.
    /// O'Neil becomes O''Neil. A null input stays null, and C# string concatenation turns that null
    /// into an empty string, so the query gets ''.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }


    /// <summary>
    /// Returns false only when the subscription period for this domain has run out. It returns true
    /// when the "showpricelist" setting is anything but "1", and also when no User_Info row matches
    /// the domain.
    /// </summary>
    private bool Liccheck(string loginName)
    {
        bool flag = true;
        // Assigns the shared static master connection, which later code in this class (for example
        // VarifyEmail) reads.
        Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString.Trim();
        if (ConfigurationManager.ConnectionStrings["showpricelist"].ConnectionString.Trim() == "1")
        {
            DataTable dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Select DATEDIFF(day,convert(char(10),On_Date,101),getdate()) AS DiffDate,convert(char(10),On_Date,101) as OnDate,Account_type,convert(char(10),createDate,101) as CreateDate,freesub_month from User_Info where  Domain='" + SqlText(loginName.Trim()) + "'");
            if (dt.Rows.Count > 0)
            {
                // Number of whole days from On_Date to today, computed by SQL Server. Both sides
                // are truncated to a date, so a same-day On_Date gives 0.
                Int32 DiffDate = int.Parse(dt.Rows[0]["DiffDate"].ToString().Trim());
                if (dt.Rows[0]["Account_type"].ToString().Trim() == "0")


                {
                    // Counts active employees in the tenant database that setcon_Multiuser
                    // resolves for this domain.
                    string TotalEmployee = Database.ExecuteTextDataTable(setcon_Multiuser(loginName.Trim()), "Select  isnull(count(Empid),0)   as totalEmployee from dbo.mst_employee where Active=1").Rows[0]["totalEmployee"].ToString();
                    try
                    {
                        try
                        {
                            // Stores the employee count back on the master User_Info row. Any
                            // error here is ignored, so the licence check continues either way.
                            Database.ExecuteText(Database._WF_APPLICATION1, " update  user_info set totaluser='" + TotalEmployee + "'  where Domain ='" + SqlText(loginName) + "' ");
                        }
                        catch (Exception ex)
                        {
                        }

                        // Only when activation and creation fall on the same day (both formatted
                        // mm/dd/yyyy) is the stored free period replaced. More than 25 active
                        // employees gives 2 months, and 25 or fewer gives 12. Any failure in these
                        // assignments is swallowed by the surrounding catch.
                        if (dt.Rows[0]["OnDate"].ToString().Trim() == dt.Rows[0]["CreateDate"].ToString().Trim())
                        {
                            if (int.Parse(TotalEmployee) > 25)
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
                    catch (Exception ex)
                    {
                    }
                    // For account type 0 a month counts as 32 days. With freesub_month 12 the
                    // allowance is 384 days, so DiffDate 384 gives 0 and the licence is treated as
                    // expired, while DiffDate 383 still passes.
                    if (((int.Parse(dt.Rows[0]["freesub_month"].ToString())) * 32) - DiffDate <= 0)
                    {
                        flag = false;
                    }

                }
                else
                {
                    // Other account types count 31 days per month. With freesub_month 1 and
                    // DiffDate 30, 31 - 30 = 1 is positive and the licence stays valid.
                    if (((int.Parse(dt.Rows[0]["freesub_month"].ToString())) * 31) - DiffDate <= 0)
                        flag = false;
                }


            }
        }
        else
            flag = true;

        return flag;
    }

    /// <summary>
    /// Adds seven to the value that Database.Liccheck returns for the domain, e.g. 20 becomes 27.
    /// </summary>
    private double Liccheckdays(string loginName)
    {
        Double licday = Database.Liccheck(loginName) + 7;
        return licday;
    }
    /// <summary>
    /// Returns the master connection string as configured, without trimming.
    /// </summary>
    public string setcon()
    {
        return ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
    }

    /// <summary>
    /// Resolves a domain name to its tenant connection string. A cache hit in
    /// Database.Connectionstrings avoids a query. Otherwise the master User_Info row is read, and
    /// only rows with a non-null companyPhone count. A string is cached only when a row is found,
    /// so unknown domains are queried on every call. The method returns an empty string when
    /// nothing matches or when any step throws. The cache key is the trimmed name.
    /// </summary>
    public string setcon_Multiuser(string loginname)
    {
        loginname = loginname.Trim();
        string constring = "";

        string MASTERCONNECTION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnectionStringBuilder mastercon = new SqlConnectionStringBuilder(MASTERCONNECTION);
        String currentcon = mastercon.InitialCatalog;
        try
        {
            if (Database.Connectionstrings.ContainsKey(loginname))
            {
                try
                {
                    string cachedConstr = "";
                    Database.Connectionstrings.TryGetValue(loginname, out cachedConstr);
                    constring = cachedConstr;
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                DataTable userInfo = Database.ExecuteTextDataTable(MASTERCONNECTION, "Select SQLconstr,Domain from User_Info where   companyPhone is not null and  Domain='" + SqlText(loginname.Trim()) + "'");
                if (userInfo.Rows.Count > 0)
                {
                    constring = userInfo.Rows[0]["SQLconstr"].ToString();
                    // Later calls for the same domain reuse this value for the life of the static
                    // dictionary, so changes to SQLconstr in User_Info are not picked up through
                    // this path.
                    Database.Connectionstrings.Add(loginname, constring);
                }
            }
        }
        catch (Exception ex)
        {


        }

        return constring;
    }

    /// <summary>
    /// Returns "1" when no user_info row has this CompanyEmail, otherwise a message saying it
    /// exists. It queries through Database._WF_APPLICATION1, which must already have been assigned
    /// by another method such as Liccheck or Login_fromMobile.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string VarifyEmail(string Email, int isOEM)
    {
        string strMsg = "1";
        string CONSTR = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dtinfo = Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Select CompanyEmail from user_info Where CompanyEmail='" + SqlText(Email.Trim()) + "'");
        if (dtinfo.Rows.Count > 0)
        {
            strMsg = "This Email Id Already Exist please try Another";
        }
        return strMsg;
    }

    /// <summary>
    /// Same check as VarifyEmail, but matched on CompanyPhone. It also needs
    /// Database._WF_APPLICATION1 to be assigned beforehand.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string VarifyPhone(string Email, string Phone, int isOEM)
    {
        string strMsg = "1";
        string CONSTR = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable dtinfo = Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "Select CompanyEmail from user_info Where CompanyPhone='" + SqlText(Phone.Trim()) + "'");
        if (dtinfo.Rows.Count > 0)
        {
            strMsg = "This Phone No. Already Exist please try Another";
        }
        return strMsg;
    }





    /// <summary>
    /// Looks up the domain registered for a phone number, and only when keys equals the fixed
    /// value. Otherwise all three elements are returned as null. The result is [status "1"/"0",
    /// domain, message].
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Login_fromMobile(String txtphone, String Otp, String keys)
    {
        string[] users = new string[3];

        if (keys == "5550000000")
        {
            Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


            DataTable domains = Database.ExecuteTextDataTable(Database._WF_APPLICATION1, "select Distinct domain from  user_info where companyphone='" + SqlText(txtphone.Trim()) + "'");
            if (domains.Rows.Count > 0)
            {
                // Several distinct domains on one phone cannot be resolved to a single tenant, so
                // the result is the same "not found" answer as zero rows.
                if (domains.Rows.Count > 1)
                {
                    users[0] = "0";
                    users[1] = "";
                    users[2] = "User Not Found";
                }
                else
                {
                    users[0] = "1";
                    users[1] = domains.Rows[0]["domain"].ToString();
                    users[2] = "User Found";
                }

            }
            else
            {
                users[0] = "0";
                users[1] = "";
                users[2] = "User Not Found";
            }
        }
        return users;
    }

    /// <summary>
    /// Authenticates against the master database only when loginname equals the fixed value;
    /// otherwise all six elements stay null. Elements are [0] "1" or "no", [1] "Admin" or "Emp",
    /// [2] display name, [3] "1" for admins whose per contains "32", [4] InitialCatalog of the
    /// master connection, [5] ActiveGeo for employees. Exceptions after the probe leave whatever
    /// was already filled in.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] LoginNew(String loginname, String username, String pwd)
    {
        string companycode = "";
        string[] UserDet = new string[6];
        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(CONSTR);
            companycode = connectionBuilder.InitialCatalog;
            try
            {
                DataTable dtcheck = null;
                try
                {
                    // Probes mst_User. A failing query or an empty table returns "no" in all six
                    // elements before any credentials are checked.
                    dtcheck = Database.ExecuteTextDataTable(CONSTR, "Select user_id from  mst_User");
                }
                catch (Exception er)
                {
                    UserDet[0] = "no";
                    UserDet[1] = "no";
                    UserDet[2] = "no";
                    UserDet[3] = "no";
                    UserDet[4] = "no";
                    UserDet[5] = "no";

                    return UserDet;
                }
                if (dtcheck.Rows.Count <= 0)
                {
                    UserDet[0] = "no";
                    UserDet[1] = "no";
                    UserDet[2] = "no";
                    UserDet[3] = "no";
                    UserDet[4] = "no";
                    UserDet[5] = "no";
                    return UserDet;
                }
                string loginId = string.Empty, password = string.Empty;
                loginId = username.Trim();
                password = pwd.Trim();
                DataTable dt = Database.ExecuteTextDataTable(CONSTR, "select User_Name,per from  mst_user where  user_login_id='" + SqlText(loginId) + "' and user_password='" + SqlText(password) + "'");
                if (dt.Rows.Count > 0)
                {
                    UserDet[0] = "1";
                    UserDet[1] = "Admin";
                    UserDet[2] = dt.Rows[0]["User_Name"].ToString();
                    // This is a substring test, so per values such as "32", "132" or "320" all set
                    // element 3 to "1".
                    if (dt.Rows[0]["per"].ToString().Contains("32") == true)
                    {
                        UserDet[3] = "1";
                    }
                    else
                    {
                        UserDet[3] = "0";
                    }
                    UserDet[4] = companycode.ToString();
                    UserDet[5] = "";
                }
                else
                {
                    // Only when no admin matches, employees are tried by empcode and pwd, and only
                    // rows with active=1 count.
                    DataTable employeeRows = Database.ExecuteTextDataTable(CONSTR, "Select Empname,ActiveGeo from mst_Employee where empcode = '" + SqlText(username.Trim()) + "' and pwd = '" + SqlText(pwd.Trim()) + "' and active=1");
                    if (employeeRows.Rows.Count > 0)
                    {
                        UserDet[0] = "1";
                        UserDet[1] = "Emp";
                        UserDet[2] = employeeRows.Rows[0]["Empname"].ToString();
                        UserDet[3] = "0";
                        UserDet[4] = companycode.ToString();
                        UserDet[5] = employeeRows.Rows[0]["ActiveGeo"].ToString();

                    }
                    else
                    {
                        UserDet[0] = "no";
                        UserDet[1] = "no";
                        UserDet[2] = "no";
                        UserDet[3] = "no";
                        UserDet[4] = "no";
                        UserDet[5] = "no";
                    }
                }
            }
            catch (Exception Er)
            {
            }
        }
        return UserDet;
    }

    /// <summary>
    /// Clears the stored DeviceToken: Mst_User by login id for "Admin", Mst_Employee by Empcode for
    /// "User". Any other UserType changes nothing. It returns 1 in every path that completes, even
    /// when the domain is not found in User_Info.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public int Log_Out(String loginname, String username, String pwd, string UserType)
    {
        int i = 0;
        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(CONSTR);
            String currentcon = connectionBuilder.InitialCatalog;
            if (UserType == "Admin")
            {
                Database.ExecuteText(CONSTR, "update Mst_User set  DeviceToken ='' where  User_Login_Id='" + SqlText(username) + "'  ");
            }
            if (UserType == "User")
            {
                Database.ExecuteText(CONSTR, "update Mst_Employee set  DeviceToken ='' where  Empcode='" + SqlText(username) + "' ");
            }
            i = 1;

        }
        else
        {

            // This branch reads SQLconstr from User_Info directly, so it neither uses nor fills
            // the setcon_Multiuser cache.
            string MASTERCONNECTION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            SqlConnectionStringBuilder mastercon = new SqlConnectionStringBuilder(MASTERCONNECTION);
            String currentcon = mastercon.InitialCatalog;
            i = 1;
            DataTable userInfo = Database.ExecuteTextDataTable(MASTERCONNECTION, "Select SQLconstr,Domain from User_Info where  companyPhone is not null  and  Domain='" + SqlText(loginname.Trim()) + "'");
            if (userInfo.Rows.Count > 0)
            {
                CONSTR = userInfo.Rows[0]["SQLconstr"].ToString();
                String domain = loginname.Trim();
                if (UserType == "Admin")
                {
                    Database.ExecuteText(CONSTR, "update Mst_User set  DeviceToken ='' where  User_Login_Id='" + SqlText(username) + "'  ");
                }
                if (UserType == "User")
                {
                    Database.ExecuteText(CONSTR, "update Mst_Employee set  DeviceToken ='' where  Empcode='" + SqlText(username) + "' ");
                }
            }
        }

        return i;
    }

    /// <summary>
    /// Same flow and six-element result as LoginNew: master connection only for the fixed
    /// loginname, a probe of mst_User, admin credentials first, then active employees.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] Login(String loginname, String username, String pwd)
    {
        string companycode = "";
        string[] UserDet = new string[6];
        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(CONSTR);
            companycode = connectionBuilder.InitialCatalog;
            try
            {
                DataTable dtcheck = null;
                try
                {
                    dtcheck = Database.ExecuteTextDataTable(CONSTR, "Select user_id from  mst_User");
                }
                catch (Exception er)
                {
                    UserDet[0] = "no";
                    UserDet[1] = "no";
                    UserDet[2] = "no";
                    UserDet[3] = "no";
                    UserDet[4] = "no";
                    UserDet[5] = "no";

                    return UserDet;
                }
                if (dtcheck.Rows.Count <= 0)
                {
                    UserDet[0] = "no";
                    UserDet[1] = "no";
                    UserDet[2] = "no";
                    UserDet[3] = "no";
                    UserDet[4] = "no";
                    UserDet[5] = "no";
                    return UserDet;
                }
                string loginId = string.Empty, password = string.Empty;
                loginId = username.Trim();
                password = pwd.Trim();
                DataTable dt = Database.ExecuteTextDataTable(CONSTR, "select User_Name,per from  mst_user where  user_login_id='" + SqlText(loginId) + "' and user_password='" + SqlText(password) + "'");
                if (dt.Rows.Count > 0)
                {
                    UserDet[0] = "1";
                    UserDet[1] = "Admin";
                    UserDet[2] = dt.Rows[0]["User_Name"].ToString();
                    // Substring test: any per value containing "32" marks the admin flag.
                    if (dt.Rows[0]["per"].ToString().Contains("32") == true)
                    {
                        UserDet[3] = "1";
                    }
                    else
                    {
                        UserDet[3] = "0";
                    }
                    UserDet[4] = companycode.ToString();
                    UserDet[5] = "";
                }
                else
                {
                    DataTable employeeRows = Database.ExecuteTextDataTable(CONSTR, "Select Empname,ActiveGeo from mst_Employee where empcode = '" + SqlText(username.Trim()) + "' and pwd = '" + SqlText(pwd.Trim()) + "' and active=1");
                    if (employeeRows.Rows.Count > 0)
                    {
                        UserDet[0] = "1";
                        UserDet[1] = "Emp";
                        UserDet[2] = employeeRows.Rows[0]["Empname"].ToString();
                        UserDet[3] = "0";
                        UserDet[4] = companycode.ToString();
                        UserDet[5] = employeeRows.Rows[0]["ActiveGeo"].ToString();

                    }
                    else
                    {
                        UserDet[0] = "no";
                        UserDet[1] = "no";
                        UserDet[2] = "no";
                        UserDet[3] = "no";
                        UserDet[4] = "no";
                        UserDet[5] = "no";
                    }
                }
            }
            catch (Exception Er)
            {
            }
        }
        return UserDet;
    }

    /// <summary>
    /// Returns the Imagedata of one Temprature_data row linked to a punch id, or an empty string
    /// when none exists.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GetNotificationPhoto(String loginname, String username, String Mobileno, String User_id)
    {
        string imageData = "";
        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
        }
        else
        {
            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
            String currentcon = connectionBuilder.InitialCatalog;
            CONSTR = setcon_Multiuser(loginname.Trim());
        }

        long userId;
        // A non-numeric User_id leaves userId at 0 through TryParse, so the query then looks for
        // tran_machinerawpunch = 0. Because the value is a long, it is concatenated without
        // quotes.
        long.TryParse(User_id, out userId);
        DataTable photoRows = Database.ExecuteTextDataTable(CONSTR, "select top 1 Imagedata from Temprature_data where tran_machinerawpunch =" + userId);
        if (photoRows.Rows.Count > 0)
        {
            imageData = photoRows.Rows[0]["Imagedata"].ToString();
        }
        return imageData;
    }


    /// <summary>
    /// Appends the message and two blank lines to a daily text file in a fixed directory, named by
    /// day, month and two-digit year (six digits plus .txt). The directory and file are created
    /// when missing. Every exception, including I/O failures, is swallowed.
    /// </summary>
    public static void SendErrorToText(string ex)
    {
        string TextMsg = Environment.NewLine + Environment.NewLine;
        try
        {
            string logDirPath = @"d://Error//";
            bool exists = System.IO.Directory.Exists(logDirPath);
            if (!exists)
                Directory.CreateDirectory(logDirPath);
            string logFilePath = logDirPath + DateTime.Today.ToString("ddMMyy") + ".txt";

            if (!System.IO.File.Exists(logFilePath))
            {
                // Dispose releases the handle that File.Create opens, so AppendText can open the
                // same file next.
                System.IO.File.Create(logFilePath).Dispose();
            }

            using (StreamWriter writer = File.AppendText(logFilePath))
            {
                writer.WriteLine(ex);
                writer.WriteLine(TextMsg);
                writer.Flush();
                writer.Close();
            }
        }
        catch (Exception exr)
        {
            exr.ToString();
        }
    }


    /// <summary>
    /// Stores a push DeviceToken and type for a login. mst_user is tried first by user_login_id and
    /// also gets adminnotification=1. Otherwise mst_employee is tried by Empcode, without that
    /// flag. The method returns "Done" when the value from Database.ExecuteText is above zero,
    /// otherwise "username is invalid".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string RegisterAdminforNotification(String loginname, String username, String Mobileno, String DeviceToken, int type)
    {
        try
        {
            // Only the literal loginname "realtime" writes the request details to the daily error
            // log.
            if (loginname == "realtime")
            {

                SendErrorToText("login Name :" + loginname + " UserName :" + username + "  Mobile No  " + Mobileno + "  Device Token " + DeviceToken + "  Type " + type);
            }
        }
        catch (Exception er)
        {

        }
        int i = 0;

        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
        }
        else
        {
            CONSTR = setcon_Multiuser(loginname.Trim());

        }
        string columnQuery = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='mst_user')";
        DataTable dtColDeviceToken = Database.ExecuteTextDataTable(CONSTR, columnQuery);
        // Only the DeviceToken column is checked. When it is missing, DeviceToken, type and
        // adminnotification are added in one batch. A table that already has DeviceToken but lacks
        // the other two is not altered.
        if (dtColDeviceToken.Rows.Count == 0)
        {
            Database.ExecuteText(CONSTR, "ALTER TABLE mst_user  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE mst_user  ADD  type int;alter table mst_user add  adminnotification int");
        }
        columnQuery = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='MST_EMPLOYEE')";
        DataTable employeeTokenColumn = Database.ExecuteTextDataTable(CONSTR, columnQuery);
        if (employeeTokenColumn.Rows.Count == 0)
        {
            Database.ExecuteText(CONSTR, "ALTER TABLE MST_EMPLOYEE  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE MST_EMPLOYEE  ADD  type int;alter table mst_employee add  adminnotification int");
        }
        DataTable dtchk = Database.ExecuteTextDataTable(CONSTR, "select user_login_id from mst_user   Where  user_login_id='" + SqlText(username.Trim()) + "'");
        if (dtchk.Rows.Count > 0)
        {
            i = Database.ExecuteText(CONSTR, "Update mst_user set DeviceToken='" + SqlText(DeviceToken) + "',type=" + type + ",adminnotification=1  where user_login_id='" + SqlText(username.Trim()) + "'");
        }
        else
        {
            DataTable employeeRows = Database.ExecuteTextDataTable(CONSTR, "select cardno From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                i = Database.ExecuteText(CONSTR, "Update mst_employee set DeviceToken='" + SqlText(DeviceToken) + "',type=" + type + " where Empcode='" + SqlText(username.Trim()) + "'");

            }
        }
        string resp = "";
        if (i > 0)
        {
            resp = "Done";
        }
        else
        {
            resp = "username is invalid";
        }

        return resp;
    }


    /// <summary>
    /// mode 1 finds the User_Info row by domain, and any other mode finds it by CompanyEmail. The
    /// first mst_user row by user_id in that tenant is then used to fill the recovery template.
    /// Query errors from that step onward produce "Some issue with your Database".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string forgetpassword(string loginname, string emailid, int mode)
    {
        string reply = "";

        // Assigns the other shared static master connection field, then uses it for the lookups
        // below.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        DataTable dt = null;
        if (mode == 1)
        {
            // The empty-input message is only provisional. The query still runs with domain '', so
            // reply is later replaced by the not-found text or by the success text.
            if (loginname.Trim() == "")
            {
                reply = "Required Corporate Id";

            }

            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select domain from User_Info where  domain='" + SqlText(loginname.Trim()) + "'");
            if (dt.Rows.Count <= 0)
            {
                reply = "This Corporate Id not Found In Our Database ";
            }
        }
        else
        {
            if (emailid.Trim() == "")
            {
                reply = "Required Email Address";

            }

            dt = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from User_Info where   CompanyEmail ='" + SqlText(emailid.Trim()) + "'");
            if (dt.Rows.Count <= 0)
            {
                reply = "This Email Address not Found In Our Database";
            }
        }


        // dt is non-null in both modes here, because each branch runs its query.
        if (dt.Rows.Count > 0)
        {
            try
            {
                DataTable dtSingleUser = Database.ExecuteTextDataTable(setcon_Multiuser(dt.Rows[0]["domain"].ToString().Trim()), "Select  * from mst_user  Order by user_id");
                if (dtSingleUser.Rows.Count > 0)
                {
                    // Lines are separated with </br> because the text is substituted into the
                    // RecoverPassword.txt template at its DataHere placeholder.
                    string body = "Your Corporate Id: " + dt.Rows[0]["domain"].ToString() + "";

                    body = body + " </br>User Name: " + dtSingleUser.Rows[0]["user_login_id"].ToString();
                    body = body + " </br> Password: " + dtSingleUser.Rows[0]["user_password"].ToString();

                    string fileName = HttpContext.Current.Server.MapPath("~/App_Data/RecoverPassword.txt");
                    string contents = System.IO.File.ReadAllText(fileName);
                    contents = contents.Replace("DataHere", body);

                    string txtCompanyName = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                    string txtPhoneNo = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
                    string txtEmailId = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    // Three fixed placeholder strings in the template are replaced by the
                    // CompanyName, Phoneno and email1 entries from the connectionStrings section.
                    contents = contents.Replace("Sample Devices Co.Limited", txtCompanyName);
                    contents = contents.Replace("Ph: (000)00000000,(000)00000000", txtPhoneNo);
                    contents = contents.Replace("info@vendor.example", txtEmailId);

                    SendEmail sendEmail = new SendEmail();

                    string sendMail = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    reply = "Your Login Details send your email Please check your email";
                }
            }
            catch (Exception es)
            {
                reply = "Some issue with your Database";
            }
        }
        return reply;
    }

    /// <summary>
    /// Returns 1 for any input without reading a database.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public int Login1(String loginname, String username, String pwd)
    {
        return 1;
    }



    /// <summary>
    /// Saves two fingerprint templates per Empcode in tab_enrollData. A new code is inserted. An
    /// existing code is overwritten only when temp1 is "1"; otherwise the existing data is kept and
    /// a refusal message is returned.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string AddFinger_Tab(String loginname, String username, String FpData1, String FpData2, string temp1, string temp2, string temp3)
    {
        string result = "";

        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
        }
        else
        {
            CONSTR = setcon_Multiuser(loginname.Trim());

        }
        try
        {
            // The table is created on every call. Once it exists the CREATE fails and result
            // briefly holds the exception text, but every later branch overwrites result.
            Database.ExecuteText(CONSTR, "create Table tab_enrollData(id int Identity(1,1),Empcode varchar(20),finger1 nvarchar(MAX),finger2 nvarchar(MAX))");
        }
        catch (Exception ex)
        {
            result = ex.ToString();
        }
        DataTable dtchk = Database.ExecuteTextDataTable(CONSTR, "select Empcode from  tab_enrollData where Empcode= '" + SqlText(username.Trim()) + "'");
        if (dtchk.Rows.Count > 0)
        {
            if (temp1 == "1")
            {
                try
                {
                    Database.ExecuteText(CONSTR, " update tab_enrollData set finger1='" + SqlText(FpData1) + "',finger2='" + SqlText(FpData2) + "' where  empcode='" + SqlText(username.Trim()) + "'");
                    result = "Enroll Data Update Successfully";
                }
                catch (Exception ex)
                {
                    result = ex.ToString();
                }
            }
            else
            {
                result = "This User Already Enroll Finger Please delete Enroll Data First";
            }
        }
        else
        {
            try
            {
                Database.ExecuteText(CONSTR, "insert into tab_enrollData(Empcode,finger1,finger2) Values('" + SqlText(username.Trim()) + "','" + SqlText(FpData1) + "','" + SqlText(FpData2) + "')");
                result = "Enroll Data Save";
            }
            catch (Exception ex)
            {
                result = ex.ToString();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns enrollments as XML for incremental sync. lastid 0 returns all rows; otherwise only
    /// ids above lastid are returned, e.g. lastid 10 returns ids 11 and up in id order.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Get_TabFingerData(String loginname, int lastid)
    {
        string xmlreply = "";
        DataTable enrollData = null;
        string CONSTR = "";
        if (loginname == "5550000000")
        {
            CONSTR = setcon();
        }
        else
        {
            CONSTR = setcon_Multiuser(loginname.Trim());

        }
        try
        {
            // Creates the table on first use so the select below does not fail. The error raised
            // once it already exists is ignored.
            Database.ExecuteText(CONSTR, "create Table tab_enrollData(id int Identity(1,1),Empcode varchar(20),finger1 nvarchar(MAX),finger2 nvarchar(MAX))");
        }
        catch (Exception ex)
        {

        }

        if (lastid == 0)
        {
            // Inner joins to mst_employee and mst_department, so an enrollment whose Empcode has
            // no employee or whose employee has no matching department is left out.
            enrollData = Database.ExecuteTextDataTable(CONSTR, "select id ,t.Empcode,finger1,finger2,dept_name from tab_enrollData  t, mst_employee e,mst_department d  where  t.empcode=e.empcode  and  d.deptid=e.deptid  order by id");
        }
        else
        {
            enrollData = Database.ExecuteTextDataTable(CONSTR, "select id ,t.Empcode,finger1,finger2,dept_name from  tab_enrollData    t, mst_employee e,mst_department d  where  t.empcode=e.empcode  and id>  " + lastid + "  and  d.deptid=e.deptid   order by id  ");
        }





        // WriteXml uses the table name as the element name for each row, so the client sees
        // <enrolldata> elements.
        enrollData.TableName = "enrolldata";
        string jsonString = string.Empty;
        using (TextWriter writer = new StringWriter())
        {
            enrollData.WriteXml(writer);
            xmlreply = writer.ToString();
        }

        return xmlreply;
    }

    /// <summary>
    /// Draws the whole source image into a new width by height bitmap, stretching it without
    /// keeping the aspect ratio. The caller owns the returned Bitmap.
    /// </summary>
    private Bitmap resizeImagenew(Image image, int width, int height)
    {
        var destImage = new Bitmap(width, height);

        using (var graphics = Graphics.FromImage(destImage))
        {
            graphics.DrawImage(image, new Rectangle(0, 0, width, height),
                new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
        }

        return destImage;
    }

    /// <summary>
    /// Scales an encoded image so its longer side equals LargestSide, keeping the aspect ratio, and
    /// re-encodes it as JPEG.
    /// </summary>
    private byte[] CreateThumbnail(byte[] PassedImage, int LargestSide)
    {
        byte[] ReturnedThumbnail;

        using (MemoryStream StartMemoryStream = new MemoryStream(),
                                                          NewMemoryStream = new MemoryStream())
        {
            // The bytes are written into the stream before the Bitmap reads it. GDI+ keeps reading
            // from the stream, so it stays open until after the Save below.
            StartMemoryStream.Write(PassedImage, 0, PassedImage.Length);
            // create the start Bitmap from the MemoryStream that contains the image  
            Bitmap startBitmap = new Bitmap(StartMemoryStream);
            // calculate the new image dimensions  
            int newHeight, newWidth;
            if (startBitmap.Height > startBitmap.Width)
            {
                // put the height at the LargestSide and calculate the width 
                newHeight = LargestSide;
                // Portrait case: a 300x600 image with LargestSide 150 gives height 150 and width
                // (150/600)*300 = 75.
                newWidth = (int)((Convert.ToDouble(LargestSide) / Convert.ToDouble(startBitmap.Height)) * startBitmap.Width);

            }
            else
            {
                // put the width at the LargestSide and calculate the height  
                newWidth = LargestSide;
                // Square and landscape images land here. 400x300 with LargestSide 100 gives
                // 100x75, and 300x200 gives 100x66 because the int cast truncates 66.67.
                newHeight = (int)((Convert.ToDouble(LargestSide) / Convert.ToDouble(startBitmap.Width)) * startBitmap.Height);
            }
            // create the new Bitmap  
            Bitmap newBitmap = new Bitmap(newWidth, newHeight);

            resizeImagenew(startBitmap, newWidth, newHeight).Save(NewMemoryStream, ImageFormat.Jpeg);


            ReturnedThumbnail = NewMemoryStream.ToArray();

        }

        return ReturnedThumbnail;
    }




    /// <summary>
    /// Records a GPS attendance punch for the employee whose Empcode is username. When lan, log and
    /// Address are each longer than one character, a location row is stored first; otherwise only
    /// the punch is stored. Afterwards today's duty register and attendance for that empid are
    /// regenerated.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] MarkGpsAttendance1_old(String loginname, String username, String pwd, String lan, String log, String Address, String imei)
    {
        string[] users = new string[1];
        string LocationAddress = "";
        string CONSTR = "";

        if (loginname == "5550000000")
        {
            CONSTR = setcon();

        }
        else
        {
            CONSTR = setcon_Multiuser(loginname.Trim());
        }


        LocationAddress = Address;
        if (log.Length > 1 && lan.Length > 1 && LocationAddress.Length > 1)
        {
            DataTable employeeRows = Database.ExecuteTextDataTable(CONSTR, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                try
                {
                    // pwd carries the punch time. When it parses as a DateTime the raw pwd text is
                    // stored. When parsing fails, the catch stores the current time as MM/dd/yyyy
                    // HH:mm instead.
                    DateTime dttest = DateTime.Parse(pwd.ToString());

                    Database.ExecuteTextDataTable(CONSTR, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + SqlText(pwd.ToString()) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(LocationAddress) + "','" + SqlText(imei) + "')");

                }
                catch (Exception er)
                {
                    Database.ExecuteTextDataTable(CONSTR, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(LocationAddress) + "','" + SqlText(imei) + "')");

                }
                try
                {
                    // The raw punch always uses the current server time with IsManual 'G' and
                    // MachineNo 1, whatever time was sent in pwd.
                    String insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(CONSTR, insertPunchSql);
                    // The punch must be inserted before these two calls so that regenerating
                    // today's register and attendance includes it. Any failure returns the
                    // exception text in place of the address.
                    Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, CONSTR, 0);
                    DataTable dtSMS_API = Database.ExecuteTextDataTable(CONSTR, "Select * from  Sms_Api");
                    DataTable dtShift = Database.ExecuteTextDataTable(CONSTR, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(CONSTR, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(int.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, CONSTR, dtShift, dtSMS_API, 0, dtOffice);
                }
                catch (Exception er)
                {
                    users[0] = er.ToString();
                    return users;
                }
            }
            // In this branch the address is echoed back even when no employee matched username and
            // nothing was inserted.
            users[0] = LocationAddress;
        }
        else
        {
            try
            {
                DataTable employeeRows = Database.ExecuteTextDataTable(CONSTR, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (employeeRows.Rows.Count > 0)
                {
                    String insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + employeeRows.Rows[0]["cardno"].ToString() + "','" + DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(CONSTR, insertPunchSql);
                    Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, CONSTR, 0);
                    DataTable dtSMS_API = Database.ExecuteTextDataTable(CONSTR, "Select * from  Sms_Api");
                    DataTable dtShift = Database.ExecuteTextDataTable(CONSTR, "Select * from mst_shift order by shiftcode");
                    DataTable dtOffice = Database.ExecuteTextDataTable(CONSTR, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(int.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, CONSTR, dtShift, dtSMS_API, 0, dtOffice);
                }
                // In this branch the success text is returned even when no employee matched and
                // nothing was inserted.
                users[0] = "Attendance Mark Done";
            }
            catch (Exception ex)
            {
                users[0] = ex.ToString();
            }
        }
        return users;
    }



}
