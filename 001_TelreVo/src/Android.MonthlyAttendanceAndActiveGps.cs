/*
 * Serves HTTP GET endpoints that read attendance and GPS-tracking data from SQL Server tables and
 * update an employee's GPS settings. Each endpoint picks a connection string from loginname: one
 * fixed value uses setcon, and any other value is trimmed and passed to setcon_Multiuser. Most
 * endpoints then read the caller's Mst_User row to get the permitted branch and department id
 * lists, which are spliced into IN clauses. Each report endpoint fills a DataTable, names it
 * "report" and returns its WriteXml text, which the JSON response format wraps as a string. Quoted
 * text values reach SQL through SqlLiteral, and a helper spells integers in words using Thousand,
 * Lakh and Crore groups.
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
using System.Web.Services;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


public partial class Android : System.Web.Services.WebService
{
   
    /// <summary>
    /// Spells an int in words using Indian grouping. The value is split into groups, and each
    /// nonzero group is spelled from the highest down and followed by its suffix. For example,
    /// 1234567 gives groups 567, 34, 12 and 0, which reads "Twelve Lakh Thirty Four Thousand Five
    /// Hundred and Sixty Seven". Zero returns "Zero" at once.
    /// </summary>
    private string NUmtoWord(int amt)
    {
        int num = amt;

        if (num == 0)
            return "Zero";

        int[] part = new int[4];
        int last = 0;
        System.Text.StringBuilder strword = new System.Text.StringBuilder();

        // A negative value gets a "Minus " prefix and is spelled from its absolute value.
        if (num < 0)
        {
            strword.Append("Minus ");
            num = -num;
        }

        string[] digit1 = { "", "One ", "Two ", "Three ", "Four ", "Five ", "Six ", "Seven ", "Eight ", "Nine " };
        string[] digit2 = { "Ten ", "Eleven ", "Twelve ", "Thirteen ", "Fourteen ", "Fifteen ", "Sixteen ", "Seventeen ", "Eighteen ", "Nineteen " };
        string[] tens = { "Twenty ", "Thirty ", "Forty ", "Fifty ", "Sixty ", "Seventy ", "Eighty ", "Ninety " };
        string[] suffix = { "Thousand ", "Lakh ", "Crore " };

        // part[1] and part[2] start as whole thousands and whole lakhs, and each has the next
        // larger unit subtracted, so both hold 0–99. part[3] counts crores with no cap, so
        // int.MaxValue gives 214.
        part[0] = num % 1000;
        part[1] = num / 1000;
        part[2] = num / 100000;
        part[1] = part[1] - 100 * part[2];
        part[3] = num / 10000000;  // crores
        part[2] = part[2] - 100 * part[3];

        // Finds the highest nonzero group among indexes 3 down to 1. If none is found, last stays
        // 0 and only the unit group is spelled.
        for (int i = 3; i > 0; i--)
        {
            if (part[i] != 0)
            {
                last = i;
                break;
            }
        }
        for (int i = last; i >= 0; i--)
        {
            if (part[i] != 0)
            {
                // hundreds is nonzero only for the unit group or a crore count above 99. Removing
                // 10*hundreds leaves tensDigit as a single digit: 567 gives hundreds 5, tensDigit
                // 6 and onesDigit 7.
                int onesDigit = part[i] % 10;
                int tensDigit = part[i] / 10;
                int hundreds = part[i] / 100;
                tensDigit -= (10 * (hundreds));

                if (hundreds > 0)
                    strword.Append(digit1[hundreds] + "Hundred ");
                if (onesDigit > 0 || tensDigit > 0)
                {
                    // "and " goes before the last two digits of any group with hundreds and of the
                    // unit group, so 1005 reads "One Thousand and Five".
                    if (hundreds > 0 || i == 0)
                        strword.Append("and ");

                    // tensDigit 1 picks a teen word indexed by onesDigit. Values 2–9 index tens
                    // starting at Twenty, followed by the ones word, which is empty for 0.
                    if (tensDigit == 0)
                        strword.Append(digit1[onesDigit]);
                    else if (tensDigit == 1)
                        strword.Append(digit2[onesDigit]);
                    else
                        strword.Append(tens[tensDigit - 2] + digit1[onesDigit]);
                }

                // The suffix index is the group index minus one: 1 is Thousand, 2 is Lakh, 3 is
                // Crore.
                if (i != 0)
                    strword.Append(suffix[i - 1]);
            }
        }

        // Every word carries a trailing space, so TrimEnd removes the last one.
        return strword.ToString().TrimEnd();
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a '...' SQL literal. A null input
    /// stays null, and it concatenates into the query as empty text.
    /// </summary>
    private static string SqlLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns, as XML, one day's late arrivals: active employees in the caller's permitted
    /// branches and departments whose LateArrival is above zero, ordered by employee code. Date1 is
    /// read as day/month/year.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string DailyLateAttendance(string loginname, string username, string Date1)
    {

        string connstr = "";
        string branchIds = "";
        string deptIds = "";

        string[] dateParts = null;
        DataTable reportRows = null;
        // Date1 needs at least three '/'-separated fields, or indexing throws. The Substring
        // offsets further down assume sReplicate returns the first two fields two characters long.
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

      
        // This one loginname selects setcon. Every other value is trimmed and resolved through
        // setcon_Multiuser.
        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
       
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        // Only the first matching Mst_User row is used. Whether a row exists decides between the
        // permission-filtered report and the per-employee fallback.
        DataTable dt_user = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlLiteral(username) + "'");
        if (dt_user.Rows.Count > 0)
        {
            // An empty permission field becomes "0", so the IN list below always has at least one
            // entry. The stored list is inserted as it is, without SqlLiteral.
            if (dt_user.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchIds = dt_user.Rows[0]["Branch_per"].ToString().Trim();
                if (branchIds.Length == 0) { branchIds = "0"; }
            }
            else { branchIds = "0"; }

            if (dt_user.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptIds = dt_user.Rows[0]["Department_per"].ToString().Trim();
                if (deptIds.Length == 0) { deptIds = "0"; }
            }
            else { deptIds = "0"; }

            string usDate = Date1;
            // Reorders dd/mm/yyyy to mm/dd/yyyy to match SQL Server style 101, so "05/03/2024"
            // becomes "03/05/2024".
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            // Out1 shows '00:00' when OUT2 is NULL. HoursWorks holds LateArrival passed through
            // dbo.convertTime, or '00:00' when that returns an empty string. Time columns are cut
            // to hh:mm by converting with style 108 into VARCHAR(5).
            reportRows = Database.ExecuteTextDataTable(connstr, "SELECT  me.EmpCode,  me.EmpName AS [EmployeeName] ,CONVERT(VARCHAR(5),Ta.IN1,108) as In1, CASE WHEN OUT2 IS NULL THEN '00:00' ELSE CONVERT(VARCHAR(5),Ta.OUT2,108) END   AS Out1  , Ta.STATUS AS Status,CASE WHEN dbo.convertTime(Ta.LateArrival) ='' THEN '00:00' ELSE dbo.convertTime(Ta.LateArrival) END   AS HoursWorks FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me ,mst_department d where  me.EmpId = Ta.EmpId And me.deptid=d.deptid and me.Deptid in(" + deptIds + ")  and me.BranchId in(" + branchIds + ")  And convert(char(10),dateoffice,101)='" + SqlLiteral(usDate) + "' and me.active=1 And LateArrival>0 order by Empcode");
        }
        else
        {
            // With no Mst_User row for username, the report comes from DailyAttendanceForEmployee,
            // using the normalised Date1.
            reportRows = DailyAttendanceForEmployee(loginname, username, Date1);
        }
        
        // DataTable.WriteXml throws when the table has no name, and "report" also becomes the
        // element name for each row.
        reportRows.TableName = "report";
        string _xmlString = String.Empty;
        reportRows.TableName = "report";
        using (System.IO.TextWriter _textWriter = new System.IO.StringWriter())
        {
            reportRows.WriteXml(_textWriter);
            _xmlString = _textWriter.ToString();
        }
        return _xmlString;
    }

    /// <summary>
    /// Lists code, name and GpsActive for every employee in the caller's permitted branches and
    /// departments, ordered by name. Unlike the attendance reports, inactive employees are
    /// included.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string ActiveGpsList(string loginname, string username)
    {
        string connstr = "";
        string branchIds = "";
        string deptIds = "";

        DataTable reportRows = null;
      
        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        DataTable dt_user = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlLiteral(username) + "'");
        if (dt_user.Rows.Count > 0)
        {
            if (dt_user.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchIds = dt_user.Rows[0]["Branch_per"].ToString().Trim();
                if (branchIds.Length == 0) { branchIds = "0"; }
            }
            else { branchIds = "0"; }

            if (dt_user.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptIds = dt_user.Rows[0]["Department_per"].ToString().Trim();
                if (deptIds.Length == 0) { deptIds = "0"; }
            }
            else { deptIds = "0"; }

            reportRows = Database.ExecuteTextDataTable(connstr, "select Empcode,EmpName,GpsActive from  Mst_employee where   Branchid in(" + branchIds + ")   and  Deptid in(" + deptIds + ")  order BY Empname");
        }
        else
        {
            // A caller with no Mst_User row gets an empty table. It is still named below so that
            // WriteXml succeeds.
            reportRows = new DataTable();
        }
       
        reportRows.TableName = "report";
        string _xmlString = String.Empty;
        reportRows.TableName = "report";
        using (System.IO.TextWriter _textWriter = new System.IO.StringWriter())
        {
            reportRows.WriteXml(_textWriter);
            _xmlString = _textWriter.ToString();
        }
        return _xmlString;
    }
    /// <summary>
    /// Returns the GpsActive value of the first employee with this code, or 0 when none matches. A
    /// NULL GpsActive becomes an empty string, which int.Parse rejects with a FormatException.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public int EmpActiveGpsStatus(string loginname, string Empcode)
    {
        string connstr = "";

        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        DataTable reportRows = null;

        reportRows = Database.ExecuteTextDataTable(connstr, "select Empcode,EmpName,GpsActive from  Mst_employee  where Empcode='" + SqlLiteral(Empcode) + "'");
        if (reportRows.Rows.Count > 0)
        {
            return int.Parse(reportRows.Rows[0]["GpsActive"].ToString());
        }
        else
        {
            return 0;
        }

    }


    /// <summary>
    /// Writes the minuts value and the GPSActive status for every employee row with this code. The
    /// status and minuts are inserted as plain integers.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string UpdateActiveGps(string loginname, string username, string empcode, int status, int minuts)
    {
        string connstr = "";
      
        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }


        // A failure of this minuts-only update is swallowed, so the combined update below still
        // runs.
        try
        {
            Database.ExecuteText(connstr, "update mst_employee Set minuts=" + minuts + " where Empcode='" + SqlLiteral(empcode) + "'");
        }
        catch (Exception) { }
        // Exceptions from this statement propagate to the caller, so "Update Done" is returned
        // only after it succeeds.
        Database.ExecuteText(connstr, "update mst_employee Set GPSActive=" + status + ",minuts=" + minuts + " where Empcode='" + SqlLiteral(empcode) + "'");

        return "Update Done";
    }

    /// <summary>
    /// Returns, as XML, the daily attendance rows for one employee and month, newest first.
    /// username is matched as an employee code, and Date1 is read as day/month/year.
    /// </summary>
    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string Employee_MonthlyAttendance(string loginname, string username, string Date1)
    {
        string connstr = "";

        string[] dateParts = null;
        DataTable reportRows = null;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
        
       
        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        string usDate = Date1;
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        // Year and month come from the reordered usDate, and the month text such as '03' is
        // implicitly converted to compare with MONTH(). Days after today, by server time, are
        // excluded by comparing yyyymmdd strings. Dates are formatted dd/mm/yyyy and times hh:mm.
        reportRows = Database.ExecuteTextDataTable(connstr, "select convert(char(10), DateOFFICE,103) as DateOFFICE,convert(char(5), in1, 108) as intime, convert(char(5), Out2, 108) as Outtime, HoursWorked,status from Tran_Attendance t, Mst_employee e where t.EmpId = e.empid  and e.empcode = '" + SqlLiteral(username) + "'  and  year(t.DateOFFICE)='" + SqlLiteral(usDate.Substring(6, 4)) + "' and MONTH(t.dateoffice)='" + SqlLiteral(usDate.Substring(0, 2)) + "'    and convert(char(10), Dateoffice,112)<='" + System.DateTime.Now.ToString("yyyyMMdd") + "' order by  Dateoffice desc ");
        reportRows.TableName = "report";
        string _xmlString = String.Empty;
        reportRows.TableName = "report";
        using (System.IO.TextWriter _textWriter = new System.IO.StringWriter())
        {
            reportRows.WriteXml(_textWriter);
            _xmlString = _textWriter.ToString();
        }
        return _xmlString;
    }

    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string MonthlyAttendance(string loginname, string username, string Date1)
    {
         string connstr = "";
         string branchIds = "";
         string deptIds = "";

        string[] dateParts = null;
        DataTable reportRows = null;
        dateParts = Date1.Split('/');
        // If Date1 has fewer than three fields, the month defaults to the current one, written as
        // MM/01/yyyy to keep the same month-first layout.
        try
        {
            Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
        }
        catch (Exception)
        {
            Date1 = DateTime.Now.ToString("MM/01/yyyy");
        }

       
        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        DataTable dt_user = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlLiteral(username) + "'");
        if (dt_user.Rows.Count > 0)
        {
            if (dt_user.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchIds = dt_user.Rows[0]["Branch_per"].ToString().Trim();
                if (branchIds.Length == 0) { branchIds = "0"; }
            }
            else { branchIds = "0"; }

            if (dt_user.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptIds = dt_user.Rows[0]["Department_per"].ToString().Trim();
                if (deptIds.Length == 0) { deptIds = "0"; }
            }
            else { deptIds = "0"; }

            // Unlike the other endpoints, there is no day/month swap: Substring(0,2) is taken as
            // the month and Substring(6,4) as the year.
            string usDate = Date1;

            // Rows are grouped by employee code. In1 is the present total and Out1 the absent
            // total, both rounded to one decimal. Status joins the leave, weekly-off and holiday
            // totals with hyphens. HoursWorks adds leave, weekly-off, unrounded present and
            // holiday, so sums of 2, 4, 20 and 1 give 27. The aliases reuse the daily report's
            // column names.
            reportRows = Database.ExecuteTextDataTable(connstr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,Sum(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)='" + SqlLiteral(usDate.Substring(6, 4)) + "' and MONTH(dateoffice)='" + SqlLiteral(usDate.Substring(0, 2)) + "' and  e.Branchid in(" + branchIds + ")   and  e.Deptid in(" + deptIds + ") And e.Active=1  group by  EmpCode  ");
        }
        else
        {
            // With no Mst_User row, MonthlyAttendanceForEmployee builds the table from the
            // normalised Date1.
            reportRows = MonthlyAttendanceForEmployee(loginname, username, Date1);
        }
        reportRows.TableName = "report";
        reportRows.TableName = "report";
        string _xmlString = String.Empty;
        using (System.IO.TextWriter _textWriter = new System.IO.StringWriter())
        {
            reportRows.WriteXml(_textWriter);
            _xmlString = _textWriter.ToString();
        }
        return _xmlString;
    }

    [System.Web.Services.WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlyAttendance1(string loginname, string username, string Date1, string fromdate,string todate)
    {
        string connstr = "";
        string branchIds = "";
        string deptIds = "";

        string[] dateParts = null;
        
        DataTable reportRows = null;
        dateParts = Date1.Split('/');
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();

        if (loginname == "9000000000")
        {
            connstr = setcon();
        }
        else { connstr = setcon_Multiuser(loginname.Trim()); }

        DataTable dt_user = Database.ExecuteTextDataTable(connstr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + SqlLiteral(username) + "'");
        if (dt_user.Rows.Count > 0)
        {
            if (dt_user.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchIds = dt_user.Rows[0]["Branch_per"].ToString().Trim();
                if (branchIds.Length == 0) { branchIds = "0"; }
            }
            else { branchIds = "0"; }

            if (dt_user.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptIds = dt_user.Rows[0]["Department_per"].ToString().Trim();
                if (deptIds.Length == 0) { deptIds = "0"; }
            }
            else { deptIds = "0"; }

            string usDate = Date1;
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            // fromdate and todate are trimmed, parsed by SQL Server as mm/dd/yyyy (style 101), and
            // compared as yyyymmdd strings. BETWEEN includes both end days.
            reportRows = Database.ExecuteTextDataTable(connstr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and convert(char(8),dateoffice,112)  between  convert(char(8),convert(datetime,'" + SqlLiteral(fromdate.Trim()) + "',101),112) and convert(char(8),convert(datetime,'" + SqlLiteral(todate.Trim()) + "',101),112) and  e.Branchid in(" + branchIds + ")   and  e.Deptid in(" + deptIds + ")  And e.Active=1  group by  EmpCode  ");
        }
        else
        {
            // The fallback ignores fromdate and todate and uses the normalised Date1.
            reportRows = MonthlyAttendanceForEmployee(loginname, username, Date1);
        }
        reportRows.TableName = "report";
        reportRows.TableName = "report";
        string _xmlString = String.Empty;
        using (System.IO.TextWriter _textWriter = new System.IO.StringWriter())
        {
            reportRows.WriteXml(_textWriter);
            _xmlString = _textWriter.ToString();
        }
        return _xmlString;
    }


}
