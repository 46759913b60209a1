/*
 * Serves attendance reports, GPS punch reports, phone and device-token updates and a GPS photo
 * punch as script-callable web methods, most of them over HTTP GET. Nearly every method first
 * picks a connection string from loginname and rewrites a day/month/year date into the mm/dd/yyyy
 * text SQL Server style 101 produces. The report methods then read the caller's Branch_per and
 * Department_per from Mst_User. A matching row limits results to those branch and department
 * lists; with no row, username is treated as an employee code and a per-employee query runs
 * instead. Most report results are written out as an XML string of a DataTable.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net.Mime;
using System.Data.OleDb;

public partial class Android : System.Web.Services.WebService
{

       /// <summary>
       /// Returns one summary row per active employee for the month and year in Date1, as an XML
       /// string. Users found in Mst_User see their permitted branches and departments; anyone else
       /// gets only their own row from MonthlyAttendanceForEmployee.
       /// </summary>
       [WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string MonthlyDatewise(string loginname, string username, string Date1)
    {
        string branchIds = "";
        string xmlString = "";
        System.Data.DataTable dtemp = null;
    
          //   12/ 2/ 2019
        String[] dateParts = null;
        dateParts = Date1.Split('/');
        // The Substring offsets used later assume the first two parts come back two characters
        // long and the year four; a shorter or longer part shifts every later slice.
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        string connstr = "";

        // This one fixed login value selects setcon; every other login selects a per-login
        // connection through setcon_Multiuser on the trimmed value.
        if (loginname == "5550000000")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());

        }
        // username is matched against user_Login_Id. The number of rows returned decides between
        // the permission-scoped query and the single-employee fallback.
        DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");

        if (userPermissions.Rows.Count > 0)
        {

            string combineBranchName = "";
            // A blank Branch_per becomes "0", so the IN list below is never empty. The permission
            // text goes into the SQL as it is stored, without quotes or escaping, so it must be a
            // comma-separated list of numeric ids.
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "") { branchIds = userPermissions.Rows[0]["Branch_per"].ToString().Trim(); if (combineBranchName.Length > 0) { combineBranchName = "," + combineBranchName; } if (branchIds.Length == 0) { branchIds = "0"; } } else { branchIds = "0"; }

            string dept = "";
            // Same rule for departments: a blank Department_per becomes "0".
            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "") { dept = userPermissions.Rows[0]["Department_per"].ToString().Trim(); if (dept.Length == 0) { dept = "0"; } } else { dept = "0"; }

            string usDate = Date1;
            // Swaps the first two parts to get month/day/year. For example, if Date1 ends up as
            // 05/09/2020, usDate becomes 09/05/2020.
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            // The year comes from characters 6-9 and the month from characters 0-1 of usDate, both
            // through int.Parse, which throws on non-numeric text. In1 holds summed present days,
            // Out1 summed absent days, and Status joins the leave, weekly-off and holiday sums
            // with dashes. HoursWorks is the sum of leave, weekly-off, present and holiday values.
            // For sums of 2, 4, 20 and 1 in whole numbers, Status reads 2-4-1 and HoursWorks 27.
            dtemp = Database.ExecuteTextDataTable(connstr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + int.Parse(usDate.Substring(6, 4)) + " and MONTH(dateoffice)=" + int.Parse(usDate.Substring(0, 2)) + " and  e.Branchid in(" + branchIds + ")   and  e.Deptid in(" + dept + ") And e.Active=1  group by  EmpCode  ");
        }
        else
        {
            // Here username is passed as the employee code.
            dtemp = MonthlyAttendanceForEmployee(loginname, username, Date1);
        }
        // DataTable.WriteXml throws when the table has no name, so the name must be set before
        // serialising.
        dtemp.TableName = "norlelix";

        dtemp.TableName = "norlelix";
        string strCon = string.Empty;

        using (System.IO.TextWriter sw = new System.IO.StringWriter())
        {
            // The XML is written without a schema, so callers only get row elements named after
            // the table.
            dtemp.WriteXml(sw);
            xmlString = sw.ToString();
        }
        return xmlString;
    }
    /// <summary>
    /// Returns a single employee's attendance for one day, plus a licence-days figure and the
    /// employee's phone number, as constant columns on every row. AllEmployee and DailyPresent also
    /// call it directly as their fallback.
    /// </summary>
    [WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public System.Data.DataTable DailyAttendanceForEmployee(string loginname, string Empcode, string Date1)
    {

      double DaysLeft=0;
        string Conn = "";

        if (loginname == "5550000000")
        {
            Conn = setcon();
            // Liccheckdays is called with the raw login in both branches; only the connection
            // choice differs.
            DaysLeft = Liccheckdays(loginname.Trim());

        }
        else
        {
            Conn = setcon_Multiuser(loginname.Trim());
            DaysLeft = Liccheckdays(loginname.Trim());

        }
        String[] dateParts = null;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        string usDate = Date1;
        // usDate must match convert(char(10),dateoffice,101) text exactly, so it keeps leading
        // zeros and slashes.
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        string PhoneNo = "";
        try
        {
            // Any failure in the lookup or the register rebuild is swallowed, so the attendance
            // query below still runs and PhoneNo stays empty.
            DataTable employeeRows = Database.ExecuteTextDataTable(Conn, "Select  empid,PhoneNo from dbo.mst_employee where EmpCode='" + EscapeSqlText(Empcode) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                PhoneNo = employeeRows.Rows[0]["PhoneNo"].ToString();
                try
                {
                    // Rebuilds the duty register for today only. Both range ends are today's date
                    // with the time dropped, through the short date string round trip. The
                    // requested Date1 is not used here.
                    Process_Data.GenerateDutyRegisterforMonthFast(double.Parse(employeeRows.Rows[0]["Empid"].ToString()), DateTime.Parse(DateTime.Now.ToShortDateString()), DateTime.Parse(DateTime.Now.ToShortDateString()), Conn, 0);
                }
                catch (Exception)
                {
                }
            }
        }
        catch (Exception)
        {
        }

        // Sets a static field on Database from the SqlConnFkWeb connection string on every call.
        // That value is shared with anything else that reads Database._WF_APPLICATION.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // Style 108 gives hh:mm:ss, and VARCHAR(5) keeps hh:mm; Right(...,7) on that
        // five-character text returns it whole. A null punch becomes an empty string. DaysLeft is
        // written into the SQL as a number, and PhoneNo as an escaped literal.
        return Database.ExecuteTextDataTable(Conn, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') as In1, isnull(Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7),'')  AS Out1  , Ta.STATUS AS Status,dbo.convertTime(Ta.HOURSWORKED) AS HoursWorks ," + DaysLeft + " as Daysremaining ,'" + EscapeSqlText(PhoneNo) + "' as PhoneNo FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and me.EmpCode='" + EscapeSqlText(Empcode) + "'  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "' and me.active=1");
    }
    /// <summary>
    /// Returns the monthly summary for one employee code as a DataTable. The columns are the same
    /// as the permission-scoped monthly query, but there is no branch or department filter.
    /// </summary>
    [WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public DataTable MonthlyAttendanceForEmployee(string loginname, string Empcode, string Date1)
    {
        string Conn = "";
        if (loginname == "5550000000")
        {
            Conn = setcon();
        }
        else
        {
            Conn = setcon_Multiuser(loginname.Trim());

        }
        String[] dateParts = null;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
        // As in MonthlyDatewise, year and month are parsed to integers from usDate, and only
        // active employees are counted.
        return Database.ExecuteTextDataTable(Conn, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + int.Parse(usDate.Substring(6, 4)) + " and MONTH(dateoffice)=" + int.Parse(usDate.Substring(0, 2)) + "  And e.Active=1  And   e.EmpCode='" + EscapeSqlText(Empcode) + "' group by  EmpCode  ");
    }
    /// <summary>
    /// Serialises a table to XML with its schema included. The table needs a TableName, or WriteXml
    /// throws.
    /// </summary>
    public string ConvertDataTableToXml(DataTable table)
    {

        MemoryStream stream = new MemoryStream();
        table.WriteXml(stream, true);
        // Rewinds the stream after writing. Without this, ReadToEnd starts at the end and returns
        // an empty string.
        stream.Position = 0;
        return new StreamReader(stream).ReadToEnd();
    }
      /// <summary>
      /// Sets the phone number of the employee whose empcode equals username.
      /// </summary>
      [WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
      public string Update_employeePhone(string loginname, string username, string Phoneno)
      {
          string message = "";
          string Conn = "";

          if (loginname == "5550000000")
          {
              Conn = setcon();
          }

          else
          {
              Conn = setcon_Multiuser(loginname.Trim());

          }

          try
          {
              Database.ExecuteText(Conn, "update mst_employee  set  phoneno='" + EscapeSqlText(Phoneno) + "' where empcode='" + EscapeSqlText(username) + "'");
              // The success text is set once ExecuteText returns without throwing, whatever number
              // of rows changed. On an exception the message stays empty.
              message = "Phone Number update successfully";



          }
          catch (Exception)
          {
          }
          return message;
      
      }

      /// <summary>
      /// Lists only employees with an in-punch on the given date, scoped by branch and department
      /// permissions. Without a Mst_User row, it falls back to the single-employee daily query with
      /// username as the employee code.
      /// </summary>
      [WebMethod]

      [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
      public string DailyPresent(string loginname, string username, string Date1)
      {

          string branchIds = "";
          string xmlString = "";
          System.Data.DataTable dtemp = null;
          String[] dateParts = null;
          dateParts = Date1.Split('/');
          Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
          string connstr = "";

          if (loginname == "5550000000")
          {
              connstr = setcon();
          }
          else
          {
              connstr = setcon_Multiuser(loginname.Trim());

          }
          DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");

          if (userPermissions.Rows.Count > 0)
          {

              string combineBranchName = "";
              if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "") { branchIds = userPermissions.Rows[0]["Branch_per"].ToString().Trim(); if (combineBranchName.Length > 0) { combineBranchName = "," + combineBranchName; } if (branchIds.Length == 0) { branchIds = "0"; } } else { branchIds = "0"; }

              string dept = "";
              if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "") { dept = userPermissions.Rows[0]["Department_per"].ToString().Trim(); if (dept.Length == 0) { dept = "0"; } } else { dept = "0"; }

              string usDate = Date1;
              usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
              // len(Ta.IN1)>6 drops rows with no in-punch, because len of NULL is NULL and fails
              // the test. A missing out-punch shows as 00:00, and an empty worked-hours result
              // from convertTime shows as 00:00.
              dtemp = Database.ExecuteTextDataTable(connstr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status, CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in(" + branchIds + ")   and  me.Deptid in(" + dept + ")  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "' and me.active=1 And  len(Ta.IN1)>6 order by Empcode");

           

          }
          else
          {
              // The fallback table has the extra Daysremaining and PhoneNo columns, so the XML
              // shape differs between the two paths.
              dtemp = DailyAttendanceForEmployee(loginname, username, Date1);
          }
          dtemp.TableName = "norlelix";

          dtemp.TableName = "norlelix";
          string strCon = string.Empty;

          using (System.IO.TextWriter sw = new System.IO.StringWriter())
          {
              dtemp.WriteXml(sw);
              xmlString = sw.ToString();
          }
          return xmlString;
      
      }

 /// <summary>
 /// Lists GPS punches recorded in Tran_ManualPunch_loc for a day, newest first, with the employee
 /// code returned under the column name Cardno.
 /// </summary>
 [WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GpsReport(string loginname, string username, string Date1,string Employeename)
    {
        string xmlString = "";
        System.Data.DataTable dtemp = null;
        String[] dateParts = null;
             //04/09/2020
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        string connstr = "";

        if (loginname == "5550000000")
        {
            connstr = setcon();

        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());

        }
        string Branchid = "";
        string dept1 = "";
        DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        string usDate = Date1;
        // usDate is built before the permission check because all three query branches below
        // compare against it.
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        if (userPermissions.Rows.Count > 0)
        {
            string combineBranchName = "";
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "") { Branchid = userPermissions.Rows[0]["Branch_per"].ToString().Trim(); if (combineBranchName.Length > 0) { combineBranchName = "," + combineBranchName; } if (Branchid.Length == 0){ Branchid = "0"; } } else { Branchid = "0"; }

            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "") { dept1 = userPermissions.Rows[0]["Department_per"].ToString().Trim(); if (dept1.Length == 0) { dept1 = "0"; } } else { dept1 = "0"; }
            // Only the exact text "All Employee" selects every employee in the permitted branches
            // and departments. Any other value is read as an employee code.
            if (Employeename == "All Employee")
            {


                dtemp = Database.ExecuteTextDataTable(connstr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and  e.Branchid in(" + Branchid + ")   and  e.Deptid in(" + dept1 + ") order by Punchdatetime desc");
            }

            else
            {
                String[] employeeNameParts ;
                // Everything before the first colon, trimmed, is used as the employee code. For
                // example, "E101 : Ravi" gives "E101". A value without a colon is used whole.
                employeeNameParts= Employeename.Split(':');

                // A selected employee is not checked against the caller's branch and department
                // permissions.
                dtemp = Database.ExecuteTextDataTable(connstr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and e.Empcode='" + EscapeSqlText(employeeNameParts[0].ToString().Trim()) + "' order by Punchdatetime desc");

            }
        }
        else
        {
            String[] employeeNameParts;
            employeeNameParts = Employeename.Split(':');

            // Users without a Mst_User row can only query by employee code; "All Employee" here
            // gives an employee code of "All Employee".
            dtemp = Database.ExecuteTextDataTable(connstr, "Select e.empcode as Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and e.Empcode='" + EscapeSqlText(employeeNameParts[0].ToString().Trim()) + "' order by Punchdatetime desc");
        }
        dtemp.TableName = "norlelix";

        dtemp.TableName = "norlelix";
        string strCon = string.Empty;

        using (System.IO.TextWriter sw = new System.IO.StringWriter())
        {
            dtemp.WriteXml(sw);
            xmlString = sw.ToString();
        }
        return xmlString;
    }

    /// <summary>
    /// Same selection rules as GpsReport, but returns the stored card number and the punch image,
    /// with no ordering.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GpsReportwithPhoto(string loginname, string username, string Date1, string Employeename)
    {
        string xmlString = "";
        System.Data.DataTable dtemp = null;
        String[] dateParts = null;
        //04/09/2020
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        string connstr = "";

        if (loginname == "5550000000")
        {
            connstr = setcon();

        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());

        }
        string Branchid = "";
        string dept1 = "";
        DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        if (userPermissions.Rows.Count > 0)
        {
            string combineBranchName = "";
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "") { Branchid = userPermissions.Rows[0]["Branch_per"].ToString().Trim(); if (combineBranchName.Length > 0) { combineBranchName = "," + combineBranchName; } if (Branchid.Length == 0) { Branchid = "0"; } } else { Branchid = "0"; }

            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "") { dept1 = userPermissions.Rows[0]["Department_per"].ToString().Trim(); if (dept1.Length == 0) { dept1 = "0"; } } else { dept1 = "0"; }
            if (Employeename == "All Employee")
            {


                // ImageData is a binary column. DataTable.WriteXml writes byte arrays as base64
                // text, so the images travel inside the XML string.
                dtemp = Database.ExecuteTextDataTable(connstr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and  e.Branchid in(" + Branchid + ")   and  e.Deptid in(" + dept1 + ")");
            }

            else
            {
                String[] employeeNameParts;
                employeeNameParts = Employeename.Split(':');

                dtemp = Database.ExecuteTextDataTable(connstr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and e.Empcode='" + EscapeSqlText(employeeNameParts[0].ToString().Trim()) + "'");

            }
        }
        else
        {
            String[] employeeNameParts;
            employeeNameParts = Employeename.Split(':');

            dtemp = Database.ExecuteTextDataTable(connstr, "Select t.Cardno,e.empname ,Location ,convert(char(5),t.Punchdatetime,108) as Time,ImageData from Tran_ManualPunch_loc t ,Mst_employee e Where t.cardno=e.cardno And Convert(char(10), t.Punchdatetime,101)='" + EscapeSqlText(usDate) + "'  and e.Empcode='" + EscapeSqlText(employeeNameParts[0].ToString().Trim()) + "'");
        }
        dtemp.TableName = "norlelix";

        dtemp.TableName = "norlelix";
        string strCon = string.Empty;

        using (System.IO.TextWriter sw = new System.IO.StringWriter())
        {
            dtemp.WriteXml(sw);
            xmlString = sw.ToString();
        }
        return xmlString;
    }

    /// <summary>
    /// Like DailyPresent but without the in-punch filter, so every active employee with an
    /// attendance row for the date is listed, including those marked absent.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string AllEmployee(string loginname, string username, string Date1)
    {

        string branchIds = "";
        string xmlString = "";
        System.Data.DataTable dtemp = null;
        String[] dateParts = null;
        //04/09/2020
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        string connstr = "";

        if (loginname == "5550000000")
        {
            connstr = setcon();

        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());

        }
        DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");

        if (userPermissions.Rows.Count > 0)
        {
            string combineBranchName = "";
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "") { branchIds = userPermissions.Rows[0]["Branch_per"].ToString().Trim(); if (combineBranchName.Length > 0) { combineBranchName = "," + combineBranchName; } if (branchIds.Length == 0) { branchIds = "0"; } } else { branchIds = "0"; }

            string dept = "";
            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "") { dept = userPermissions.Rows[0]["Department_per"].ToString().Trim(); if (dept.Length == 0) { dept = "0"; } } else { dept = "0"; }

            string usDate = Date1;
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            // The same null and empty substitutions as in DailyPresent keep Out1 and HoursWorks at
            // 00:00 instead of blank.
            dtemp = Database.ExecuteTextDataTable(connstr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status, CASE WHEN dbo.convertTime(Ta.HOURSWORKED) ='' THEN '00:00' ELSE dbo.convertTime(Ta.HOURSWORKED) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid  and  me.Branchid in (" + branchIds + ")   and  me.Deptid in (" + dept + ")  And convert(char(10),dateoffice,101)='" + EscapeSqlText(usDate) + "' and me.active=1 order by Empcode");
           


        }
        else
        {
            dtemp = DailyAttendanceForEmployee(loginname, username, Date1);
        }
        dtemp.TableName = "norlelix";

        dtemp.TableName = "norlelix";
        string strCon = string.Empty;

        using (System.IO.TextWriter sw = new System.IO.StringWriter())
        {
            dtemp.WriteXml(sw);
            xmlString = sw.ToString();
        }
        return xmlString;
    }
/// <summary>
/// Stores a push-notification device token. With type "0" it goes on the employee row matching
/// username; with any other type it goes into AdminDeviceToken, for a user listed in Mst_User.
/// </summary>
[WebMethod]

    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string RegisterAdminforNotificationold(string loginname, string username, string mobileno, string DeviceToken, string type)
    {

        string result = "";
        string connstr = "";

        if (loginname == "5550000000")
        {
            connstr = setcon();
        }
        else
        {
            connstr = setcon_Multiuser(loginname.Trim());

        }
        if (type == "0")
        {

            DataTable employeeRows = Database.ExecuteTextDataTable(connstr, "Select empcode from mst_Employee where empcode= '" + EscapeSqlText(username) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                try
                {
                    // Adds the token column on first use. Once the column exists, the ALTER fails,
                    // and the error text is kept only until result is overwritten below.
                    Database.ExecuteText(connstr, "Alter table  mst_Employee add  empDeviceToken varchar(400)  ");

                }
                catch (Exception e1)
                {

                    result = e1.ToString();
                }
            }


            try
            {
                // Runs even when no employee matched, in which case it updates no rows.
                Database.ExecuteText(connstr, "Update   mst_Employee set   empDeviceToken ='" + EscapeSqlText(DeviceToken) + "' where  empcode= '" + EscapeSqlText(username) + "' ");

            }
            catch (Exception e2)
            {

                result = e2.ToString();
            }
            // result is set to "done" unconditionally, so errors from the ALTER or UPDATE are
            // never returned to the caller.
            result = "done";


        }
        else
        {

            DataTable userPermissions = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlText(username) + "'");
            if (userPermissions.Rows.Count > 0)
            {

                try
                {
                    Database.ExecuteText(connstr, "Alter table  mst_Employee add  AdminDeviceToken varchar(400)  ");

                }
                catch (Exception e1)
                {

                    result = e1.ToString();
                }

                try
                {
                    // This UPDATE has no WHERE clause, so it writes the token into
                    // AdminDeviceToken on every mst_Employee row.
                    Database.ExecuteText(connstr, "Update   mst_Employee set   AdminDeviceToken ='" + EscapeSqlText(DeviceToken) + "'   ");

                }
                catch (Exception e2)
                {

                    result = e2.ToString();
                }

            }
            // As in the employee branch, the method always returns "done".
            result = "done";



        }
        return result;
    
    }

   /// <summary>
   /// Records a GPS punch with a photo for the employee code in username, and may push a
   /// notification to an admin of the employee's branch. It returns a one-element array holding the
   /// location (or an error text) with a status marker appended.
   /// </summary>
   [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public   string[] MarkGpsAttendancewithPhotonewissuewithios(string loginname, string username, string pwd, string lan, string log, string Photo, string Imei, string temp1, string temp2, string remark1, string remark2, string remark3)
    {

        string check = "?";

        // temp2 is the punch time. A value of ten characters or fewer (for example a date with no
        // time) is replaced by the server's current time in MM/dd/yyyy HH:mm.
        if (temp2.Length <= 10)
        {
            temp2 = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm");
        }

        string[] strresult = new string[1];
        string LocationName = "N/A";
        string Conn = "";
  

        if (loginname == "5550000000")
        {
            Conn = setcon();
        }
        else
        {
            Conn = setcon_Multiuser(loginname.Trim());

        }



        LocationName = temp1;

        try
        {
            // Strips quotes, parentheses, ampersands and commas from the location text. The result
            // is also used inside the notification message.
            LocationName = LocationName.Replace("'", "");
            LocationName = LocationName.Replace("(", "");
            LocationName = LocationName.Replace(")", "");
            LocationName = LocationName.Replace("&", "");
            LocationName = LocationName.Replace(",", "");
        }
        catch (Exception)
        {


        }

        strresult[0] = LocationName;
        // Uses the non-short-circuit &, so all three lengths are evaluated. Latitude and longitude
        // text must be longer than one character, and the location must not be empty.
        if (log.Length > 1 & lan.Length > 1 & LocationName.Length > 0)
        {


            System.Data.DataTable employeeRows = Database.ExecuteTextDataTable(Conn, "select BranchId,EmpCode,Empname,cardno From mst_employee  where Empcode='" + EscapeSqlText(username.Trim()) + "'");
            if (employeeRows.Rows.Count > 0)
            {
                try
                {
                    // Splits each user's Branch_per list and keeps users whose list contains the
                    // employee's branch and whose DeviceToken is longer than ten characters. The
                    // branch id is written into the SQL unquoted.
                    System.Data.DataTable adminRows = Database.ExecuteTextDataTable(Conn, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeRows.Rows[0]["Branchid"].ToString() + "  and len(DeviceToken)>10");
                    // Only the first matching admin row is considered, and only when its
                    // adminnotification flag is "1".
                    if (adminRows.Rows.Count > 0 && adminRows.Rows[0]["adminnotification"].ToString() == "1")
                    {

                        // send message to admin that punch has been done empname + location + time +photo

                        if (adminRows.Rows[0]["type"].ToString() == "1")
                        {
                            // Types "1" and "2" send the same notification; they differ only in
                            // the marker left in check ("ok" versus "Done").
                            check = "ok";
                            CommonFunctions commonFunctions = new CommonFunctions();
                            // DateTime.Parse on temp2 throws for unparsable text. The catch below
                            // swallows that, so the punch insert still runs.
                            commonFunctions.SendNotificationFromFirebaseCloud("GPS Punch(" + employeeRows.Rows[0]["EmpCode"].ToString() + "  " + employeeRows.Rows[0]["Empname"].ToString() + ")", adminRows.Rows[0]["DeviceToken"].ToString(), "Attendance punch on : " + DateTime.Parse(temp2).ToShortTimeString() + " at location " + LocationName + "", 1, Photo);
                        }
                        if (adminRows.Rows[0]["type"].ToString() == "2")
                        {
                            CommonFunctions commonFunctions = new CommonFunctions();
                            commonFunctions.SendNotificationFromFirebaseCloud("GPS Punch(" + employeeRows.Rows[0]["EmpCode"].ToString() + "  " + employeeRows.Rows[0]["Empname"].ToString() + ")", adminRows.Rows[0]["DeviceToken"].ToString(), "Attendance punch on : " + DateTime.Parse(temp2).ToShortTimeString() + " at location " + LocationName + "", 1, Photo);



                            check = "Done";


                        }

                    }

                }
                catch (Exception)
                {
                }

                SqlConnection connection = new SqlConnection(Conn);

                try
                {
                    SqlCommand sqlcom = new SqlCommand();
                    // Photo must be valid base64, or FromBase64String throws and the insert is
                    // skipped. The decoded image is shrunk by CreateThumbnail before storing.
                    byte[] bytes = Convert.FromBase64String(Photo);
                    bytes = CreateThumbnail(bytes,40);
                    // This insert is parameterised, so the location, remarks and IMEI are passed
                    // as values rather than built into the SQL text. A null IMEI or remark1 is
                    // stored as an empty string.
                    sqlcom.CommandText = "Insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImageData,ImeiNo,Remark1) values(@Cardno,@PunchDatetime,@lan,@long,@location,@ImageData,@ImeiNo,@Remark1)";
                    sqlcom.Connection = connection;
                    sqlcom.Parameters.AddWithValue("@Cardno", employeeRows.Rows[0]["cardno"].ToString());
                    sqlcom.Parameters.AddWithValue("@PunchDatetime", temp2);
                    sqlcom.Parameters.AddWithValue("@lan", lan);
                    sqlcom.Parameters.AddWithValue("@long", log);
                    sqlcom.Parameters.AddWithValue("@location", LocationName);
                    sqlcom.Parameters.AddWithValue("@ImageData", bytes);
                    sqlcom.Parameters.AddWithValue("@ImeiNo", Imei ?? "");
                    sqlcom.Parameters.AddWithValue("@Remark1", remark1 ?? "");
                    connection.Open();
                    sqlcom.ExecuteNonQuery();
                    connection.Close();
                    check = "Done";
                }
                catch (Exception es4)
                {
                    // On failure, the location in the result is replaced by the exception text,
                    // and check keeps whatever the notification step set.
                    strresult[0] = es4.ToString();
                    connection.Close();

                }
            }

        }
        else
        {
             strresult[0] =" Some Issue";
        }

        // The marker is appended directly to the text. For example, location "Main Road" with a
        // successful insert returns "Main RoadDone"; an unknown employee code returns "Main
        // Road?".
        strresult[0] = strresult[0] + check;
        return strresult;
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a single-quoted SQL literal. For example,
    /// O'Neil becomes O''Neil. It has no effect on values placed outside quotes, such as numbers or
    /// IN lists. A null input returns null, which string concatenation treats as empty.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

}
