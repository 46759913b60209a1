/*
 * Serves ASMX web methods, callable by HTTP GET, that return attendance and GPS punch reports as
 * XML text built from DataTables; it also updates a phone number, stores notification device
 * tokens and generates shifts. Each web method first picks a connection string: setcon() for one
 * fixed login value, otherwise setcon_Multiuser with the trimmed login. The report methods then
 * read the caller's Branch_per and Department_per from Mst_User to limit the rows to the caller's
 * branches and departments. When no Mst_User row exists, they fall back to a query for a single
 * employee keyed by the username or the given code. Each report table is named "report" and
 * written with DataTable.WriteXml into a string. Dates are either rebuilt from slash-separated
 * text or parsed with DateTime.Parse, then compared as yyyyMMdd or MM/dd/yyyy text.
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
using System.Data.SqlClient;
using Google.Apis;
using Google.Apis.Auth.OAuth2;
using FirebaseAdmin.Messaging;
using FirebaseAdmin;
using Oracle.ManagedDataAccess.Client;


using System.Net.Mail;
using System.IO;
using System.Net.NetworkInformation;

using Microsoft.Win32;
using System.Data.SqlTypes;
using System.Security.AccessControl;
using AjaxControlToolkit;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RestSharp;
using Newtonsoft.Json.Linq;
using FirebaseAdmin.Auth;

using MySql.Data.Common;
using System.Web.Services;


public partial class Android_New : System.Web.Services.WebService
{

    /// <summary>
    /// Doubles every single quote so the text can sit inside a '...' SQL literal; for example, it's
    /// becomes it''s. A null input is returned as null.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns a monthly attendance summary, one row per employee code, as XML text. If username
    /// has a Mst_User row, the report covers every active employee in that user's branch and
    /// department lists. If not, it delegates to MonthlyAttendanceForEmployee and treats username
    /// as the employee code.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlyDatewise(string loginname, string username, string Date1)
    {
        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
        string[] temp;
        // Date1 must have three slash-separated parts, or temp[2] throws. The first two parts go
        // through sReplicate with width 2. The later fixed Substring positions 0, 3 and 6 assume
        // the first and second parts are two characters long.
        temp = Date1.Split('/');
        Date1 = sReplicate(temp[0].ToString(), 2) + "/" + sReplicate(temp[1].ToString(), 2) + "/" + temp[2].ToString();
        string constr = "";
        // The login value 9000000000 selects the connection from setcon(). Any other login selects
        // setcon_Multiuser with the trimmed login. Every web method in this class opens with the
        // same choice.
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {

            constr = setcon_Multiuser(loginname.Trim());
        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        if (dtrole.Rows.Count > 0)
        {
            // A blank Branch_per becomes "0", so the IN list below always has a value. Otherwise
            // the trimmed text is inserted as is between the parentheses, so it must already form
            // a valid SQL value list.
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            // Department_per is handled the same way and defaults to "0" when blank.
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";
            }


            string tempdate = Date1;
            // Swaps the first two fields, so "05/03/2024" becomes "03/05/2024". The query then
            // takes the year from characters 6 to 9 (2024) and the month from the first two
            // characters (3). The month is therefore the second field of the caller's input.
            tempdate = tempdate.Substring(3, 2) + "/" + tempdate.Substring(0, 2) + "/" + tempdate.Substring(6, 4);
            // Rows are grouped by employee code, and the daily column names are reused for monthly
            // totals. In1 is the rounded sum of PRESENTVALUE and Out1 the rounded sum of
            // absentvalue. Status joins the leave, WO_VALUE and holiday sums with hyphens, and
            // HoursWorks adds those three to the present sum. For example, present 20, leave 2,
            // WO_VALUE 4 and holiday 1 give Status 2-4-1 and HoursWorks 27.
            reportTable = Database.ExecuteTextDataTable(constr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + int.Parse(tempdate.Substring(6, 4)) + " and MONTH(dateoffice)=" + int.Parse(tempdate.Substring(0, 2)) + " and  e.Branchid in(" + branchName + ")   and  e.Deptid in(" + departmentname + ") And e.Active=1  group by  EmpCode  ");


        }
        else
        {
            // This branch receives Date1 after the sReplicate rebuild but before any swap.
            // MonthlyAttendanceForEmployee parses it with DateTime.Parse, which follows the
            // server's current culture.
            reportTable = MonthlyAttendanceForEmployee(loginname, username, Date1);

        }
        // The table name becomes the element name of every row in the written XML, so clients find
        // rows as report elements.
        reportTable.TableName = "report";

        reportTable.TableName = "report";


        // WriteXml without a schema argument writes only the row data. The StringWriter is
        // disposed once the text has been captured.
        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
        return reportXml;

    }

    /// <summary>
    /// Returns one employee's attendance for one day as a DataTable, and serves as the fallback of
    /// the daily reports. Date1 is parsed with DateTime.Parse under the current culture. It is
    /// matched against dateoffice through style 112, which gives yyyyMMdd text on both sides.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public System.Data.DataTable DailyAttendanceForEmployee(string loginname, string Empcode, string Date1)
    {

        // Stays 0 and is concatenated into the SELECT as a constant Daysremaining column. An empty
        // PhoneNo column is added next to it, so every row carries these two fixed values.
        double Daysremaining = 0;
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        // Sets a static Database field from the SqlConnFkWeb connection string on every call,
        // before the query runs. A static field is shared by all requests in the process.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        // IN1 and OUT2 are cut to HH:mm by style 108 and become empty text when null; HoursWorks
        // goes through dbo.convertTime. Only active employees match. No row comes back when the
        // code or the day has no attendance record.
        return Database.ExecuteTextDataTable(constr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') as In1, isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , Ta.STATUS AS Status,dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks ," + Daysremaining + " as Daysremaining ,'' as PhoneNo FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and me.EmpCode='" + EscapeSql(Empcode) + "'  And convert(char(10),dateoffice,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "' and me.active=1");

    }
    /// <summary>
    /// Returns the same monthly totals as MonthlyDatewise, limited to one active employee code.
    /// Year and month come from DateTime.Parse(Date1) under the current culture, so "03/05/2024"
    /// means March under en-US but May under en-GB.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public System.Data.DataTable MonthlyAttendanceForEmployee(string loginname, string Empcode, string Date1)
    {

        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }
        return Database.ExecuteTextDataTable(constr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,Sum(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+Sum(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + System.DateTime.Parse(Date1).Year + " and MONTH(dateoffice)=" + System.DateTime.Parse(Date1).Month + "  And e.Active=1  And   e.EmpCode='" + EscapeSql(Empcode) + "' group by  EmpCode  ");

    }
    /// <summary>
    /// Writes the table with its inline schema (the true argument) into a memory stream and rewinds
    /// it to position 0. Without the rewind, ReadToEnd would start at the end of the stream and
    /// return an empty string.
    /// </summary>
    public string ConvertDataTableToXml(System.Data.DataTable table)
    {
        MemoryStream XmlStream = new MemoryStream();

        table.WriteXml(XmlStream, true);

        XmlStream.Position = 0;

        return new StreamReader(XmlStream).ReadToEnd();
    }

    /// <summary>
    /// Stores Phoneno on the mst_employee row whose empcode equals username and returns a
    /// confirmation text. If the update throws, the exception is caught and the method returns an
    /// empty string.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Update_employeePhone(string loginname, string username, string Phoneno)
    {
        string constr = "";
        string message = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        try
        {



            Database.ExecuteText(constr, "update mst_employee  set  phoneno='" + EscapeSql(Phoneno) + "' where empcode='" + EscapeSql(username) + "'");

            // The message is set whenever ExecuteText returns, whatever number of rows matched,
            // zero included.
            message = "Phone Number update successfully";
        }
        catch (Exception)
        { }
        return message;
    }


    /// <summary>
    /// Lists one day's attendance, ordered by employee code, for every active employee in the
    /// caller's branch and department lists, as XML text. Without a Mst_User row, it falls back to
    /// DailyAttendanceForEmployee for username.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DailyPresent(string loginname, string username, string Date1)
    {
        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        if (dtrole.Rows.Count > 0)
        {
            // Blank permission text becomes "0" here, as in MonthlyDatewise, so each IN list has a
            // value.
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";
            }


            // A null OUT2 shows as 00:00, and an empty convertTime result also shows as 00:00. The
            // len(Ta.IN1) > 6 test keeps only rows whose IN1 is longer than six characters, which
            // also drops rows where IN1 is null. The day is matched as yyyyMMdd through style 112.
            reportTable = Database.ExecuteTextDataTable(constr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status, CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in(" + branchName + ")   and  me.Deptid in(" + departmentname + ")  And convert(char(10),dateoffice,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "' and me.active=1 And  len(Ta.IN1)>6 order by Empcode");

        }
        else
        {
            // Falls back to the single-employee query, with username as the employee code and
            // Date1 passed unchanged.
            reportTable = DailyAttendanceForEmployee(loginname, username, Date1);

        }
        reportTable.TableName = "report";

        reportTable.TableName = "report";


        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
        return reportXml;
    }

    /// <summary>
    /// Returns one day's location punches from Tran_ManualPunch_loc, newest first, as XML text.
    /// Punches are joined to employees by card number. The employee code is returned under the
    /// column name Cardno, next to the name, Location and the HH:mm time.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GpsReport(string loginname, string username, string Date1, string Empcode)
    {
        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        if (dtrole.Rows.Count > 0)
        {
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";

            }

            // The literal "All Employee" means every employee in the caller's branch and
            // department lists. Any other value is taken as one employee code, and then the branch
            // and department lists are not applied.
            if (Empcode == "All Employee")
            {
                reportTable = Database.ExecuteTextDataTable(constr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "'  and  e.Branchid in(" + branchName + ")   and  e.Deptid in(" + departmentname + ") order by Punchdatetime desc");

            }
            else
            {
                reportTable = Database.ExecuteTextDataTable(constr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "'  and e.Empcode='" + EscapeSql(Empcode.ToString()) + "' order by Punchdatetime desc");

            }
        }
        else
        {
            // Without a Mst_User row, the same single-employee query runs for the given Empcode.
            reportTable = Database.ExecuteTextDataTable(constr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112)='" + System.DateTime.Parse(Date1).ToString("yyyyMMdd") + "'  and e.Empcode='" + EscapeSql(Empcode) + "' order by Punchdatetime desc");

        }
        reportTable.TableName = "report";

        reportTable.TableName = "report";


        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
        return reportXml;
    }

    /// <summary>
    /// Returns location punches between fromDate and todate, newest first. Each row has
    /// coordinates, department, designation, a formatted log_date and a photo path. Both dates are
    /// parsed with DateTime.Parse and compared as yyyyMMdd text with BETWEEN, which includes both
    /// end days. A fromDate later than todate yields no rows.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Gps_Monthly_Report(string loginname, string username, string fromDate, string todate, string Empcode)
    {
        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        if (dtrole.Rows.Count > 0)
        {
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";
            }
            // Photos sit under a folder named after the database of the current connection.
            // SqlConnectionStringBuilder reads InitialCatalog, Server.MapPath turns the relative
            // path into a disk path, and the folder is created if missing. For a catalog named
            // HRDB and Empid 17, Imagepath becomes UserPhoto/HRDB/17.Jpg.
            string photoPath = "";
            try
            {
                SqlConnectionStringBuilder builder_new = new SqlConnectionStringBuilder(constr);
                string database_name = builder_new.InitialCatalog;
                string photoFolder = Server.MapPath("UserPhoto/" + database_name);
                if (!Directory.Exists(photoFolder))
                {
                    Directory.CreateDirectory(photoFolder);
                }
                // photoPath is set only after the folder step succeeds. If any earlier step
                // throws, the catch leaves it empty and Imagepath is just the file name, such as
                // 17.Jpg.
                photoPath = "UserPhoto/" + database_name + "/";
            }
            catch (Exception)
            {

            }


            if (Empcode == "All Employee")
            {
                // log_date joins style 23 (yyyy-mm-dd) with the HH:mm time, for example 2024-03-05
                // 09:41. Lan is returned as lat, and Remark1 is included.
                reportTable = Database.ExecuteTextDataTable(constr, "Select '" + photoPath + "'+cast(Empid as Nvarchar)+'.Jpg'   as Imagepath , e.empcode as Empcode ,e.dept_names as dept_name ,desig_names as Designation,e.empname ,Lan as lat,long  ,Location ,   convert(varchar, t.Punchdatetime, 23)   + ' '+ convert(char(5),  t.Punchdatetime,108)    as log_date,Remark1 from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112) between '" + System.DateTime.Parse(fromDate).ToString("yyyyMMdd") + "' and  '" + System.DateTime.Parse(todate).ToString("yyyyMMdd") + "'  and  e.Branchid in(" + branchName + ")   and  e.Deptid in(" + departmentname + ") order by Punchdatetime desc");
            }
            else
            {
                reportTable = Database.ExecuteTextDataTable(constr, "Select  '" + photoPath + "'+cast(Empid as Nvarchar)+'.Jpg'   as Imagepath ,  e.empcode as Empcode ,e.dept_names as dept_name ,desig_names as Designation,e.empname ,Lan as lat,long  ,Location ,   convert(varchar, t.Punchdatetime, 23)   + ' '+ convert(char(5),  t.Punchdatetime,108)   as log_date,Remark1   from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112) between '" + System.DateTime.Parse(fromDate).ToString("yyyyMMdd") + "' and  '" + System.DateTime.Parse(todate).ToString("yyyyMMdd") + "'  and e.Empcode='" + EscapeSql(Empcode.ToString()) + "' order by Punchdatetime desc");
            }
        }
        else
        {
            // Callers without a Mst_User row go through the same folder step, with the same
            // empty-path result if it fails.
            string photoPath = "";
            try
            {
                SqlConnectionStringBuilder builder_new = new SqlConnectionStringBuilder(constr);
                string database_name = builder_new.InitialCatalog;
                string photoFolder = Server.MapPath("UserPhoto/" + database_name);
                if (!Directory.Exists(photoFolder))
                {
                    Directory.CreateDirectory(photoFolder);
                }
                photoPath = "UserPhoto/" + database_name + "/";
            }
            catch (Exception)
            {

            }
            // Returns the same columns as the single-employee query above except Remark1, so a
            // client reading Remark1 finds no such column in this case.
            reportTable = Database.ExecuteTextDataTable(constr, "Select  '" + photoPath + "'+cast(Empid as Nvarchar)+'.Jpg'   as Imagepath ,  e.empcode as Empcode ,e.dept_names as dept_name ,desig_names as Designation,e.empname ,Lan as lat,long  ,Location ,   convert(varchar, t.Punchdatetime, 23)   + ' '+ convert(char(5),  t.Punchdatetime,108)   as log_date  from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,112) between '" + System.DateTime.Parse(fromDate).ToString("yyyyMMdd") + "' and  '" + System.DateTime.Parse(todate).ToString("yyyyMMdd") + "'  and e.Empcode='" + EscapeSql(Empcode.ToString()) + "' order by Punchdatetime desc");
        }
        reportTable.TableName = "report";

        reportTable.TableName = "report";


        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
        return reportXml;
    }

    /// <summary>
    /// Returns one day's location punches, including the stored ImageData column, for everyone in
    /// scope or for one employee, as XML text. Date1 is rebuilt and swapped to MM/dd/yyyy and
    /// compared with convert style 101, which uses the same layout. For example, input 05/03/2024
    /// matches punches whose style-101 text is 03/05/2024.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string GpsReportwithPhoto(string loginname, string username, string Date1, string Employeename)
    {

        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
        string[] temp;
        temp = Date1.Split('/');
        Date1 = sReplicate(temp[0].ToString(), 2) + "/" + sReplicate(temp[1].ToString(), 2) + "/" + temp[2].ToString();
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        string tempdate = Date1;
        // Substring(6, 4) needs at least ten characters: two-character first and second parts and
        // a four-digit year. Shorter text throws ArgumentOutOfRangeException.
        tempdate = tempdate.Substring(3, 2) + "/" + tempdate.Substring(0, 2) + "/" + tempdate.Substring(6, 4);
        if (dtrole.Rows.Count > 0)
        {
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";
            }


            // As in GpsReport, "All Employee" selects the caller's branch and department scope.
            // These queries have no ORDER BY, so rows come in whatever order the database returns.
            if (Employeename == "All Employee")
        {
            reportTable = Database.ExecuteTextDataTable(constr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSql(tempdate) + "'  and  e.Branchid in(" + branchName + ")   and  e.Deptid in(" + departmentname + ")");
        }
        else
        {
            string[] split_empcode;
            // Only the trimmed text before the first colon is used as the employee code, so
            // "E102:anything" gives E102. A value with no colon is used whole.
            split_empcode = Employeename.Split(':');
            reportTable = Database.ExecuteTextDataTable(constr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSql(tempdate) + "'  and e.Empcode='" + EscapeSql(split_empcode[0].ToString().Trim()) + "'");
        }
        }
        else
        {
            // Without a Mst_User row, the same colon split picks the employee code.
            string[] split_empcode;
            split_empcode = Employeename.Split(':');
                reportTable = Database.ExecuteTextDataTable(constr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSql(tempdate) + "'  and e.Empcode='" + EscapeSql(split_empcode[0].ToString().Trim()) + "'");

            

        }
        reportTable.TableName = "report";

        reportTable.TableName = "report";


        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
            return reportXml;
        }

    /// <summary>
    /// Lists one day's attendance for all active employees in the caller's branch and department
    /// lists, like DailyPresent but without the IN1 length filter. Employees with no in-punch are
    /// therefore included. The date is matched in MM/dd/yyyy form through style 101, after the
    /// first two fields of Date1 are swapped.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string AllEmployee(string loginname, string username, string Date1)
    {
        string departmentname = "";

        string reportXml = "";
        string branchName = "";

        System.Data.DataTable reportTable = null;
       
        string[] temp;
       
        temp = Date1.Split('/');
        Date1 = sReplicate(temp[0].ToString(), 2) + "/" + sReplicate(temp[1].ToString(), 2) + "/" + temp[2].ToString();
        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }

        System.Data.DataTable dtrole = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'");
        if (dtrole.Rows.Count > 0)
        {
            if (dtrole.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                branchName = dtrole.Rows[0]["Branch_per"].ToString().Trim();

                if (branchName.Length == 0)
                {

                    branchName = "0";
                }

            }
            else
            {
                branchName = "0";
            }
            if (dtrole.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                departmentname = dtrole.Rows[0]["Department_per"].ToString().Trim();
                if (departmentname.Length == 0)
                {

                    departmentname = "0";
                }

            }
            else
            {
                departmentname = "0";
            }

           

            string tempdate = Date1;
            tempdate = tempdate.Substring(3, 2) + "/" + tempdate.Substring(0, 2) + "/" + tempdate.Substring(6, 4);
            reportTable = Database.ExecuteTextDataTable(constr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status, CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in (" + branchName + ")   and  me.Deptid in (" + departmentname + ")  And convert(char(10),dateoffice,101)='" + EscapeSql(tempdate) + "' and me.active=1 order by Empcode");


        }
        else
        {
            // The fallback receives Date1 after the sReplicate rebuild but before the swap, and
            // parses it with the current culture.
            reportTable = DailyAttendanceForEmployee(loginname, username, Date1);

        }

        reportTable.TableName = "report";

        reportTable.TableName = "report";


        using (TextWriter writer = new StringWriter())
        {
            reportTable.WriteXml(writer);
            reportXml = writer.ToString();
        }
        return reportXml;
    }

    /// <summary>
    /// Saves a notification device token. With type "0", it stores the token in empDeviceToken on
    /// the caller's employee row. With any other type, and only for a caller with a Mst_User row,
    /// it stores the token in AdminDeviceToken.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string RegisterAdminforNotificationold(string loginname, string username, string mobileno, string DeviceToken, string type)
    {
        string result = "";

        string constr = "";
        if (loginname == "9000000000")
        {

            constr = setcon();

        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());

        }
    if (type == "0")
    {
        // The ALTER TABLE runs only when the employee row exists and adds the token column on
        // first use. Once the column exists, SQL Server rejects the statement; the exception is
        // caught, its text kept in result, and the update below still runs.
        if (Database.ExecuteTextDataTable(constr, "Select empcode from mst_Employee where empcode= '" + EscapeSql(username) + "'").Rows.Count > 0)
        {


            try
            {
                Database.ExecuteText(constr, "Alter table  mst_Employee add  empDeviceToken varchar(400)  ");
            }
            catch (Exception e1)
            {
                result = e1.ToString();
            }

        }
        try
        {
            Database.ExecuteText(constr, "Update   mst_Employee set   empDeviceToken ='" + EscapeSql(DeviceToken) + "' where  empcode= '" + EscapeSql(username) + "' ");
        }
        catch (Exception e1)
        {
            result = e1.ToString();
        }
        // result is overwritten with "done" here and at the end of the other branch, so captured
        // exception text is never returned.
        result = "done";
        }
    else
    {
            if (Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSql(username) + "'").Rows.Count > 0)
            {
                try
                {
                    Database.ExecuteText(constr, "Alter table  mst_Employee add  AdminDeviceToken varchar(400)  ");
                }
                catch (Exception e1)
                {
                    result = e1.ToString();
                }
                try
                {
                    // This update has no WHERE clause, so the token is written to AdminDeviceToken
                    // on every row of mst_Employee.
                    Database.ExecuteText(constr, "Update   mst_Employee set   AdminDeviceToken ='" + EscapeSql(DeviceToken) + "'   ");
                }
                catch (Exception e1)
                {
                    result = e1.ToString();
                }

            }
            result = "done";
        
        
        }
        return result;
    }


    /// <summary>
    /// Calls Process_Data.GenerateDutyRegisterforMonthFast for each active employee, with temp2 as
    /// both start and end date and 0 as the last argument. Empid is parsed as a Double from the
    /// text of the query result.
    /// </summary>
    private void genrateshiftall(string constr, string Empcode, System.DateTime temp2)
    {
        System.Data.DataTable employees = Database.ExecuteTextDataTable(constr, "select Empid from mst_employee where  Active=1 ");
        if (employees.Rows.Count > 0)
        {
            for (int i = 0; i <= employees.Rows.Count - 1; i++)
            {
                Double Empid = Double.Parse(employees.Rows[i]["empid"].ToString());
                // Each employee's calls sit inside their own try blocks. A failure for one
                // employee is swallowed, and the loop goes on with the next.
                try
                {

                    Database.ExecuteTextDataTable(constr, "Select * from  Sms_Api");

                    Database.ExecuteTextDataTable(constr, "Select * from mst_shift order by shiftcode");
                    try
                    {
                        Process_Data.GenerateDutyRegisterforMonthFast(Empid, temp2, temp2, constr, 0);
                    }
                    catch (Exception)
                    {
                       
                    }





                }
                catch (Exception)
                { }
            
            }
        }
    }
    private void genrateshift_by_empcode(string constr, string Empcode, System.DateTime temp2)
    {
       
    }
}
