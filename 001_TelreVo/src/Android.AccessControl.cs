/*
 * Serves GET-callable web methods for a mobile client. They build an attendance access report from
 * raw machine punches, read and save day and week time zones, list devices and employees by block
 * state, count employees, and clear or list fingerprint enrollments; static helpers send push
 * notifications. Every web method first picks a connection string from loginname: one fixed value
 * goes to setcon(), any other to setcon_Multiuser. The employee-facing methods then read the
 * caller's Branch_per and Department_per from Mst_User and splice them into SQL IN lists. Table
 * reads are returned as XML text produced by DataTable.WriteXml under the table name tabledata.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Net;
using System.IO;
using System.Web.Configuration;
using System.Web.Services;

public partial class Android : System.Web.Services.WebService
{
    //ScriptMethod is used to allow http requests to pass parameters in the url for this method
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string AccessReport(string loginname,string username, String Date1)
    {
        string xml = "";
        string BranchId = "";
        string deptid = "";

        DataTable dt = null;
        DataTable dtrec = new DataTable();

        string[] dateParts = null;
        // Date1 must contain at least two slashes; with fewer parts, indexing dateParts[1] or
        // dateParts[2] throws IndexOutOfRangeException before any database work starts.
        dateParts = Date1.Split('/');
        // Date1 is rebuilt from its three slash-separated parts, with the first two each passed
        // through sReplicate with width 2 and the third kept as given.
        Date1 = sReplicate(dateParts[0].ToString(), 2) + "/" + sReplicate(dateParts[1].ToString(), 2) + "/" + dateParts[2].ToString();
        int reportYear;
        // DateTime.Parse uses the server's current culture, and only the year is kept; it feeds
        // the year(punchdatetime) filter in the punch query below.
        reportYear = DateTime.Parse(Date1).Year;

        string con = "";
        // The connection choice repeated in every web method: the one fixed loginname uses
        // setcon(), and any other loginname is trimmed and passed to setcon_Multiuser, so the
        // caller's login decides which database all later queries hit.
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        // The username is embedded inside a quoted SQL literal after EscapeSqlLiteral doubles its
        // single quotes; the Branch_per and Department_per columns of the first matching row
        // decide which employees the report covers.
        DataTable dt1 = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        String reportDate = Date1;
        // This swaps the first two fields of Date1, for example "05/03/2024" becomes "03/05/2024".
        // It needs Date1 to be at least 10 characters laid out as xx/xx/xxxx, or Substring throws
        // ArgumentOutOfRangeException.
        reportDate = reportDate.Substring(3, 2) + "/" + reportDate.Substring(0, 2) + "/" + reportDate.Substring(6, 4);
        // When no Mst_User row matches, dtrec keeps no columns and no rows, so the returned XML
        // carries no report data.
        if (dt1.Rows.Count > 0)
        {
            string str = "";
            // Each permission value is trimmed, and an empty value becomes "0" so the IN list
            // built from it is never empty; a value such as "2,5" is placed as-is and matches ids
            // 2 and 5.
            if (dt1.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                BranchId = dt1.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
                else
                {
                    BranchId = "0";
                }
            }
            else
            {
                BranchId = "0";
            }
            if (dt1.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptid = dt1.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
                else
                {
                    deptid = "0";
                }
            }
            else
            {
                deptid = "0";
            }
            // Every column holds text. The status pass further down reads these columns by
            // position, so In must stay at index 4, Out at 5 and Status at 7.
            dtrec.TableName = "dt1";
            dtrec.Columns.Add(new DataColumn("Empname", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("Cardno", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("punchdate", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("InGateName", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("In", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("Out", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("OutGateName", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("Status", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("FromDate", System.Type.GetType("System.String")));
            dtrec.Columns.Add(new DataColumn("Todate", System.Type.GetType("System.String")));
            // Joins raw punches with employee, department and machine rows, keeps only non-manual
            // punches whose style-103 (dd/mm/yyyy) date text equals reportDate, and orders them by
            // punch time. machineip carries the machine's In_out value, and pwd from the machine
            // table is reported as the gate name. Since rows are ordered by time, not by card, a
            // pair is formed only when one card's two punches are adjacent.
            dt = Database.ExecuteTextDataTable(con, "select  tran_machinerawpunchid, convert(char(10),punchdatetime,103) as punchdate,m.pwd, (select In_out from mst_machineType1  where  Machineno=t.machineno) as machineip, "
           + " convert(char(5),punchdatetime,108) as punchTime,e.empname,e.empcode,e.cardno,dept_name,(select machineno from  tran_machinerawpunch where tran_machinerawpunchid=t.tran_machinerawpunchid) as Machineno "
            + " from tran_machinerawpunch t,Mst_employee e,mst_department d ,mst_machineType1 m "
           + " where  t.Machineno=m.machineno  and  e.cardno=t.cardno and e.deptid=d.deptid  "
           + " and convert(char(10),punchdatetime,103) Between '" + reportDate.Trim() + "' and  '" + reportDate.Trim() + "' and  year(punchdatetime)=" + reportYear + "   and ismanual='N' and  e.Branchid in (" + BranchId + ")   and  e.Deptid in  (" + deptid + ") order by   punchdatetime ");

            if (dt.Rows.Count > 0)
            {

                if (dt.Rows.Count > 0)
                {
                    // j advances by 2 after a paired In/Out and by a net 1 after each j-- for an
                    // unpaired punch. Example: rows A-In, A-Out, B-Out, C-In, D-In give j=0 (pair
                    // A), j=2 (B out only, j becomes 1, then 3), j=3 (C unpaired, becomes 2, then
                    // 4), j=4 (D).
                    for (int j = 0; j <= dt.Rows.Count; j += 2)
                    {
                        if (j > dt.Rows.Count)
                        {
                            break;
                        }
                        DataRow dr = dtrec.NewRow();
                        // When j equals Rows.Count, reading row j throws; the catch then breaks
                        // out of the loop, which ends the walk with no extra row.
                        try
                        {
                            dr["Empname"] = dt.Rows[j]["Empname"].ToString();
                        }
                        catch (Exception ex)
                        {
                            break;
                        }
                        dr["Cardno"] = dt.Rows[j]["Cardno"].ToString();
                        try
                        {
                            // machineip is compared after trimming, against exactly "In", "Out" or
                            // "In/Out"; a row with any other value falls through all branches and
                            // is still added with only Empname, Cardno and the two dates filled.
                            if (dt.Rows[j]["machineip"].ToString().Trim() == "In")
                            {
                                dr["In"] = dt.Rows[j]["punchTime"].ToString();
                                dr["punchdate"] = dt.Rows[j]["punchdate"].ToString();
                                dr["InGateName"] = dt.Rows[j]["pwd"].ToString();

                                // An In punch is paired only with the next row, and only when that
                                // row is the same card on an Out machine. On the last row, j + 1
                                // is out of range; the exception goes to the outer catch, which
                                // adds the row with just its In side filled.
                                if (dt.Rows[j]["Cardno"].ToString() == dt.Rows[j + 1]["Cardno"].ToString() && dt.Rows[j + 1]["machineip"].ToString().Trim() == "Out")
                                {
                                    // DataRow column lookup falls back to a case-insensitive
                                    // match, so "out" writes the Out column.
                                    dr["out"] = dt.Rows[j + 1]["punchTime"].ToString();
                                    dr["punchdate"] = dt.Rows[j + 1]["punchdate"].ToString();
                                    dr["OutGateName"] = dt.Rows[j + 1]["pwd"].ToString();
                                }
                                try
                                {
                                    // Repeats the pairing test so an unpaired In consumes only one
                                    // row; j-- cancels half of the loop's step of 2.
                                    if (!(dt.Rows[j]["Cardno"].ToString() == dt.Rows[j + 1]["Cardno"].ToString() && dt.Rows[j + 1]["machineip"].ToString().Trim() == "Out"))
                                    {
                                        j--;
                                    }
                                }
                                catch (Exception ex)
                                {

                                }


                            }
                            else if (dt.Rows[j]["machineip"].ToString().Trim() == "Out")
                            {
                                // A lone Out punch yields a row with only the Out side filled, and
                                // j-- makes the loop move to the very next row.
                                dr["out"] = dt.Rows[j]["punchTime"].ToString();
                                dr["punchdate"] = dt.Rows[j]["punchdate"].ToString();
                                dr["OutGateName"] = dt.Rows[j]["pwd"].ToString();
                                j--;
                            }
                            else if (dt.Rows[j]["machineip"].ToString().Trim() == "In/Out")
                            {
                                // On an In/Out machine, the next row of the same card is taken as
                                // the exit whatever that row's machine type; otherwise j-- moves
                                // on by one row.
                                dr["In"] = dt.Rows[j]["punchTime"].ToString();
                                dr["punchdate"] = dt.Rows[j]["punchdate"].ToString();
                                dr["InGateName"] = dt.Rows[j]["pwd"].ToString();
                                if (dt.Rows[j]["Cardno"].ToString() == dt.Rows[j + 1]["Cardno"].ToString())
                                {
                                    dr["out"] = dt.Rows[j + 1]["punchTime"].ToString();
                                    dr["punchdate"] = dt.Rows[j + 1]["punchdate"].ToString();
                                    dr["OutGateName"] = dt.Rows[j + 1]["pwd"].ToString();
                                }
                                else
                                {
                                    j--;
                                }
                            }

                            // FromDate and Todate carry the server's current date in dd/MM/yyyy
                            // format, not the report date.
                            dr["fromDate"] = DateTime.Now.ToString("dd/MM/yyyy");
                            dr["todate"] = DateTime.Now.ToString("dd/MM/yyyy");
                            dtrec.Rows.Add(dr);
                        }
                        catch (Exception ex)
                        {
                            // A row whose filling threw is still added, with whatever was set
                            // before the exception; its FromDate and Todate stay empty.
                            dtrec.Rows.Add(dr);
                        }
                    }

                    if (dtrec.Rows.Count > 0)
                    {
                        // Second pass: a row missing either its In or its Out time is marked Miss
                        // Punch, and a row with both is marked OK.
                        for (int i = 0; i < dtrec.Rows.Count; i++)
                        {
                            try
                            {
                                // Cells never assigned hold DBNull, whose ToString() is an empty
                                // string, so unset In or Out values count as missing.
                                if ((dtrec.Rows[i][4].ToString() == "") || (dtrec.Rows[i][5].ToString() == ""))
                                {
                                    dtrec.Rows[i][7] = "Miss Punch";
                                }
                                else
                                {
                                    dtrec.Rows[i][7] = "OK";
                                }
                            }
                            catch (Exception ex)
                            { }
                        }
                    }
                }
            }

        }
        // The table name becomes the element name of each row in the XML, which the client reads
        // as tabledata.
        dtrec.TableName = "tabledata";
        dtrec.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            // WriteXml without a schema writes one element per row with a child per column, and
            // columns whose value is null are left out of that row's element.
            dtrec.WriteXml(sw);
            xml = sw.ToString();
        }
        return xml;

    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]


    public string TimeZone_Get(string  loginname,string username, int TimeZoneId)
    {
        string xml = null;
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        // TimeZoneId is an int, so it enters the SQL text as a plain number.
        dt = Database.ExecuteTextDataTable(con, "SELECT [Tz],[StartTime1],[EndTime1],[StartTime2],[EndTime2],[StartTime3],[EndTime3],[StartTime4],[EndTime4],[StartTime5],[EndTime5]  FROM [dbo].[TimeZone] Where tz=" + TimeZoneId + "");
        // A missing time zone is created with all ten start and end times at 00:00 and then read
        // again. A read therefore always returns a row and leaves one stored.
        if (dt.Rows.Count<=0)
        {
            Database.ExecuteText(con, "Insert into TimeZone(tz,StartTime1,EndTime1,StartTime2,EndTime2,StartTime3,EndTime3,StartTime4,EndTime4,StartTime5,EndTime5)  Values(" + TimeZoneId + ",'00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00')");
            dt = Database.ExecuteTextDataTable(con, "SELECT [Tz],[StartTime1],[EndTime1],[StartTime2],[EndTime2],[StartTime3],[EndTime3],[StartTime4],[EndTime4],[StartTime5],[EndTime5]  FROM [dbo].[TimeZone] Where tz=" + TimeZoneId + "");

        }
        dt.TableName = "tabledata";
        dt.TableName = "tabledata";

        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();

        }
        return xml;
    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] TimeZone_Save(string loginname, string username, int TimeZoneId, string StartTime1 , string EndTime1 , string StartTime2 , string EndTime2 , string StartTime3 , string EndTime3 , string StartTime4 , string EndTime4 , string StartTime5 , string EndTime5    )
    {

        string[] s_msg = new string[1];;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        // Each blank time is stored as 00:00. Only the empty string is replaced, so a null value
        // escapes to null and is concatenated as an empty quoted literal.
        if (StartTime1 == "")
        {
            StartTime1 = "00:00";
        }
        if (EndTime1 == "")
        {
            EndTime1 = "00:00";
        }
        if (StartTime2 == "")
        {
            StartTime2 = "00:00";
        }
        if (EndTime2 == "")
        {
            EndTime2 = "00:00";
        }
        if (StartTime3 == "")
        {
            StartTime3 = "00:00";
        }
        if (EndTime3 == "")
        {
            EndTime3 = "00:00";
        }
        if (StartTime4 == "")
        {
            StartTime4 = "00:00";
        }
        if (EndTime4 == "")
        {
            EndTime4 = "00:00";
        }
        if (StartTime5 == "")
        {
            StartTime5 = "00:00";
        }
        if (EndTime5 == "")
        {
            EndTime5 = "00:00";
        }
        // The row is replaced by a delete followed by an insert in two separate calls; if the
        // insert fails, no row remains for this tz until TimeZone_Get recreates it with defaults.
        Database.ExecuteText(con, "Delete from  TimeZone Where tz=" + TimeZoneId + "");
        Database.ExecuteText(con, "Insert into TimeZone(tz,StartTime1,EndTime1,StartTime2,EndTime2,StartTime3,EndTime3,StartTime4,EndTime4,StartTime5,EndTime5)  Values(" + TimeZoneId + ",'" + EscapeSqlLiteral(StartTime1) + "','" + EscapeSqlLiteral(EndTime1) + "','" + EscapeSqlLiteral(StartTime2) + "','" + EscapeSqlLiteral(EndTime2) + "','" + EscapeSqlLiteral(StartTime3) + "','" + EscapeSqlLiteral(EndTime3) + "','" + EscapeSqlLiteral(StartTime4) + "','" + EscapeSqlLiteral(EndTime4) + "','" + EscapeSqlLiteral(StartTime5) + "','" + EscapeSqlLiteral(EndTime5) + "')");
        // The message is fixed text placed in the single-element array.
        s_msg[0] = "Day Time Zone Save Successfully";
        return s_msg;

    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] WeekTimeZone_Save(string loginname, string username, int WeekTimeZoneId, string sun, string mon, string tue, string wed, string thu, string fri, string sat)
    {

        string[] s_msg = new string[1];
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        // A blank day value is saved as "0", while a week zone created by WeekTimeZone_Get starts
        // with "1" for every day.
        if (sun == "")
        { 
            sun = "0";
        }
        if (mon == "")
        {
            mon = "0";
        }
        if (tue == "")
        {
            tue = "0";
        }
        if (wed == "")
        {
            wed = "0";
        }
        if (thu == "")
        {
            thu = "0";
        }
        if (fri == "")
        {
            fri = "0";
        }
        if (sat == "")
        {
            sat = "0";
        }
        // Same delete-then-insert replacement as TimeZone_Save, keyed on WeekTimeZoneId, with each
        // day value escaped into a quoted literal.
        Database.ExecuteText(con, "Delete from  WeekTimeZone Where tz=" + WeekTimeZoneId + "");
        Database.ExecuteText(con, "Insert into WeekTimeZone(tz,sun,mon,tue,wed,thu,fri,sat)  Values(" + WeekTimeZoneId + ",'" + EscapeSqlLiteral(sun) + "','" + EscapeSqlLiteral(mon) + "','" + EscapeSqlLiteral(tue) + "','" + EscapeSqlLiteral(wed) + "','" + EscapeSqlLiteral(thu) + "','" + EscapeSqlLiteral(fri) + "','" + EscapeSqlLiteral(sat) + "')");
        s_msg[0] = "Week TimeZone Save Successfully";
        return s_msg;

    }
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string WeekTimeZone_Get(string loginname, string username, int WeekTimeZoneId
    
    )
    {
        string xml = null;
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        dt = Database.ExecuteTextDataTable(con, "SELECT [Tz]      ,[sun]      ,[mon]      ,[tue]      ,[wed]      ,[thu]      ,[fri]      ,[sat]  FROM [dbo].[WeekTimeZone] Where Tz=" + WeekTimeZoneId + "");
        // A missing week time zone is inserted with every day set to '1' and then read back, so
        // the caller always receives one row.
        if (dt.Rows.Count<=0)
        {
            Database.ExecuteText(con, "Insert into WeekTimeZone(tz,sun,mon,tue,wed,thu,fri,sat)  Values(" + WeekTimeZoneId + ",'1','1','1','1','1','1','1')");
            dt = Database.ExecuteTextDataTable(con, "SELECT [Tz]      ,[sun]      ,[mon]      ,[tue]      ,[wed]      ,[thu]      ,[fri]      ,[sat]  FROM [dbo].[WeekTimeZone] Where Tz=" + WeekTimeZoneId + "");

        }
        dt.TableName = "tabledata";
        dt.TableName = "tabledata";

        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();
        }
        return xml;
    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string   TimeZoneMachine_Get(string loginname, string username)
    {
        string xml = null;
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
       
        String str = " ";
    

        // UNION ALL adds a row with Machineno 0 and the text 'Select Device' to the machine list.
        // Each machine shows as MachineIp/Machinetype, and machines without a matching mst_branch
        // row are dropped by the join.
        dt = Database.ExecuteTextDataTable(con, " select 0 as Machineno, 'Select Device' as MachineIp  union all  Select Machineno, MachineIp+'/'+Machinetype as  MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  ");
        dt.TableName = "tabledata";
        dt.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();
           
         }
        return xml;

    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string TimeZoneAlluserList(string loginname, string username)
    {
        string xml = "";
        string BranchId = "";
        string deptid = "";
        string CompanyId = "";
        // dt starts as an empty table, so when no Mst_User row matches, WriteXml still has a table
        // to serialize.
        DataTable dt = new DataTable();
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt1 = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dt1.Rows.Count > 0)
        {
            string str = "";
            if (dt1.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                BranchId = dt1.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
                else
                {
                    BranchId = "0";
                }
            }
            else
            {
                BranchId = "0";
            }
            if (dt1.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptid = dt1.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
                else
                {
                    deptid = "0";
                }
            }
            else
            {
                deptid = "0";
            }

            try
            {
                // Adds the ActiveFlag column and sets it to 1 where it is null. If the ALTER
                // raises an error, the empty catch swallows it, and the UPDATE in the same try is
                // skipped as well.
                Database.ExecuteText(con, " alter table Mst_Employee add ActiveFlag int");
                Database.ExecuteText(con, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
            }
            catch (Exception ex)
            { }

            // Lists the permitted employees with their validity dates in dd/mm/yyyy, their four
            // week time zone slots, department, designation and branch, with a missing ActiveFlag
            // shown as 1. Rows are ordered by branch name and then card number, and an employee
            // lacking a matching department, designation or branch row is excluded by the joins.
            string qry="SELECT [EmpId],CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4,[EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch,isnull(a.ActiveFlag,1) as ActiveFlag FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d "
                   + "   where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and  a.Branchid in (" + BranchId + ")   and  a.Deptid in  (" + deptid + ")  Order by Branch_NAme,Cardno";
            ;
            dt = Database.ExecuteTextDataTable(con, qry);
        }
        dt.TableName = "tabledata";
        dt.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();

        }
        return xml;

    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string  TimeZone_UserBlockList(string loginname, string username)
    {
        string xml = "";
        string BranchId = "";
        String deptid = "";
        // dt stays null when no Mst_User row matches, and the TableName assignment below then
        // throws NullReferenceException.
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            // Same ActiveFlag setup as in TimeZoneAlluserList, run here before the permission
            // lookup.
            Database.ExecuteText(con, " alter table Mst_Employee add ActiveFlag int");
            Database.ExecuteText(con, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        { }
        
        DataTable dt1 = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dt1.Rows.Count > 0)
        {
            string str = "";
            if (dt1.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                BranchId = dt1.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
                else
                {
                    BranchId = "0";
                }
            }
            else
            {
                BranchId = "0";
            }
            if (dt1.Rows[0]["Department_per"].ToString().Trim() != "")
            {
               deptid = dt1.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
                else
                {
                    deptid = "0";
                }
            }
            else
            {
                deptid = "0";
            }
            // ActiveFlag=0 marks blocked employees; only those within the caller's branches and
            // departments are returned, sorted by name.
            dt = Database.ExecuteTextDataTable(con, "select empid,EmpName,CardNo,EmpCode,ActiveFlag as ActiveFlag,CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4  from  Mst_Employee  where       Branchid in (" + BranchId + ")   and   Deptid in  (" + deptid + ") and ActiveFlag=0 order by EmpName");
        }




        dt.TableName = "tabledata";
        dt.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;
        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();
        }
        return xml;

    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string TimeZone_UserUnBlockList(string loginname, string username)
    {
        string xml = "";
        string BranchId = "";
        string deptid = "";
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }

        try
        {
            Database.ExecuteText(con, " alter table Mst_Employee add ActiveFlag int");
            Database.ExecuteText(con, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        { }

        DataTable dt1 = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dt1.Rows.Count > 0)
        {
            string str = "";
            if (dt1.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                BranchId = dt1.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
                else
                {
                    BranchId = "0";
                }
            }
            else
            {
                BranchId = "0";
            }
            if (dt1.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptid = dt1.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
                else
                {
                    deptid = "0";
                }
            }
            else
            {
                deptid = "0";
            }
            // Unblocked employees need ActiveFlag=1 and both validity values longer than 7
            // characters, so an employee missing either validity date is not listed.
            dt = Database.ExecuteTextDataTable(con, "select empid,EmpName,CardNo,EmpCode,ActiveFlag,CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4 as WeekTimeZone from  Mst_Employee  where      Branchid in (" + BranchId + ")   and  Deptid in  (" + deptid + ") and ActiveFlag=1 and len(Validitystart)>7 and len(Validityend)>7 order by EmpName");
        }




        dt.TableName = "tabledata";
        dt.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();
        }
        return xml;

    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string TimeZone_GetEmployeeDetailsFromcard(string loginname, string username, string cardNo)
    {
        string xml = null;
        DataTable dt = null;
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt1 = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dt1.Rows.Count > 0)
        {
            string str = "";
            if (dt1.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                string BranchId = dt1.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
            }
            if (dt1.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                string deptid = dt1.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
            }
            // The lookup matches on card number alone and returns every employee row with that
            // card; a null ActiveFlag is reported as 1. dt stays null when no Mst_User row
            // matches.
            dt = Database.ExecuteTextDataTable(con, "Select Empid,EmpName,cardno, CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4,isnull(ActiveFlag,1) as ActiveFlag  from  mst_employee  WHere cardNo= '" + EscapeSqlLiteral(cardNo) + "'");
        }
        dt.TableName = "tabledata";
        dt.TableName = "tabledata";
        string SerializeDataTableXmlResult = String.Empty;

        using (StringWriter sw = new StringWriter())
        {
            dt.WriteXml(sw);
            xml = sw.ToString();
        }
        return xml;

    }
     [WebMethod]
    [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
    public string[] TimeZone_UserCountLists(string loginname,string username)
    {
        string xml = "";
        string BranchId = "";
        string deptid = "";
        // Five slots are allocated, but only indexes 0 to 2 are filled; the last two stay null in
        // the returned array.
        string[] results = new string[5];
        string con = "";
        if (loginname == "9000012345")
        {
            con = setcon();
        }
        else
        {
            con = setcon_Multiuser(loginname.Trim());
        }
        DataTable dt = Database.ExecuteTextDataTable(con, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dt.Rows.Count > 0)
        {
            string str = "";
            if (dt.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                BranchId = dt.Rows[0]["Branch_per"].ToString().Trim();
                if (BranchId.Length > 0)
                {
                }
                else
                {
                    BranchId = "0";
                }
            }
            else
            {
                BranchId = "0";
            }
            if (dt.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                deptid = dt.Rows[0]["Department_per"].ToString().Trim();
                if (deptid.Length > 0)
                {
                }
                else
                {
                    deptid = "0";
                }
            }
            else
            {
                deptid = "0";
            }
        }
        try
        {
            Database.ExecuteText(con, " alter table Mst_Employee add ActiveFlag int");
            Database.ExecuteText(con, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
        }
        catch (Exception ex)
        { }

        // Total employees with active=1 in the permitted branches and departments.
        DataTable dt1 = Database.ExecuteTextDataTable(con, "select count(*) as data1 FROM Mst_Employee WHERE active=1 and  Branchid in (" + BranchId + ")   and  Deptid in  (" + deptid + ")");
        // Unblocked employees with both validity dates filled, the same set
        // TimeZone_UserUnBlockList lists, further limited to active=1.
        DataTable dt2 = Database.ExecuteTextDataTable(con, "select count(*) as data2 FROM Mst_Employee WHERE ActiveFlag=1 and  len(Validitystart)>7 and len(Validityend)>7 and active=1 and  Branchid in (" + BranchId + ")   and  Deptid in  (" + deptid + ")");
        // Blocked employees (ActiveFlag=0) that still have active=1.
        DataTable dt3 = Database.ExecuteTextDataTable(con, "select count(*) data3 FROM Mst_Employee WHERE ActiveFlag=0 and active=1 and  Branchid in (" + BranchId + ")   and  Deptid in  (" + deptid + ")");
        


        // A count(*) query without GROUP BY always yields exactly one row, so Rows[0] is always
        // present when the query succeeds.
        results[0] = dt1.Rows[0]["data1"].ToString();
        results[1] = dt2.Rows[0]["data2"].ToString();
        results[2] = dt3.Rows[0]["data3"].ToString();
        return results;   
     }

     /// <summary>
     /// Delegates to CommonFunctions.SendNotificationFromFirebaseCloud with a fixed 1 and the
     /// photo. The add and user_id arguments are not passed on, and "ok" is returned whatever the
     /// send produced.
     /// </summary>
     public static string SendNotificationFromFirebaseCloudPhoto(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
     {
         CommonFunctions commonFunctions = new CommonFunctions();
         commonFunctions.SendNotificationFromFirebaseCloud(message, deviceId, title, 1, photo);
         return "ok";
     }

     public static string SendNotificationFromFirebaseCloudPhotoold(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
    {
         // "-1" is what the method returns if the response body is never read; any completed read
         // replaces it.
         string sResponseFromServer = "-1";
        var apiurl = "https://fcm.googleapis.com/fcm/send";

        var request = (HttpWebRequest)WebRequest.Create(apiurl);

        request.ContentType = "application/json";

        // The server key is stored as a connection string entry and sent in the Authorization
        // header as key=<value>.
        string androidkey = System.Configuration.ConfigurationManager.ConnectionStrings["Firebasekeyandroid"].ConnectionString;

        request.Headers.Add(HttpRequestHeader.Authorization, "key=" + androidkey.Trim());
        request.Method = "POST";


        // Builds a data-only payload addressed to one device token. The image field is sent empty,
        // so the photo argument is not used here.
        var body = new { data = new { message = message, is_background = false, title = title, user_id = user_id, check_in_time = "", Description = add, alert_id = 1, image = "" }, to = deviceId };
        var jsonBody = JsonConvert.SerializeObject(body);
        using (var streamWriter = new StreamWriter(request.GetRequestStream()))
        {
            streamWriter.Write(jsonBody);
            streamWriter.Flush();
        }
        // HttpWebRequest.GetResponse throws WebException for an error status, so only a successful
        // response body reaches sResponseFromServer.
        using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
        {
            sResponseFromServer = streamReader.ReadToEnd();
        }
        return sResponseFromServer;        
    }

     /// <summary>
     /// Same delegation as SendNotificationFromFirebaseCloudPhoto: the same CommonFunctions call
     /// with the same arguments and a fixed "ok".
     /// </summary>
     public static string SendNotificationFromFirebaseCloudtoIOSPhoto(string message, string deviceId, string title, string add, string photo, string user_id = "userid")
     {
         CommonFunctions commonFunctions = new CommonFunctions();
         commonFunctions.SendNotificationFromFirebaseCloud(message, deviceId, title, 1, photo);
         return "ok";
     }

     [WebMethod]
     [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
     public string DeleteFingerDB(string loginname)
     {
         string xml = "";
         string con = "";
         if (loginname == "9000012345")
         {
             con = setcon();
         }
         else
         {
             con = setcon_Multiuser(loginname.Trim());
         }
     
         // Removes every row from tblEnroll in the database chosen by loginname, with no filter;
         // the returned text is fixed.
         Database.ExecuteTextDataTable(con, "Delete from tblEnroll");
   

         return "Data Deleted";

     }
     [WebMethod]
     [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json, UseHttpGet = true)]
     public string[] loadEnrollT52(string loginname, string username,string srno)
     {
         string[] results;
         string con = "";
         if (loginname == "9000012345")
         {
             con = setcon();
         }
         else
         {
             con = setcon_Multiuser(loginname.Trim());
         }
         // Stores the chosen connection string in Database.tempconstr, where any Database code
         // reading that member afterwards will use it.
         Database.tempconstr = con;
    
         // SQL Server STR right-aligns numbers in a 10-character field, so EnrollNumber 12 with
         // FingerNumber 3 yields "        12,         3", and the client must trim each part.
         DataTable dt = Database.ExecuteTextDataTable(con, "Select STR(EnrollNumber)+','+STR(FingerNumber) as Data1 from tblEnroll Order by EnrollNumber");
         dt.TableName = "tabledata";
         // The array has one more slot than there are rows: index 0 holds the row count as text
         // and indexes 1 to n hold the rows in EnrollNumber order. For example, two rows give
         // three elements.
         results = new string[dt.Rows.Count + 1];
         results[0] = dt.Rows.Count.ToString();
         for (int j = 0; j <= dt.Rows.Count - 1; j++)
         {
             results[j + 1] = dt.Rows[j]["Data1"].ToString();
         }
         return results;
     }

     private static string EscapeSqlLiteral(string value)
     {
         // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
         // becomes O''Neil; null passes through as null.
         return value == null ? null : value.Replace("'", "''");
     }
}
