/*
 * Serves web methods for a mobile client: employee tracking settings and photo, profile updates,
 * and daily attendance, temperature and location reports. Every method first picks its connection
 * string from loginname, calling setcon for one fixed login and setcon_Multiuser for any other,
 * and sends all later SQL through that string. The two profile methods fill a string array slot by
 * slot and then copy the slots into named JSON properties. The report methods limit rows to the
 * caller's branch and department lists from Mst_User, then return the table as XML or through
 * ConvertDataTabletoString. Photo and GPS folders are kept per database, named after the
 * connection's initial catalog.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Data.SqlClient;
using System.Web.Services;
using System.Data.OleDb;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using System.Web.Services;
using System.Web.Script.Services;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using System.IO;
using System.Net.Mail;
using FirebaseAdmin.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using Google.Apis.Auth.OAuth2;
using FirebaseAdmin;
using RestSharp;


public partial class Android_New : System.Web.Services.WebService
{
    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns null
    /// into an empty string. Example: O'Neil becomes O''Neil, which SQL Server reads back as
    /// O'Neil.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns one JSON string with the employee's photo as base64, the tracking interval, the
    /// coordinates and Arera of the home branch and of up to four access branches, today's shift
    /// start and end, and whether the supplied device token matches the stored one.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GetEmpPhoto_User(string loginname, string Empcode, string DeviceToken = null)
    {
        // Slot map: 0 photo, 1 interval, 2-4 home lat/log/Arera, 6-9 Arera of access branches one
        // to four, 10-17 their lat/log pairs, 19-20 shift start/end, 21 token match flag.
        string[] strvalue = new string[23];
        String strconn = "";
        // Only this exact login value uses setcon; every other value is trimmed and passed to
        // setcon_Multiuser, and the string returned is used for every query below.
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }

        #region    Check_Folder


        // Creates UserPhoto/<catalog> when it is missing, so each database keeps its own photos.
        // Any error is swallowed, so a folder problem never stops the response.
        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            var userPhotoFolder = Server.MapPath("~/UserPhoto/" + initial);
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);

            }
        }
        catch (Exception ex)
        {

        }
        #endregion



        #region    Check_GPS_Folder


        // Same per-catalog folder check for GPSPUNCH. It also swallows errors, so the method
        // carries on whether or not the folder could be made.
        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            var gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + initial);
            if (!System.IO.Directory.Exists(gpsPunchFolder))
            {
                System.IO.Directory.CreateDirectory(gpsPunchFolder);

            }
        }
        catch (Exception ex)
        {

        }
        #endregion
        try
        {

            // ValidUser starts at "0" and becomes "1" only when the stored token and the supplied
            // token are equal after trimming. If DeviceToken is omitted it stays null, its Trim
            // throws, and the catch keeps "0".
            strvalue[21] = "0";
            // isnull turns a NULL stored token into '', so the comparison below always has a
            // string to compare.
            DataTable dtDeviceToken = Database.ExecuteTextDataTable(strconn, " select isnull( DeviceToken,'') as DeviceToken   from Mst_employee where Empcode='" + EscapeSqlText(Empcode.Trim()) + "' ");
            if (dtDeviceToken.Rows.Count > 0)
            {

                if (dtDeviceToken.Rows[0]["DeviceToken"].ToString().Trim() == DeviceToken.Trim())
                {
                    strvalue[21] = "1";
                }
                else
                {
                    strvalue[21] = "0";
                }
            }
            else
            {
                strvalue[21] = "0";
            }

        }
        catch (Exception ex)
        {
            strvalue[21] = "0";
        }

        // Inner join on branchid: an employee whose branch row is missing returns no row and takes
        // the else branch below, just like an unknown code.
        DataTable dt1 = Database.ExecuteTextDataTable(strconn, " Select empid, isnull(GPSActive,0) as GPSActive , isnull( branch_access,0) as branch_access , ProfilePic,minuts,lat,log,Arera,chk1,chk2,chk3,chk4,chk5,lat2,log2,lat3,log3,lat4,log4,lat5,log5,e.Branchid from Mst_employee e ,mst_branch b " +
           "Where e.branchid=b.branchid and  EmpCode='" + EscapeSqlText(Empcode) + "'");

        // When no row is found, the employee code is echoed in the photo and interval slots, and
        // the other slots stay null in the JSON.
        if (dt1.Rows.Count > 0)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            try
            {
                // Reads <Empcode>_1.Jpg from this catalog's photo folder. If that fails, for
                // example because the file does not exist, the stock NOimage.png is sent instead.
                strvalue[0] = GetBase64StringForImage(Server.MapPath("~/UserPhoto/" + initial + "/" + Empcode.Trim() + "_1.Jpg"));

            }
            catch (Exception ex)
            {
                try
                {
                    strvalue[0] = GetBase64StringForImage(Server.MapPath("~/Image/NOimage.png"));
                }
                catch (Exception ex1)
                {
                    strvalue[0] = GetBase64StringForImage(Server.MapPath("~/Image/NOimage.png"));
                }
            }

            // The interval is reported only when GPSActive is 1. Any other value, including the
            // isnull default of 0, gives "0".
            if (dt1.Rows[0]["GPSActive"].ToString().Trim() == "1")
            {
                strvalue[1] = dt1.Rows[0]["minuts"].ToString();
            }
            else
            {
                strvalue[1] = "0";
            }


            strvalue[2] = dt1.Rows[0]["lat"].ToString();
            strvalue[3] = dt1.Rows[0]["log"].ToString();
            strvalue[4] = dt1.Rows[0]["Arera"].ToString();
            strvalue[5] = dt1.Rows[0]["chk1"].ToString();

            // Each access-branch slot defaults to "0", so a user with fewer than four access
            // branches reports zeros for the unused ones.
            strvalue[6] = "0";
            strvalue[7] = "0";
            strvalue[8] = "0";
            strvalue[9] = "0";

            strvalue[10] = "0";
            strvalue[11] = "0";
            strvalue[12] = "0";
            strvalue[13] = "0";
            strvalue[14] = "0";
            strvalue[15] = "0";
            strvalue[16] = "0";
            strvalue[17] = "0";

            try
            {

                // Reads today's shift only when today is neither a holiday nor a weekly off. Style
                // 108 gives hh:mm:ss and char(5) cuts it to hh:mm, so 09:30:00 becomes "09:30".
                // Style 112 matches dateoffice against today written as yyyyMMdd.
                DataTable shiftTimes = Database.ExecuteTextDataTable(strconn, " select isnull( convert(char(5), SHIFTSTARTTIME,108),'00:00') as  SHIFTSTARTTIME , isnull( convert(char(5), SHIFTENDTIME,108),'00:00') as  SHIFTENDTIME   from tran_attendance  where empid = " + dt1.Rows[0]["empid"].ToString() + "   and convert(char(10), dateoffice, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "' and Holiday_Value = 0 and  Wo_value = 0");

                try
                {

                    // A start of "00:00" means no shift time is recorded, so the method rebuilds
                    // today's duty register and recalculates attendance. Rows[0] on an empty table
                    // throws, and the inner catch then skips the rebuild. The times reported below
                    // are the ones already read, so the recalculated values only show up on a
                    // later call.
                    if (shiftTimes.Rows[0]["SHIFTSTARTTIME"].ToString() == "00:00")
                    {
                        try
                        {
                            Process_Data.GenerateDutyRegisterforMonthFast(double.Parse(dt1.Rows[0]["empid"].ToString()), (System.DateTime.Now), (System.DateTime.Now), strconn, 1);
                            DataTable dtsmsapi = Database.ExecuteTextDataTable(strconn, "Select * from  Sms_Api");
                            DataTable dtshift = Database.ExecuteTextDataTable(strconn, "Select * from mst_shift order by shiftcode");
                            DataTable dtempofftime = Database.ExecuteTextDataTable(strconn, "Select * from Mst_EmpOfficeTime");
                            // The range runs from the first of the current month to today. It is
                            // built by formatting Now as yyyy-MM-01 and parsing the result, so on
                            // the 17th the range is the 1st to the 17th.
                            Process_Data.CalculateAttendanceFast(int.Parse(dt1.Rows[0]["empid"].ToString()), System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-01")), System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd")), strconn, dtsmsapi, dtshift, 0, 0);
                        }
                        catch (Exception ex)
                        {

                        }
                    }


                }
                catch (Exception ex)
                {

                }





                // When no working-day attendance row exists for today, both tracking times are
                // reported as "00:00".
                if (shiftTimes.Rows.Count > 0)
                {
                    strvalue[19] = shiftTimes.Rows[0]["SHIFTSTARTTIME"].ToString();
                    strvalue[20] = shiftTimes.Rows[0]["SHIFTENDTIME"].ToString();
                }
                else
                {
                    strvalue[19] = "00:00";
                    strvalue[20] = "00:00";
                }

            }
            catch (Exception ex)
            {
                strvalue[19] = "00:00";
                strvalue[20] = "00:00";
            }
            // branch_access is a comma list pasted straight into IN(...). For example, "3,7" gives
            // Branchid in(3,7). isnull turns NULL into 0, which matches no branch unless one has
            // id 0.
            if (dt1.Rows[0]["branch_access"].ToString().Length > 0)
            {

                DataTable dtarea = Database.ExecuteTextDataTable(strconn, "select isnull(Arera,0) as Arera, isnull(lat,0) as lat ,isnull( log,0) as log , isnull (chk1,0) as  chk1 from Mst_Branch  where Branchid in(" + dt1.Rows[0]["branch_access"].ToString() + ")   ");




                if (dtarea.Rows.Count > 0)
                {

                    // Only the first four rows are used: row k goes to Arera slot 6+k and lat/log
                    // slots 10+2k and 11+2k. The query has no ORDER BY, so which branch lands in
                    // which slot follows the order the database returns.
                    for (int k = 0; k <= dtarea.Rows.Count - 1; k++)
                    {
                        try
                        {
                            if (k == 0)
                            {
                                strvalue[6] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[10] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[11] = dtarea.Rows[k]["log"].ToString();
                            }

                            if (k == 1)
                            {
                                strvalue[7] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[12] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[13] = dtarea.Rows[k]["log"].ToString();
                            }

                            if (k == 2)
                            {
                                strvalue[8] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[14] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[15] = dtarea.Rows[k]["log"].ToString();
                            }


                            if (k == 3)
                            {
                                strvalue[9] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[16] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[17] = dtarea.Rows[k]["log"].ToString();
                            }

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
        }
        else
        {
            strvalue[0] = Empcode;
            strvalue[1] = Empcode;
        }

        // The JSON numbers areas from 1 for the home branch, so access-branch row k becomes
        // Arera/lat/log k+2. chk1 is always sent as "0" here.
        var Results =

            new JObject(new JProperty("User_Photo_Base64", strvalue[0]),
            new JProperty("minuts", strvalue[1]),
            new JProperty("lat1", strvalue[2]),
            new JProperty("log1", strvalue[3]),
            new JProperty("Arera1", strvalue[4]),
            new JProperty("chk1", "0"),
            new JProperty("Arera2", strvalue[6]),
            new JProperty("lat2", strvalue[10]),
            new JProperty("log2", strvalue[11]),
            new JProperty("Arera3", strvalue[7]),
            new JProperty("lat3", strvalue[12]),
            new JProperty("log3", strvalue[13]),
            new JProperty("Arera4", strvalue[8]),
            new JProperty("lat4", strvalue[14]),
            new JProperty("log4", strvalue[15]),
            new JProperty("Arera5", strvalue[9]),
            new JProperty("lat5", strvalue[16]),
            new JProperty("log5", strvalue[17]),
            new JProperty("TrackingStartTime", strvalue[19]),
            new JProperty("TrackingEndTime", strvalue[20]),
            new JProperty("ValidUser", strvalue[21]));
        return Results.ToString();



    }


    /// <summary>
    /// Like GetEmpPhoto_User, but it reads the token and AttendanceMode in the main query and
    /// matches only active employees. An interval of 0 turns GPS off, an interval of 1 is reported
    /// as 5, and chk1 is sent as "1".
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GetEmpPhoto_User_New(string loginname, string Empcode, string DeviceToken)
    {
        // Same slot map as GetEmpPhoto_User, plus slot 22 for AttendanceMode.
        string[] strvalue = new string[24];
        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }








        #region    Check_Folder


        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            var userPhotoFolder = Server.MapPath("~/UserPhoto/" + initial);
            if (!System.IO.Directory.Exists(userPhotoFolder))
            {
                System.IO.Directory.CreateDirectory(userPhotoFolder);

            }
        }
        catch (Exception ex)
        {

        }
        #endregion


        #region    Check_GPS_Folder


        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            var gpsPunchFolder = Server.MapPath("~/GPSPUNCH/" + initial);
            if (!System.IO.Directory.Exists(gpsPunchFolder))
            {
                System.IO.Directory.CreateDirectory(gpsPunchFolder);

            }
        }
        catch (Exception ex)
        {

        }
        #endregion

        // ValidUser stays "0" for an unknown or inactive employee, because it is only set once a
        // row is found.
        strvalue[21] = "0";

        DataTable dt1 = null;
        try
        {
            // e.active=1 leaves out inactive employees, who then get the echo-only reply. A NULL
            // AttendanceMode is reported as 'GPS Attendance'.
            dt1 = Database.ExecuteTextDataTable(strconn, " Select empid,  isnull(GPSActive,0) as GPSActive , isnull( branch_access,0) as branch_access ,isnull(AttendanceMode,'GPS Attendance') as  AttendanceMode,  ProfilePic ,isnull( minuts,0) as minuts ,isnull(DeviceToken,'') as DeviceToken,lat,log,Arera,chk1,chk2,chk3,chk4,chk5,lat2,log2,lat3,log3,lat4,log4,lat5,log5,e.Branchid from Mst_employee e ,mst_branch b Where e.branchid=b.branchid and  EmpCode='" + EscapeSqlText(Empcode) + "'  and  e.active=1");
        }
        catch (Exception ex)
        {
            // The match is on the exact SQL Server message text. When it matches, the column is
            // added, every employee is set to 'GPS Attendance', and the query runs again. Any
            // other error, or a differently worded message, skips this path.
            if (ex.Message.ToString() == "Invalid column name 'AttendanceMode'.")
            {
                try
                {

                    // The ALTER must run before the UPDATE and the retried SELECT, because both
                    // refer to the new column.
                    Database.ExecuteText(strconn, "Alter Table Mst_employee  Add  AttendanceMode Nvarchar(50)");
                    Database.ExecuteText(strconn, "update  Mst_employee  set   AttendanceMode='GPS Attendance'");
                    dt1 = Database.ExecuteTextDataTable(strconn, " Select empid, isnull(GPSActive,0) as GPSActive , isnull( branch_access,0) as branch_access ,isnull( AttendanceMode,'GPS Attendance') as  AttendanceMode,  ProfilePic,minuts,isnull(DeviceToken,'') as DeviceToken,lat,log,Arera,chk1,chk2,chk3,chk4,chk5,lat2,log2,lat3,log3,lat4,log4,lat5,log5,e.Branchid from Mst_employee e ,mst_branch b " +
                     "Where e.branchid=b.branchid and  EmpCode='" + EscapeSqlText(Empcode) + "'  and  e.active=1");

                }
                catch (Exception exception)
                {

                }
            }
        }

        if (dt1.Rows.Count > 0)
        {

            strvalue[22] = dt1.Rows[0]["AttendanceMode"].ToString();
            // ValidUser comes from the same row as the profile data, so no second token query is
            // needed.
            strvalue[21] = dt1.Rows[0]["DeviceToken"].ToString().Trim() == DeviceToken.Trim() ? "1" : "0";


            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
            String initial = builder.InitialCatalog;
            try
            {
                strvalue[0] = GetBase64StringForImage(Server.MapPath("~/UserPhoto/" + initial + "/" + Empcode.Trim() + "_1.Jpg"));

            }
            catch (Exception ex)
            {
                try
                {
                    strvalue[0] = GetBase64StringForImage(Server.MapPath("~/Image/NOimage.png"));
                }
                catch (Exception ex1)
                {
                    strvalue[0] = GetBase64StringForImage(Server.MapPath("~/Image/NOimage.png"));
                }
            }
            // A stored interval of 0 forces GPSActive off in the in-memory row only. Nothing is
            // written back to the database.
            if (dt1.Rows[0]["minuts"].ToString() == "0")
            {
                dt1.Rows[0]["GPSActive"] = "0";
            }



            if (dt1.Rows[0]["GPSActive"].ToString().Trim() == "1")
            {
                strvalue[1] = dt1.Rows[0]["minuts"].ToString();
            }
            else
            {
                strvalue[1] = "0";
            }
            // An interval of 1 is reported as 5. So GPSActive 1 with minuts 1 sends "5", while
            // minuts 10 sends "10" unchanged.
            if (strvalue[1] == "1")
            {
                strvalue[1] = "5"; // Gap In Minutes
            }


            strvalue[2] = dt1.Rows[0]["lat"].ToString();
            strvalue[3] = dt1.Rows[0]["log"].ToString();
            strvalue[4] = dt1.Rows[0]["Arera"].ToString();
            strvalue[5] = dt1.Rows[0]["chk1"].ToString();

            strvalue[6] = "0";
            strvalue[7] = "0";
            strvalue[8] = "0";
            strvalue[9] = "0";

            strvalue[10] = "0";
            strvalue[11] = "0";
            strvalue[12] = "0";
            strvalue[13] = "0";
            strvalue[14] = "0";
            strvalue[15] = "0";
            strvalue[16] = "0";
            strvalue[17] = "0";

            try
            {

                DataTable shiftTimes = Database.ExecuteTextDataTable(strconn, " select isnull( convert(char(5), SHIFTSTARTTIME,108),'00:00') as  SHIFTSTARTTIME , isnull( convert(char(5), SHIFTENDTIME,108),'00:00') as  SHIFTENDTIME   from tran_attendance  where empid = " + dt1.Rows[0]["empid"].ToString() + "   and convert(char(10), dateoffice, 112) = '" + System.DateTime.Now.ToString("yyyyMMdd") + "' and Holiday_Value = 0 and  Wo_value = 0");

                try
                {

                    if (shiftTimes.Rows[0]["SHIFTSTARTTIME"].ToString() == "00:00")
                    {
                        try
                        {
                            Process_Data.GenerateDutyRegisterforMonthFast(double.Parse(dt1.Rows[0]["empid"].ToString()), (System.DateTime.Now), (System.DateTime.Now), strconn, 1);
                            DataTable dtsmsapi = Database.ExecuteTextDataTable(strconn, "Select * from  Sms_Api");
                            DataTable dtshift = Database.ExecuteTextDataTable(strconn, "Select * from mst_shift order by shiftcode");
                            DataTable dtempofftime = Database.ExecuteTextDataTable(strconn, "Select * from Mst_EmpOfficeTime");
                            Process_Data.CalculateAttendanceFast(int.Parse(dt1.Rows[0]["empid"].ToString()), System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-01")), System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd")), strconn, dtsmsapi, dtshift, 0, 0);
                        }
                        catch (Exception ex)
                        {

                        }
                    }


                }
                catch (Exception ex)
                {

                }



                if (shiftTimes.Rows.Count > 0)
                {
                    strvalue[19] = shiftTimes.Rows[0]["SHIFTSTARTTIME"].ToString();
                    strvalue[20] = shiftTimes.Rows[0]["SHIFTENDTIME"].ToString();
                }
                else
                {
                    strvalue[19] = "00:00";
                    strvalue[20] = "00:00";
                }

            }
            catch (Exception ex)
            {
                strvalue[19] = "00:00";
                strvalue[20] = "00:00";
            }
            if (dt1.Rows[0]["branch_access"].ToString().Length > 0)
            {

                DataTable dtarea = Database.ExecuteTextDataTable(strconn, "select isnull(Arera,0) as Arera, isnull(lat,0) as lat ,isnull( log,0) as log , isnull (chk1,0) as  chk1 from Mst_Branch  where Branchid in(" + dt1.Rows[0]["branch_access"].ToString() + ")   ");




                if (dtarea.Rows.Count > 0)
                {

                    for (int k = 0; k <= dtarea.Rows.Count - 1; k++)
                    {
                        try
                        {
                            if (k == 0)
                            {
                                strvalue[6] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[10] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[11] = dtarea.Rows[k]["log"].ToString();
                            }

                            if (k == 1)
                            {
                                strvalue[7] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[12] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[13] = dtarea.Rows[k]["log"].ToString();
                            }

                            if (k == 2)
                            {
                                strvalue[8] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[14] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[15] = dtarea.Rows[k]["log"].ToString();
                            }


                            if (k == 3)
                            {
                                strvalue[9] = dtarea.Rows[k]["Arera"].ToString();
                                strvalue[16] = dtarea.Rows[k]["lat"].ToString();
                                strvalue[17] = dtarea.Rows[k]["log"].ToString();
                            }

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
        }
        else
        {
            strvalue[0] = Empcode;
            strvalue[1] = Empcode;
        }

        // Same layout as GetEmpPhoto_User, plus AttendanceMode, with chk1 always "1".
        var Results =

            new JObject(new JProperty("User_Photo_Base64", strvalue[0]),
            new JProperty("minuts", strvalue[1]),
            new JProperty("lat1", strvalue[2]),
            new JProperty("log1", strvalue[3]),
            new JProperty("Arera1", strvalue[4]),
            new JProperty("chk1", "1"),
            new JProperty("AttendanceMode", strvalue[22]),
            new JProperty("Arera2", strvalue[6]),
            new JProperty("lat2", strvalue[10]),
            new JProperty("log2", strvalue[11]),
            new JProperty("Arera3", strvalue[7]),
            new JProperty("lat3", strvalue[12]),
            new JProperty("log3", strvalue[13]),
            new JProperty("Arera4", strvalue[8]),
            new JProperty("lat4", strvalue[14]),
            new JProperty("log4", strvalue[15]),
            new JProperty("Arera5", strvalue[9]),
            new JProperty("lat5", strvalue[16]),
            new JProperty("log5", strvalue[17]),
            new JProperty("TrackingStartTime", strvalue[19]),
            new JProperty("TrackingEndTime", strvalue[20]),
            new JProperty("ValidUser", strvalue[21]));
        return Results.ToString();



    }












    /// <summary>
    /// Saves an optional base64 photo and updates the father name, phone, email and (when supplied)
    /// the ShiftStartDate column for one employee. Returns a one-element array with "Record
    /// Updated" or the exception text.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] UpdateEmployeeWithPhoto(string loginname, string Empcode, string FatherName, string Dob, string Mobile, string Email, string Photo)
    {
        string[] strvalue = new string[1];
        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }
        try
        {
            string photoText;
            photoText = Photo.ToString();
            // A Photo of 10 characters or fewer is treated as absent. A longer one is decoded and
            // written as <empid>.Jpg, with the id from GetEmpid, in this catalog's UserPhoto
            // folder. Decode or write errors are swallowed, and the field update still runs.
            if (photoText.Length > 10)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(strconn);
                byte[] bytes = System.Convert.FromBase64String(photoText);
                String initial = builder.InitialCatalog;
                System.IO.File.WriteAllBytes(Server.MapPath("~/UserPhoto/" + initial + "/" + GetEmpid(Empcode.Trim(), strconn).Trim() + ".Jpg"), bytes);
            }
        }
        catch (Exception ex)
        {

        }

        // The update uses parameters, so quotes in the text fields need no escaping. Null text
        // fields are stored as empty strings.
        SqlConnection cons = new SqlConnection(strconn);
        try
        {
            SqlCommand cmds = new SqlCommand();
            // Dob is written to ShiftStartDate only when it is longer than 6 characters. A shorter
            // value leaves that column unchanged. A null Dob throws here and the exception text is
            // returned.
            if (Dob.Length > 6)
            {
                cmds.CommandText = "Update Mst_employee  set FatherName=@FatherName  ,ShiftStartDate=@Dob,Phoneno=@Mobile,Emailaddress=@Email  Where Empcode=@Empcode";
            }
            else
            {
                cmds.CommandText = "Update Mst_employee  set FatherName=@FatherName  ,Phoneno=@Mobile,Emailaddress=@Email  Where Empcode=@Empcode";
            }
            cmds.Parameters.AddWithValue("@FatherName", FatherName ?? "");
            cmds.Parameters.AddWithValue("@Dob", Dob);
            cmds.Parameters.AddWithValue("@Mobile", Mobile ?? "");
            cmds.Parameters.AddWithValue("@Email", Email ?? "");
            cmds.Parameters.AddWithValue("@Empcode", Empcode ?? "");
            cmds.Connection = cons;
            cons.Open();
            cmds.ExecuteNonQuery();
            cons.Close();
            strvalue[0] = "Record Updated";
        }
        catch (System.Exception ex)
        {
            // On failure the full exception text, not a fixed message, goes back to the caller.
            strvalue[0] = ex.ToString();
            cons.Close();
        }
        return strvalue;
    }


    /// <summary>
    /// Returns, as XML, today's temperature punches for the employees the user may see. The rows
    /// join raw machine punches to employees by card number and to Temprature_data by punch id.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Daily_Temp_Report(string loginname, string username, string Date1)
    {

        String strxml = "";
        String comp = "";
        String dept = "";
        DataTable dt1 = new DataTable();

        // Date1 must have three '/'-separated parts. The first two go through sReplicate with
        // width 2 before the string is put back together.
        string[] str1 = Date1.Split('/');
        Date1 = sReplicate(str1[0].ToString(), 2) + "/" + sReplicate(str1[1].ToString(), 2) + "/" + str1[2].ToString();
        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }



        // Branch_per and Department_per hold comma lists of ids that limit the report. A blank
        // list becomes "0".
        DataTable dt = Database.ExecuteTextDataTable(strconn, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dt.Rows.Count > 0)
        {
            String empi = "";
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                comp = dt.Rows[0]["Branch_per"].ToString().Trim();
                int gh = empi.Length;
                if (comp.Length == 0)
                {
                    comp = "0";
                }
            }
            else
            {
                comp = "0";
            }
            if ((dt.Rows[0]["Department_per"].ToString().Trim() != ""))
            {

                dept = dt.Rows[0]["Department_per"].ToString().Trim();
                if (dept.Length == 0)
                {
                    dept = "0";
                }

            }
            else
            {
                dept = "0";
            }

            String dateY = Date1;
            // Reads fixed positions from the rebuilt string, so aa/bb/cccc becomes ccccbbaa, the
            // yyyyMMdd form that style 112 gives when the first part is the day.
            dateY = Date1.Substring(6, 4) + Date1.Substring(3, 2) + Date1.Substring(0, 2);
            // len(temp)>1 drops empty or one-character readings. The 'C' is removed and the rest
            // converted with *9/5+32, so '37C' gives 98.6. Rows are ordered newest punch first.
            String strqry = "select   EmpName as 'Emp Name', EmpCode as 'Emp Code', Dept_Names as Department, convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,(cast( REPLACE(temp, 'C','') as float  )*9)/5+32 as Temp_In_Celsius, '' as 'Temp_In_Fahrenheit',Tran_MachineRawPunchid,ImageData  from  Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo=b.CardNo inner join Temprature_data c on a.Tran_MachineRawPunchid=c.Tran_MachineRawPunch and  len(temp)>1  and convert(char(10),a.punchdatetime,112)='" + EscapeSqlText(dateY) + "' and  b.Branchid in(" + comp + ")   and  b.Deptid in(" + dept + ")    order by  PunchDatetime desc ";

            dt1 = Database.ExecuteTextDataTable(strconn, strqry);
        }
        // For an unknown user, dt1 is the empty table created above, so an empty "report" document
        // is returned.
        dt1.TableName = "report";
        String strrv1;
        dt1.TableName = "report";
        strrv1 = string.Empty;
        using (var sw = new StringWriter())
        {
            dt1.WriteXml(sw);
            strxml = sw.ToString();
        }

        return strxml;
    }


    /// <summary>
    /// Returns, as XML, each active employee's first in-time, OUT2 shown as Out1, status and hours
    /// worked for the given date, limited to the user's branches and departments.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DailyAttendance(string loginname, string username, string Date1)
    {
        String strxml = "";
        String comp = "";
        String dept = "";
        DataTable dt3 = null;

        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }
        // When the login id has no Mst_User row, the result comes from DailyAttendanceForEmployee
        // instead, and it is written out the same way.
        DataTable dt = Database.ExecuteTextDataTable(strconn, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dt.Rows.Count > 0)
        {
            String empi = "";
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                comp = dt.Rows[0]["Branch_per"].ToString().Trim();
                int gh = empi.Length;
                if (comp.Length == 0)
                {
                    comp = "0";
                }
            }
            else
            {
                comp = "0";
            }
            if ((dt.Rows[0]["Department_per"].ToString().Trim() != ""))
            {

                dept = dt.Rows[0]["Department_per"].ToString().Trim();
                if (dept.Length == 0)
                {
                    dept = "0";
                }

            }
            else
            {
                dept = "0";
            }


            // DateTime.Parse reads Date1 in the server's current culture before it is written as
            // yyyyMMdd. A NULL OUT2, or an empty convertTime result, is shown as '00:00'.
            dt3 = Database.ExecuteTextDataTable(strconn, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status,CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in(" + comp + ")   and  me.Deptid in(" + dept + ") And convert(char(10),dateoffice,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "' and me.active=1  order by Empcode");
        }
        else
        {
            dt3 = DailyAttendanceForEmployee(loginname, username, Date1);
        }





        dt3.TableName = "report";
        String strrv;
        dt3.TableName = "report";
        strrv = string.Empty;
        using (var sw = new StringWriter())
        {
            dt3.WriteXml(sw);
            strxml = sw.ToString();
        }

        return strxml;
    }

    /// <summary>
    /// Returns, as XML, the manual location punches of one employee on one date, with latitude,
    /// longitude, date and hh:mm time.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string gpsmapReport(string loginname, string Empcode, string Date1)
    {

        String strxml;
        DataTable dt;
        string[] dt1 = null;


        // Date1 must have three '/'-separated parts. After padding, it is compared as text to
        // style 103 (dd/mm/yyyy), so the parts must be in day, month, year order.
        dt1 = Date1.Split('/');
        Date1 = sReplicate(dt1[0].ToString(), 2) + '/' + sReplicate(dt1[1].ToString(), 2) + '/' + dt1[2].ToString();
        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }
        dt = Database.ExecuteTextDataTable(strconn, "select empcode,empname, lan,long ,CONVERT(char(10),punchdatetime,103) as Date1 ,CONVERT(char(5),punchdatetime,108) as time from Tran_ManualPunch_loc t, Mst_employee  e where convert(char(10),punchdatetime,103)='" + EscapeSqlText(Date1) + "' and e.cardno=t.cardno and empcode='" + EscapeSqlText(Empcode) + "'");

        dt.TableName = "report";
        dt.TableName = "report";
        String strrv;
        strrv = string.Empty;

        using (var sw = new StringWriter())
        {
            dt.WriteXml(sw);
            strxml = sw.ToString();
        }

        return strxml;
    }




    /// <summary>
    /// Returns one employee's location punches for a date, including location and Remark1, through
    /// ConvertDataTabletoString instead of XML.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string View_Employee_Route_Map(string loginname, string Empcode, string Entrydate)
    {
        DataTable dt = null;

        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }
        // Entrydate is parsed in the current culture and compared as yyyyMMdd, so any format that
        // DateTime.Parse accepts can be used here.
        dt = Database.ExecuteTextDataTable(strconn, "select   location,empcode,empname, lan,long ,CONVERT(char(10),punchdatetime,103) as Date1 ,CONVERT(char(5),punchdatetime,108) as time,Remark1 from Tran_ManualPunch_loc t, Mst_employee  e where convert(char(10),punchdatetime,112)='" + (System.DateTime.Parse(Entrydate)).ToString("yyyyMMdd") + "' and e.cardno=t.cardno and empcode='" + EscapeSqlText(Empcode) + "'");




        return ConvertDataTabletoString(dt);


    }






    /// <summary>
    /// Same scope and fallback as DailyAttendance, but keeps only rows with LateArrival&gt;0. The
    /// HoursWorks column holds convertTime(LateArrival) instead of hours worked.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DailyLateAttendance(string loginname, string username, string Date1)
    {

        String comp = "";
        String dept = "";
        DataTable dt3 = null;

        string[] str = Date1.Split('/');

        String strconn = "";
        if (loginname == "5550100200")
        {
            strconn = setcon();
        }
        else
        {
            strconn = setcon_Multiuser(loginname.Trim());
        }

        DataTable dt = Database.ExecuteTextDataTable(strconn, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        if (dt.Rows.Count > 0)
        {
            String empi = "";
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                comp = dt.Rows[0]["Branch_per"].ToString().Trim();
                int gh = empi.Length;
                if (comp.Length == 0)
                {
                    comp = "0";
                }
            }
            else
            {
                comp = "0";
            }
            if ((dt.Rows[0]["Department_per"].ToString().Trim() != ""))
            {

                dept = dt.Rows[0]["Department_per"].ToString().Trim();
                if (dept.Length == 0)
                {
                    dept = "0";
                }

            }
            else
            {
                dept = "0";
            }
            // A NULL OUT2 or an empty convertTime result is shown as '00:00'. The date goes
            // through DateTime.Parse in the current culture.
            dt3 = Database.ExecuteTextDataTable(strconn, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status,CASE WHEN dbo.convertTime(Ta.LateArrival) ='' THEN '00:00' ELSE dbo.convertTime(Ta.LateArrival) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid and me.Deptid in(" + dept + ")  and me.BranchId in(" + comp + ")  And convert(char(10),dateoffice,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "' and me.active=1 And LateArrival>0 order by Empcode");

        }
        else
        {
            dt3 = DailyAttendanceForEmployee(loginname, username, Date1);
        }
        // The result goes through ConvertDataTabletoString, not WriteXml, unlike DailyAttendance.
        // The same applies to the fallback table.
        return ConvertDataTabletoString(dt3);






    }
}
