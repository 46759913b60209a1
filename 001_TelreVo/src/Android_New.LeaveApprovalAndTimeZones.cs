/*
 * Exposes HTTP GET web methods that read and write leave, punch, time-zone and employee data in a
 * per-login database, returning serialized strings or short status arrays. Nearly every method
 * first picks a connection string: one fixed loginname value uses setcon(), and any other value
 * uses setcon_Multiuser with the trimmed loginname. The SQL is then built by string concatenation
 * and run through Database.ExecuteText or Database.ExecuteTextDataTable. Quoted string inputs pass
 * through EscapeSqlLiteral, while integer parameters and database-read ids are concatenated
 * directly. Read methods mostly name a DataTable and return its WriteXml text, and the save
 * methods delete, then reinsert, the row keyed by tz.
 */
using MySql.Data.MySqlClient;
using System;
using System.Drawing.Imaging;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data.SqlClient;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using System.Windows;
using Newtonsoft.Json;



public partial class Android_New : System.Web.Services.WebService
{
    /// <summary>
    /// Returns, for one employee and year, one row per leave type with the summed opening, the
    /// consumed amount and the remaining balance. Consume sums LeaveAmount, while Balance subtracts
    /// the sum of LeaveValue. ApprovedLeave sets both to 1 for each leave day, so the two agree for
    /// the rows it writes. Example: an opening of 12 and three approved days give Consume 3 and
    /// Balance 9. An unknown employee code returns an empty string.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string Leave_Balance_Employee(string loginname, string username, int Year)
    {

        // xml stays empty unless the employee lookup finds a row, and that empty string is the
        // result for an unknown code.
        string constr = ""; string xml = "";
        DataTable dt = null;
        // This branch is repeated in every method: the single fixed loginname value uses setcon(),
        // and every other login uses its own connection through setcon_Multiuser.
        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }

        // The username parameter is matched against empcode here, not against a login id, and only
        // the first matching row is used.
        DataTable dtemp = Database.ExecuteTextDataTable(constr, "select Empid from Mst_employee where empcode='" + EscapeSqlLiteral(username) + "'");
        if (dtemp.Rows.Count > 0)
        {
            string EmpId = dtemp.Rows[0]["Empid"].ToString();


            // isnull makes Consume and the subtraction use 0 when the type has no attendance rows
            // in that year. Grouping by LTypeCode adds together several opening rows of the same
            // type.
            dt = Database.ExecuteTextDataTable(constr, "Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance    Where      LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + Year + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + Year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  , Mst_LeaveType L  where Empid=" + EmpId + " and YearNo=" + Year + "  and m.LTypeCode=L.LTypeCode Group by m.LTypeCode ");
            xml = ConvertDataTabletoString(dt);
        }

