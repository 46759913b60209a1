/*
 * Sends user, enrolment and log-download commands to attendance devices, and reruns attendance
 * calculations for employees. Each device method picks a branch by the first WebSocketLoader model
 * list whose text contains DeviceModelNo, and goes on only when Connect_status(SerialNumber)
 * returns 1. It then builds a compact JSON request, turns it into a byte buffer with
 * FKWebCmdTrans.CreateBSCommBufferFromString, calls devicestatus and queues the buffer with
 * FKWebTools.MakeCmd. The methods return a status string. Attendance_Process and
 * Attendance_Process_ByEmpid run Process_Data's duty-register and attendance steps, then
 * LateArrival and then OtinDays, in that order. Static state is shared across requests, including
 * Database._WF_APPLICATION, FKWebTools.mPhoto and FKWebTools.BACKUP_FP_9.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Xml;
using System.IO;
using System.Data.SqlClient;
using FKWeb;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AjaxControlToolkit;
using FKConfig;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Data.OleDb;

public partial class Android_New : System.Web.Services.WebService
{


    /// <summary>
    /// Sends a user record with a photo to a device. For M60-list models the photo is resized and
    /// limited to 32768 bytes, then sent as ENROLL_USER_PHOTO; the employee is then saved with the
    /// photo and GET_USER_INFO is queued. For Pafis-list models the decoded photo is sent as
    /// SET_USER_INFO with no resize or size limit, and the employee is saved without the photo.
    /// Fcard, Smakbio and timmy models get fixed messages. A model found in no list keeps "Device
    /// Not Connected".
    /// </summary>
    [WebMethod]

    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Enroll_Photo_InDevice(string DeviceModelNo, string SerialNumber, string EnrollNumber, string EmployeeName,
   string user_privilege, string ImageBase64)
    {
        // Writes the shared static connection string that Remote_Enroll_Command and
        // Download_Attendance_Log later read; they do not assign it themselves.
        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


        // This is the result for a model found in no list, and also for the case where the outer
        // catch fires before status changes.
        string status = "Device Not Connected";
        // Matching is a substring test on the list's text with single quotes removed, so any
        // DeviceModelNo that appears inside that text matches. An empty string always matches and
        // lands in this first branch. The else-if order means the M60 list wins when a model
        // appears in more than one list.
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            // Only a return value of exactly 1 counts as connected; any other value gives "Device
            // Connect Fail".
            int connected = Connect_status(SerialNumber);
            if (connected == 1)
            {
                // This is a fresh connection, so the Closed check always passes. Open runs before
                // the try below, so a failure to open leaves the method as an exception rather
                // than as a status.
                SqlConnection cnn = new SqlConnection(Database._WF_APPLICATION);
                if (cnn.State == ConnectionState.Closed)
                {
                    cnn.Open();
                }
                try
                {
                    // A malformed base64 string throws here, and the outer catch leaves status at
                    // "Device Not Connected".
                    byte[] imageBytes = Convert.FromBase64String(ImageBase64);
                    // The resize to 300 by 400 happens before the size test, so the 32768-byte
                    // limit applies to the resized bytes, not to the upload.
                    imageBytes = Database.resizeimage_withsize(imageBytes, 300, 400);
                    // 32768 bytes is 32 KB. A photo over this limit is not sent to the device and
                    // not stored.
                    if (imageBytes.Length > 32768)
                    {
                        status = "File Size to to Big(Size will be less then 32 KB and Image size less then 800 X600)";
                    }
                    else
                    {
                        // mPhoto is a static field on FKWebTools, and the Length checks below read
                        // it instead of the local array. Concurrent requests therefore share this
                        // value.
                        FKWebTools.mPhoto = imageBytes;


                        try
                        {

                            FKWebCmdTrans transmit = new FKWebCmdTrans();
                            JObject employoDeviceparam = new JObject();
                            JArray arrayBuffer = new JArray();


                            string passwordData = "";
                            string cardData = "";
                            // Each binary section after the JSON gets the next index through
                            // GetBinIndexString. The photo takes 1, and password and card data
                            // would take 2 and 3 in that order, matching the order in which they
                            // are appended below.
                            int binindex = 1;

                            string user_id = EnrollNumber.ToString();
                            string user_name = EmployeeName;
                            // Sets a static FKWebTools value that other code reading BACKUP_FP_9
                            // also sees.
                            FKWebTools.BACKUP_FP_9 = 9;

                            employoDeviceparam.Add("user_id", user_id);
                            employoDeviceparam.Add("user_name", user_name);
                            employoDeviceparam.Add("user_privilege", user_privilege);
                            if (FKWebTools.mPhoto.Length > 0)
                            {
                                // user_photo holds an index reference to the binary section, not
                                // the image bytes themselves.
                                employoDeviceparam.Add("user_photo", FKWebTools.GetBinIndexString(binindex++));
                            }
                            for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                            {
                            }
                            // The password and card sections are added only when these strings are
                            // non-empty. Each one takes the next bin index and becomes an entry in
                            // enroll_data_array.
                            if (passwordData.Length > 0)
                            {
                                JObject biDataJson = new JObject();
                                biDataJson.Add("backup_number", FKWebTools.BACKUP_PSW);
                                biDataJson.Add("enroll_data", FKWebTools.GetBinIndexString(binindex++));
                                arrayBuffer.Add(biDataJson);
                            }
                            if (cardData.Length > 0)
                            {
                                JObject workJson = new JObject();
                                workJson.Add("backup_number", FKWebTools.BACKUP_CARD);
                                workJson.Add("enroll_data", FKWebTools.GetBinIndexString(binindex++));
                                arrayBuffer.Add(workJson);
                            }

                            // The array is always added, even when it is empty, so the device
                            // always receives the key.
                            employoDeviceparam.Add("enroll_data_array", arrayBuffer);  // for m60

                            // Formatting.None produces compact JSON with no whitespace, and that
                            // text becomes the head of the command buffer.
                            string downBufJson = employoDeviceparam.ToString(Newtonsoft.Json.Formatting.None);
                            byte[] imageBuffer = new byte[0];
                            byte[] downBuffer = new byte[0];

                            if (FKWebTools.mPhoto.Length > 0)
                            {
                                // The photo bytes go first into imageBuffer, so they line up with
                                // bin index 1 above.
                                FKWebTools.AppendBinaryData(ref imageBuffer, imageBytes);
                            }
                            if (passwordData.Length > 0)
                            {
                                byte[] buffer = new byte[0];
                                transmit.CreateBSCommBufferFromString(passwordData, out buffer);
                                FKWebTools.ConcateByteArray(ref imageBuffer, buffer);
                            }
                            if (cardData.Length > 0)
                            {
                                byte[] buffer = new byte[0];
                                transmit.CreateBSCommBufferFromString(cardData, out buffer);
                                FKWebTools.ConcateByteArray(ref imageBuffer, buffer);
                            }
                            // The final buffer is the converted JSON followed by the binary
                            // sections, in the same order as their bin indexes.
                            transmit.CreateBSCommBufferFromString(downBufJson, out downBuffer);
                            FKWebTools.ConcateByteArray(ref downBuffer, imageBuffer);
                            // devicestatus is called for the serial number before each command is
                            // queued.
                            devicestatus(SerialNumber);
                            // The command is queued through the open connection. The success
                            // status below is set only if MakeCmd returns without throwing.
                            FKWebTools.MakeCmd(cnn, "ENROLL_USER_PHOTO", SerialNumber, downBuffer);
                            status = "User :" + user_id.ToString() + " Upload complete in Device: " + SerialNumber.ToString();

                            // The request thread pauses for 8000 ms, which is 8 seconds, before
                            // the employee row is written. Each M60 photo upload therefore takes
                            // at least that long to return.
                            System.Threading.Thread.Sleep(8000);
                            // The serial number is trimmed for the database record, and the bytes
                            // stored are the resized ones.
                            insert_employee_withPhoto(EnrollNumber, EmployeeName, SerialNumber.Trim(), imageBytes);


                            // The follow-up request carries only user_id. Any exception in this
                            // block is caught here, so the status already set is kept.
                            try
                            {
                                byte[] bytearray = new byte[0];

                                var utiltoDev = new JObject();
                                string transBufreq;
                                FKWebCmdTrans transmit_id = new FKWebCmdTrans();
                                String userId = EnrollNumber.ToString();

                                utiltoDev.Add("user_id", userId);
                                transBufreq = utiltoDev.ToString(Newtonsoft.Json.Formatting.None);

                                transmit_id.CreateBSCommBufferFromString(transBufreq, out bytearray);

                                // Unlike MakeCmd, this call takes the connection string instead of
                                // the open connection.
                                FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "GET_USER_INFO", SerialNumber.Trim(), bytearray);
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        catch (Exception ex)
                        {
                            // ToString returns the exception type, message and stack trace, which
                            // is more than the Message-only text used in the Pafis branch.
                            status = ex.ToString();
                        }


                    }
                }
                catch (Exception ex)
                {
                }
                // Runs after both inner catches, so the connection is closed on every path that
                // got past Open.
                cnn.Close();

            }
            else
            {
                status = "Device Connect Fail";

            }
        }

        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            // The device is not contacted and the connection state is not checked.
            status = "Under Maintinance";
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            int connected = Connect_status(SerialNumber);
            if (connected == 1)
            {
                // This branch builds its connection directly from configuration instead of using
                // the shared static string.
                SqlConnection cnn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                if (cnn.State == ConnectionState.Open)
                {
                    cnn.Close();
                }
                cnn.Open();
                // Decoding happens before the try, so a malformed string surfaces as an exception
                // from the web method, not as a status. This branch does not resize the image and
                // does not check its size.
                byte[] imageBytes = Convert.FromBase64String(ImageBase64);
                FKWebTools.mPhoto = imageBytes;
                try
                {

                    FKWebCmdTrans transmit = new FKWebCmdTrans();
                    JObject employoDeviceparam = new JObject();
                    JArray arrayBuffer = new JArray();

                    string passwordData = "";
                    string cardData = "";
                    int binindex = 1;

                    string user_id = EnrollNumber.ToString();
                    string user_name = EmployeeName.ToString();
                    // The privilege is passed through unchanged, as it is in the M60 branch.
                    string user_privilege_pfiss = user_privilege;
                    FKWebTools.BACKUP_FP_9 = 9;

                    employoDeviceparam.Add("user_id", user_id);
                    employoDeviceparam.Add("user_name", user_name);
                    employoDeviceparam.Add("user_privilege", user_privilege_pfiss);
                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        employoDeviceparam.Add("user_photo", FKWebTools.GetBinIndexString(binindex++));
                    }
                    for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                    }
                    if (passwordData.Length > 0)
                    {
                        JObject biDataJson = new JObject();
                        biDataJson.Add("backup_number", FKWebTools.BACKUP_PSW);
                        biDataJson.Add("enroll_data", FKWebTools.GetBinIndexString(binindex++));
                        arrayBuffer.Add(biDataJson);
                    }
                    if (cardData.Length > 0)
                    {
                        JObject workJson = new JObject();
                        workJson.Add("backup_number", FKWebTools.BACKUP_CARD);
                        workJson.Add("enroll_data", FKWebTools.GetBinIndexString(binindex++));
                        arrayBuffer.Add(workJson);
                    }

                    employoDeviceparam.Add("enroll_data_array", arrayBuffer);

                    // The buffer is assembled in the same way as in the M60 branch: the JSON, then
                    // the photo and any password or card sections.
                    string downBufJson = employoDeviceparam.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] imageBuffer = new byte[0];
                    byte[] downBuffer = new byte[0];

                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        FKWebTools.AppendBinaryData(ref imageBuffer, imageBytes);
                    }
                    if (passwordData.Length > 0)
                    {
                        byte[] buffer = new byte[0];
                        transmit.CreateBSCommBufferFromString(passwordData, out buffer);
                        FKWebTools.ConcateByteArray(ref imageBuffer, buffer);
                    }
                    if (cardData.Length > 0)
                    {
                        byte[] buffer = new byte[0];
                        transmit.CreateBSCommBufferFromString(cardData, out buffer);
                        FKWebTools.ConcateByteArray(ref imageBuffer, buffer);
                    }

                    transmit.CreateBSCommBufferFromString(downBufJson, out downBuffer);
                    FKWebTools.ConcateByteArray(ref downBuffer, imageBuffer);
                    devicestatus(SerialNumber);
                    // The command name is SET_USER_INFO rather than ENROLL_USER_PHOTO. There is no
                    // pause before the record is saved and no follow-up GET_USER_INFO.
                    FKWebTools.MakeCmd(cnn, "SET_USER_INFO", SerialNumber, downBuffer);
                    status = "User :" + user_id.ToString() + " Upload complete in Device: " + SerialNumber.ToString();

                    // Stores the employee without image bytes.
                    insert_employee(EnrollNumber, EmployeeName, SerialNumber.Trim());
                }
                catch (Exception edds)
                {
                    // Only the exception message is returned here.
                    status = edds.Message.ToString();
                }

                // Reached after the catch as well, so the connection is closed on any failure
                // inside the try.
                cnn.Close();
            }
            else
            {
                status = "Device Connect Fail";

            }

        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            // The device is not contacted for this model list.
            status = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }

        return status;
    }


    /// <summary>
    /// Queues SET_REMOTE_ENROLL so an M60-list device starts enrolling the given user. It sends id,
    /// name, privilege and backup_number. Every other listed family gets "This Model Not Support
    /// this Function".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Remote_Enroll_Command(string DeviceModelNo, string SerialNumber, string EnrollNumber, string EmployeeName,
string user_privilege, string backup_number)
    {

        // This value is returned unchanged for a model found in no list.
        string status = "Device Not Connected";
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            int connected = Connect_status(SerialNumber);
            if (connected == 1)
            {
                // Reads the shared static connection string without setting it.
                SqlConnection cnn = new SqlConnection(Database._WF_APPLICATION);
                if (cnn.State == ConnectionState.Closed)
                {
                    // Open is outside the try, so a connection failure leaves the method as an
                    // exception.
                    cnn.Open();
                }
                try
                {

                    FKWebCmdTrans transmit = new FKWebCmdTrans();
                    JObject employoDeviceparam = new JObject();
                    JArray arrayBuffer = new JArray();

                    // The id and name are trimmed; the privilege is sent exactly as received.
                    string enroll_Number = EnrollNumber.Trim();
                    string emp_name = EmployeeName.Trim();
                    string user_privilege_remote = user_privilege;
                    employoDeviceparam.Add("user_id", enroll_Number);
                    employoDeviceparam.Add("user_name", emp_name);
                    employoDeviceparam.Add("user_privilege", user_privilege_remote);
                    // The string "12" is replaced by the FKWebTools.BACKUP_FACE value. Any other
                    // value, for example "3", is added as the JSON string "3".
                    if (backup_number == "12")
                    {
                        employoDeviceparam.Add("backup_number", FKWebTools.BACKUP_FACE);
                    }
                    else
                    {
                        employoDeviceparam.Add("backup_number", backup_number);
                    }
                    string downBufJson = employoDeviceparam.ToString(Newtonsoft.Json.Formatting.None);
                    // imageBuffer stays empty, so the concatenation adds nothing and downBuffer
                    // carries only the JSON.
                    byte[] imageBuffer = new byte[0];
                    byte[] downBuffer = new byte[0];

                    transmit.CreateBSCommBufferFromString(downBufJson, out downBuffer);
                    FKWebTools.ConcateByteArray(ref downBuffer, imageBuffer);
                    devicestatus(SerialNumber);
                    FKWebTools.MakeCmd(cnn, "SET_REMOTE_ENROLL", SerialNumber, downBuffer);
                    // The status text includes the raw privilege string and ends with " : ".
                    status = "New " + user_privilege + " Remote Enroll Command Complete : ";

                }
                catch (Exception ex)
                {
                    // A failure from building or queuing the command returns only the exception
                    // message.
                    status = ex.Message.ToString();
                }

                cnn.Close();

            }
            else
            {
                status = "Device Connect Fail";

            }
        }

        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            status = "This Model Not Support this Function";

        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }
        return status;
    }



    /// <summary>
    /// Asks an M60-list or Pafis-list device to upload attendance logs between two dates by queuing
    /// GET_LOG_DATA. The logs themselves are not returned here; the method returns only a status.
    /// Other listed families get "This Model Not Support this Function".
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string Download_Attendance_Log(string DeviceModelNo, string SerialNumber, string FromDate, string ToDate)
    {
        string status = "Device Not Connected";
        // This branch returns "1" whether queuing succeeded or threw.
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            int connected = Connect_status(SerialNumber);
            if (connected == 1)
            {
                // DateTime.Parse runs outside any try, so an unparseable FromDate or ToDate throws
                // from the method. The yyyy/MM/dd format drops the time, so both bounds become
                // midnight of their days. The "/" is written as the current culture's date
                // separator.
                string StartDate = DateTime.Parse(FromDate).ToString("yyyy/MM/dd");
                string EndDate = DateTime.Parse(ToDate).ToString("yyyy/MM/dd");

                JObject logRequest = new JObject();
                FKWebCmdTrans transmit = new FKWebCmdTrans();
                if (StartDate.Length > 0)
                {
                    try
                    {
                        // The date is parsed back with the current culture and converted by
                        // GetFKTimeString14. If this throws, begin_time is simply left out and the
                        // request is still sent.
                        StartDate = FKWebTools.GetFKTimeString14(Convert.ToDateTime(StartDate));
                        logRequest.Add("begin_time", StartDate);
                    }
                    catch
                    {

                    }
                }

                if (EndDate.Length > 0)
                {
                    try
                    {
                        // Same pattern as begin_time: a conversion failure omits end_time, and the
                        // device receives a request with one or no bounds.
                        EndDate = FKWebTools.GetFKTimeString14(Convert.ToDateTime(EndDate));
                        logRequest.Add("end_time", EndDate);

                    }
                    catch
                    {

                    }
                }
                try
                {

                    string reqBufJson = logRequest.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] reqBuffer = new byte[0];
                    transmit.CreateBSCommBufferFromString(reqBufJson, out reqBuffer);
                    // Here the connection is opened inside the try, so a database failure is
                    // caught as well.
                    SqlConnection cnn = new SqlConnection(Database._WF_APPLICATION);
                    cnn.Open();
                    devicestatus(SerialNumber);
                    FKWebTools.MakeCmd(cnn, "GET_LOG_DATA", SerialNumber, reqBuffer);
                    cnn.Close();
                    // "1" is this branch's success status. The catch below returns the same value.
                    status = "1";

                }
                catch (Exception es)
                {
                    status = "1";
                }
            }
            else
            {
                status = "Device Connect Fail";

            }
        }

        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }

        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            int connected = Connect_status(SerialNumber);
            if (connected == 1)
            {
                // The Pafis branch repeats the M60 date handling step by step; only the status
                // texts differ.
                string StartDate = DateTime.Parse(FromDate).ToString("yyyy/MM/dd");
                string EndDate = DateTime.Parse(ToDate).ToString("yyyy/MM/dd");

                JObject logRequest = new JObject();
                FKWebCmdTrans transmit = new FKWebCmdTrans();
                if (StartDate.Length > 0)
                {
                    try
                    {
                        StartDate = FKWebTools.GetFKTimeString14(Convert.ToDateTime(StartDate));
                        logRequest.Add("begin_time", StartDate);
                    }
                    catch
                    {

                    }
                }

                if (EndDate.Length > 0)
                {
                    try
                    {
                        EndDate = FKWebTools.GetFKTimeString14(Convert.ToDateTime(EndDate));
                        logRequest.Add("end_time", EndDate);

                    }
                    catch
                    {

                    }
                }
                try
                {

                    string reqBufJson = logRequest.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] reqBuffer = new byte[0];
                    transmit.CreateBSCommBufferFromString(reqBufJson, out reqBuffer);
                    SqlConnection cnn = new SqlConnection(Database._WF_APPLICATION);
                    cnn.Open();
                    devicestatus(SerialNumber);
                    FKWebTools.MakeCmd(cnn, "GET_LOG_DATA", SerialNumber, reqBuffer);
                    cnn.Close();
                    // The status says the command was queued; the logs arrive later through other
                    // code.
                    status = "Data Download Command In Process Take some time";
                    cnn.Close();

                }
                catch (Exception es)
                {
                    // Unlike the M60 branch, a failure here is reported with the exception
                    // message.
                    status = "Fail! Get Log Data! " + es.Message.ToString();
                }
            }
            else
            {
                status = "Device Connect Fail";

            }
        }

        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            status = "This Model Not Support this Function";
        }
        return status;
    }


    /// <summary>
    /// Sets a monthly overtime amount for one employee. It reads the employee's office-time policy.
    /// When chkhrsinday is "1" and Hrsforday is not zero, it sums the month's positive OTDURATION
    /// values and divides that sum by Hrsforday in minutes. It writes the result to OTamount on
    /// qualifying day-15 attendance rows. Any failure is caught and nothing is returned.
    /// </summary>
    public static void OtinDays(string Empid, int Month, int year, string constr)
    {
        try
        {
            // Rows are looked up through the employee's OTimePoliceID, and only the first row is
            // used.
            DataTable dt = Database.ExecuteTextDataTable(constr, @"select * from  dbo.Mst_EmpOfficeTime where  OTimePoliceID in (select OTimePoliceID from dbo.mst_employee where Empid=" + Empid + ")");
            // Rows[0] is read before Rows.Count is tested, so an employee with no policy row
            // throws, lands in the outer catch and gets no update.
            if (dt.Rows[0]["chkhrsinday"].ToString().Trim() == "1" && dt.Rows[0]["Hrsforday"].ToString().Trim() != "00:00" && dt.Rows[0]["Hrsforday"].ToString().Trim() != "0" && dt.Rows.Count > 0)
            {
                // "." becomes ":" so TimeSpan.Parse sees hours and minutes. For example, "8.30"
                // becomes "8:30", which gives 8*60+30 = 510 minutes. A value with no separator,
                // such as "9", parses as days and gives 0 minutes here; the division below then
                // throws and the inner catch skips the update.
                string Hrcheck = dt.Rows[0]["Hrsforday"].ToString().Replace(".", ":");
                int CHkhrs = Convert.ToInt32(TimeSpan.Parse(Hrcheck).Hours) * 60 + Convert.ToInt32(TimeSpan.Parse(Hrcheck).Minutes);
                int Hrsinday = Convert.ToInt32(dt.Rows[0]["hrsinday"].ToString().Trim());

                // SUM over no matching rows gives a single NULL row. Its string is empty,
                // Convert.ToInt32 throws, and no update is made.
                DataTable dt1 = Database.ExecuteTextDataTable(constr, @"select sum(OTDURATION) as otvalue from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and OTDURATION>0 ");
                if (dt1.Rows.Count > 0)
                {
                    try
                    {
                        int otMinutes = Convert.ToInt32(dt1.Rows[0]["otvalue"].ToString());
                        // Integer division truncates. For example, 1250 overtime minutes with a
                        // 510-minute day gives 2.
                        int OTAmount = otMinutes / CHkhrs;
                        // Only attendance rows dated the 15th of the month, with OTDURATION above
                        // the threshold in minutes, receive the amount. If that day's overtime is
                        // 510 minutes or less, nothing is written.
                        Database.ExecuteText(constr, @"update  dbo.Tran_Attendance  set OTamount=" + OTAmount + "  Where  Empid=" + Empid + "  And   day(DateOffice) =15 And  month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and OTDURATION>" + CHkhrs + " ");
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Applies the employee's late-arrival penalty for one month. When LateSettingEnable is "True",
    /// every NoOfLateInAMonth-th late day is penalised. In "CutDays" mode the day's present value
    /// is reduced by the MarkIfLate percentage. In "CutLeave" mode the day becomes an approved
    /// casual-leave day, marked P/CL, and is recalculated. dtcheckapi and Mst_allshift are only
    /// passed on to CalculateAttendanceFast.
    /// </summary>
    public static void LateArrival(string Empid, int Month, int year, string constr, DataTable dtcheckapi, DataTable Mst_allshift)
    {

        try
        {
            DataTable dt = Database.ExecuteTextDataTable(constr, @"select LateSettingEnable,LateTime,LateHour,LateSettingEnable,NoOfLateInAMonth,MarkIfLate from  dbo.Mst_EmpOfficeTime where  OTimePoliceID in (select OTimePoliceID from dbo.mst_employee where Empid=" + Empid + ")");

            // A SQL bit column renders as "True" or "False" through ToString, so only an enabled
            // flag passes. As in OtinDays, Rows[0] is read before any row-count check, and a
            // missing policy row ends in the outer catch.
            if (dt.Rows[0]["LateSettingEnable"].ToString() == "True")
            {
                if (dt.Rows[0]["LateTime"].ToString().Trim() == "CutDays")
                {
                    if (dt.Rows.Count > 0)
                    {
                        string Hrcheck = dt.Rows[0]["LateHour"].ToString().Replace(".", ":");
                        int Hrs = Convert.ToInt32(TimeSpan.Parse(Hrcheck).Hours);
                        int Min = Convert.ToInt32(TimeSpan.Parse(Hrcheck).Minutes);


                        if (dt.Rows[0]["LateSettingEnable"].ToString() == "True")
                        {
                            // This is how many late days make up one penalty. A value of 0 never
                            // equals the counter, which starts at 1, so no row changes.
                            int NoOflate = Convert.ToInt32(dt.Rows[0]["NoOfLateInAMonth"].ToString());
                            // The query is ordered by DateOffice so the counting runs in date
                            // order. Only late days that are still more than half present are
                            // counted.
                            DataTable dtattlate = Database.ExecuteTextDataTable(constr, @"select ShiftAttended,Remark,RowId from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and LateArrival>0  and PresentValue>.50     order by  DateOffice ");
                            int cnntlate = 0;
                            // At least NoOflate late days are needed here, while CutLeave below
                            // needs strictly more than NoOflate.
                            if (dtattlate.Rows.Count > 0 && dtattlate.Rows.Count >= NoOflate)
                            {
                                // The counter restarts after each penalty. With NoOflate 3 and 7
                                // late rows, the 3rd and 6th rows are penalised and the 7th is
                                // not.
                                for (int i = 0; i <= dtattlate.Rows.Count - 1; i++)
                                {
                                    cnntlate++;
                                    if (cnntlate == NoOflate)
                                    {//For the Half Days
                                        // A row is skipped only when its shift is "OFF" and its
                                        // remark is also "Due to Miss Punch". A skipped row still
                                        // resets the counter below.
                                        if (dtattlate.Rows[i]["ShiftAttended"].ToString().Trim() != "OFF" || dtattlate.Rows[i]["Remark"].ToString().Trim() != "Due to Miss Punch")
                                        {
                                            string MarkHDays = dt.Rows[0]["MarkIfLate"].ToString().Trim();
                                            try
                                            {
                                                // MarkIfLate is a percentage such as "50%". For
                                                // "50%", remainingPercent is 50 and ".50" parses to
                                                // 0.5, so present is 0.5, absent is 0.5 and status
                                                // is "P/2". For "100%" the text is ".0", which gives
                                                // 0 and status "A".
                                                MarkHDays = MarkHDays.Replace("%", "");
                                                int remainingPercent = 100;
                                                remainingPercent = remainingPercent - Convert.ToInt32(MarkHDays);
                                                double presentValue = double.Parse("." + remainingPercent);
                                                double absentValue = 1 - presentValue;
                                                string Status = "A";


                                                if (presentValue > 0 && presentValue <= 1) { Status = "P/2"; }
                                                if (presentValue == 0) { Status = "A"; }

                                                // AbsentValue is written as a quoted string while
                                                // PresentValue is written as a number. The row is
                                                // chosen by RowId.
                                                DataTable roalte = Database.ExecuteTextDataTable(constr, @"Update  dbo.Tran_Attendance Set PresentValue=" + presentValue + ", AbsentValue='" + absentValue + "', Status='" + Status + "', remark='Due to Late Arrival'  where RowId=" + dtattlate.Rows[i]["RowId"].ToString() + " ");

                                            }
                                            catch (Exception ex)
                                            {

                                            }

                                        }
                                        // Reset after each penalty point, whether or not the row
                                        // was updated.
                                        cnntlate = 0;
                                    }//For the Half Days
                                }
                            }
                        }
                    }
                }
                else if (dt.Rows[0]["LateTime"].ToString().Trim() == "CutLeave")
                {
                    if (dt.Rows.Count > 0)
                    {
                        string Hrcheck = dt.Rows[0]["LateHour"].ToString().Replace(".", ":");
                        int Hrs = Convert.ToInt32(TimeSpan.Parse(Hrcheck).Hours);
                        int Min = Convert.ToInt32(TimeSpan.Parse(Hrcheck).Minutes);
                        if (dt.Rows[0]["LateSettingEnable"].ToString() == "True")
                        {
                            int NoOflate = Convert.ToInt32(dt.Rows[0]["NoOfLateInAMonth"].ToString());
                            // CutLeave counts every late row in the month, with no present-value
                            // filter, and selects no ordering column.
                            DataTable dtattlate = Database.ExecuteTextDataTable(constr, @"select DateOffice,RowId from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)=   " + Month + " and   year(DateOffice)= " + year + " and LateArrival>0 ");

                            int cnntlate = 0;
                            if (dtattlate.Rows.Count > 0 && dtattlate.Rows.Count > NoOflate)
                            {
                                for (int i = 0; i <= dtattlate.Rows.Count - 1; i++)
                                {
                                    cnntlate++;
                                    if (cnntlate == NoOflate)
                                    {
                                        // SQL style 101 returns the date as MM/dd/yyyy.
                                        DataTable dtdataoffice = Database.ExecuteTextDataTable(constr, @"Select  convert(char(10),DateOffice,101) as DateOffice from  Tran_Attendance where RowId=" + dtattlate.Rows[i]["RowId"].ToString() + "");

                                        if (dtdataoffice.Rows.Count > 0)
                                        {
                                            string dateofificee = dtdataoffice.Rows[0]["DateOffice"].ToString().Trim();

                                            // Rearranges MM/dd/yyyy into yyyyMMdd (year from
                                            // offset 6, month from 0, day from 3) to match the
                                            // style-112 comparison in the next query.
                                            string dateofificeee = dtdataoffice.Rows[0]["DateOffice"].ToString().Trim().Substring(6, 4) + dtdataoffice.Rows[0]["DateOffice"].ToString().Trim().Substring(0, 2) + dtdataoffice.Rows[0]["DateOffice"].ToString().Trim().Substring(3, 2);

                                            // A leave application is inserted only if none already
                                            // starts on that day.
                                            DataTable dtchklea = Database.ExecuteTextDataTable(constr, @"Select * from  Dbo.Mst_LeaveApplication Where Empid=" + Empid + " And Convert(char(10),FromDate,112)='" + dateofificeee + "'");
                                            if (dtchklea.Rows.Count == 0)
                                            {
                                                DataTable dtcletype = Database.ExecuteTextDataTable(constr, @"select LTypeCode,LTypeName,LeaveTypeId  from Mst_LeaveType   where LTypeCode='CL'");
                                                if (dtcletype.Rows.Count > 0)
                                                {
                                                    // The leave application is created as an approved
                                                    // full day of the CL leave type, with ApprovedBy set
                                                    // to 1 and today's date as the application date.
                                                    Database.ExecuteText(constr, " INSERT INTO Mst_LeaveApplication(EmpId, Fromdate, Todate, Reason, Leaveid, Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)   VALUES(" + Empid + ", '" + dateofificee + "', '" + dateofificee + "', 'Due To Late', " + dtcletype.Rows[0]["LeaveTypeId"].ToString() + ", '', '', '', 'Full Day', 'Approved', 1, getdate())");
                                                    DataTable dUpdateatt = Database.ExecuteTextDataTable(constr, "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + dtattlate.Rows[i]["RowId"].ToString() + "");
                                                }
                                                else
                                                {
                                                    // If no CL leave type exists, the attendance row is
                                                    // still marked P/CL, but no leave application is
                                                    // created.
                                                    DataTable dUpdateatt = Database.ExecuteTextDataTable(constr, "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + dtattlate.Rows[i]["RowId"].ToString() + "");
                                                }
                                            }

                                            // Runs whether or not a leave application already
                                            // existed, so every penalised row ends as P/CL with
                                            // leave value 1.
                                            Database.ExecuteTextDataTable(constr, "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + dtattlate.Rows[i]["RowId"].ToString() + "");
                                            try
                                            {
                                                // Recalculates only that one day. Its failure is
                                                // caught, so the loop goes on to the next late row.
                                                Process_Data.CalculateAttendanceFast(Convert.ToInt32(Empid), DateTime.Parse(dateofificee), DateTime.Parse(dateofificee), constr, dtcheckapi, Mst_allshift, 1, 0);
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                        }
                                        cnntlate = 0;

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }

    }

    /// <summary>
    /// Recalculates attendance between FromDate and ToDate for every employee in the calling user's
    /// permitted branches and departments. It returns "No Data Found to Process " only when the
    /// user row is missing.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string Attendance_Process(string loginname, string UserName, string FromDate, string ToDate)
    {
        string status = "Attendance Process complete";

        string Branch_per = ""; ;
        string Dept_per = "";
        string constr = "";
        // This one fixed login value selects setcon. Every other login selects a connection
        // through setcon_Multiuser using the trimmed login.
        if (loginname == "5550123456")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }
        DataTable dtusername = new DataTable();
        using (SqlConnection userCnn = new SqlConnection(constr))
        using (SqlCommand userCmd = new SqlCommand("Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id=@UserName", userCnn))
        {
            // The user lookup is parameterised, and a null UserName is sent as an empty string.
            userCmd.Parameters.AddWithValue("@UserName", UserName ?? "");
            new SqlDataAdapter(userCmd).Fill(dtusername);
        }
        if (dtusername.Rows.Count > 0)
        {
            // An empty permission becomes "0". The value is spliced into IN(...) below, so it must
            // be a comma-separated id list. For example, "2,5" gives Branchid in(2,5), and "0"
            // gives in(0).
            if (dtusername.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                Branch_per = dtusername.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }
            }
            else
            {
                Branch_per = "0";
            }

            if (dtusername.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                Dept_per = dtusername.Rows[0]["Department_per"].ToString().Trim();
                if (Dept_per.Length == 0)
                {
                    Dept_per = "0";
                }
            }
            else
            {
                Dept_per = "0";
            }



            // An employee is selected only when both the branch and the department are in the
            // permitted lists.
            DataTable dtemp = Database.ExecuteTextDataTable(constr, @"select Empid from Mst_Employee where  Branchid in(" + Branch_per + ")  and  Deptid in(" + Dept_per + ") ");


            if (dtemp.Rows.Count > 0)
            {
                string FrmDate = "";
                string ToDates = "";

                DataTable HolidayAdd = null;
                int isHoliday = 0;
                try
                {
                    FrmDate = FromDate;
                    ToDates = ToDate;
                    // The holiday query is not filtered by employee, so any holiday row in the
                    // range sets isHoliday to 1 for every employee. If the dates do not parse, the
                    // catch queries today's date instead.
                    HolidayAdd = Database.ExecuteTextDataTable(constr, @"SELECT holidaydate,empid  from Mst_Holiday where    convert(char(10) ,holidaydate,112)  between  '" + DateTime.Parse(FrmDate).ToString("yyyyMMdd") + "' and  '" + DateTime.Parse(ToDates).ToString("yyyyMMdd") + "'");
                }
                catch (Exception ex)
                {
                    HolidayAdd = Database.ExecuteTextDataTable(constr, @"SELECT holidaydate,empid  from Mst_Holiday where    convert(char(10) ,holidaydate,112)  between  '" + DateTime.Now.ToString("yyyyMMdd") + "' and  '" + DateTime.Now.ToString("yyyyMMdd") + "'");
                }
                if (HolidayAdd.Rows.Count > 0)
                {
                    isHoliday = 1;
                }


                // The SMS API and shift tables are loaded once and reused for every employee in
                // the loop.
                DataTable dtcheckapi = Database.ExecuteTextDataTable(constr, @"Select * from  Sms_Api");
                DataTable Mst_allshift = Database.ExecuteTextDataTable(constr, @"Select * from mst_shift order by shiftcode");

                for (int j = 0; j <= dtemp.Rows.Count - 1; j++)
                {
                    // Empid is parsed as a double because the Process_Data calls take it that way.
                    double empId = double.Parse(dtemp.Rows[j]["Empid"].ToString());
                    try
                    {
                        // The duty register call gets ToDate as both its start and its end.
                        Process_Data.GenerateDutyRegisterforMonthFast(empId, DateTime.Parse(ToDates), DateTime.Parse(ToDates), constr, 0);
                        DateTime fromDateValue = DateTime.Parse(FrmDate);
                        DateTime toDateValue = DateTime.Parse(ToDates);
                        try
                        {
                            // A failure in the attendance calculation is caught here, so the late
                            // and overtime steps still run for this employee.
                            Process_Data.CalculateAttendanceFast(empId, fromDateValue, toDateValue, constr, dtcheckapi, Mst_allshift, 0, isHoliday);
                        }
                        catch (Exception ex)
                        {

                        }

                        // Both penalty steps use FromDate's month and year. When a range spans two
                        // months, only the first month is adjusted. Late handling runs before
                        // overtime.
                        LateArrival(dtemp.Rows[j]["Empid"].ToString(), DateTime.Parse(FrmDate).Month, DateTime.Parse(FrmDate).Year, constr, dtcheckapi, Mst_allshift);

                        OtinDays(dtemp.Rows[j]["Empid"].ToString(), DateTime.Parse(FrmDate).Month, DateTime.Parse(FrmDate).Year, constr);

                    }
                    catch (Exception ex)
                    {
                    }
                }
                // Reached even if every employee hit the catch. If no employee matches, status
                // stays "Attendance Process complete".
                status = "Attendance Process Complete";
            }

        }
        else
        {
            status = "No Data Found to Process ";
        }


        return status;
    }
    /// <summary>
    /// Attendance_Process for one employee: builds the roster days and recalculates them.
    /// </summary>
    private string Attendance_Process_ByEmpid(string loginname, string UserName, string FromDate, string ToDate, string Empid)
    {
        // Selects the connection in the same way as Attendance_Process.
        string constr = loginname == "5550123456" ? setcon() : setcon_Multiuser(loginname.Trim());
        // There is no try here, so unparseable dates throw to the caller, with no fallback to
        // today.
        DataTable HolidayAdd = Database.ExecuteTextDataTable(constr, @"SELECT holidaydate,empid  from Mst_Holiday where    convert(char(10) ,holidaydate,112)  between  '" + DateTime.Parse(FromDate).ToString("yyyyMMdd") + "' and  '" + DateTime.Parse(ToDate).ToString("yyyyMMdd") + "'");
        DataTable dtcheckapi = Database.ExecuteTextDataTable(constr, @"Select * from  Sms_Api");
        DataTable Mst_allshift = Database.ExecuteTextDataTable(constr, @"Select * from mst_shift order by shiftcode");
        // Runs the same sequence as the Attendance_Process loop for one Empid. None of these steps
        // catch errors, so the first exception stops the remaining steps and propagates.
        Process_Data.GenerateDutyRegisterforMonthFast(double.Parse(Empid), DateTime.Parse(ToDate), DateTime.Parse(ToDate), constr, 0);
        Process_Data.CalculateAttendanceFast(double.Parse(Empid), DateTime.Parse(FromDate), DateTime.Parse(ToDate), constr, dtcheckapi, Mst_allshift, 0, HolidayAdd.Rows.Count > 0 ? 1 : 0);
        LateArrival(Empid, DateTime.Parse(FromDate).Month, DateTime.Parse(FromDate).Year, constr, dtcheckapi, Mst_allshift);
        OtinDays(Empid, DateTime.Parse(FromDate).Month, DateTime.Parse(FromDate).Year, constr);
        // The same text is returned on every path that completes.
        return "Attendance Process Complete";
    }
}
