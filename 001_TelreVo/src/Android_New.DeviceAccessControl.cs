/*
 * Web service methods that let a mobile client manage employees' door-access settings and the
 * access devices behind them. The employee methods pick a per-login connection string, then do one
 * of three things: write week time zones and validity dates, set or clear an ActiveFlag block, or
 * list and count employees within the caller's branch and department permissions. The device
 * methods first call Connect_status, which reads a status row in the shared SqlConnFkWeb database
 * and pings the device host when it is fresh. They then queue commands such as SET_USER_PROFILE or
 * OPEN_DOOR through FKWebTools.MakeCmd. Several methods assign the static
 * Database._WF_APPLICATION, and Open_Gate and Upload_User_dateValidity rely on Connect_status
 * having set it before they open their own connection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FKWeb;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Net;
using System.Windows.Forms;

public partial class Android_New : System.Web.Services.WebService
{
    #region TIMEZONE METHODS


    /// <summary>
    /// Stores up to four week time zone ids and a validity range on one employee row in the
    /// caller's database. Afterwards it re-reads the row's card number, dates and zones. The
    /// returned array has a single slot that this method never assigns.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] TimeZone_UploadInDevice(string loginname, string username, string DeviceIp, int EmployeeID, int WeekTimeZoneId, int WeekTimeZoneId2, int WeekTimeZoneId3, int WeekTimeZoneId4, string ValidityStart, string ValidityEnd, string DeviceType)
    {
        string[] rtn = new string[1];
        string connstr = "";

        // When loginname equals this fixed literal, the connection comes from setcon(). Any other
        // login is trimmed and resolved through setcon_Multiuser, so each login reaches its own
        // database.
        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            // Input is expected as three slash-separated parts in day/month/year order and is
            // rebuilt as year/month/day, e.g. "1/2/3" becomes "3/2/1". A value with fewer than
            // three parts throws here, is caught below, and the update is skipped.
            string[] startParts = ValidityStart.Split('/');
            string validityStartDate = startParts[2] + "/" + startParts[1] + "/" + startParts[0];
            string[] endParts = ValidityEnd.Split('/');
            string validityEndDate = endParts[2] + "/" + endParts[1] + "/" + endParts[0];

            // The zone ids and employee id are ints, so they are concatenated as numbers, while
            // the two rebuilt date strings travel as SQL parameters.
            ExecuteParamText(connstr, "update   Mst_employee   set  weektimeZone=" + WeekTimeZoneId + ",weektimeZone2=" + WeekTimeZoneId2 + ",weektimeZone3=" + WeekTimeZoneId3 + ",weektimeZone4=" + WeekTimeZoneId4 + "  ,Validitystart=@Validitystart , Validityend=@Validityend where empid=" + EmployeeID + "",
                new SqlParameter("@Validitystart", validityStartDate), new SqlParameter("@Validityend", validityEndDate));
        }
        catch (Exception ex)
        {
        }

        // Style 126 renders the dates as yyyy-mm-dd. The length tests keep the row only when both
        // validity values are non-null and longer than seven characters.
        DataTable dtResults = Database.ExecuteTextDataTable(connstr, "Select cardno, CONVERT(char(10),Validitystart,126) as Validitystart, CONVERT(char(10),Validityend,126) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4 from  mst_employee  WHere len(Validitystart)>7 and len(Validityend)>7 and empid= " + EmployeeID + "");


        return rtn;
    }

    /// <summary>
    /// Pushes one employee's validity range to a device. It reads the name and card number, stores
    /// the range on the employee row, and builds a JSON user profile that turns on the date range.
    /// It then queues SET_USER_PROFILE for DeviceSrno in the shared SqlConnFkWeb database. Every
    /// exception is swallowed, so callers cannot tell whether the command was queued.
    /// </summary>
    public static void uploadValidaity(string UserID, string UserPriv, string txtfromdate, string txttodate, string DeviceSrno, string constr2)
    {
        try
        {
            string UserName = "";
            string UserPass = "";


            // UserID is passed as a string parameter and compared with empid by SQL Server.
            DataTable dt2 = ExecuteParamDataTable(constr2, "select EmpName ,cardno from mst_employee where  empid = @empid", new SqlParameter("@empid", UserID));


            // The card number, not the employee id, becomes the device user_id. With no matching
            // employee the name falls back to the id and user_id stays empty.
            if (dt2.Rows.Count > 0)
            {


                UserName = dt2.Rows[0]["EmpName"].ToString();
                UserPass = dt2.Rows[0]["cardno"].ToString();
            }
            else
            {
                UserName = UserID.ToString();
            }

            try
            {
                // Unlike TimeZone_UploadInDevice, the dates are stored exactly as received. The
                // inner try lets the device command still be built when this update fails.
                ExecuteParamText(constr2, "update  mst_employee set   ValidityStart=@ValidityStart, ValidityEnd=@ValidityEnd where  empid = @empid",
                    new SqlParameter("@ValidityStart", txtfromdate), new SqlParameter("@ValidityEnd", txttodate), new SqlParameter("@empid", UserID));
            }
            catch (Exception ex)
            {

            }
            FKWeb.FKWebCmdTrans _FKWebCmdTrans = new FKWeb.FKWebCmdTrans();
            // The profile fields are sent as strings: department 1, enabled 1, and User_Date_Range
            // "Use" together with From_Date and To_Date.
            JObject joOrder = new JObject();
            joOrder.Add("user_id", UserPass);
            joOrder.Add("user_name", UserName.Trim());
            joOrder.Add("user_privilege", UserPriv.Trim());
            joOrder.Add("user_depart_id", "1");
            joOrder.Add("user_enabled", "1");
            joOrder.Add("User_Date_Range", "Use");
            joOrder.Add("From_Date", txtfromdate.Trim());
            joOrder.Add("To_Date", txttodate.Trim());
            // Formatting.None produces compact single-line JSON.
            string commandJson = joOrder.ToString(Formatting.None);
            while (commandJson.Contains("\r\n "))
            {
                commandJson.Replace("\r\n ", "\r\n");
            }
            commandJson.Replace("\r\n", "");
            byte[] Outdbuffer = new byte[0];
            // Converts the JSON text into the byte buffer that MakeCmd takes as its payload.
            _FKWebCmdTrans.CreateBSCommBufferFromString(commandJson, out Outdbuffer);
            // Device commands live in the shared SqlConnFkWeb database, not in the per-login
            // database used above, and this also resets the static used elsewhere in the class.
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            SqlConnection con = new SqlConnection(Database._WF_APPLICATION);
            if (con.State == System.Data.ConnectionState.Open) { con.Close(); }
            con.Open();

            // Queues the command by name for the device serial number over the open shared
            // connection.
            FKWeb.FKWebTools.MakeCmd(con, "SET_USER_PROFILE", DeviceSrno, Outdbuffer);
            con.Close();
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Routes a validity upload by device family. DeviceModelNo is tested for membership in the
    /// WebSocketLoader lists in a fixed order (M60, Fcard, Pafis, Smakbio, timmy), and the first
    /// match wins. A model found in none of the lists returns the initial success text without
    /// doing anything.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Upload_User_dateValidity(string loginname, string username, string SerialNumber, string DeviceModelNo, int Empid, string ValidityStart, string ValidityEnd)
    {

        string result = "User Validity Update Successfully";
        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        // Each list is turned into a string, stripped of single quotes and searched with Contains,
        // so this is a substring test. An empty DeviceModelNo therefore always lands in this first
        // branch.
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            // Connect_status returns 1 only for a recently updated device, and it also sets
            // Database._WF_APPLICATION, which the connection below is built from.
            if (Connect_status(SerialNumber) == 1)
            {
                SqlConnection con_update = new SqlConnection(Database._WF_APPLICATION);
                if (con_update.State == ConnectionState.Closed) { con_update.Open(); }

                try
                {
                    // uploadValidaity swallows its own errors, so this branch keeps the initial
                    // success text once the device counted as connected.
                    uploadValidaity(Empid + "", "USER", ValidityStart, ValidityEnd, SerialNumber, connstr);

                }
                catch (Exception ex)
                {
                }
                con_update.Close();
            }
            else
            {
                result = "Device Connect Fail";
            }

        }
        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "Under Maintinance";
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            // Pafis devices get the same upload as M60 devices, but this branch returns a
            // different success text.
            if (Connect_status(SerialNumber) == 1)
            {

                SqlConnection con_update = new SqlConnection(Database._WF_APPLICATION);
                if (con_update.State == ConnectionState.Closed) { con_update.Open(); }

                try
                {
                    uploadValidaity(Empid + "", "USER", ValidityStart, ValidityEnd, SerialNumber, connstr);

                }
                catch (Exception ex)
                {
                }
                con_update.Close();
                result = "Gate Open.!";

            }
            else
            {
                result = "Device Connect Fail";
            }

        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "This Model Not Support this Function";
        }

        return result;
    }

    /// <summary>
    /// Blocks or unblocks a user by writing Status into ActiveFlag on every Mst_Employee row whose
    /// CardNo equals userid. The list methods read 0 as blocked and 1 as unblocked. The result is
    /// "ProcessComplete", or the exception text when the update fails.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] TimeZone_UserBlock(string loginname, string username, string DeviceSrno, int userid, int Status)
    {
        string[] rtn = new string[1];
        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            // Adds the ActiveFlag column on demand. Once the column exists this statement raises
            // an error that is caught, which also skips the backfill. The backfill therefore runs
            // only on the call that creates the column, and it marks existing employees as
            // unblocked.
            Database.ExecuteText(connstr, " alter table Mst_Employee add ActiveFlag int");


            Database.ExecuteText(connstr, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        {
        }
        try
        {
            // Status and userid are ints, so they are concatenated as numbers. The match is on
            // CardNo, not empid.
            Database.ExecuteText(connstr, "update   Mst_employee   set  ActiveFlag=" + Status + "   where CardNo=" + userid + "");

            rtn[0] = "ProcessComplete";
        }
        catch (Exception ex)
        {
            rtn[0] = ex.ToString();

        }


        return rtn;
    }

    /// <summary>
    /// Returns the blocked employees (ActiveFlag 0) that the caller may see, serialized as XML
    /// under the table name EmpData. Visibility comes from the Branch_per and Department_per lists
    /// stored on the caller's Mst_User row.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string TimeZone_UserBlockList(string loginname, string username)
    {
        string dsSerializedlive = "";
        string Branch_per = "";
        string Department_per = "";
        DataTable dstempLive = null;
        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }


        try
        {
            // Same on-demand column creation and one-time backfill as in TimeZone_UserBlock.
            Database.ExecuteText(connstr, " alter table Mst_Employee add ActiveFlag int");


            Database.ExecuteText(connstr, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        {
        }
        // A null username is sent as an empty string, which matches no login and skips the query
        // below.
        DataTable dstemp = ExecuteParamDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@user_Login_Id", new SqlParameter("@user_Login_Id", username ?? ""));
        if (dstemp.Rows.Count > 0)
        {
            // An empty permission value becomes "0", so the IN clause matches only branch or
            // department id 0. A stored list such as "1,3" is inserted verbatim, giving Branchid
            // in(1,3).
            if (dstemp.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dstemp.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0) { Branch_per = "0"; }
            }
            else
            {
                Branch_per = "0";
            }

            if (dstemp.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dstemp.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0) { Department_per = "0"; }
            }
            else
            {
                Department_per = "0";
            }

            // Style 103 renders the validity dates as dd/mm/yyyy, in the same day-first order that
            // TimeZone_UploadInDevice accepts.
            dstempLive = Database.ExecuteTextDataTable(connstr, "select empid,EmpName,CardNo,EmpCode,ActiveFlag as ActiveFlag,CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4  from  Mst_Employee  where       Branchid in(" + Branch_per + ")   and   Deptid in(" + Department_per + ") and ActiveFlag=0 order by EmpName");

        }
        dstempLive.TableName = "EmpData";
        dstempLive.TableName = "EmpData";
        // DataTable.WriteXml needs a non-empty TableName, which is why the name is set just above.
        using (TextWriter writer = new StringWriter())
        {
            dstempLive.WriteXml(writer);
            dsSerializedlive = writer.ToString();
        }
        return dsSerializedlive;
    }

    /// <summary>
    /// Returns the unblocked employees (ActiveFlag 1) that the caller may see and that have both
    /// validity bounds set, as XML under the table name EmpData. Permission filtering works as in
    /// TimeZone_UserBlockList.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string TimeZone_UserUnBlockList(string loginname, string username)
    {
        string dsSerializedlive = "";
        string Branch_per = "";
        string Department_per = "";
        DataTable dstempLive = null;
        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            Database.ExecuteText(connstr, " alter table Mst_Employee add ActiveFlag int");


            Database.ExecuteText(connstr, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        {
        }
        DataTable dstemp = ExecuteParamDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@user_Login_Id", new SqlParameter("@user_Login_Id", username ?? ""));
        if (dstemp.Rows.Count > 0)
        {
            if (dstemp.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dstemp.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0) { Branch_per = "0"; }
            }
            else
            {
                Branch_per = "0";
            }

            if (dstemp.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dstemp.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0) { Department_per = "0"; }
            }
            else
            {
                Department_per = "0";
            }

            // LEN of a null column is null, so the length tests also drop employees whose validity
            // start or end was never set.
            dstempLive = Database.ExecuteTextDataTable(connstr, "select empid,EmpName,CardNo,EmpCode,ActiveFlag,CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4 as WeekTimeZone from  Mst_Employee  where      Branchid in(" + Branch_per + ")   and  Deptid in(" + Department_per + ") and ActiveFlag=1 and len(Validitystart)>7 and len(Validityend)>7 order by EmpName");

        }
        dstempLive.TableName = "EmpData";
        dstempLive.TableName = "EmpData";
        using (TextWriter writer = new StringWriter())
        {
            dstempLive.WriteXml(writer);
            dsSerializedlive = writer.ToString();
        }
        return dsSerializedlive;
    }
    /// <summary>
    /// Looks up employees by card number and returns them as EmpData XML. The lookup runs only when
    /// the caller's login has a Mst_User row.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string TimeZone_GetEmployeeDetailsFromcard(string loginname, string username, string cardNo)
    {
        string dsSerializedlive = "";

        DataTable dstempLive = null;
        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dstemp = ExecuteParamDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@user_Login_Id", new SqlParameter("@user_Login_Id", username ?? ""));
        if (dstemp.Rows.Count > 0)
        {
            string Branch_per = "";
            string Department_per = "";
            if (dstemp.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dstemp.Rows[0]["Branch_per"].ToString().Trim();
            }

            if (dstemp.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dstemp.Rows[0]["Department_per"].ToString().Trim();
            }

            // The card number is compared as a parameter, with null treated as an empty string. A
            // missing ActiveFlag is reported as 1, the same default the backfill gives.
            dstempLive = ExecuteParamDataTable(connstr, "Select Empid,EmpName,cardno, CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4,isnull(ActiveFlag,1) as ActiveFlag  from  mst_employee  WHere cardNo= @cardNo", new SqlParameter("@cardNo", cardNo ?? ""));

        }
        dstempLive.TableName = "EmpData";
        dstempLive.TableName = "EmpData";
        using (TextWriter writer = new StringWriter())
        {
            dstempLive.WriteXml(writer);
            dsSerializedlive = writer.ToString();
        }

        return dsSerializedlive;
    }

    /// <summary>
    /// Returns dashboard counts for the caller's permitted branches and departments. Slot 0 holds
    /// all active employees, slot 1 the unblocked ones with both validity bounds set, and slot 2
    /// the blocked ones. The array has five slots and only the first three are filled.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string[] TimeZone_UserCountLists(string loginname, string username)
    {
        string Branch_per = "";
        string Department_per = "";
        string[] statusset = new string[5];

        string connstr = "";

        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }

        DataTable dstemp = ExecuteParamDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@user_Login_Id", new SqlParameter("@user_Login_Id", username ?? ""));

        if (dstemp.Rows.Count > 0)
        {
            if (dstemp.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dstemp.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0) { Branch_per = "0"; }
            }
            else
            {
                Branch_per = "0";
            }

            if (dstemp.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Department_per = dstemp.Rows[0]["Department_per"].ToString().Trim();
                if (Department_per.Length == 0) { Department_per = "0"; }
            }
            else
            {
                Department_per = "0";
            }
        }
        // Here the column check runs after the permission lookup, but before the counts that
        // filter on ActiveFlag.
        try
        {
            Database.ExecuteText(connstr, " alter table Mst_Employee add ActiveFlag int");


            Database.ExecuteText(connstr, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        {
        }

        // Every count also requires active=1, so ActiveFlag only narrows the set of active
        // employees. Each COUNT(*) query returns exactly one row, which makes Rows[0] below
        // available.
        DataTable dt1 = Database.ExecuteTextDataTable(connstr, "select count(*) as data1 FROM Mst_Employee WHERE active=1 and  Branchid in (" + Branch_per + ")   and  Deptid in (" + Department_per + ")");
        DataTable dt2 = Database.ExecuteTextDataTable(connstr, "select count(*) as data2 FROM Mst_Employee WHERE ActiveFlag=1 and  len(Validitystart)>7 and len(Validityend)>7 and active=1 and  Branchid in (" + Branch_per + ")   and  Deptid in (" + Department_per + ")");
        DataTable dt3 = Database.ExecuteTextDataTable(connstr, "select count(*) data3 FROM Mst_Employee WHERE ActiveFlag=0 and active=1 and  Branchid in (" + Branch_per + ")   and  Deptid in (" + Department_per + ")");

        statusset[0] = dt1.Rows[0]["data1"].ToString();
        statusset[1] = dt2.Rows[0]["data2"].ToString();
        statusset[2] = dt3.Rows[0]["data3"].ToString();

        return statusset;
    }

    /// <summary>
    /// Hands the message, title and photo to
    /// CommonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp with type 1, and returns "ok"
    /// once that call returns.
    /// </summary>
    public static string SendNotificationFromFirebaseCloudPhoto(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
    {
        CommonFunctions commonFunctions = new CommonFunctions();
        commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(message, deviceId, title, 1, photo);

        return "ok";
    }

    /// <summary>
    /// Posts a data-only message to the FCM legacy HTTP endpoint, authorized with the server key
    /// stored as the Firebasekeyandroid connection string. It returns the raw response body.
    /// GetResponse throws a WebException for error status codes, and nothing here catches it.
    /// </summary>
    public static string SendNotificationFromFirebaseCloudPhotoold(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
    {
        string result = "-1";
        var webAddr = "https://fcm.googleapis.com/fcm/send";

        var httpWebRequest = (HttpWebRequest)WebRequest.Create(webAddr);
        httpWebRequest.ContentType = "application/json";
        string keyconn = ConfigurationManager.ConnectionStrings["Firebasekeyandroid"].ConnectionString;
        // WebHeaderCollection.Add accepts a single "name: value" string, which is the form used
        // for the key header.
        httpWebRequest.Headers.Add(
            "Authorization: key=" + keyconn.Trim()
        );
        httpWebRequest.Method = "POST";
        // Both image and photo go out as empty strings, add travels as chatMessage, and type is
        // fixed at 1.
        var objNotification = new
        {
            data = new
            {
                message = message,
                is_background = false,
                title = title,
                user_id = user_id,
                image = "",
                chatMessage = add,
                type = 1,
                photo = ""
            },
            to = deviceId
        };
        string jsonNotificationFormat = Newtonsoft.Json.JsonConvert.SerializeObject(objNotification).ToString();
        using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
        {
            streamWriter.Write(jsonNotificationFormat);
            streamWriter.Flush();
        }

        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
        {
            result = streamReader.ReadToEnd();
        }

        return result;
    }

    /// <summary>
    /// The iOS variant makes the same CommonFunctions call with the same arguments as
    /// SendNotificationFromFirebaseCloudPhoto.
    /// </summary>
    public static string SendNotificationFromFirebaseCloudtoIOSPhoto(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
    {
        CommonFunctions commonFunctions = new CommonFunctions();
        commonFunctions.SendNotificationFromFirebaseCloud_NewMobileapp(message, deviceId, title, 1, photo);

        return "ok";
    }

    /// <summary>
    /// Removes every row of tblEnroll in the caller's database, with no filter, and reports "Data
    /// Deleted" unless the statement throws.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DeleteFingerDB(string loginname)
    {
        string connstr = "";
        if (loginname == "5550100100")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());
        }
        Database.ExecuteTextDataTable(connstr, "Delete from tblEnroll");

        return "Data Deleted";
    }
    /// <summary>
    /// Decides whether a device is online from its tbl_fkdevice_status row in the shared database.
    /// The flag must be 1 and last_update_time must be at most 1,800,000,000 ticks old. At 100 ns
    /// per tick that is 180 seconds, so a device last seen 200 seconds ago counts as offline. A
    /// missing row also yields 0. An online device is then pinged through devicestatus.
    /// </summary>
    public int Connect_status(string Devicesrno)
    {
        // Sets the shared static that callers such as Open_Gate use right after this method
        // returns.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection con = new SqlConnection(Database._WF_APPLICATION);
        con.Open();
        int connected = 0;
        try
        {
            // Adds the FK_URL column that devicestatus reads. Once the column exists the error is
            // swallowed.
            DataTable dt1 = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "ALter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(500)");
        }
        catch (Exception ex)
        { }
        SqlCommand cmd = new SqlCommand("select connected,last_update_time,FK_URL from tbl_fkdevice_status where device_id=@device_id", con);
        cmd.Parameters.AddWithValue("@device_id", Devicesrno ?? "");
        SqlDataReader dr = cmd.ExecuteReader();
        try
        {
            if (dr.HasRows)
            {
                dr.Read();
                // GetInt32 and GetDateTime throw on a null or differently typed value. The catch
                // then closes the reader and the result stays 0.
                int connectedFlag = dr.GetInt32(0);
                if (connectedFlag == 1)
                {
                    DateTime now = DateTime.Now;
                    DateTime lastUpdate = dr.GetDateTime(1);
                    // Ticks are compared against the server's local clock, so last_update_time is
                    // read as local time.
                    if ((now.Ticks - lastUpdate.Ticks) > 1800000000)
                    {
                        connected = 0;
                    }
                    else
                    {
                        connected = 1;
                    }
                }
            }
            dr.Close();
        }
        catch
        {
            dr.Close();
        }

        con.Close();
        if (connected == 1)
        { devicestatus(Devicesrno); }
        return connected;
    }
    public void devicestatus(string Devicesrno)
    {

        try
        {

            string result = "-1";

            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            string query = "select  FK_URL from tbl_fkdevice_status where device_id=@device_id";
            DataTable urlRows = ExecuteParamDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, query, new SqlParameter("@device_id", Devicesrno.ToString()));
            if (urlRows.Rows.Count > 0)
            {
                result = urlRows.Rows[0]["FK_URL"].ToString();
                result = "http://" + result + "/UpdateDevice.aspx?DeviceSrno=" + Devicesrno.ToString().Trim();

                var request = WebRequest.Create(result.ToString());
                request.Timeout = 5000; //5 seconds  
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                //create a stream reader and pass in response stream
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                var value = reader.ReadToEnd();
                //close the stream reader and http web response
                dataStream.Close();
                reader.Close();
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Reports device reachability as a code string: "1" online and "0" offline for M60 and Pafis
    /// models, "-1" for Fcard, and "-2" for Smakbio and timmy. A model found in no list returns
    /// "Device Not Connected". Lists are matched in order with the same substring test as
    /// Upload_User_dateValidity.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Connect_Device(string DeviceModelNo, string SerialNumber)
    {
        string result = "Device Not Connected";
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            if (Connect_status(SerialNumber) == 1)
            {
                result = "1";
            }
            else
            {
                result = "0";
            }
        }
        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "-1";
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            if (Connect_status(SerialNumber) == 1)
            {
                result = "1";
            }
            else
            {
                result = "0";
            }
        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "-2";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "-2";
        }

        return result;

    }
    /// <summary>
    /// Queues an OPEN_DOOR command for a reachable M60 or Pafis device. The other families get
    /// fixed texts. The M60 branch reports "Gate Open.!" only when queuing did not throw, while the
    /// Pafis branch reports it after the catch in either case.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Open_Gate(string DeviceModelNo, string SerialNumber, int Status)
    {
        string result = "Device Not Connected";
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            if (Connect_status(SerialNumber) == 1)
            {

                // Database._WF_APPLICATION was just set by Connect_status, so the command goes to
                // the shared SqlConnFkWeb database.
                SqlConnection con = new SqlConnection(Database._WF_APPLICATION);

                if (con.State == ConnectionState.Closed)
                    con.Open();
                try
                {
                    string dttime = "1";

                    // The payload is the JSON {"set_Door_comm":"1"}, converted to the byte buffer
                    // that MakeCmd expects.
                    JObject joOrder = new JObject();
                    FKWeb.FKWebCmdTrans _FKWebCmdTrans = new FKWeb.FKWebCmdTrans();
                    joOrder.Add("set_Door_comm", dttime);
                    string commandJson = joOrder.ToString(Formatting.None);
                    byte[] Outdbuffer = new byte[0];
                    _FKWebCmdTrans.CreateBSCommBufferFromString(commandJson, out Outdbuffer);
                    // The device host is pinged once more right before the command is queued.
                    devicestatus(SerialNumber.ToString().Trim());
                    FKWeb.FKWebTools.MakeCmd(con, "OPEN_DOOR", SerialNumber, Outdbuffer);

                    result = "Gate Open.!";
                }
                catch (Exception ex)
                {
                }
                con.Close();
            }
            else
            {
                result = "Device Connect Fail";
            }

        }
        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "Under Maintinance";
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            if (Connect_status(SerialNumber) == 1)
            {
                SqlConnection con = new SqlConnection(Database._WF_APPLICATION);

                if (con.State == ConnectionState.Closed)
                    con.Open();
                try
                {
                    string dttime = "1";

                    JObject joOrder = new JObject();
                    FKWeb.FKWebCmdTrans _FKWebCmdTrans = new FKWeb.FKWebCmdTrans();
                    joOrder.Add("set_Door_comm", dttime);
                    string commandJson = joOrder.ToString(Formatting.None);
                    byte[] Outdbuffer = new byte[0];
                    _FKWebCmdTrans.CreateBSCommBufferFromString(commandJson, out Outdbuffer);
                    devicestatus(SerialNumber.ToString().Trim());
                    FKWeb.FKWebTools.MakeCmd(con, "OPEN_DOOR", SerialNumber, Outdbuffer);
                }
                catch (Exception ex)
                {
                }
                con.Close();
                result = "Gate Open.!";
            }
            else
            {
                result = "Device Connect Fail";
            }

        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            result = "This Model Not Support this Function";
        }

        return result;
    }
    /// <summary>
    /// Routes a new enrollment to the right tenant. It finds the login that owns the device serial
    /// in MachineDetails, resolves that login's database, and passes the record to
    /// Database.insert_employee. A lookup exception falls back to the shared database. A serial
    /// with no row leaves connstr empty, and the length check then skips the insert.
    /// </summary>
    private void insert_employee(string EnrollNumber, string EmployeeName, string SerialNumber)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        string connstr = "";
        try
        {
            DataTable dtmacl = ExecuteParamDataTable(Database._WF_APPLICATION, " select  loginID  from   MachineDetails where Srno=@Srno ", new SqlParameter("@Srno", SerialNumber.Trim()));

            if (dtmacl.Rows.Count > 0)
            {
                connstr = setcon_Multiuser(dtmacl.Rows[0]["loginID"].ToString());

            }
        }
        catch (Exception ex)
        {
            connstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        }
        if (connstr.Length > 10)
        {
            Database.insert_employee(EnrollNumber.ToString(), connstr, EmployeeName, SerialNumber.Trim());
        }
    }
    /// <summary>
    /// Resolves the target database exactly as insert_employee does and calls
    /// Database.insert_employee with the same four arguments.
    /// </summary>
    private void insert_employee_withPhoto(string EnrollNumber, string EmployeeName, string SerialNumber, byte[] photdata)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        string connstr = "";
        try
        {
            DataTable dtmacl = ExecuteParamDataTable(Database._WF_APPLICATION, " select  loginID  from   MachineDetails where Srno=@Srno ", new SqlParameter("@Srno", SerialNumber.Trim()));

            if (dtmacl.Rows.Count > 0)
            {
                connstr = setcon_Multiuser(dtmacl.Rows[0]["loginID"].ToString());

            }
        }
        catch (Exception ex)
        {
            connstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        }
        if (connstr.Length > 10)
        {
            Database.insert_employee(EnrollNumber.ToString(), connstr, EmployeeName, SerialNumber.Trim());
        }
    }

    /// <summary>
    /// Runs a parameterized query into a new DataTable. SqlDataAdapter.Fill opens and closes the
    /// connection itself, so no explicit Open is needed. An SqlParameter can belong to only one
    /// command's collection, so callers pass fresh instances each time.
    /// </summary>
    private static DataTable ExecuteParamDataTable(string constr, string query, params SqlParameter[] parameters)
    {
        DataTable dt = new DataTable();
        using (SqlConnection con = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            cmd.Parameters.AddRange(parameters);
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
        }
        return dt;
    }

    /// <summary>
    /// Runs a parameterized statement and discards the row count. ExecuteNonQuery needs an open
    /// connection, hence the explicit Open, and the using blocks dispose both objects even when the
    /// statement throws.
    /// </summary>
    private static void ExecuteParamText(string constr, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection con = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            cmd.Parameters.AddRange(parameters);
            con.Open();
            cmd.ExecuteNonQuery();
        }
    }
    #endregion
}