        return xml;
    }

    /// <summary>
    /// Applies a decision to the leave application whose RwId is leaveid. A status of 1 approves
    /// it, marks the attendance days and notifies the employee. A status of 0 records "UnApproved",
    /// deletes the application and notifies the employee only when adminnotification is "1". A
    /// status of 2 only deletes the application. Any other status changes nothing and returns an
    /// empty string.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string ApprovedLeave(string loginname, string username, int leaveid, int status)
    {

        string Final = ""; string constr = "";

        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }


        // Runs on every call to widen ApprovedBy to nvarchar(100) so usernames fit. Any exception
        // is swallowed so the update below still runs.
        try { Database.ExecuteTextDataTable(constr, "Alter table Mst_LeaveApplication Alter column  ApprovedBy Nvarchar(100)"); }
        catch (Exception ex)
        {


        }
        string statusText = "Approved";
        if (status == 1)
        {
            statusText = "Approved";
            Final = "Approved";
            Database.ExecuteText(constr, "update  Mst_LeaveApplication set     [ApprovedStatus]='" + statusText + "', [ApprovedDate]=GetDate() ,ApprovedBy='" + EscapeSqlLiteral(username) + "'  where [RwId] =" + leaveid + " ");

            // Reads the approved application joined to its employee for the dates, device token,
            // leave type id and type. It is read after the update, so the row still exists at this
            // point.
            DataTable leaveRows = Database.ExecuteTextDataTable(constr, " select Fromdate,Todate,EmpCode,DeviceToken,a.empid,Leaveid,type from mst_employee a inner join  Mst_LeaveApplication b on a.empid=b.empid where b.rwid=" + leaveid + "" ?? "");
            if (leaveRows.Rows.Count > 0)
            {
                // Maps the application's Leaveid to its LTypeCode. If no type matches, attendance
                // is left untouched, but the notification is still sent.
                DataTable dLeaveType = Database.ExecuteTextDataTable(constr, " select  LTypeCode from Mst_LeaveType  where   Leavetypeid=" + leaveRows.Rows[0]["Leaveid"].ToString() + "" ?? "");
                if (dLeaveType.Rows.Count > 0)
                {
                    // Marks every existing attendance row of the employee whose DateOffice falls
                    // from Fromdate to Todate inclusive. It sets LeaveCode and Status to the type
                    // code and sets LeaveAmount and LeaveValue to 1. The yyyyMMdd text orders the
                    // same way as the dates, so a three-day leave updates three day rows. Days
                    // that have no Tran_Attendance row are not created.
                    Database.ExecuteText(constr, "Update Tran_Attendance Set   LeaveCode='" + dLeaveType.Rows[0]["LTypeCode"].ToString() + "',LEAVEAMOUNT=1,LeaveValue=1,Status='" + dLeaveType.Rows[0]["LTypeCode"].ToString() + "'  Where EmpId=" + leaveRows.Rows[0]["empid"].ToString() + " And convert(char(10), DateOffice,112) between '" + DateTime.Parse(leaveRows.Rows[0]["Fromdate"].ToString()).ToString("yyyyMMdd") + "' and '" + DateTime.Parse(leaveRows.Rows[0]["Todate"].ToString()).ToString("yyyyMMdd") + "'  ");
                }

                // ToShortDateString formats with the server's current culture, so the date order
                // in the message depends on it.
                string notice = "Your Leave is  Approved from: " + DateTime.Parse(leaveRows.Rows[0]["Fromdate"].ToString()).ToShortDateString() + " To: " + DateTime.Parse(leaveRows.Rows[0]["Todate"].ToString()).ToShortDateString();
                // Types "1" and "2" send the same Firebase notification. Any other type value
                // sends nothing.
                if (leaveRows.Rows[0]["type"].ToString() == "1")
                {
                    CommonFunctions objcommonfunctions = new CommonFunctions();
                    objcommonfunctions.SendNotificationFromFirebaseCloud_NewMobileapp(notice, leaveRows.Rows[0]["DeviceToken"].ToString(), "Leave Approved", 0, "");

                }
                if (leaveRows.Rows[0]["type"].ToString() == "2")
                {

                    CommonFunctions objcommonfunctions = new CommonFunctions();
                    objcommonfunctions.SendNotificationFromFirebaseCloud_NewMobileapp(notice, leaveRows.Rows[0]["DeviceToken"].ToString(), "Leave Approved", 0, "");
                }
            }
        }
        // The full joined row is read first because the application is deleted before the
        // notification is built. The attendance rows marked by an earlier approval are not
        // reverted here.
        if (status == 0)
        {
            statusText = "UnApproved";
            Final = "UnApproved";
            DataTable dt = Database.ExecuteTextDataTable(constr, " select * from mst_employee a inner join  Mst_LeaveApplication b on a.empid=b.empid where b.rwid=" + leaveid + "" ?? "");
            Database.ExecuteText(constr, "update  Mst_LeaveApplication set     [ApprovedStatus]='" + statusText + "', [ApprovedDate]=GetDate(),ApprovedBy='" + EscapeSqlLiteral(username) + "'   where [RwId] =" + leaveid + "");
            Database.ExecuteText(constr, "Delete  from   Mst_LeaveApplication    where [RwId] =" + leaveid + "" ?? "");
            // Unlike approval, this notification also requires the employee's adminnotification to
            // be "1".
            if (dt.Rows.Count > 0 && dt.Rows[0]["adminnotification"].ToString() == "1")
            {
                string notice = "Your Leave is  Unapproved from: " + DateTime.Parse(dt.Rows[0]["Fromdate"].ToString()).ToShortDateString() + " To: " + DateTime.Parse(dt.Rows[0]["Todate"].ToString()).ToShortDateString();
                if (dt.Rows[0]["type"].ToString() == "1")
                {
                    CommonFunctions objcommonfunctions = new CommonFunctions();
                    objcommonfunctions.SendNotificationFromFirebaseCloud_NewMobileapp(notice, dt.Rows[0]["DeviceToken"].ToString(), "Leave Unapproved", 0, "");


                }
                if (dt.Rows[0]["type"].ToString() == "2")
                {

                    CommonFunctions objcommonfunctions = new CommonFunctions();
                    objcommonfunctions.SendNotificationFromFirebaseCloud_NewMobileapp(notice, dt.Rows[0]["DeviceToken"].ToString(), "Leave Unapproved", 0, "");


                }
            }
        }

        // Removes the application without touching attendance or sending any notification.
        if (status == 2)
        {
            statusText = "Delete";
            Final = "Delete";
            Database.ExecuteText(constr, "Delete  from   Mst_LeaveApplication    where [RwId] =" + leaveid + "" ?? "");

        }

        return Final;
    }


    /// <summary>
    /// Builds an in/out punch report for one day, limited to the branches and departments the user
    /// may see. Each row pairs an entry punch with the next punch of the same card, and then gets
    /// "Miss Punch" or "OK". Date1 is expected as three '/'-separated parts with a four-digit year
    /// last. An unknown user yields the XML of an empty table.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string AccessReport(string loginname, string username, string Date1)
    {
        string xml = "";
        string Branch = "";
        string Dept = "";

        DataTable dtemp = null;
        DataTable punchReport = new DataTable();

        string[] sPart = null;

        // A Date1 with fewer than three '/' parts throws an IndexOutOfRangeException here.
        sPart = Date1.Split('/');

        // The first two parts go through sReplicate with width 2, so that the Substring offsets
        // used for usDate line up.
        Date1 = sReplicate(sPart[0].ToString(), 2) + "/" + sReplicate(sPart[1].ToString(), 2) + "/" + sPart[2].ToString();

        // DateTime.Parse uses the current culture, and the year it yields adds a
        // year(punchdatetime) filter to the text comparison.
        int year = DateTime.Parse(Date1).Year;
        string conspinner = "";
        if (loginname == "5550100100")
        {
            conspinner = setcon();
        }
        else
        {
            conspinner = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtacess = Database.ExecuteTextDataTable(conspinner, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");

        string usDate = Date1;
        // Swaps the first two two-character fields. For example, "05/03/<yyyy>" becomes
        // "03/05/<yyyy>". The result is compared as text with CONVERT style 103 output, which is
        // dd/mm/yyyy.
        usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);

        // Branch_per and Department_per are inserted unquoted into IN (...) lists, so they must be
        // comma-separated numbers. A blank value becomes "0".
        if (dtacess.Rows.Count > 0)
        {
            if (dtacess.Rows[0]["Branch_per"].ToString().Trim() != "")
            { Branch = dtacess.Rows[0]["Branch_per"].ToString().Trim(); if (Branch.Length == 0) { Branch = "0"; } }
            else
            {
                Branch = "0";
            }

            if (dtacess.Rows[0]["Department_per"].ToString().Trim() != "")
            { Dept = dtacess.Rows[0]["Department_per"].ToString().Trim(); if (Dept.Length == 0) { Dept = "0"; } }
            else
            {
                Dept = "0";
            }





            // The column order matters: the status pass reads In and Out by positions 4 and 5 and
            // writes Status at position 7.
            punchReport.TableName = "dt1";
            punchReport.Columns.Add(new DataColumn("Empname", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("Cardno", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("punchdate", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("InGateName", System.Type.GetType("System.String")));

            punchReport.Columns.Add(new DataColumn("In", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("Out", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("OutGateName", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("Status", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("FromDate", System.Type.GetType("System.String")));
            punchReport.Columns.Add(new DataColumn("Todate", System.Type.GetType("System.String")));
            // machineip actually carries the machine's In_out value, and pwd supplies the gate
            // name. Rows are ordered only by punch time, so the pairing below depends on adjacent
            // rows. Manual punches are excluded.
            dtemp = Database.ExecuteTextDataTable(conspinner, "select  tran_machinerawpunchid, convert(char(10),punchdatetime,103) as punchdate,m.pwd, (select In_out from mst_machineType1  where  Machineno=t.machineno) as machineip, convert(char(5),punchdatetime,108) as punchTime,e.empname,e.empcode,e.cardno,dept_name,(select machineno from  tran_machinerawpunch where tran_machinerawpunchid=t.tran_machinerawpunchid) as Machineno from tran_machinerawpunch t,Mst_employee e,mst_department d ,mst_machineType1 m where  t.Machineno=m.machineno and  e.cardno=t.cardno and e.deptid=d.deptid    and convert(char(10),punchdatetime,103) Between '" + usDate.Trim() + "' and  '" + usDate.Trim() + "' and  year(punchdatetime)=" + year + "   and ismanual='N' and  e.Branchid in(" + Branch + ")   and  e.Deptid in(" + Dept + ") order by   punchdatetime ");
            if ((dtemp.Rows.Count > 0))
            {
                if (dtemp.Rows.Count > 0)
                {
                    // The loop advances two rows when row i+1 is taken as the exit punch.
                    // Otherwise i is decremented first, so the net step is one row. Example: A-In,
                    // A-Out, B-In, A-Out pairs rows 0–1, shows row 2 alone, then row 3 alone. The
                    // bound lets i reach Count.
                    for (int i = 0; i <= dtemp.Rows.Count; i += 2)
                    {
                        if (i > dtemp.Rows.Count)
                        {
                            break;
                        }
                        DataRow row = punchReport.NewRow();
                        try
                        {
                            // When i equals Count, this read throws and the catch breaks out,
                            // which is how the loop normally ends.
                            row["Empname"] = dtemp.Rows[i]["Empname"].ToString();
                        }
                        catch (Exception ex2)
                        {
                            break;
                        }
                        row["Cardno"] = dtemp.Rows[i]["Cardno"].ToString();

                        try
                        {
                            // A row whose value is not "In", "Out" or "In/Out" is added with only
                            // the name, card and dates, and the next row is skipped.
                            if (dtemp.Rows[i]["machineip"].ToString().Trim() == "In")
                            {
                                row["In"] = dtemp.Rows[i]["punchTime"].ToString();
                                row["punchdate"] = dtemp.Rows[i]["punchdate"].ToString();
                                row["InGateName"] = dtemp.Rows[i]["pwd"].ToString();
                                // An entry is paired only with an immediately following "Out" row
                                // of the same card. When i is the last row, Rows[i + 1] throws,
                                // and the outer catch adds the row with only In filled.
                                if (dtemp.Rows[i]["Cardno"].ToString() == dtemp.Rows[i + 1]["Cardno"].ToString() && dtemp.Rows[i + 1]["machineip"].ToString().Trim() == "Out")
                                {
                                    // DataRow name lookup falls back to a case-insensitive match,
                                    // so "out" fills the Out column. "fromDate" and "todate" below
                                    // work the same way.
                                    row["out"] = dtemp.Rows[i + 1]["punchTime"].ToString();
                                    row["punchdate"] = dtemp.Rows[i + 1]["punchdate"].ToString();
                                    row["OutGateName"] = dtemp.Rows[i + 1]["pwd"].ToString();

                                }
                                try
                                {
                                    if (!(dtemp.Rows[i]["Cardno"].ToString() == dtemp.Rows[i + 1]["Cardno"].ToString() && dtemp.Rows[i + 1]["machineip"].ToString().Trim() == "Out"))
                                    {
                                        // Steps back one so the unpaired next row becomes its own
                                        // report row.
                                        i = i - 1;
                                    }
                                }
                                catch (Exception ex3)
                                {
                                }
                            }
                            else if (dtemp.Rows[i]["machineip"].ToString().Trim() == "Out")
                            {
                                // An exit with no preceding entry fills only the Out side, and the
                                // In column is left empty.
                                row["out"] = dtemp.Rows[i]["punchTime"].ToString();
                                row["punchdate"] = dtemp.Rows[i]["punchdate"].ToString();
                                row["OutGateName"] = dtemp.Rows[i]["pwd"].ToString();
                                try
                                {
                                    if (dtemp.Rows[i]["machineip"].ToString().Trim() == "Out")
                                    {
                                        // The condition is always true in this branch, so a lone
                                        // Out always advances by exactly one row.
                                        i = i - 1;
                                    }
                                }
                                catch (Exception ex3)
                                {
                                }
                            }
                            else if (dtemp.Rows[i]["machineip"].ToString().Trim() == "In/Out")
                            {
                                row["In"] = dtemp.Rows[i]["punchTime"].ToString();
                                row["punchdate"] = dtemp.Rows[i]["punchdate"].ToString();
                                row["InGateName"] = dtemp.Rows[i]["pwd"].ToString();

                                // For an "In/Out" device, any next row of the same card is taken
                                // as the exit, whatever that row's own device type is.
                                if (dtemp.Rows[i]["Cardno"].ToString() == dtemp.Rows[i + 1]["Cardno"].ToString())
                                {
                                    row["out"] = dtemp.Rows[i + 1]["punchTime"].ToString();
                                    row["punchdate"] = dtemp.Rows[i + 1]["punchdate"].ToString();
                                    row["OutGateName"] = dtemp.Rows[i + 1]["pwd"].ToString();

                                }
                                else
                                {
                                    i = i - 1;


                                }
                            }
                            // FromDate and Todate carry the server's current date, not the
                            // requested Date1.
                            row["fromDate"] = System.DateTime.Now.ToString("dd/MM/yyyy");
                            row["todate"] = System.DateTime.Now.ToString("dd/MM/yyyy");
                            punchReport.Rows.Add(row);
                        }
                        catch
                        {
                            // An exception after the row was created still adds the partly filled
                            // row, so partial punches appear in the report.
                            punchReport.Rows.Add(row);
                        }



                    }
                }
                if (punchReport.Rows.Count > 0)
                {

                    for (int i = 0; i < punchReport.Rows.Count; i++)
                    {
                        try
                        {
                            // Unset columns hold DBNull, whose ToString is "", so a row lacking
                            // either In or Out gets "Miss Punch". Only a row with both gets "OK".
                            if (punchReport.Rows[i][4].ToString() == "" || punchReport.Rows[i][5].ToString() == "")
                            {
                                punchReport.Rows[i][7] = "Miss Punch";

                            }
                            else
                            {
                                punchReport.Rows[i][7] = "OK";
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
        }

        // The table name becomes the element name of each row in the WriteXml output.
        punchReport.TableName = "norlelix";

        punchReport.TableName = "norlelix";
        using (TextWriter writer = new StringWriter())
        {
            punchReport.WriteXml(writer);
            xml = writer.ToString();
        }

        return xml;
    }

    /// <summary>
    /// Returns the five start/end sections of one day time zone. When tz has no row, a row with
    /// every time "00:00" is inserted and read back, so the caller receives that default instead of
    /// an empty table.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string TimeZone_Get(string loginname, string username, int TimeZoneId)
    {


        string xml = "";
        DataTable dt = null;
        string consic = "";

        if (loginname == "5550100100")
        {
            consic = setcon();
        }
        else
        {
            consic = setcon_Multiuser(loginname.Trim());
        }

        dt = Database.ExecuteTextDataTable(consic, @"SELECT [Tz],[StartTime1],[EndTime1],[StartTime2],[EndTime2],[StartTime3],[EndTime3],[StartTime4],[EndTime4],[StartTime5],[EndTime5]  FROM [dbo].[TimeZone] Where tz=" + TimeZoneId + "" ?? "");
        if (dt.Rows.Count <= 0)
        {

            Database.ExecuteText(consic, @"Insert into TimeZone(tz,StartTime1,EndTime1,StartTime2,EndTime2,StartTime3,EndTime3,StartTime4,EndTime4,StartTime5,EndTime5)  Values(" + TimeZoneId + @",'00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00','00:00')" ?? "");
            dt = Database.ExecuteTextDataTable(consic, @"SELECT [Tz],[StartTime1],[EndTime1],[StartTime2],[EndTime2],[StartTime3],[EndTime3],[StartTime4],[EndTime4],[StartTime5],[EndTime5]  FROM [dbo].[TimeZone] Where tz=" + TimeZoneId + "" ?? "");

        }

        dt.TableName = "norlelix";

        dt.TableName = "norlelix";
        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            xml = writer.ToString();
        }
        return xml;
    }

    /// <summary>
    /// Replaces the day time zone row for tz with the ten given times. A blank time becomes
    /// "00:00", the same default that TimeZone_Get inserts. Values are not checked as times. The
    /// delete and insert are separate calls, so if the insert throws, the tz has no row until
    /// TimeZone_Get recreates the default. A fixed message is returned in a one-element array.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string[] TimeZone_Save(string loginname, string username, int TimeZoneId, string StartTime1, string EndTime1, string StartTime2, string EndTime2, string StartTime3, string EndTime3, string StartTime4, string EndTime4, string StartTime5, string EndTime5)
    {
        string[] FinalArray = new string[1];
        string constr = "";
        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }

        if (StartTime1 == "") { StartTime1 = "00:00"; };
        if (EndTime1 == "") { EndTime1 = "00:00"; };
        if (StartTime2 == "") { StartTime2 = "00:00"; };
        if (EndTime2 == "") { EndTime2 = "00:00"; };
        if (StartTime3 == "") { StartTime3 = "00:00"; };
        if (EndTime3 == "") { EndTime3 = "00:00"; };
        if (StartTime4 == "") { StartTime4 = "00:00"; };
        if (EndTime4 == "") { EndTime4 = "00:00"; };
        if (StartTime5 == "") { StartTime5 = "00:00"; };
        if (EndTime5 == "") { EndTime5 = "00:00"; };

        // The delete comes first so a tz never ends up with two rows, because TimeZone_Get and
        // WeekTimeZone_Transfer read only the first.
        Database.ExecuteText(constr, "Delete from  TimeZone Where tz=" + TimeZoneId + "" ?? "");
        Database.ExecuteText(constr, @"Insert into TimeZone(tz,StartTime1,EndTime1,StartTime2,EndTime2,StartTime3,EndTime3,StartTime4,EndTime4,StartTime5,EndTime5)  Values(" + TimeZoneId + @",'" + EscapeSqlLiteral(StartTime1) + @"','" + EscapeSqlLiteral(EndTime1) + @"','" + EscapeSqlLiteral(StartTime2) + @"','" + EscapeSqlLiteral(EndTime2) + @"','" + EscapeSqlLiteral(StartTime3) + @"','" + EscapeSqlLiteral(EndTime3) + @"','" + EscapeSqlLiteral(StartTime4) + @"','" + EscapeSqlLiteral(EndTime4) + @"','" + EscapeSqlLiteral(StartTime5) + @"','" + EscapeSqlLiteral(EndTime5) + "')");
        FinalArray[0] = "Day Time Zone Save Successfully";
        return FinalArray;

    }

    ////////Week Time Zone Start/////////////////
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string WeekTimeZone_Get(string loginname, string username, int WeekTimeZoneId)
    {


        string xml = "";
        DataTable dt = null;

        string consic = "";

        if (loginname == "5550100100")
        {
            consic = setcon();
        }
        else
        {
            consic = setcon_Multiuser(loginname.Trim());
        }

        dt = Database.ExecuteTextDataTable(consic, @"SELECT [Tz]      ,[sun]      ,[mon]      ,[tue]      ,[wed]      ,[thu]      ,[fri]      ,[sat]  FROM [dbo].[WeekTimeZone] Where Tz=" + WeekTimeZoneId + "" ?? "");

        if (dt.Rows.Count <= 0)
        {
            Database.ExecuteText(consic, @"Insert into WeekTimeZone(tz,sun,mon,tue,wed,thu,fri,sat)  Values(" + WeekTimeZoneId + @",'1','1','1','1','1','1','1')" ?? "");
            dt = Database.ExecuteTextDataTable(consic, @"SELECT [Tz]      ,[sun]      ,[mon]      ,[tue]      ,[wed]      ,[thu]      ,[fri]      ,[sat]  FROM [dbo].[WeekTimeZone] Where Tz=" + WeekTimeZoneId + "" ?? "");

        }

        dt.TableName = "norlelix";

        dt.TableName = "norlelix";
        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            xml = writer.ToString();
        }
        return xml;
    }


    /// <summary>
    /// Replaces the week time zone row for WeekTimeZoneId. A blank day becomes "0".
    /// WeekTimeZone_Transfer later writes these values unquoted into JSON, so each must be numeric
    /// text for that output to parse.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string[] WeekTimeZone_Save(string loginname, string username, int WeekTimeZoneId, string sun, string mon, string tue, string wed, string thu, string fri, string sat)
    {
        string[] FinalArray = new string[1];
        string constr = "";

        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }

        if (sun == "") { sun = "0"; };
        if (mon == "") { mon = "0"; };
        if (tue == "") { tue = "0"; };
        if (wed == "") { wed = "0"; };
        if (thu == "") { thu = "0"; };
        if (fri == "") { fri = "0"; };
        if (sat == "") { sat = "0"; };


        Database.ExecuteText(constr, "Delete from  WeekTimeZone Where tz=" + WeekTimeZoneId + "" ?? "");
        Database.ExecuteText(constr, @"Insert into WeekTimeZone(tz,sun,mon,tue,wed,thu,fri,sat)  Values(" + WeekTimeZoneId + @",'" + EscapeSqlLiteral(sun) + @"','" + EscapeSqlLiteral(mon) + @"','" + EscapeSqlLiteral(tue) + @"','" + EscapeSqlLiteral(wed) + @"','" + EscapeSqlLiteral(thu) + @"','" + EscapeSqlLiteral(fri) + @"','" + EscapeSqlLiteral(sat) + "')");


        FinalArray[0] = "Week TimeZone Save Successfully";
        return FinalArray;

    }

    /// <summary>
    /// Lists the devices for a picker. A placeholder row with Machineno 0 and "Select Device" comes
    /// first, then each machine that has a matching branch, labelled MachineIp/Machinetype. In SQL
    /// Server, + with a NULL operand yields NULL, so a machine missing either value gets a NULL
    /// label.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string TimeZoneMachine_Get(string loginname, string username)
    {


        string xml = "";
        DataTable dt = null;

        string consic = "";

        if (loginname == "5550100100")
        {
            consic = setcon();
        }
        else
        {
            consic = setcon_Multiuser(loginname.Trim());
        }

        dt = Database.ExecuteTextDataTable(consic, @" select 0 as Machineno, 'Select Device' as MachineIp  union all  Select Machineno, MachineIp+'/'+Machinetype as  MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  ");

        dt.TableName = "norlelix";

        dt.TableName = "norlelix";
        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            xml = writer.ToString();
        }

        return xml;
    }

    /// <summary>
    /// Resolves the connection through the same login branch, discards the result and returns a
    /// one-element array whose only element is null.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string[] TimeZone_Connect(string loginname, string username, string DeveiceIp)
    {
        string[] FinalArray = new string[1];
        if (loginname == "5550100100")
        {
            setcon();
        }
        else
        {
            setcon_Multiuser(loginname.Trim());
        }
        return FinalArray;


    }

    /// <summary>
    /// Builds a "setdevlock" JSON command from fixed lock settings, the day zones tz 1–8 in
    /// TimeZone and the week zones tz 1–8 in WeekTimeZone, then returns a fixed success message.
    /// </summary>
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string[] WeekTimeZone_Transfer(string loginname, string username, string DeveiceIp)
    {
        string[] FinalArray = new string[1];
        string consic = "";
        if (loginname == "5550100100")
        {
            consic = setcon();
        }
        else
        {
            consic = setcon_Multiuser(loginname.Trim());
        }


        int opendelay;
        int doorsensor;
        int alarmdelay;

        int threat;
        int InputAlarm;
        int antpass;
        int interlock;
        int mutiopen;
        int tryalarm;
        int tamper;
        int wgformat;
        int wgoutput;
        int cardoutput;



        string timeZone = "";
        opendelay = 5;
        doorsensor = 0;
        alarmdelay = 0;
        threat = 0;
        InputAlarm = 0;
        antpass = 0;
        interlock = 0;
        mutiopen = 0;
        tryalarm = 0;
        tamper = 0;
        wgformat = 0;
        wgoutput = 0;
        cardoutput = 0;







        // This opening brace stays open while the arrays are appended, and is closed only by the
        // final append.
        timeZone = "{\"cmd\":\"setdevlock\",\"opendelay\":" + opendelay + ",\"doorsensor\":" + doorsensor + ",\"alarmdelay\":" + alarmdelay + ",\"threat\":" + threat + ",\"InputAlarm\":" + InputAlarm + ",\"antpass\":" + antpass + ",\"interlock\":" + interlock + ",\"mutiopen\":" + mutiopen + ",\"tryalarm\":" + tryalarm + ",\"tamper\":" + tamper + ",\"wgformat\":" + wgformat + ",\"wgoutput\":" + wgoutput + ",\"cardoutput\":" + cardoutput;

        int j;

        int i;

        int[,,] time_info = new int[8, 5, 4];
        time_info.Initialize();



        for (i = 0; i < 8; i++)
        {
            time_info[i, 0, 0] = i + 1;
            time_info[i, 0, 1] = 0;


        }



        timeZone = timeZone + ",\"dayzone\":[";


        // Each of the eight day zones gets five sections as "start~end", for example
        // "09:00~17:00". A tz with no row gets "00:00~00:00" for every section. The row is queried
        // again for each section, so one zone makes five identical queries.
        for (i = 0; i < 8; i++)
        {

            timeZone = timeZone + "{\"day\":[";
            for (j = 0; j < 5; j++)
            {
                int TZ_Id = i + 1;
                DataTable dt1 = Database.ExecuteTextDataTable(consic, "Select * from  TimeZone where Tz=" + TZ_Id + "" ?? "");
                if (dt1.Rows.Count > 0)
                {
                    string daytime = "";

                    if (j == 0)
                    {
                        daytime = dt1.Rows[0]["StartTime1"].ToString() + "~" + dt1.Rows[0]["EndTime1"].ToString();

                    }
                    else if (j == 1)
                    {
                        daytime = dt1.Rows[0]["StartTime2"].ToString() + "~" + dt1.Rows[0]["EndTime2"].ToString();
                    }
                    else if (j == 2)
                    {
                        daytime = dt1.Rows[0]["StartTime3"].ToString() + "~" + dt1.Rows[0]["EndTime3"].ToString();
                    }
                    else if (j == 3)
                    {
                        daytime = dt1.Rows[0]["StartTime4"].ToString() + "~" + dt1.Rows[0]["EndTime4"].ToString();
                    }
                    else if (j == 4)
                    {
                        daytime = dt1.Rows[0]["StartTime5"].ToString() + "~" + dt1.Rows[0]["EndTime5"].ToString();
                    }

                    timeZone = timeZone + "{\"section\":\"" + daytime + "\"}";
                    // Commas go between elements only, so there are none after section index 4 or
                    // after zone index 7.
                    if (j < 4) { timeZone = timeZone + ","; }



                }
                else
                {
                    string daytime = "00:00~00:00";
                    timeZone = timeZone + "{\"section\":\"" + daytime + "\"}";
                    if (j < 4) { timeZone = timeZone + ","; }

                }


            }
            timeZone = timeZone + "]}";
            if (i < 7) { timeZone = timeZone + ","; }
        }

        timeZone = timeZone + "]";

        int[,] day_zone_index = new int[8, 7];
        day_zone_index.Initialize();
        for (i = 0; i < 8; i++)
        {
            for (j = 0; j < 7; j++)
            {
                day_zone_index[i, j] = (i * 10 + j);
            }
        }




        timeZone = timeZone + ",\"weekzone\":[";


        // Each of the eight week zones lists seven day values in Sunday-to-Saturday order, written
        // as bare numbers. A missing tz gets seven zeros.
        for (i = 0; i < 8; i++)
        {
            int TZ_Id = i + 1;
            DataTable dt1 = Database.ExecuteTextDataTable(consic, "Select * from  WeekTimeZone where Tz=" + TZ_Id + "" ?? "");
            if (dt1.Rows.Count > 0)
            {
                timeZone = timeZone + "{\"week\":[";

                for (j = 0; j < 7; j++)
                {
                    if (j == 0)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["sun"].ToString() + "}";
                    }
                    else if (j == 1)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["mon"].ToString() + "}";
                    }
                    else if (j == 2)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["tue"].ToString() + "}";
                    }
                    else if (j == 3)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["wed"].ToString() + "}";
                    }
                    else if (j == 4)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["thu"].ToString() + "}";
                    }
                    else if (j == 5)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["fri"].ToString() + "}";
                    }
                    else if (j == 6)
                    {
                        timeZone = timeZone + "{\"day\":" + dt1.Rows[0]["sat"].ToString() + "}";
                    }
                    if (j < 6) { timeZone = timeZone + ","; }

                }
                timeZone = timeZone + "]}";
                if (i < 7) { timeZone = timeZone + ","; }
            }
            else
            {
                timeZone = timeZone + "{\"week\":[";
                for (j = 0; j < 7; j++)
                {
                    timeZone = timeZone + "{\"day\":" + 0 + "}";
                    if (j < 6) { timeZone = timeZone + ","; }
                }
                timeZone = timeZone + "]}";
                if (i < 7) { timeZone = timeZone + ","; }


            }

        }

        timeZone = timeZone + "]";


        int[] anti_group_index = new int[5];
        day_zone_index.Initialize();
        for (i = 0; i < 5; i++)
        {
            anti_group_index[i] = (i);

        }

        // The lock group array always holds five entries, each with group set to 1.
        timeZone = timeZone + ",\"lockgroup\":[";
        for (i = 0; i < 5; i++)
        {
            timeZone = timeZone + "{\"group\":" + 1 + "}";
            if (i < 4) { timeZone = timeZone + ","; }

        }
        timeZone = timeZone + "]";



        timeZone = timeZone + "}";

        FinalArray[0] = "TimeZone Transfer Successfully";
        return FinalArray;


    }
    ////////Week Time Zone End/////////////////

    ////////Time Zone In Employee Start//////////
    [WebMethod, System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]

    public string TimeZoneAlluserList(string loginname, string username)
    {
        string xml = "";
        string Branch = "";
        string Dept = "";

        DataTable dt = new DataTable();
        string spinnerc = "";
        if (loginname == "5550100100")
        {
            spinnerc = setcon();
        }
        else
        {
            spinnerc = setcon_Multiuser(loginname.Trim());
        }

        DataTable dtacess = Database.ExecuteTextDataTable(spinnerc, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + EscapeSqlLiteral(username) + "'");
        if (dtacess.Rows.Count > 0)
        {
            if (dtacess.Rows[0]["Branch_per"].ToString().Trim() != "")
            { Branch = dtacess.Rows[0]["Branch_per"].ToString().Trim(); if (Branch.Length == 0) { Branch = "0"; } }
            else
            {
                Branch = "0";
            }

            if (dtacess.Rows[0]["Department_per"].ToString().Trim() != "")
            { Dept = dtacess.Rows[0]["Department_per"].ToString().Trim(); if (Dept.Length == 0) { Dept = "0"; } }
            else
            {
                Dept = "0";
            }
            try
            {
                // Both statements share one try block. Once the ActiveFlag column exists, the
                // alter throws and the update is skipped too, while isnull in the query still
                // reports NULL flags as 1.
                Database.ExecuteText(spinnerc, " alter table Mst_Employee add ActiveFlag int");
                Database.ExecuteText(spinnerc, " update Mst_Employee  set ActiveFlag=1 where ActiveFlag is Null ");
            }
            catch (Exception ex) { }
            // Because these are inner joins, an employee without a matching department,
            // designation or branch is omitted. The pwd column is returned under the name
            // DateofJoin.
            string strsql = @"SELECT [EmpId],CONVERT(char(10),Validitystart,103) as Validitystart, CONVERT(char(10),Validityend,103) as Validityend,WeekTimeZone,weektimeZone2,weektimeZone3,weektimeZone4,[EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],pwd  as [DateofJoin],d.Branch_Name as Branch,isnull(a.ActiveFlag,1) as ActiveFlag FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and  a.Branchid in(" + Branch + ")   and  a.Deptid in(" + Dept + ")  Order by Branch_NAme,Cardno";
            dt = Database.ExecuteTextDataTable(spinnerc, strsql);
        }

        dt.TableName = "norlelix";

        dt.TableName = "norlelix";
        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            xml = writer.ToString();
        }

        return xml;
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside one quoted T-SQL literal. For example,
    /// it's becomes it''s. A null input returns null, which C# string concatenation treats as an
    /// empty string.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
