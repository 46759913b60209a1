/*
 * Mobile-facing web methods of the Android_New service, answering HTTP GET calls in JSON-script
 * format, that work against a per-company SQL Server database chosen from the login name. Most
 * methods first pick a connection string: the fixed login name 9000000000 goes through setcon()
 * and any other goes through setcon_Multiuser with the trimmed name. They then build T-SQL text
 * from caller values passed through SqlText and run it with the Database helper. Attendance calls
 * record a location row in Tran_ManualPunch_loc, a raw punch in Tran_MachineRawPunch, or both, and
 * then rebuild the day through Process_Data and AttendanceCalculation. Other methods register
 * device tokens, store and list fingerprint enrollments, mail recovered login details and return
 * an employee photo with branch location settings, creating missing tables, columns or folders on
 * first use.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Drawing;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Drawing.Imaging;

using log4net;

public partial class Android_New : System.Web.Services.WebService {

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted T-SQL literal, for example
    /// O'Neil becomes O''Neil. A null input returns null, which the surrounding string
    /// concatenation then turns into an empty literal.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Stores a device token against a login, looking first in mst_user by user_login_id and then
    /// in mst_employee by Empcode. Returns "Done" when ExecuteText reports a positive count and
    /// "username is invalid" otherwise, including when neither table matches, because i then stays
    /// 0.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string RegisterAdminforNotification(string loginname, string username, string Mobileno, string DeviceToken, int type)
    {
        type = 1;
        int i = 0;
        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        // Probes the catalog for a DeviceToken column on mst_user. When it is absent, DeviceToken,
        // type and adminnotification are added in one batch, so the UPDATE below can name them on
        // a database that lacks them.
        string procd = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='mst_user')";
        DataTable procProperty = Database.ExecuteTextDataTable(con, procd);
        if (procProperty.Rows.Count == 0)
        {
            Database.ExecuteText(con, "ALTER TABLE mst_user  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE mst_user  ADD  type int;alter table mst_user add  adminnotification int");
        }
        // Same probe and batch for MST_EMPLOYEE, keyed on the DeviceToken column alone.
        string employeeColumnQuery = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='MST_EMPLOYEE')";



        DataTable employeeTokenColumn = Database.ExecuteTextDataTable(con, employeeColumnQuery);
        if (employeeTokenColumn.Rows.Count == 0)
        {
            Database.ExecuteText(con, "ALTER TABLE MST_EMPLOYEE  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE MST_EMPLOYEE  ADD  type int;alter table mst_employee add  adminnotification int");
        }
        // A matching mst_user login takes precedence, and that row also gets adminnotification=1.
        // The employee branch below sets only DeviceToken and type, and runs only when no user
        // login has this name.
        if (Database.ExecuteTextDataTable(con, "select user_login_id from mst_user   Where  user_login_id='" + SqlText(username.Trim()) + "'").Rows.Count > 0)
        {
            i = Database.ExecuteText(con, "Update mst_user set DeviceToken='" + SqlText(DeviceToken) + "',type=" + type + ",adminnotification=1  where user_login_id='" + SqlText(username.Trim()) + "'");

        }
        else if (Database.ExecuteTextDataTable(con, "select cardno From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'").Rows.Count > 0)
        {

            i = Database.ExecuteText(con, "Update mst_employee set DeviceToken='" + SqlText(DeviceToken) + "',type=" + type + " where Empcode='" + SqlText(username.Trim()) + "'");
        }
        string retunvalue = "";
        if (i > 0)
        {
            retunvalue = "Done";
        }
        else
        {
            retunvalue = "username is invalid";
        }
        return retunvalue;

    }

    #region [forgetpassword]
    /// <summary>
    /// forget password - This method sends the login Id and password to the registered email address
    /// </summary>
    /// <param name="emailid">Email address. User can enter email address in mobile</param>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string forgetpassword(string emailid, int mode)
    {
        string strValue = "";
        // Writes the shared static Database._WF_APPLICATION from the SqlConnFkWeb connection
        // string, so the lookup of which company owns the address goes to that central database
        // and not to a per-company one.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        DataTable userInfo = null;
        string dbname = "";
        if (emailid.Trim() == "")
        {
            strValue = "Required Email Address";
        }
        // CompanyEmail is matched against the trimmed input, and only the first row's Domain is
        // used. That value is then the name passed to setcon_Multiuser to reach the company
        // database.
        userInfo = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select  Domain from User_Info where   CompanyEmail ='" + SqlText(emailid.Trim()) + "'");
        if (userInfo.Rows.Count > 0)
        {
            dbname = userInfo.Rows[0]["Domain"].ToString();
        }
        else
        {
            strValue = "This Email Address Found In Our Database";
        }
        if (userInfo.Rows.Count > 0)
        {
            try
            {
                // Only the first mst_user row ordered by user_id is mailed. If that table is
                // empty, nothing is sent and this block sets no message.
                DataTable users = Database.ExecuteTextDataTable(setcon_Multiuser(dbname.Trim()), "Select user_login_id, user_password from mst_user  Order by user_id");
                if (users.Rows.Count > 0)
                {
                    // The details use </br> separators because they are substituted into the HTML
                    // body read from App_Data/RecoverPassword.txt at its DataHere marker.
                    string details = "Your Corporate Id: " + userInfo.Rows[0]["Domain"].ToString() + " </br>User Name: " + users.Rows[0]["user_login_id"].ToString() + " </br> Password: " + users.Rows[0]["user_password"].ToString();
                    string body = System.IO.File.ReadAllText(System.Web.HttpContext.Current.Server.MapPath("~/App_Data/RecoverPassword.txt"));
                    body = body.Replace("DataHere", details);
                    // The template's fixed company name, phone and contact email texts are
                    // replaced with values stored under the CompanyName, Phoneno and email1
                    // connection-string entries. A missing entry makes the .ConnectionString
                    // access throw, which lands in the catch below.
                    string CompayName = ConfigurationManager.ConnectionStrings["CompanyName"].ConnectionString;
                    string phoneNo = ConfigurationManager.ConnectionStrings["Phoneno"].ConnectionString;
                    string emailno = ConfigurationManager.ConnectionStrings["email1"].ConnectionString;
                    body = body.Replace("Sample Company Ltd", CompayName);
                    body = body.Replace("Ph: (000)00000000,(000)00000001", phoneNo);
                    body = body.Replace("info@company.example", emailno);
                    // The mail goes to the address the caller typed, through
                    // SendEmail.sendmail_Admin, and the sender is disposed right after sending.
                    SendEmail send = new SendEmail();
                    send.sendmail_Admin(emailid.Trim(), body, "Attendance Management Password Recover");
                    send.Dispose();
                    strValue = "Your Login Details send your email Please check your email";
                }

            }
            catch (Exception et)
            {
                // Any failure in the company lookup, the template read or the mail send is
                // reported with this one message, and the exception detail is dropped.
                strValue = "Some issue with your Database";
            }
        }

        return strValue;
    }
    #endregion
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public int Login1(string loginname, string username, string pwd)
    {
        return 1;
    }



    /// <summary>
    /// Saves two fingerprint templates for an employee code in tab_enrollData. A new code is
    /// inserted. An existing one is overwritten only when temp1 is "1"; otherwise the call is
    /// refused with a message asking for deletion first. Database failures come back as the
    /// exception text.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]

    public string AddFinger_Tab(string loginname, string username, string FpData1, string FpData2, string temp1, string temp2, string temp3)
    {
        string message = "";

        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        try
        {

            // Creates tab_enrollData on first use. Once the table exists this CREATE throws, and
            // the exception text stored here is replaced by every branch below, so it never
            // reaches the caller.
            Database.ExecuteText(con, "create Table tab_enrollData(id int Identity(1,1),Empcode varchar(20),finger1 nvarchar(MAX),finger2 nvarchar(MAX))");
        }
        catch (Exception ex)
        {
            message = ex.ToString();
        }

        // Existence is tested by Empcode alone, and the update below rewrites every row carrying
        // that code.
        if (Database.ExecuteTextDataTable(con, "select Empcode from  tab_enrollData where Empcode= '" + SqlText(username.Trim()) + "'").Rows.Count > 0)
        {
            if (temp1 == "1")
            {
                try
                {
                    Database.ExecuteText(con, " update tab_enrollData set finger1='" + SqlText(FpData1) + "',finger2='" + SqlText(FpData2) + "' where  empcode='" + SqlText(username.Trim()) + "'");
                    message = "Enroll Data Update Successfully";

                }
                catch (Exception ex)
                {

                    message = ex.ToString();
                }
            }
            else
            {

                message = "This User Already Enroll Finger Please delete Enroll Data First";
            }

        }
        else
        {
            try
            {
                Database.ExecuteText(con, "insert into tab_enrollData(Empcode,finger1,finger2) Values('" + SqlText(username.Trim()) + "','" + SqlText(FpData1) + "','" + SqlText(FpData2) + "')");
                message = "Enroll Data Save";
            }
            catch (Exception ex)
            {

                message = ex.ToString();
            }
        }
        return message;


    }

    /// <summary>
    /// Lists enrolled fingerprints joined to each employee's department, so a client can sync by
    /// id. The result is the DataTable serialized by WriteXml under the table name EnrollData, so
    /// JsonText actually holds XML.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string Get_TabFingerData(string loginname, int lastid)
    {

        string JsonText = "";
        DataTable ds = null;
        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        try
        {

            // Same first-use creation as in AddFinger_Tab; the error raised when the table already
            // exists is ignored here.
            Database.ExecuteText(con, "create Table tab_enrollData(id int Identity(1,1),Empcode varchar(20),finger1 nvarchar(MAX),finger2 nvarchar(MAX))");
        }
        catch (Exception)
        {
        }


        // lastid 0 returns every row; any other value returns only rows with a larger id. For
        // example, lastid 40 yields ids 41 and up, so a client passing the largest id it holds
        // receives only newer enrollments. The inner joins drop enrollments whose Empcode or
        // department has no match.
        if (lastid == 0)
        {
            ds = Database.ExecuteTextDataTable(con, "select id ,t.Empcode,finger1,finger2,dept_name from tab_enrollData  t, mst_employee e,mst_department d  where  t.empcode=e.empcode  and  d.deptid=e.deptid  order by id");

        }
        else
        {
            ds = Database.ExecuteTextDataTable(con, "select id ,t.Empcode,finger1,finger2,dept_name from  tab_enrollData    t, mst_employee e,mst_department d  where  t.empcode=e.empcode  and id>  " + lastid + "  and  d.deptid=e.deptid   order by id  ");
        }
        // Sets the element name under which each row is written in the XML.
        ds.TableName = "EnrollData";
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            ds.WriteXml(writer);
            JsonText = (writer.ToString());
        }
        return JsonText;
    }

    /// <summary>
    /// Draws the whole source image stretched into a new width-by-height bitmap without keeping the
    /// aspect ratio, so 400x300 drawn into 120x120 is distorted. The caller owns the returned
    /// bitmap and must dispose it.
    /// </summary>
    private Bitmap resizeImagenew(System.Drawing.Image image, int width, int height)
    {
        Bitmap bmp = new Bitmap(width, height);
        using (Graphics graphics = Graphics.FromImage(bmp))
        {
            graphics.DrawImage(image,
               new Rectangle(0, 0, width, height),
                 new Rectangle(0, 0, image.Width, image.Height),
                 GraphicsUnit.Pixel);
        }
        return bmp;
    }
    /// <summary>
    /// Decodes the image bytes and returns them re-encoded as JPEG at the 120x120 size passed to
    /// resizeImagenew.
    /// </summary>
    private byte[] CreateThumbnail(byte[] PassedImage, Int32 LargestSide)
    {
        byte[] ReturnedThumbnail;

        using (MemoryStream StartMemoryStream = new MemoryStream(),
                            NewMemoryStream = new MemoryStream())
        {
            // write the bytes to the stream  

            StartMemoryStream.Write(PassedImage, 0, PassedImage.Length);

            // create the start Bitmap from the MemoryStream that contains the image  

            System.Drawing.Bitmap startBitmap = new System.Drawing.Bitmap(StartMemoryStream);

            // set thumbnail height and width proportional to the original image. 

            int newHeight;
            int newWidth;
            double HW_ratio;
            if (startBitmap.Height > startBitmap.Width)
            {
                newHeight = LargestSide;
                HW_ratio = (double)((double)LargestSide / (double)startBitmap.Height);
                newWidth = (int)(HW_ratio * (double)startBitmap.Width);
            }
            else
            {
                newWidth = LargestSide;
                HW_ratio = (double)((double)LargestSide / (double)startBitmap.Width);
                newHeight = (int)(HW_ratio * (double)startBitmap.Height);
            }

            // Copy the image from the START Bitmap into the NEW Bitmap.  

            System.Drawing.Bitmap newBitmap = resizeImagenew(startBitmap, 120, 120);

            // Save this image to the specified stream in the specified format.  

            newBitmap.Save(NewMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);

            // Fill the byte[] for the thumbnail from the new MemoryStream.  

            ReturnedThumbnail = NewMemoryStream.ToArray();
        }

        // return the resized image bytes  

        return ReturnedThumbnail;
    }


    /// <summary>
    /// Records a GPS punch for an employee code. When latitude, longitude and address each have
    /// more than one character, it writes a location row, then a raw punch, then a recalculation
    /// for today; otherwise only the raw punch and recalculation run. The one-element array carries
    /// the address, "Attendance Mark Done" or exception text.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] MarkGpsAttendance1(string loginname, string username, string pwd, string lan, string log, string Address, string imei)
    {
        string[] responseString = new String[1];

        string location = "";

        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        location = Address;



        // Each of log, lan and Address must be longer than one character. An empty or
        // one-character value sends the call to the punch-only branch below.
        if (log.Length > 1 && lan.Length > 1 && location.Length > 1)
        {
            DataTable employeeRows = Database.ExecuteTextDataTable(con, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            // With no matching employee, both inserts are skipped and the response still carries
            // the address.
            if (employeeRows.Rows.Count > 0)
            {
                try
                {
                    // pwd is parsed only as a check. If it reads as a date-time, it is stored as
                    // the punch time; if parsing or the insert throws, the catch stores the
                    // server's current time in MM/dd/yyyy HH:mm form instead, so pwd "abc" is
                    // recorded as now.
                    DateTime valuedt = DateTime.Parse(pwd);
                    Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + SqlText(pwd) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(location) + "','" + SqlText(imei) + "')");
                }
                catch (Exception ex)
                {
                    Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(location) + "','" + SqlText(imei) + "')");
                }

                try
                {
                    // The raw punch uses the server's current time, not pwd. It is inserted before
                    // the duty register and attendance for today are rebuilt for the employee's
                    // empid, so the rebuild runs with the punch row already present.
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(con, insertPunchSql);
                    Process_Data.GenerateDutyRegisterforMonthFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, 0);
                    // The SMS settings, the shift list ordered by shiftcode and the office-time
                    // tables are loaded in full and handed to CalculateAttendanceFast.
                    DataTable smsApi = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                    DataTable officeTimes = Database.ExecuteTextDataTable(con, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, shifts, smsApi, 0, officeTimes);
                }
                catch (Exception ex)
                {
                    // An exception here returns its text in place of the address, and the location
                    // row written above is kept.
                    responseString[0] = ex.ToString();
                    return responseString;
                }
            }

            responseString[0] = location;
        }
        else
        {

            // Punch-only branch: the employee lookup, raw punch and same-day rebuild share one
            // try, and the success message is returned even when no employee matched.
            try
            {
                DataTable employeeRows = Database.ExecuteTextDataTable(con, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (employeeRows.Rows.Count > 0)
                {
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(con, insertPunchSql);
                    Process_Data.GenerateDutyRegisterforMonthFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, 0);
                    DataTable smsApi = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                    DataTable officeTimes = Database.ExecuteTextDataTable(con, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, shifts, smsApi, 0, officeTimes);

                }
            }
            catch (Exception ex)
            {
                responseString[0] = ex.ToString();
                return responseString;
            }
            responseString[0] = "Attendance Mark Done";
        }
        return responseString;
    }

    /// <summary>
    /// Mark gps attendance new
    /// </summary>
    /// <param name="loginname">corporate id</param>
    /// <param name="username">employee id</param>
    /// <param name="pwd">Time = Which must have format date time</param>
    /// <param name="date">Punch date and time</param>
    /// <param name="lan">Lattitude</param>
    /// <param name="log">Longitude</param>
    /// <param name="Address"> Address/remarks/Location info</param>
    /// <param name="imei">Imei- no Unique handset number</param>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] MarkGpsAttendance1new(string loginname, string username, string pwd, string date, string lan, string log, string Address, string imei)
    {
        // Same flow as MarkGpsAttendance1, but in the coordinate branch the location row, the raw
        // punch and the rebuilt day all take the caller's date instead of the server clock. pwd is
        // only parsed.
        string[] responseString = new String[1];

        string location = "";

        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        location = Address;




        if (log.Length > 1 && lan.Length > 1 && location.Length > 1)
        {
            DataTable employeeRows = Database.ExecuteTextDataTable(con, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                try
                {
                    DateTime valuedt = DateTime.Parse(pwd);
                    Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + SqlText(date) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(location) + "','" + SqlText(imei) + "')");
                }
                catch (Exception ex)
                {
                    Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNO) values('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + SqlText(date) + "','" + SqlText(lan) + "','" + SqlText(log) + "','" + SqlText(location) + "','" + SqlText(imei) + "')");
                }

                try
                {
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + SqlText(date) + "','N','G','1')";
                    Database.ExecuteTextDataTable(con, insertPunchSql);
                    // The parsed date is passed as both the start and the end of the rebuilt
                    // range. If DateTime.Parse fails here, the exception text is returned and the
                    // raw punch inserted just above is kept.
                    Process_Data.GenerateDutyRegisterforMonthFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Parse(date), DateTime.Parse(date), con, 0);
                    DataTable smsApi = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                    DataTable officeTimes = Database.ExecuteTextDataTable(con, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Parse(date), DateTime.Parse(date), con, shifts, smsApi, 0, officeTimes);
                }
                catch (Exception ex)
                {
                    responseString[0] = ex.ToString();
                    return responseString;
                }
            }

            responseString[0] = location;
        }
        else
        {

            try
            {
                DataTable employeeRows = Database.ExecuteTextDataTable(con, "select cardno,empid From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (employeeRows.Rows.Count > 0)
                {
                    // Without usable coordinates, this branch uses the server clock and today's
                    // date as in MarkGpsAttendance1 and ignores date.
                    string insertPunchSql = "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + SqlText(employeeRows.Rows[0]["cardno"].ToString()) + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','N','G','1')";
                    Database.ExecuteTextDataTable(con, insertPunchSql);
                    Process_Data.GenerateDutyRegisterforMonthFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, 0);
                    DataTable smsApi = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                    DataTable officeTimes = Database.ExecuteTextDataTable(con, "Select * from Mst_EmpOfficeTime");
                    AttendanceCalculation.CalculateAttendanceFast(Int32.Parse(employeeRows.Rows[0]["empid"].ToString()), DateTime.Today, DateTime.Today, con, shifts, smsApi, 0, officeTimes);

                }
            }
            catch (Exception ex)
            {
                responseString[0] = ex.ToString();
                return responseString;
            }
            responseString[0] = "Attendance Mark Done";
        }
        return responseString;
    }
    /// <summary>
    /// Mark gps attendance
    /// </summary>
    /// <param name="loginname">corporate</param>
    /// <param name="username">empid</param>
    /// <param name="pwd"> datetime</param>
    /// <param name="lan"> lattitude</param>
    /// <param name="log"> longitude</param>
    /// <param name="Address"> address/remarks/Location Info..</param>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] MarkGpsAttendance(string loginname, string username, string pwd, string lan, string log, string Address)
    {
        // Location-only variant: it stores a Tran_ManualPunch_loc row without an IMEI, inserts no
        // raw punch and runs no recalculation. The response is the address, or "0" when a
        // coordinate or the address is one character or shorter.
        string[] responseString = new String[1];
       
        string location = "";

        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        location = Address;

                    

            if (log.Length > 1 && lan.Length > 1 && location.Length > 1)
            {
                DataTable tbl = Database.ExecuteTextDataTable(con, "select cardno From mst_employee  where Empcode='" + SqlText(username.Trim()) + "'");
                if (tbl.Rows.Count > 0)
                {
                    try
                    {
                        DateTime valuedt = DateTime.Parse(pwd);
                        // The address is written as an N'' literal so its characters are sent as
                        // Unicode text. As in the other variants, an unparseable pwd falls back to
                        // the current server time in the catch.
                        Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location) values('" + SqlText(tbl.Rows[0]["cardno"].ToString()) + "','" + SqlText(pwd) + "','" + SqlText(lan) + "','" + SqlText(log) + "',N'" + SqlText(location) + "')");
                    }
                    catch (Exception ex)
                    {
                        Database.ExecuteTextDataTable(con, "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location) values('" + SqlText(tbl.Rows[0]["cardno"].ToString()) + "','" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "','" + SqlText(lan) + "','" + SqlText(log) + "',N'" + SqlText(location) + "')");
                    }
                }




                responseString[0] = location;
            }
            else
            {
                responseString[0] = "0";
            }
            return responseString;
    }

    /// <summary>
    /// Encodes an image as PNG bytes. MemoryStream.ToArray still returns the written data after
    /// Close.
    /// </summary>
    public static byte[] ImageToByte2(System.Drawing.Image img)
    {
        byte[] byteArray = new byte[0];
        using (MemoryStream stream = new MemoryStream())
        {
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Close();

            byteArray = stream.ToArray();
        }
        return byteArray;
    }

    /// <summary>
    /// Reads a whole file and returns it as Base64. A missing file throws, which GetEmpPhoto turns
    /// into an empty photo string.
    /// </summary>
    public static string GetBase64StringForImage(string imgPath)
    {
        byte[] imageBytes = System.IO.File.ReadAllBytes(imgPath);
        string base64String = Convert.ToBase64String(imageBytes);
        return base64String;
    }


    /// <summary>
    /// Returns an eight-slot array for an employee code: [0] the photo as Base64, then [1] minuts,
    /// [2] lat, [3] log and [4] Arera from the employee's branch. Slots 5 to 7 stay null. With no
    /// match, slots 0 and 1 both echo the code and the rest are null.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] GetEmpPhoto(string loginname, string Empcode)
    {
        string[] responseString = new String[8];

        string con = "";
        if (loginname == "9000000000")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            // The folder name is the Initial Catalog of the chosen connection string, so each
            // company database gets its own UserPhoto and GPSPUNCH subfolder. Errors while
            // creating either folder are swallowed.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
            string databaseName = builder.InitialCatalog;
            string filepath = Server.MapPath("~/UserPhoto/" + databaseName);
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
        }
        catch (Exception es)
        {
        }



        try
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
            string databaseName = builder.InitialCatalog;
            string filepath = Server.MapPath("~/GPSPUNCH/" + databaseName);
            if (!Directory.Exists(filepath))
            {
                Directory.CreateDirectory(filepath);
            }
        }
        catch (Exception es)
        {
        }
        // The inner join to mst_branch means an employee without a matching branch is reported as
        // not found. Null branch settings default to 60 for minuts and 0 for lat, log and Arera.
        // Empcode is not trimmed here, unlike in the photo lookup below.
        DataTable tbl = Database.ExecuteTextDataTable(con, " Select empid, ProfilePic, isnull(minuts,60) as minuts , isnull(lat,0) as lat , isnull(log,0) as log , isnull(Arera,0) as Arera from Mst_employee e ,mst_branch b Where e.branchid=b.branchid and  EmpCode='" + SqlText(Empcode) + "'");
        if (tbl.Rows.Count > 0)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
            string databaseName = builder.InitialCatalog;
            try
            {
              
                // The photo file is UserPhoto/<database>/<trimmed GetEmpid result>.jpg under the
                // site root. Any failure, such as a missing file, yields an empty string rather
                // than an error.
                responseString[0] = GetBase64StringForImage(Server.MapPath("~/UserPhoto/" + databaseName + "/" + GetEmpid(Empcode.Trim(), con).Trim() + ".jpg"));


            }
            catch (Exception e2)
            {

                responseString[0] = "";
            }

            responseString[1] = tbl.Rows[0]["minuts"].ToString();
            responseString[2] = tbl.Rows[0]["lat"].ToString();
            responseString[3] = tbl.Rows[0]["log"].ToString();
            responseString[4] = tbl.Rows[0]["Arera"].ToString();
        }
        else
        {
            responseString[0] = Empcode;
            responseString[1] = Empcode;
        }
        return responseString;
    }
}
