/*
 * Recomputes the daily attendance of one employee over a range of dates and writes each day's
 * result back to its Tran_Attendance row. A single stored-procedure call loads the employee and
 * policy row, the notice settings, the shift master, the day rows and the holidays, and the loop
 * then walks the day rows in ascending date order. For each day it settles the shift, either from
 * the day's code or, for auto-shift employees, from the start nearest the first punch. It reads
 * the raw punches inside that shift's allowed window and derives in and out times, hours worked,
 * lateness, overtime, and present, absent, leave, week-off and holiday values. Week-off, holiday
 * and leave rules, optional notices and late or early deduction slabs then adjust those values
 * before one update stores the day. Auto-shift days start after the previous day's stored out
 * time, so the days must be handled in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Microsoft.VisualBasic;

public static partial class Process_Data
{
    /// <summary>
    /// eEmpId picks the employee. mNDate and MxDate bound the days with both ends included, and
    /// they are compared as yyyyMMdd text, so their time parts do not matter. con is the connection
    /// string handed to every query. Notices are sent only when process is 1; any other value only
    /// computes and writes. Allshift lets a caller share one loaded shift table across many
    /// employees. The method disposes it at its end, including a table the caller passed in.
    /// </summary>
    public static void CalculateAttendanceFast_New2025(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int process, DataTable Allshift = null)
    {
        string empQuery = "";
        // inTemp and outTemp fill the BodyTemp# placeholder in notice texts and are written to the
        // in_temp and out_temp columns. Inside this method they are only ever assigned empty text.
        string inTemp = "";
        string outTemp = "";

        // These hold break 1 and break 2 widened by the shift's MaxEarlyComming2 and MaxLateGoing2
        // allowances. They are rebuilt for every day inside the shift-timing step.
        DateTime break1WindowStart;
        break1WindowStart = new DateTime();
        DateTime break1WindowEnd;
        break1WindowEnd = new DateTime();
        DateTime break2WindowStart;
        break2WindowStart = new DateTime();
        DateTime.Parse(mNDate.ToString("MM/01/yyyy"));

        // dbo_Data holds the joined employee, shift and office-time policy row. Every lookup reads
        // row 0, or row i, which is the same row because i stays 0.
        DataTable dbo_Data;
        DateTime mDate = DateTime.Today;
        // shiftTable is the list of shifts this employee can be matched to: the Auto_Shifts list
        // for auto-shift employees, otherwise the whole shift table.
        DataTable shiftTable = null;

        DateTime windowStart;
        windowStart = new DateTime();
        // OfficeTimeEnd becomes the end of the punch window: the shift end plus MaxLateGoing,
        // moved to the next day for shifts that cross midnight.
        DateTime OfficeTimeEnd;
        OfficeTimeEnd = new DateTime();

        // Times are kept as text, and the literal word "null" stands for no value. A value can
        // then be spliced straight into the final UPDATE either as a quoted date or as SQL NULL.
        string in1 = "null", in2 = "null", out1 = "null", out2 = "null", shiftStartAt = "null", shiftEndAt = "null", LunchStart = "null", LunchEnd = "null";
        // The four manual flags start as N and are written unchanged to the In1Mannual,
        // In2Mannual, Out1Mannual and Out2Mannual columns.
        string inmanual = "N", outmanual = "N", in2manual = "N", out2manual = "N", Status = "A";// is the status of the Processed Data
        // WorkingHours, ExcessLunch, OTmin and OstayMin count minutes. OTAmnt is money worked out
        // from OTmin and the policy's OTRate.
        long WorkingHours = 0, ExcessLunch = 0, OTmin = 0, OstayMin = 0; double OTAmnt = 0.0;
        // Elyarrvl counts minutes arrived before the shift start, Lytarrvl minutes arrived after
        // it, and Elydept minutes left before the shift end. LunchEarly and LunchLate measure the
        // punched lunch against the scheduled break.
        long Elyarrvl = 0, Elydept = 0, Lytarrvl = 0, LunchEarly = 0, LunchLate = 0, losstothepolicy = 0;
        // Each of these is a fraction of one day and is written to the column of the same name.
        // Most paths give 0, 0.25, 0.5, 0.75 or 1, and the slab deductions can give other
        // fractions.
        double LeaveValue = 0.0, PresentValue = 0.0, AbsentValue = 0.0, Holiday_Value = 0.0, Wo_Value = 0.0;
        int OutWorkDuration = 0;
        // shiftkind is the day's shift code. OFF, IGN and WO take their timings from the
        // employee's assigned shift, and only OFF gets the week-off rules further down.
        string shiftkind = "";
        // holidayAdjustment is 1 when today's holiday row has IsAdjustment set. Only then can a
        // day keep both a holiday value and a week-off value.
        int holidayAdjustment = 0;
        // ishlocc is true when today's holiday row lists this employee exactly. The holiday step,
        // the slab deductions and the HLAasAAA check all read it.
        bool ishlocc = false;
        // TotMin is the scheduled shift length in minutes, from start to plain end. timeleaveneed
        // is Break1Duration plus Break2Duration, the least break time charged when a punched break
        // is shorter.
        long TotMin = 0, EarlyDiff = 0, LateDiff = 0, OtLunchDeducted2 = 0, OtLunchDeducted = 0, timeleaveneed = 0, TotLunchHour2 = 0;
        // partrecord gathers the day's deduplicated punches as "HH:mm " pieces for the allpunchs
        // column. It is cut to 3999 characters before the write.
        string partrecord = "";
        // LunchDuration is the scheduled break 1 length in minutes. Excess lunch is measured
        // against it.
        long LunchDuration = 0;
        string notime = "";
        // dayRemark builds the Remark column. The raw punch remark is added after a colon near the
        // end of the day.
        string dayRemark = "";
        string leavecd = "";
        // leaveStatus holds a partial-leave status, such as "A-" or "P/2-" followed by the leave
        // type code. When set, it replaces Status and the remark late in the day, and it is
        // cleared before the next day.
        string leaveStatus = "";
        // prevOutFilter is an extra SQL condition that keeps only punches after the previous day's
        // out time. It stays empty unless the auto-shift step fills it.
        string prevOutFilter = "";
        // Nothing reassigns i, so every dbo_Data.Rows[i] read below returns the same employee row
        // as Rows[0].
        int i = 0;

        // mDate is replaced by each day's DateOffice inside the loop. Every shift, lunch and
        // window time for that day is built on it.
        mDate = mNDate;
        // These fragments are SQL-ready text, holding either a quoted date or the word null. They
        // are built for each day just before the update and cleared after it.
        string shiftStartSql = "";
        string shiftEndSql = "";
        string lunchStartSql = "";
        string lunchEndSql = "";
        string inTimeSql = "";
        string outTimeSql = "";
        // shiftRows holds the shift rows matched for the current day, and every timing read uses
        // row 0. It is reassigned several times while the day's shift is being settled.
        DataRow[] shiftRows = null;
        // empQuery re-reads the employee, shift and policy row, and only the catch blocks run it,
        // after a missing shift column has been added. The ReginDate test keeps an employee when
        // ReginDate falls on or after the range end. A ReginDate of 8 characters or fewer is
        // replaced by today plus 45 days before that comparison.
        empQuery = "select a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo,Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.cl as ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,s1.AbsentonSinglePunch,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing, s1.MaxEarlyComming2,s1.MaxLateGoing2,s1.LunchDeductAccordingtopunch,s1.LunchDeduct_lunchbreakexceeds ,s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and   (case when   len(ReginDate)>8 then  DATEADD(DAY , 0, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >= cast('" + MxDate.ToString("yyyy-MM-dd") + "' as date) and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId;
        // dTable receives the day rows, smsApi the notice settings and holidayTable the holidays
        // in the range. All of them are disposed after the try.
        DataTable dTable = null;
        DataTable smsApi = null;
        DataTable holidayTable = null;
        dbo_Data = null;
        // An exception that no inner catch handles stops the remaining days. The outer catch then
        // repairs known missing schema pieces and logs the message, and the tables are still
        // disposed after it.
        try
        {
            // This connection serves only the one stored-procedure call. Every later read and
            // write goes through the Database helpers with the connection string.
            using (SqlConnection conn = new SqlConnection(con))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Judged by the procedure text created in the outer catch, Process_Data_1_2
                    // returns the employee row and the Sms_Api rows, then executes the texts of
                    // @temp, @temp1, @temp2 and @temp3 in that order. The result tables therefore
                    // arrive in that same order.
                    cmd.CommandText = "Process_Data_1_2";
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // All three values go in as text. The procedure casts @Todate to a date for
                    // the ReginDate test, so yyyy-MM-dd keeps that cast unambiguous.
                    cmd.Parameters.Add("@Empid", SqlDbType.NVarChar).Value = eEmpId.ToString();
                    cmd.Parameters.Add("@FromDate", SqlDbType.NVarChar).Value = mNDate.ToString("yyyy-MM-dd");
                    cmd.Parameters.Add("@Todate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
                    // With no caller table, @temp loads every shift as result table 2. With a
                    // caller table, @temp is a one-column placeholder query, so the later tables
                    // keep their positions.
                    if (Allshift == null)
                    {
                        cmd.Parameters.Add("@temp", SqlDbType.NVarChar).Value = "Select * from Mst_shift ";
                    }
                    else
                    {
                        cmd.Parameters.Add("@temp", SqlDbType.NVarChar).Value = "select empid from mst_employee where empid=" + eEmpId.ToString();
                    }
                    // The day rows come one per DateOffice in the range in ascending order, and
                    // the dates are compared as yyyyMMdd text. Sms1, Sms2, Sms3 and latesms1
                    // record which notices were already sent. Out2 lets the next auto-shift day
                    // find the previous out time.
                    string attendanceQuery = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + eEmpId.ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    cmd.Parameters.Add("@temp1", SqlDbType.NVarChar).Value = attendanceQuery;
                    // Empid in Mst_Holiday is text that can list several ids, and here it is
                    // matched loosely with LIKE. The exact per-employee check is made for each day
                    // further down.
                    cmd.Parameters.Add("@temp2", SqlDbType.NVarChar).Value = "Select  convert(char(8),holidaydate,112)   as holidayDate,Empid,IsAdjustment  from  dbo.Mst_Holiday Where  cast(Empid as nvarchar(max)) like '%" + eEmpId.ToString() + "%'  and convert(char(8),holidaydate,112)  between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "' ";
                    // @temp3 selects the Paid flag of leaves whose from date and to date both fall
                    // inside the range.
                    string leaveQuery = "SELECT  Paid  FROM Mst_LeaveApplication a JOIN Mst_LeaveType b ON b.LeaveTypeId = a.LeaveId WHERE CONVERT(char(10), a.FromDate, 112)  between  '" + mNDate.ToString("yyyyMMdd") + "'   AND '" + MxDate.ToString("yyyyMMdd") + "'   and CONVERT(char(10), a.Todate, 112)  between  '" + mNDate.ToString("yyyyMMdd") + "'   AND '" + MxDate.ToString("yyyyMMdd") + "' and a.EmpId=" + eEmpId + "  ";
                    cmd.Parameters.Add("@temp3", SqlDbType.NVarChar).Value = leaveQuery;
                    conn.Open();
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    DataSet ds = new DataSet();
                    // Fill adds one DataTable to ds for each result set the procedure returns, in
                    // the order they are returned.
                    adapter.Fill(ds);
                    // Tables 0 to 4 are the employee row, Sms_Api, the shift result, the day rows
                    // from @temp1 and the holidays from @temp2.
                    dbo_Data = ds.Tables[0];
                    smsApi = ds.Tables[1];
                    // Result table 2 becomes the shift master only when the caller passed none.
                    // With a caller table, table 2 holds the placeholder empid row and is left
                    // alone.
                    if (Allshift == null)
                    {
                        Allshift = ds.Tables[2];
                    }
                    dTable = ds.Tables[3];
                    holidayTable = ds.Tables[4];
                    conn.Close();
                }
            }
            // An empty employee result, from an unknown id or a ReginDate before the range end,
            // means no day is processed and only the disposals run.
            if (dbo_Data.Rows.Count > 0)
            {
                bool LunchDeductAccordingtopunch = false;
                try
                {
                    // The policy's cl column comes back aliased as ShortLeave, and a value of 1
                    // turns on machine-split punch reading. The first punch then comes from In
                    // machines and the last from Out machines. This local flag is separate from
                    // the shift's LunchDeductAccordingtopunch column, which is copied into
                    // dbo_Data later.
                    LunchDeductAccordingtopunch = dbo_Data.Rows[0]["ShortLeave"].ToString() == "1";
                }
                catch (Exception)
                { }
                if (Allshift == null)
                {
                    try
                    {
                        if (dbo_Data.Rows[0]["IsAutoShift"].ToString() == "True")
                        {
                            shiftTable = Database.ExecuteTextDataTable(con, "select * from mst_shift where ShiftId  in(" + dbo_Data.Rows[0]["Auto_Shifts"].ToString() + ")");
                        }
                        else
                        {
                            shiftTable = Database.ExecuteTextDataTable(con, "Select * from mst_shift  ");
                        }
                    }
                    catch (Exception ex)
                    {
                        // When a newer shift column is missing, it is added with a default value
                        // and the employee row is read again. shiftTable stays null on this path.
                        if (ex.Message.ToString().Contains("Invalid column name 'LunchDeductAccordingtopunch'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "alter table   mst_shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                                Database.ExecuteText(con, "update    mst_shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                            }
                            catch (Exception) { }
                            dbo_Data = Database.ExecuteTextDataTable(con, empQuery);
                        }
                        if (ex.Message.ToString().Contains("Invalid column name 'MaxEarlyComming2'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                                Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
                            }
                            catch (Exception) { }
                            dbo_Data = Database.ExecuteTextDataTable(con, empQuery);
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Auto_Shifts is a comma-separated list of ShiftIds placed inside an IN
                        // filter, so only those shifts compete in the nearest-start match for each
                        // day.
                        if (dbo_Data.Rows[0]["IsAutoShift"].ToString() == "True")
                        {
                            // CopyToDataTable throws when no shift matches. The catch then leaves
                            // shiftTable null.
                            shiftTable = Allshift.Select("ShiftId  in(" + dbo_Data.Rows[0]["Auto_Shifts"].ToString() + ")").CopyToDataTable();
                        }
                        else
                        {
                            // Non-auto employees keep the whole table as candidates, and the day's
                            // shift code picks one of them.
                            shiftTable = Allshift;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.ToString().Contains("Invalid column name 'LunchDeductAccordingtopunch'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "alter table   mst_shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                                Database.ExecuteText(con, "update    mst_shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                            }
                            catch (Exception) { }
                            dbo_Data = Database.ExecuteTextDataTable(con, empQuery);
                        }
                        if (ex.Message.ToString().Contains("Invalid column name 'MaxEarlyComming2'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                                Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
                            }
                            catch (Exception) { }
                            dbo_Data = Database.ExecuteTextDataTable(con, empQuery);
                        }
                    }
                }

                // One pass runs for each day row in date order. The per-day values are declared
                // outside the loop, so each pass resets them first, and none of them carries over
                // from the day before.
                for (int j = 0; j <= dTable.Rows.Count - 1; j++)
                {
                    // ////////Reset Declared Variables///////////
                    int Minpresent = dTable.Rows[j]["Sms1"].ToString() == "1" ? 1 : 0;
                    int FillPunc = dTable.Rows[j]["Sms2"].ToString() == "1" ? 1 : 0;
                    int TheInsms = dTable.Rows[j]["latesms1"].ToString() == "1" ? 1 : 0;
                    int ThreefourthHrs = 0;
                    // timeaskvalue receives the minutes of an hourly ("Three Fourth") leave, taken
                    // from its StartTime and EndTime. Those minutes come off the hours worked at
                    // the end of the day.
                    long timeaskvalue = 0;
                    string inPunchId = "";
                    string outPunchId = "";
                    // remarkcheck receives the largest remark text among the window's punches. It
                    // is cut to 40 characters when longer than 45 and added to the day's remark
                    // near the end.
                    string remarkcheck = "";
                    in1 = "null"; in2 = "null"; out1 = "null"; out2 = "null"; shiftStartAt = "null"; shiftEndAt = "null"; LunchStart = "null";
                    inmanual = "N"; in2manual = "N"; outmanual = "N"; out2manual = "N"; Status = "A";
                    ExcessLunch = 0; OTmin = 0; OstayMin = 0; OTAmnt = 0;
                    Elyarrvl = 0; Elydept = 0; Lytarrvl = 0; LunchEarly = 0; LunchLate = 0; losstothepolicy = 0;
                    LeaveValue = 0.0; PresentValue = 0.0; AbsentValue = 0.0; Holiday_Value = 0.0; Wo_Value = 0.0;
                    OutWorkDuration = 0;
                    TotMin = 0; EarlyDiff = 0; LateDiff = 0; OtLunchDeducted2 = 0; OtLunchDeducted = 0; timeleaveneed = 0; TotLunchHour2 = 0; LunchDuration = 0;
                    WorkingHours = 0;
                    notime = "";
                    dayRemark = "";

                    if (dTable.Rows.Count > 0)
                    {
                        // ShiftAttended takes priority. When it is present but blank, the planned
                        // Shift column is used instead, while a NULL ShiftAttended leaves the code
                        // empty.
                        shiftkind = dTable.Rows[j]["ShiftAttended"].ToString();
                        if (dTable.Rows[j]["ShiftAttended"] != DBNull.Value && dTable.Rows[j]["ShiftAttended"].ToString().Trim().Equals(""))
                        {
                            shiftkind = dTable.Rows[j]["Shift"].ToString();
                        }
                        shiftkind = shiftkind.Trim();
                    }

                    // DateOffice is parsed as the day's date, and every shift start, shift end and
                    // break time below is placed on this date.
                    mDate = DateTime.Parse(dTable.Rows[j]["DateOffice"].ToString());
                    // These codes name no working shift, so the timings come from the employee's
                    // assigned ShiftId instead.
                    if (shiftkind == "OFF" || shiftkind == "IGN" || shiftkind == "WO")
                    {
                        shiftRows = shiftTable.Select("ShiftId='" + dbo_Data.Rows[0]["ShiftId"].ToString().Trim() + "'");
                    }
                    else
                    {
                        if (shiftTable.Rows.Count > 0)
                        {
                            try
                            {
                                // An unknown code leaves shiftRows empty, so shiftRows[0] throws. The catch
                                // then takes the employee's assigned ShiftId.
                                shiftRows = shiftTable.Select("Shiftcode='" + shiftkind + "'");
                                if (shiftkind.Trim() == "OFF")
                                {
                                    shiftRows = shiftTable.Select("ShiftId='" + dbo_Data.Rows[0]["ShiftId"].ToString().Trim() + "'");
                                    string assignedShiftCode = shiftRows[0]["ShiftCode"].ToString();
                                }
                                // DataTable.Select compares text without regard to case by
                                // default, so this step copies the code as the shift table spells
                                // it.
                                shiftkind = shiftRows[0]["Shiftcode"].ToString();
                            }
                            catch (Exception)
                            { shiftRows = shiftTable.Select("ShiftId='" + dbo_Data.Rows[0]["ShiftId"].ToString().Trim() + "'"); }
                        }
                    }
                    string grup = "";
                    int firstPunchMinutes = 0;

                    // For auto-shift employees, the day's shift is chosen again from the punches.
                    // The candidate whose start, in minutes after midnight, lies nearest the first
                    // punch of the day wins.
                    if (dbo_Data.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        shiftRows = shiftTable.Select("Shiftcode='" + dbo_Data.Rows[0]["ShiftId"].ToString().Trim() + "'");

                        // startMinutes[k] is the start of shiftTable row k counted in minutes
                        // after midnight, so 09:30 gives 570. The shared index lets a chosen start
                        // be traced back to its row.
                        int[] startMinutes = new int[shiftTable.Rows.Count];
                        for (int valt = 0; valt <= shiftTable.Rows.Count - 1; valt++)
                        {
                            string startTime = CommonFunctions.FmtTime(shiftTable.Rows[valt]["StartTime"].ToString());
                            startMinutes[valt] = TimeSpan.Parse(startTime).Hours * 60 + TimeSpan.Parse(startTime).Minutes;
                        }

                        DateTime prevday = mDate;
                        prevday = prevday.AddDays(-1);
                        DataTable lunchout = null;
                        string mtime = "";
                        // The first day reads the previous day's earliest Out2 from the database.
                        // Later days take Out2 from the previous dTable row, which is refreshed in
                        // memory after each day is computed.
                        if (j == 0)
                        {
                            lunchout = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + prevday.ToString("yyyyMMdd") + "'  and  Empid=" + dbo_Data.Rows[0]["Empid"].ToString());
                            if (lunchout.Rows[0]["Out2"] != DBNull.Value)
                            {
                                var previousOut = DateTime.Parse(lunchout.Rows[0]["Out2"].ToString());
                                // The seconds are forced to 59, so the strict "after" test below
                                // also skips any punch in the same minute as the previous out.
                                mtime = previousOut.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            if (dTable.Rows[j - 1]["Out2"] != DBNull.Value)
                            {
                                var previousOut = DateTime.Parse(dTable.Rows[j - 1]["Out2"].ToString());
                                mtime = previousOut.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        DataTable mintmtime = null;

                        // In machine-split mode, only punches from In machines can count as the
                        // first punch of the day.
                        if (LunchDeductAccordingtopunch)
                        {
                            grup = "  and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in('In') )";
                        }
                        // mtime is set only when a previous out exists, and its formatted text is
                        // far longer than 10 characters, so this test means "a previous out was
                        // found".
                        if (mtime.Length > 10)
                        {
                            try
                            {
                                // prevOutFilter is appended to every punch query for this day. It is
                                // cleared only at the end of the pass.
                                prevOutFilter = "and  punchdatetime>  '" + mtime + "'";

                                mintmtime = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and  convert(char(10),punchdatetime,112) ='" + mDate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + mtime + "'" + grup);
                            }
                            catch (Exception)
                            {
                                // When the bounded query fails, the first punch is taken from the
                                // whole day without the previous-out bound. prevOutFilter, already
                                // set above, still narrows the later punch queries.
                                mintmtime = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + mDate.Date.ToString("yyyyMMdd") + "' " + grup);
                            }
                        }
                        else
                        {
                            mintmtime = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + mDate.Date.ToString("yyyyMMdd") + "'" + grup);
                        }

                        if (mintmtime.Rows.Count > 0 && mintmtime.Rows[0]["intime"].ToString().Length > 1)
                        {
                            // When the day has no punch, firstPunchMinutes stays 0, so the shift starting
                            // nearest to midnight is chosen.
                            firstPunchMinutes = TimeSpan.Parse(mintmtime.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(mintmtime.Rows[0]["intime"].ToString()).Minutes;
                        }
                        // in1 and out1 are cleared again before the day's punches are read for the
                        // chosen shift.
                        in1 = "null";
                        out1 = "null";
                        try
                        {
                            // On OFF days the nearest shift supplies only the timings, and
                            // shiftkind stays OFF so the week-off rules still apply.
                            if (shiftkind.Trim() == "OFF")
                            {
                                int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                // The value ClosestTo picks is traced back to a row with
                                // Array.IndexOf, which returns the first row holding that start.
                                // Two shifts with the same start therefore resolve to the earlier
                                // row.
                                int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                string closestShiftCode = shiftTable.Rows[closestIndex]["ShiftCode"].ToString();
                                shiftRows = shiftTable.Select("Shiftcode='" + closestShiftCode + "'");
                            }
                            else
                            {
                                try
                                {
                                    int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                    int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                    string closestShiftCode = shiftTable.Rows[closestIndex]["ShiftCode"].ToString();
                                    // On other days shiftkind becomes the chosen code, and that
                                    // code is written to ShiftAttended in the final update.
                                    shiftkind = closestShiftCode.Trim();
                                    shiftRows = shiftTable.Select("Shiftcode='" + closestShiftCode + "'");
                                }
                                catch (Exception)
                                {
                                    // If choosing by nearest start fails, the day's own code is
                                    // looked up instead.
                                    shiftRows = shiftTable.Select("Shiftcode='" + shiftkind + "'");
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // By the end of the timing step, Shiftin and Shiftupl hold Break2Begun and
                    // Break2End as clock text. The hours modes 2 and 3 use them as minute offsets
                    // that widen the break 1 punch search.
                    string Shiftin = "00:00";
                    string Shiftupl = "00:00";
                    if (shiftTable.Rows.Count > 0)
                    {
                        try
                        {
                            // The shift's two lunch options are copied into the employee row, so
                            // the hours branches read them from one place. A missing column sets
                            // them to "0".
                            dbo_Data.Rows[0]["LunchDeduct_lunchbreakexceeds"] = shiftRows[0]["LunchDeduct_lunchbreakexceeds"].ToString();
                        }
                        catch (Exception)
                        {
                            dbo_Data.Rows[0]["LunchDeduct_lunchbreakexceeds"] = "0";
                        }
                        try
                        {
                            dbo_Data.Rows[0]["LunchDeductAccordingtopunch"] = shiftRows[0]["LunchDeductAccordingtopunch"].ToString();
                        }
                        catch (Exception)
                        {
                            dbo_Data.Rows[0]["LunchDeductAccordingtopunch"] = "0";
                        }

                        string dataval = shiftRows[0]["ShiftCode"].ToString();
                        // DuplidatePunchMin is copied the same way. The single-pair check reads it
                        // from dbo_Data, while the hours mode 1 reads it from shiftRows.
                        dbo_Data.Rows[0]["DuplidatePunchMin"] = shiftRows[0]["DuplidatePunchMin"].ToString();
                        notime = CommonFunctions.FmtTime(shiftRows[0]["StartTime"].ToString());

                        string shiftStart = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();
                        // windowStart starts as the shift start. It is then moved back by MaxEarlyComming
                        // and becomes the start of the punch window.
                        windowStart = DateTime.Parse(shiftStart);

                        // shiftStartAt keeps the plain shift start as "yyyy-MM-dd HH:mm" text.
                        // Later steps measure early and late arrival against it and cut fixed
                        // positions from it.
                        shiftStartAt = shiftStart;

                        notime = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming"].ToString());
                        // FmtTime output is read as HH:mm by position, hours at 0–1 and minutes at
                        // 3–4. With start 09:00 and MaxEarlyComming 01:30, windowStart becomes 07:30.
                        windowStart = windowStart.AddHours(-Double.Parse(notime.ToString().Trim().Substring(0, 2)));
                        windowStart = windowStart.AddMinutes(-Double.Parse(notime.ToString().Trim().Substring(3, 2)));
                        notime = CommonFunctions.FmtTime(shiftRows[0]["EndTime"].ToString());

                        OfficeTimeEnd = DateTime.Parse(mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString());

                        // Shift times are stored as decimal numbers, so an end smaller than the
                        // start marks a shift that crosses midnight. For example, a start of 22.00
                        // with an end of 6.00 moves the end to the next day.
                        if (decimal.Parse(shiftRows[0]["EndTime"].ToString()) < decimal.Parse(shiftRows[0]["StartTime"].ToString()))
                        {
                            OfficeTimeEnd = OfficeTimeEnd.AddDays(1);
                        }
                        // shiftEndAt keeps the plain shift end, before any late-going allowance is
                        // added.
                        shiftEndAt = OfficeTimeEnd.ToString("yyyy-MM-dd HH:mm:ss");

                        notime = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing"].ToString());

                        // MaxLateGoing lets the window run past the shift end. With an end of
                        // 18:00 and an allowance of 02:00, punches up to 20:00 still count for
                        // this day.
                        OfficeTimeEnd = OfficeTimeEnd.AddHours(Double.Parse(notime.ToString().Trim().Substring(0, 2)));

                        OfficeTimeEnd = OfficeTimeEnd.AddMinutes(Double.Parse(notime.ToString().Trim().Substring(3, 2)));

                        // Checking if the start of the office is on the next day
                        if (OfficeTimeEnd < windowStart)
                        {
                            OfficeTimeEnd = OfficeTimeEnd.AddDays(1);
                        }
                        //working Hours Calculation /////
                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
                        LunchStart = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();
                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
                        LunchEnd = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();
                        // A break that crosses midnight has its end moved to the next day, so its
                        // length stays positive.
                        if (decimal.Parse(shiftRows[0]["Break1End"].ToString()) < decimal.Parse(shiftRows[0]["Break1Begun"].ToString()))
                        {
                            LunchEnd = DateTime.Parse(LunchEnd).AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        // TotLunchHour2 and LunchDuration get the scheduled break 1 length, for
                        // example 45 minutes for 13:00 to 13:45.
                        TotLunchHour2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(LunchStart), DateTime.Parse(LunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

                        LunchDuration = TotLunchHour2;

                        // GetTotMin turns each stored break duration into the minutes that are
                        // added here to form the least break charge.
                        timeleaveneed = CommonFunctions.GetTotMin(shiftRows[0]["Break1Duration"].ToString().Trim());
                        timeleaveneed += CommonFunctions.GetTotMin(shiftRows[0]["Break2Duration"].ToString().Trim());
                        // Calculate For TotalHour Taken For Work per day

                        TotMin = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftStartAt), DateTime.Parse(shiftEndAt), FirstDayOfWeek.System, FirstWeekOfYear.System);

                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
                        LunchStart = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();

                        break1WindowStart = DateTime.Parse(LunchStart);
                        try
                        {
                            // The stored allowance may use ':' or '.', so ':' becomes '.' before
                            // FmtTime formats it. If that fails, the catch writes 0.0 into both
                            // break allowances on every shift row and uses 00:00 for this day.
                            notime = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            shiftRows[0]["MaxEarlyComming2"] = "0.00";
                            Database.ExecuteText(con, "update  Mst_Shift  set  MaxEarlyComming2=0.0 ,MaxLateGoing2=0.0 ");
                            notime = CommonFunctions.FmtTime("0.00");
                        }
                        // break1WindowStart is the break start moved earlier by MaxEarlyComming2.
                        break1WindowStart = break1WindowStart.AddHours(-Double.Parse(notime.ToString().Trim().Substring(0, 2)));
                        break1WindowStart = break1WindowStart.AddMinutes(-Double.Parse(notime.ToString().Trim().Substring(3, 2)));

                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
                        LunchEnd = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();

                        // break1WindowEnd starts at the plain break 1 end on the day's date before
                        // the late allowance is added.
                        break1WindowEnd = DateTime.Parse(LunchEnd);
                        try
                        {
                            notime = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            notime = CommonFunctions.FmtTime("0.00");
                        }

                        // break1WindowEnd is the break end moved later by MaxLateGoing2.
                        break1WindowEnd = break1WindowEnd.AddHours(Double.Parse(notime.ToString().Trim().Substring(0, 2)));
                        break1WindowEnd = break1WindowEnd.AddMinutes(Double.Parse(notime.ToString().Trim().Substring(3, 2)));

                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break2Begun"].ToString());

                        // Shiftin takes the break 2 start in clock form. The lunch-window searches
                        // later read it as a minute count.
                        Shiftin = notime;

                        LunchStart = mDate.Date.ToString("yyyy-MM-dd") + " " + notime.ToString();
                        break2WindowStart = DateTime.Parse(LunchStart);
                        try
                        {
                            notime = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            notime = CommonFunctions.FmtTime("0.00");
                        }

                        // From here on, LunchStart and LunchEnd hold the widened break 1 bounds as
                        // HH:mm rather than the raw break times. The hours branches and the
                        // LunchStartTime and LunchEndTime columns use these values.
                        LunchStart = break1WindowStart.ToString("HH:mm");
                        LunchEnd = break1WindowEnd.ToString("HH:mm");
                        break2WindowStart = break2WindowStart.AddHours(-Double.Parse(notime.ToString().Trim().Substring(0, 2)));
                        break2WindowStart = break2WindowStart.AddMinutes(-Double.Parse(notime.ToString().Trim().Substring(3, 2)));

                        notime = CommonFunctions.FmtTime(shiftRows[0]["Break2End"].ToString());
                        // Shiftupl takes the break 2 end in clock form, and the lunch-window
                        // searches read it as minutes to add after the widened break end.
                        Shiftupl = notime;

                        try
                        {
                            notime = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            notime = CommonFunctions.FmtTime("0.00");
                            shiftRows[0]["MaxLateGoing2"] = "0.00";
                        }
                    }
                    DataTable inOutPunch = null;
                    // In machine-split mode, two aggregate queries cover the window, one over In
                    // machines and one over Out machines. They are merged into inOutPunch, so
                    // intime is the first In punch and outtime the last Out punch that comes after
                    // it.
                    if (LunchDeductAccordingtopunch)
                    {
                        inOutPunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,max(punchdatetime) as outtime, max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + prevOutFilter + "   and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in('In') )");
                        DataTable outMachinePunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,  max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + prevOutFilter + "  and MachineNo in (select  Distinct  MachineNo  from mst_machineType1 where in_Out in ('Out'))");

                        if (inOutPunch.Rows[0]["intime"] != DBNull.Value && inOutPunch.Rows[0]["outtime"] != DBNull.Value)
                        {
                            // The In query's latest punch is dropped, so an out time can come only
                            // from an Out machine.
                            inOutPunch.Rows[0]["outtime"] = DBNull.Value;
                        }
                        if (outMachinePunch.Rows[0]["intime"] != DBNull.Value && outMachinePunch.Rows[0]["outtime"] != DBNull.Value && inOutPunch.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(inOutPunch.Rows[0]["intime"].ToString()) >= DateTime.Parse(outMachinePunch.Rows[0]["outtime"].ToString()))
                        {
                            // An In-machine time that is not before the last Out-machine punch is
                            // cleared, so the out time is taken on its own.
                            inOutPunch.Rows[0]["intime"] = DBNull.Value;
                        }

                        // When the first In punch comes before the last Out punch, that Out punch
                        // becomes the day's out time.
                        if ((inOutPunch.Rows[0]["intime"] != DBNull.Value && outMachinePunch.Rows[0]["outtime"] != DBNull.Value) && (DateTime.Parse(inOutPunch.Rows[0]["intime"].ToString()) < DateTime.Parse(outMachinePunch.Rows[0]["outtime"].ToString())))
                        {
                            inOutPunch.Rows[0]["outtime"] = outMachinePunch.Rows[0]["outtime"];
                        }

                        // With no usable In punch, the last Out punch still supplies an out time,
                        // and the day is later marked as a missed punch.
                        if ((inOutPunch.Rows[0]["intime"] == DBNull.Value && outMachinePunch.Rows[0]["outtime"] != DBNull.Value))
                        {
                            inOutPunch.Rows[0]["outtime"] = outMachinePunch.Rows[0]["outtime"];
                        }
                    }
                    else if (dbo_Data.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        // Both of the remaining queries add prevOutFilter, which has text only on
                        // auto-shift days. Any other day reads the whole window.
                        inOutPunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + prevOutFilter);
                    }
                    else
                    {
                        inOutPunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + prevOutFilter);
                    }
                    try
                    {
                        string sqlNull = "NULL";
                        partrecord = "";

                        // Punch1 to Punch16 are cleared first, so a rerun that finds fewer punches
                        // leaves no stale values in the higher columns.
                        Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + sqlNull + ",Punch2=" + sqlNull + " ,Punch3=" + sqlNull + " ,Punch4=" + sqlNull + ",Punch5=" + sqlNull + " ,Punch6=" + sqlNull + ",Punch7=" + sqlNull + ",Punch8=" + sqlNull + "  ,Punch9=" + sqlNull + ",Punch10=" + sqlNull + " ,Punch11=" + sqlNull + " ,Punch12=" + sqlNull + " ,Punch13=" + sqlNull + ",Punch14=" + sqlNull + " ,Punch15=" + sqlNull + " ,Punch16=" + sqlNull + "        where RowId=" + dTable.Rows[j]["RowId"]);
                        if (inOutPunch.Rows[0]["intime"] != DBNull.Value)
                        {
                            // dtwk lists each distinct punch time in the window in order, after
                            // the previous-out bound. It feeds both the punch columns and
                            // partrecord.
                            DataTable dtwk = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + prevOutFilter + " order by  punchdatetime");
                            string punchUpdateSql = "";
                            if (dtwk.Rows.Count > 0)
                            {
                                // Neighbouring punches closer together than DuplidatePunchMin are
                                // merged. The later one is removed and the same index is checked
                                // again, so a burst collapses to its first punch. With 00:02, the
                                // punches 09:00, 09:01, 09:02 become 09:00 and 09:02, because
                                // 09:02 minus 09:00 is 2, which is not below 2.
                                for (int i1 = 0; i1 < dtwk.Rows.Count - 1; i1++)
                                {
                                    try
                                    {
                                        string duplicateWindow = "";
                                        try
                                        {
                                            // DuplidatePunchMin is stored as h.mm. Swapping '.'
                                            // for ':' lets TimeSpan.Parse read 0.02 as two
                                            // minutes.
                                            duplicateWindow = dbo_Data.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicateWindow = "00:01";
                                        }
                                        TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(dtwk.Rows[i1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(dtwk.Rows[i1 + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan mincheck = TimeSpan.Parse(duplicateWindow);
                                        int windowMinutes = mincheck.Hours * 60 + mincheck.Minutes;
                                        int checkinmin = punchTime.Hours * 60 + punchTime.Minutes;
                                        int minpun = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                        // The difference is in clock minutes. A pair that crosses
                                        // midnight gives a negative difference and both punches
                                        // are kept.
                                        if (((minpun - checkinmin) < (windowMinutes)) && (minpun - checkinmin) > -1)
                                        {
                                            DataRow deleteitem = dtwk.Rows[i1 + 1];
                                            dtwk.Rows.Remove(deleteitem);
                                            dtwk.AcceptChanges();
                                            i1--;
                                        }
                                    }
                                    catch (Exception) { }
                                }

                                string mvalue = " Update Tran_Attendance Set ";

                                for (int t = 0; t <= dtwk.Rows.Count - 1; t++)
                                {
                                    partrecord = partrecord + DateTime.Parse(dtwk.Rows[t]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                    // Only 16 punch columns exist. With more than 16 punches, the
                                    // first 15 are stored and the 16th column gets the last punch,
                                    // so the day's final punch is still kept. partrecord lists
                                    // every punch either way.
                                    if (dtwk.Rows.Count > 16)
                                    {
                                        if (t < 15)
                                        {
                                            mvalue = mvalue + " punch" + (t + 1) + "='" + DateTime.Parse(dtwk.Rows[t]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                        else if (t == 15)
                                        {
                                            mvalue = mvalue + " punch" + (t + 1) + "='" + DateTime.Parse(dtwk.Rows[dtwk.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                    else
                                    {
                                        if (t < 16)
                                        {
                                            mvalue = mvalue + " punch" + (t + 1) + "='" + DateTime.Parse(dtwk.Rows[t]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                }
                                // The trailing comma of the SET list is removed before the WHERE
                                // clause is added.
                                punchUpdateSql = mvalue.Remove(mvalue.Length - 1, 1) + "  where RowId=" + dTable.Rows[j]["RowId"] + "  ";
                                punchUpdateSql = punchUpdateSql + " ";
                            }
                            Database.ExecuteText(con, punchUpdateSql);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    grup = "";
                    if (inOutPunch.Rows[0]["intime"] != DBNull.Value)
                    {
                        remarkcheck = inOutPunch.Rows[0]["remark1"].ToString();
                        if (remarkcheck.Length > 45)
                        {
                            remarkcheck = remarkcheck.Substring(0, 40);
                        }
                        // in1 is the earliest punch in the window at minute precision, as
                        // "yyyy-MM-dd HH:mm".
                        in1 = DateTime.Parse(inOutPunch.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm");

                        // In machine-split mode, an In punch with no Out punch is copied into
                        // outtime, so the equal-times test below marks the day as a missed punch.
                        if (LunchDeductAccordingtopunch && ((inOutPunch.Rows[0]["outtime"].ToString() == "") && inOutPunch.Rows[0]["intime"].ToString().Length > 10))
                        {
                            inOutPunch.Rows[0]["outtime"] = inOutPunch.Rows[0]["intime"].ToString();
                        }
                        // Equal first and last punches mean only one punch was found. out1 stays
                        // null and the remark becomes Mis Punch.
                        if (DateTime.Parse(inOutPunch.Rows[0]["intime"].ToString()) != DateTime.Parse(inOutPunch.Rows[0]["outtime"].ToString()))
                        {
                            out1 = DateTime.Parse(inOutPunch.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");

                            // Only clock minutes are compared. When the last punch falls within
                            // DuplidatePunchMin of the first, it counts as a repeat of the in
                            // punch. With 00:02, an in at 09:00 and an out at 09:01 give no out
                            // and Mis Punch. An out earlier on the clock than the in, as on an
                            // overnight shift, skips this test.
                            TimeSpan inClock = TimeSpan.Parse(in1.Substring(11, 5));
                            TimeSpan outClock = TimeSpan.Parse(out1.Substring(11, 5));
                            if (!(outClock < inClock))
                            {
                                TimeSpan dupmin = TimeSpan.Parse(dbo_Data.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":"));
                                int inMinutes; int duplicateMinutes = (dupmin.Hours * 60 + dupmin.Minutes); inMinutes = inClock.Hours * 60 + inClock.Minutes;
                                if (((outClock.Hours * 60 + outClock.Minutes)) - inMinutes <= duplicateMinutes)
                                {
                                    out1 = "null";
                                    dayRemark = "Mis Punch";
                                }
                            }
                        }
                        else
                        { out1 = "null"; dayRemark = "Mis Punch"; }
                    }
                    // In machine-split mode, an out punch with no in punch is kept as the out
                    // time, in1 stays null and the remark becomes Mis Punch.
                    if (LunchDeductAccordingtopunch && (inOutPunch.Rows[0]["intime"] == DBNull.Value && inOutPunch.Rows[0]["outtime"] != DBNull.Value))
                    {
                        remarkcheck = inOutPunch.Rows[0]["remark1"].ToString();
                        if (remarkcheck.Length > 45)
                        {
                            remarkcheck = remarkcheck.Substring(0, 40);
                        }
                        out1 = DateTime.Parse(inOutPunch.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                        in1 = "null";
                        dayRemark = "Mis Punch";
                    }
                    // With no second in punch, the last punch moves from out1 to out2, and every
                    // later step reads out2 as the day's out time. out1 is left null.
                    if ((out2 == "null" && out1 != "null") && in2 == "null")
                    {
                        out2 = out1;
                        out1 = "null";
                    }
                    // wmin holds the break minutes to subtract in hours modes 2 and 3.
                    int wmin = 0;
                    string parent_shift = "";
                    // parent_shift is the matched shift's WorkHrCalc. All four branches read the
                    // same two columns from shiftRows[0]. With an empty shiftTable it stays empty,
                    // and none of the three hours modes below runs.
                    if (dbo_Data.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        if (shiftkind.Trim() == "OFF")
                        {
                            if (shiftTable.Rows.Count > 0)
                            {
                                parent_shift = shiftRows[0]["WorkHrCalc"].ToString();
                                string duplicatePunchMin = shiftRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {
                            if (shiftTable.Rows.Count > 0)
                            {
                                parent_shift = shiftRows[0]["WorkHrCalc"].ToString();
                                string duplicatePunchMin = shiftRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                    }
                    else
                    {
                        if (shiftkind.Trim() == "OFF")
                        {
                            if (shiftTable.Rows.Count > 0)
                            {
                                parent_shift = shiftRows[0]["WorkHrCalc"].ToString();
                                string duplicatePunchMin = shiftRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {
                            if (shiftTable.Rows.Count > 0)
                            {
                                parent_shift = shiftRows[0]["WorkHrCalc"].ToString();
                                string duplicatePunchMin = shiftRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                    }

                    // Requiredpunch 0 or 1 fills missing punches from the schedule. A day without
                    // an in punch gets the whole shift. An in punch without an out gets the shift
                    // end, but a lone punch after the shift end becomes the out, and the shift
                    // start becomes the in.
                    if (dbo_Data.Rows[i]["Requiredpunch"].ToString().Trim().Equals("0") || dbo_Data.Rows[i]["Requiredpunch"].ToString().Trim().Equals("1"))
                    {
                        if (in1 == "null")
                        {
                            in1 = shiftStartAt;
                            out2 = shiftEndAt;
                        }
                        if (in1 != "null" && out2 == "null")
                        {
                            if (DateTime.Parse(in1) > DateTime.Parse(shiftEndAt))
                            {
                                out2 = in1;
                                in1 = shiftStartAt;
                            }
                            else
                            {
                                out2 = shiftEndAt;
                            }
                        }
                    }
                    // Mode 1 reads the window's punches again, without the previous-out bound,
                    // removes near-duplicates as above and adds up the minutes of each pair: first
                    // to second, third to fourth, and so on. For 09:00, 13:00, 13:30 and 18:00
                    // that is 240 plus 270, giving 510. With an odd count, the last punch has no
                    // partner and adds nothing.
                    if (parent_shift == "1")
                    {
                        try
                        {
                            long punchMinutes = 0;
                            DataTable windowPunches = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + OfficeTimeEnd.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ");
                            if (windowPunches.Rows.Count > 0)
                            {
                                if (windowPunches.Rows.Count >= 2)
                                {
                                    for (int i1 = 0; i1 < windowPunches.Rows.Count - 1; i1++)
                                    {
                                        try
                                        {
                                            string duplicateWindow = "";
                                            try
                                            {
                                                duplicateWindow = shiftRows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                // If the column cannot be read, the catch writes
                                                // 0.02 into DuplidatePunchMin on every shift row and
                                                // uses a one-minute window for this day.
                                                Database.ExecuteText(con, "update Mst_Shift  set DuplidatePunchMin =0.02");
                                                duplicateWindow = "00:01";
                                                shiftRows[0]["DuplidatePunchMin"] = "0.02";
                                            }
                                            TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan mincheck = TimeSpan.Parse(duplicateWindow);
                                            int windowMinutes, checkinmin, minpun;
                                            windowMinutes = mincheck.Hours * 60 + mincheck.Minutes;
                                            checkinmin = punchTime.Hours * 60 + punchTime.Minutes;
                                            minpun = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                            if (((minpun - checkinmin) < (windowMinutes)) && (minpun - checkinmin) > -1)
                                            {
                                                DataRow deleteitem = windowPunches.Rows[i1 + 1];
                                                windowPunches.Rows.Remove(deleteitem);
                                                windowPunches.AcceptChanges();
                                                i1--;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    for (int i1 = 0; i1 < windowPunches.Rows.Count - 1; i1 += 2)
                                    {
                                        int windowMinutes, checkinmin, minpun;
                                        string duplicateWindow = "";
                                        try
                                        {
                                            duplicateWindow = shiftRows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicateWindow = "00:01";
                                        }
                                        TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan mincheck = TimeSpan.Parse(duplicateWindow);
                                        windowMinutes = mincheck.Hours * 60 + mincheck.Minutes;
                                        checkinmin = punchTime.Hours * 60 + punchTime.Minutes;
                                        minpun = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                        if (((minpun - checkinmin) < (windowMinutes)) && (minpun - checkinmin) > 0)
                                        {
                                            punchMinutes += DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(windowPunches.Rows[i1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(windowPunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            i1 = i1 + 1;
                                        }
                                        else
                                        {
                                            punchMinutes += DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(windowPunches.Rows[i1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(windowPunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                    }
                                }
                            }
                            // Only the minutes inside punch pairs count, so time between pairs,
                            // such as a punched lunch, is left out without any separate lunch
                            // rule.
                            WorkingHours = punchMinutes;
                            WorkingHours += wmin;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Mode 3 takes the minutes from in1 to out2 and then removes a lunch charge.
                    if (parent_shift == "3")
                    {
                        if (out2 != "null" && in1 != "null")
                        {
                            try
                            {
                                WorkingHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        try
                        {
                            // With punch-based lunch on the shift, wmin starts as the widened
                            // break 1 length, and the punches around break 1 are then measured. A
                            // longer punched lunch charges only the minutes beyond the schedule; a
                            // shorter one charges the whole scheduled length. With 60 scheduled
                            // and 80 punched, 20 minutes are deducted.
                            if (dbo_Data.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
                            {
                                TimeSpan lunchStartTime = TimeSpan.Parse(LunchStart);
                                TimeSpan lunchEndTime = TimeSpan.Parse(LunchEnd);
                                wmin = lunchEndTime.Subtract(lunchStartTime).Hours * 60 + lunchEndTime.Subtract(lunchStartTime).Minutes;
                                int break2BeginMinutes = TimeSpan.Parse(Shiftin).Hours * 60 + TimeSpan.Parse(Shiftin).Minutes;
                                int break2EndMinutes = TimeSpan.Parse(Shiftupl).Hours * 60 + TimeSpan.Parse(Shiftupl).Minutes;
                                // The search runs from the widened break 1 start minus Break2Begun
                                // minutes, on the shift start date, to the widened break 1 end
                                // plus Break2End minutes, on the shift end date.
                                DateTime lunchTime = DateTime.Parse(shiftStartAt);

                                lunchTime = DateTime.Parse(lunchTime.ToString("yyyy-MM-dd") + " " + LunchStart);

                                DateTime lunchWindowStart = lunchTime.AddMinutes(-break2BeginMinutes);

                                lunchTime = DateTime.Parse(shiftEndAt);

                                lunchTime = DateTime.Parse(lunchTime.ToString("yyyy-MM-dd") + " " + LunchEnd);
                                DateTime lunchWindowEnd;
                                lunchWindowEnd = lunchTime.AddMinutes(break2EndMinutes);
                                DataTable dbtLunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + lunchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + lunchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
                                // At least two different punch times are needed. The earliest and
                                // latest in that span are taken as going out to lunch and coming
                                // back.
                                if (dbtLunch.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(dbtLunch.Rows[0]["intime"].ToString()) != DateTime.Parse(dbtLunch.Rows[0]["outtime"].ToString()))
                                {
                                    TimeSpan inlunch = TimeSpan.Parse(DateTime.Parse(dbtLunch.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                    TimeSpan outlunch = TimeSpan.Parse(DateTime.Parse(dbtLunch.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                    int lunchTaken = outlunch.Subtract(inlunch).Hours * 60 + outlunch.Subtract(inlunch).Minutes;
                                    if (lunchTaken > wmin)
                                    {
                                        wmin = lunchTaken - wmin;
                                    }
                                }
                                // The deduction is made only when it is positive and smaller than
                                // the hours, so this step cannot take WorkingHours below zero.
                                if (WorkingHours > wmin && wmin > 0)
                                {
                                    WorkingHours -= wmin;
                                }
                            }
                            else
                            {
                                // Without punch-based lunch, the whole widened break 1 length is
                                // deducted.
                                TimeSpan lunchStartTime = TimeSpan.Parse(LunchStart); TimeSpan lunchEndTime = TimeSpan.Parse(LunchEnd);
                                wmin = lunchEndTime.Subtract(lunchStartTime).Hours * 60 + lunchEndTime.Subtract(lunchStartTime).Minutes;
                                if (WorkingHours > wmin && wmin > 0)
                                {
                                    WorkingHours -= wmin;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Mode 2 takes in1 to out2 and deducts only when LunchDeduct_lunchbreakexceeds
                    // is 1 and the punched lunch runs past the schedule. Only the excess is
                    // charged: with 60 scheduled and 75 punched, 540 worked becomes 525.
                    if (parent_shift == "2")
                    {
                        if (out2 != "null" && in1 != "null")
                        {
                            try
                            {
                                WorkingHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        try
                        {
                            if (dbo_Data.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
                            {
                                TimeSpan lunchStartTime = TimeSpan.Parse(LunchStart);
                                TimeSpan lunchEndTime = TimeSpan.Parse(LunchEnd);
                                wmin = lunchEndTime.Subtract(lunchStartTime).Hours * 60 + lunchEndTime.Subtract(lunchStartTime).Minutes;
                                int break2BeginMinutes = TimeSpan.Parse(Shiftin).Hours * 60 + TimeSpan.Parse(Shiftin).Minutes;
                                int break2EndMinutes = TimeSpan.Parse(Shiftupl).Hours * 60 + TimeSpan.Parse(Shiftupl).Minutes;
                                DateTime lunchTime = DateTime.Parse(shiftStartAt);

                                lunchTime = DateTime.Parse(lunchTime.ToString("yyyy-MM-dd") + " " + LunchStart);

                                DateTime lunchWindowStart = lunchTime.AddMinutes(-break2BeginMinutes);

                                lunchTime = DateTime.Parse(shiftEndAt);

                                lunchTime = DateTime.Parse(lunchTime.ToString("yyyy-MM-dd") + " " + LunchEnd);
                                DateTime lunchWindowEnd;
                                lunchWindowEnd = lunchTime.AddMinutes(break2EndMinutes);
                                DataTable dbtLunch = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + lunchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + lunchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
                                if (dbtLunch.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(dbtLunch.Rows[0]["intime"].ToString()) != DateTime.Parse(dbtLunch.Rows[0]["outtime"].ToString()))
                                {
                                    TimeSpan inlunch = TimeSpan.Parse(DateTime.Parse(dbtLunch.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                    TimeSpan outlunch = TimeSpan.Parse(DateTime.Parse(dbtLunch.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                    int lunchTaken = outlunch.Subtract(inlunch).Hours * 60 + outlunch.Subtract(inlunch).Minutes;
                                    if (lunchTaken > wmin)
                                    {
                                        wmin = lunchTaken - wmin;
                                        if (WorkingHours > wmin && wmin > 0)
                                        {
                                            WorkingHours -= wmin;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // A week-off day gets Wo_Value 1 and status WO. With an in punch it becomes
                    // POW, and with both punches WorkingHours is measured again from in to out.
                    if (shiftkind == "OFF")// Week Off
                    {
                        Wo_Value = 1.0;
                        Status = "WO";
                        if (in1 != "null")
                        {
                            Status = "POW";
                            if (out2 != "null")
                            {
                                WorkingHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);

                                if (in2 != "null")
                                {
                                    TotLunchHour2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (TotLunchHour2 < timeleaveneed)
                                    {
                                        TotLunchHour2 = timeleaveneed;
                                    }
                                    WorkingHours -= TotLunchHour2;
                                }
                            }
                        }
                    }
                    else if (!((in1 == "null") && (out2 == "null")))
                    {
                        // A day with an in punch but no out is first marked fully present. The
                        // single-punch rule further down can still change that.
                        if ((in1 != "null") && (out2 == "null"))
                        {
                            Elyarrvl = 0;
                            Status = "P";
                            PresentValue = 1.0;
                            long minutesBeforeStart = 0;
                            if ((shiftkind != "IGN") || (shiftkind != "OFF"))
                            {
                                // The difference runs from in1 to the shift start, so a positive
                                // result counts minutes early and a negative one minutes late.
                                // With a 09:00 start, an 08:45 in gives Elyarrvl 15. A 09:20 in
                                // gives -20, which counts as Lytarrvl 20 only when 20 exceeds
                                // GetTotMin of LateHour.
                                minutesBeforeStart = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStartAt), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (minutesBeforeStart > 0)
                                {
                                    Elyarrvl = minutesBeforeStart;
                                }
                                else if (Math.Abs(minutesBeforeStart) > CommonFunctions.GetTotMin(dbo_Data.Rows[0]["LateHour"].ToString()))
                                {
                                    Lytarrvl = Math.Abs(minutesBeforeStart);
                                }
                            }
                        }
                        // For a full in and out day, only early arrival is taken at this point.
                        // Lateness is worked out in the overtime step and again after the quoting.
                        if ((out2 != "null") && (in1 != "null"))
                        {
                            long minutesBeforeStart = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStartAt), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                            if (minutesBeforeStart > 0)
                            {
                                Elyarrvl = minutesBeforeStart;
                            }
                            if (in2 != "null")
                            {
                                TotLunchHour2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (TotLunchHour2 < timeleaveneed)
                                {// If the Employee does not take sufficient Lunch Time or break time
                                    TotLunchHour2 = timeleaveneed;
                                }
                                WorkingHours -= TotLunchHour2;
                            }
                        }
                        try
                        {
                            string presentText = dbo_Data.Rows[0]["PresentDuration"].ToString();
                            string halfDayText = dbo_Data.Rows[0]["HalfDayWorkHour"].ToString();
                            string halfDayAbsentText = dbo_Data.Rows[0]["HalfDayAbsentHour"].ToString();
                            halfDayText = halfDayAbsentText;
                            // Policy hours are stored as h.mm. Replacing '.' with ':' lets
                            // TimeSpan.Parse read 8.30 as 8 hours 30 minutes, which is 510
                            // minutes.
                            halfDayText = halfDayText.Replace(".", ":");
                            string absentText = halfDayAbsentText.Replace(".", ":");
                            presentText = presentText.Replace(".", ":");
                            TimeSpan halfDaySpan = TimeSpan.Parse(halfDayText);
                            TimeSpan absentSpan = TimeSpan.Parse(absentText);
                            int absentMin = absentSpan.Hours * 60 + absentSpan.Minutes;
                            int halfDayMin = halfDaySpan.Hours * 60 + halfDaySpan.Minutes;
                            TimeSpan presentSpan = TimeSpan.Parse(presentText);
                            int presentMin = presentSpan.Hours * 60 + presentSpan.Minutes;
                            // These checks run in order, and a later one overrides an earlier one.
                            // With present 08:00 and absent 04:00: 500 minutes is P, 300 is P/2,
                            // 200 is A. Exactly 480 is P, because the half-day check uses <.
                            if (WorkingHours >= presentMin && shiftkind != "OFF")
                            {
                                Status = "P";
                                PresentValue = 1;
                                AbsentValue = 0;
                            }
                            if (WorkingHours < presentMin && presentMin >= halfDayMin && halfDayMin >= 0 && shiftkind != "OFF")
                            {
                                Status = "P/2";
                                PresentValue = 0.5;
                                AbsentValue = 0.5;
                            }
                            if (WorkingHours < absentMin && shiftkind != "OFF")
                            {
                                Status = "A";
                                PresentValue = 0;
                                AbsentValue = 1;
                            }
                            // An absent result drops any Mis Punch remark set earlier.
                            if (Status == "A")
                            {
                                dayRemark = "";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Exactly one of in1 and out2 holds a time. absentonsinglePunch 1 makes
                        // the day absent, 2 makes it half present, and any other value keeps it
                        // present with the remark MIS.
                        if (in1 != "null" && out2 == "null" || in1 == "null" && out2 != "null")
                        {
                            if (dbo_Data.Rows[0]["absentonsinglePunch"].ToString() == "1")
                            {
                                PresentValue = 0;
                                AbsentValue = 1;
                                Status = "A";
                                dayRemark = "Due to Single Punch";
                            }
                            else if (dbo_Data.Rows[0]["absentonsinglePunch"].ToString() == "2")
                            {
                                PresentValue = 0.5;
                                AbsentValue = 0.5;
                                Status = "P/2";
                                dayRemark = "Due to Single Punch";
                            }
                            else
                            {
                                Elyarrvl = 0;
                                Status = "P";
                                dayRemark = "MIS";
                                AbsentValue = 0;
                                PresentValue = 1;
                            }
                            long singleLate = 0;
                            // For single punches, lateness follows the same rule as above,
                            // measured from the one in punch.
                            if (shiftkind != "IGN" && in1 != "null")
                            {
                                singleLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStartAt), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (singleLate > 0)
                                {
                                    Elyarrvl = singleLate;
                                }
                                else if (Math.Abs(singleLate) > CommonFunctions.GetTotMin(dbo_Data.Rows[0]["LateHour"].ToString()))
                                {
                                    Lytarrvl = Math.Abs(singleLate);
                                }
                            }
                        }
                        else
                        {
                            if (out2 != "null" && in1 != "null")
                            {
                                if (in2 != "null")
                                {
                                    TotLunchHour2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (TotLunchHour2 < timeleaveneed)
                                    {
                                        TotLunchHour2 = timeleaveneed;
                                    }
                                }
                            }
                            // Lateness, early departure and overtime are worked out only when the
                            // hours reach GetTotMin of PresentDuration and the shift code is not
                            // IGN.
                            if (shiftkind != "IGN" && WorkingHours >= CommonFunctions.GetTotMin(dbo_Data.Rows[i]["PresentDuration"].ToString()))
                            {
                                if ((in2 != "null") && (out1 != "null") && (LunchStart != "null")) // to Check the Lunch Including the break for OT & 1.5 OT taken
                                {
                                    // LunchEarly counts minutes between out1 and the widened break
                                    // start, and LunchLate counts minutes between the widened
                                    // break end and in2. Excess lunch is any punched break beyond
                                    // LunchDuration.
                                    OtLunchDeducted = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(LunchStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (OtLunchDeducted > 0)
                                    {
                                        LunchEarly = OtLunchDeducted;
                                    }
                                    OtLunchDeducted2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(LunchEnd), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (OtLunchDeducted2 > 0)
                                    {
                                        LunchLate = OtLunchDeducted2;
                                    }
                                    if (TotLunchHour2 > LunchDuration)
                                    {
                                        ExcessLunch = TotLunchHour2 - LunchDuration;
                                    }
                                }

                                // The same early and late rule is applied to a full in and out
                                // day.
                                LateDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStartAt), FirstDayOfWeek.System, FirstWeekOfYear.System);

                                if (LateDiff > 0)
                                {
                                    Elyarrvl = LateDiff;
                                }
                                else if (Math.Abs(LateDiff) > CommonFunctions.GetTotMin(dbo_Data.Rows[i]["latehour"].ToString()))
                                {
                                    Lytarrvl = Math.Abs(LateDiff);
                                }
                                // Calculate Early for out
                                EarlyDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEndAt), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                // EarlyDiff runs from the plain shift end to the out time, so a
                                // negative value means leaving early. With an 18:00 end, a 17:40
                                // out gives -20, which counts as Elydept 20 only when 20 exceeds
                                // GetTotMin of EarlyHour.
                                if (EarlyDiff < 0 && Math.Abs(EarlyDiff) > CommonFunctions.GetTotMin(dbo_Data.Rows[i]["EarlyHour"].ToString()))
                                {
                                    Elydept = Math.Abs(EarlyDiff);
                                }
                                // otFormula 1 counts minutes past the plain shift end. Formula 2
                                // counts hours worked minus the scheduled length TotMin. Formula 3
                                // adds early arrival to the minutes past the end and subtracts
                                // excess lunch. For a 09:00 to 18:00 shift with an 08:45 in and a
                                // 19:00 out, formula 1 gives 60 and formula 3 gives 75. Negative
                                // results become 0.
                                if (dbo_Data.Rows[i]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                {
                                    if (dbo_Data.Rows[i]["otFormula"].ToString().Trim().Equals("1"))
                                    {
                                        OTmin = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEndAt), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    else if (dbo_Data.Rows[i]["otFormula"].ToString().Trim().Equals("2"))
                                    {
                                        OTmin = (WorkingHours - TotMin);
                                    }
                                    else if (dbo_Data.Rows[i]["otFormula"].ToString().Trim().Equals("3"))
                                    {
                                        OTmin = (Elyarrvl + (DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEndAt), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System))) - ExcessLunch;
                                    }
                                    if (OTmin < 0)
                                    {
                                        OTmin = 0;
                                    }
                                    // OTAmnt is OTmin times OTRate divided by 60, so the rate
                                    // applies per hour: 90 minutes at a rate of 120 gives 180.
                                    OTAmnt = (double.Parse(OTmin.ToString()) * (Double.Parse(dbo_Data.Rows[i]["otrate"].ToString()) / 60));
                                }
                            }
                        }
                    }

                    shiftStartSql = "";
                    shiftEndSql = "";
                    lunchStartSql = "";
                    lunchEndSql = "";
                    try
                    {
                        if (shiftkind.Trim() != "OFF")
                        {
                            // shiftStartAt and shiftEndAt are "yyyy-MM-dd HH:mm" text at this
                            // point, so fixed positions turn them into "MM/dd/yyyy HH:mm" for SQL.
                            // Both lunch values use the shift end date together with the widened
                            // break times.
                            shiftStartSql = shiftStartAt.Substring(5, 2) + "/" + shiftStartAt.Substring(8, 2) + "/" + shiftStartAt.Substring(0, 4) + " " + shiftStartAt.Substring(11, 5);
                            shiftEndSql = shiftEndAt.Substring(5, 2) + "/" + shiftEndAt.Substring(8, 2) + "/" + shiftEndAt.Substring(0, 4) + " " + shiftEndAt.Substring(11, 5);
                            lunchStartSql = shiftEndAt.Substring(5, 2) + "/" + shiftEndAt.Substring(8, 2) + "/" + shiftEndAt.Substring(0, 4) + "  " + LunchStart;
                            lunchEndSql = shiftEndAt.Substring(5, 2) + "/" + shiftEndAt.Substring(8, 2) + "/" + shiftEndAt.Substring(0, 4) + "  " + LunchEnd;

                            shiftStartSql = "'" + shiftStartSql + "'";
                            shiftEndSql = "'" + shiftEndSql + "'";
                            lunchStartSql = "'" + lunchStartSql + "'";
                            lunchEndSql = "'" + lunchEndSql + "'";
                        }
                        else
                        {
                            // OFF days store no shift or lunch times.
                            shiftStartSql = "null";
                            shiftEndSql = "null";
                            lunchStartSql = "null";
                            lunchEndSql = "null";
                        }
                    }
                    catch (Exception ex) { Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2266 ", ex.Message.ToString(), con); }

                    inTimeSql = "";
                    outTimeSql = "";
                    // in1 and out2 become quoted dates or SQL null. The later length tests on
                    // inTimeSql and outTimeSql only check whether a time is present.
                    if (in1 != "null")
                    {
                        inTimeSql = in1;
                        inTimeSql = "'" + inTimeSql + "'";
                    }
                    else
                    {
                        inTimeSql = "null";
                    }
                    if (out2 != "null")
                    {
                        outTimeSql = out2;
                        outTimeSql = "'" + outTimeSql + "'";
                    }
                    else
                    {
                        outTimeSql = "null";
                    }
                    // out1 is quoted only when it holds a date. The word null has 4 characters, so
                    // it is written as SQL NULL.
                    if (out1.Length > 5)
                    {
                        out1 = "'" + out1 + "'";
                    }
                    else
                    {
                        out1 = "null";
                    }
                    // A day with no leave, presence, holiday or week-off value is marked fully
                    // absent here. Later rules can still change that.
                    if (LeaveValue == 0.0 && PresentValue == 0.0 && Holiday_Value == 0.0 && Wo_Value == 0.0)
                    {
                        AbsentValue = 1;
                    }

                    // The total is taken here, so the changes made below to Lytarrvl and Elydept
                    // do not reach TotalLossHrs.
                    losstothepolicy = Lytarrvl + Elydept + LunchLate + LunchEarly;

                    // From here on, the text times carry their quotes, so each later Substring
                    // starts one place further on. In a quoted in1, the date sits at positions 1
                    // to 10 and the time at 12 to 16.
                    if (shiftStartAt != "null")
                    {
                        shiftStartAt = "'" + shiftStartAt + "'";
                    }
                    if (shiftEndAt != "null")
                    {
                        shiftEndAt = "'" + shiftEndAt + "'";
                    }
                    if (LunchStart != "null")
                    {
                        LunchStart = "'" + LunchStart + "'";
                    }
                    if (LunchEnd != "null")
                    {
                        LunchEnd = "'" + LunchEnd + "'";
                    }
                    if (in1 != "null")
                    {
                        in1 = "'" + in1 + "'";
                    }
                    if (in2 != "null")
                    {
                        in2 = "'" + in2 + "'";
                    }
                    if (out2 != "null")
                    {
                        out2 = "'" + out2 + "'";
                    }
                    // Lateness is worked out again from the quoted times, and any negative result
                    // is cut to 0. It is then kept only when it exceeds LateHour, converted as
                    // hours times 60 plus minutes, and otherwise it becomes 0. With a 09:00 start
                    // and a 09:25 in, a LateHour of 00:15 keeps 25 and a LateHour of 00:30 gives
                    // 0.
                    if (in1 != "null" && dayRemark.Trim() != "Due to Single Punch")
                    {
                        try
                        {
                            string shiftStartText = shiftStartAt.Substring(1, shiftStartAt.Length - 2);
                            string shiftStartTime = shiftStartAt.Substring(12, 5);
                            string inTime = in1.Substring(12, 5);
                            string inText = in1.Substring(1, in1.Length - 2);
                            string lateHourText = dbo_Data.Rows[0]["LateHour"].ToString().Replace(".", ":");
                            string earlyHourText = dbo_Data.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
                            // The whole LateHour in minutes is used. Only a LateHour of 00:00
                            // gives 0, which clears late arrival.
                            int lateHourMinutes = (int)TimeSpan.Parse(lateHourText).TotalMinutes;
                            int earlyHourMinutes = TimeSpan.Parse(earlyHourText).Minutes;
                            if (inText.Length > 10)
                            {
                                // The two parts are recombined as Hours times 60 plus Minutes. An
                                // early in gives negative parts, which the following check cuts to
                                // 0.
                                int lateMinutes = DateTime.Parse(inText).Subtract(DateTime.Parse(shiftStartText)).Minutes;
                                int lateHours = DateTime.Parse(inText).Subtract(DateTime.Parse(shiftStartText)).Hours;
                                if (lateHours > 0)
                                {
                                    lateHours *= 60;
                                }
                                Lytarrvl = lateMinutes + lateHours;
                                if (Lytarrvl < 0)
                                {
                                    Lytarrvl = 0;
                                }
                            }
                            if (lateHourMinutes == 0)
                            {
                                Lytarrvl = 0;
                            }
                            if (Convert.ToInt32(Lytarrvl) > TimeSpan.Parse(lateHourText).Minutes + TimeSpan.Parse(lateHourText).Hours * 60)
                            {
                                Lytarrvl = TimeSpan.Parse(inTime).Subtract(TimeSpan.Parse(shiftStartTime)).Hours * 60 + TimeSpan.Parse(inTime).Subtract(TimeSpan.Parse(shiftStartTime)).Minutes;
                            }
                            else
                            {
                                Lytarrvl = 0;
                            }
                            if (earlyHourMinutes == 0)
                            {
                                Elydept = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2455 ", ex.Message.ToString(), con);
                        }
                    }
                    if (shiftkind.Trim() == "OFF")
                    {
                        int woActiveLate = 0;
                        try
                        {
                            // chkativelate comes from the procedure's employee row, and an
                            // unreadable value stays 0.
                            woActiveLate = int.Parse(dbo_Data.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        {
                        }
                        // With late checks off on week-offs, an OFF day becomes a plain week off,
                        // and all of its worked minutes count as overtime and overstay.
                        if (woActiveLate == 0)
                        {
                            Lytarrvl = 0;
                            Elydept = 0;
                            AbsentValue = 1;
                            PresentValue = 0;
                            Wo_Value = 1;
                            OTmin = WorkingHours;
                            OstayMin = WorkingHours;
                            Status = "WO";
                            dayRemark = "Week OFF";
                        }
                        if (woActiveLate == 1)
                        {
                            AbsentValue = 1;
                        }
                        if (in1 != "null")
                        {
                            Status = "POW";
                        }
                    }
                    // For Holidays
                    holidayAdjustment = 0;
                    try
                    {
                        if (holidayTable.Rows.Count > 0)
                        {
                            DataRow[] holidays = holidayTable.Select("holidayDate='" + mDate.ToString("yyyyMMdd") + "'");
                            if (holidays.Length != 0)
                            {
                                // IsAdjustment may come back as True or as 1, so both spellings
                                // are accepted.
                                if (holidays[0]["IsAdjustment"].ToString() == "True" || holidays[0]["IsAdjustment"].ToString() == "1")
                                {
                                    holidayAdjustment = 1;
                                }
                                else
                                {
                                    holidayAdjustment = 0;
                                }
                                // The holiday's Empid list is split on commas and compared
                                // exactly. A row listing 12 and 150 matches employee 15 through
                                // LIKE, but no element equals 15, so that day is not a holiday for
                                // this employee.
                                string[] holidayEmpIds = holidays[0]["empid"].ToString().Split(new char[] { ',' });
                                string stringToFind = dbo_Data.Rows[0]["Empid"].ToString();
                                string foundEmpId = Array.Find(holidayEmpIds, element => element == stringToFind);
                                if (holidayTable.Rows.Count > 0 && dbo_Data.Rows[0]["Empid"].ToString().Trim() == foundEmpId)
                                {
                                    ishlocc = true;
                                }
                                else
                                {
                                    ishlocc = false;
                                }
                            }
                            else
                            {
                                ishlocc = false;
                            }
                        }
                        else
                        {
                            ishlocc = false;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // A holiday gets status HLD, or POH when there is an in punch. On a POH day
                    // with both punches, the in to out minutes become overtime.
                    if (ishlocc)
                    {
                        Holiday_Value = 1;
                        AbsentValue = 0;
                        Status = "HLD";
                        dayRemark = "Holiday";
                        if (in1 != "null")
                        {
                            Holiday_Value = 1;
                            PresentValue = 0;
                            Status = "POH";
                            dayRemark = "POH";
                            if (out2 != "null")
                            {
                                try
                                {
                                    WorkingHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                }
                                catch (Exception)
                                {
                                }
                                if (in2 != "null")
                                {
                                    TotLunchHour2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    WorkingHours -= TotLunchHour2;
                                    if (dbo_Data.Rows[i]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        OstayMin = WorkingHours;
                                    }
                                    if (dbo_Data.Rows[i]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        OTmin = WorkingHours;
                                        OTAmnt = double.Parse(OTmin.ToString()) * (double.Parse(dbo_Data.Rows[i]["otrate"].ToString()) / 60);
                                    }
                                }
                                if (WorkingHours > 0)
                                {
                                    OTmin = WorkingHours;
                                }
                            }
                        }
                    }
                    // leaveOnWo becomes 1 whenever a leave exists, unless its type counts
                    // week-offs and the day already is one. The OFF-day rules then leave the leave
                    // result untouched.
                    int leaveOnWo = 0;
                    DataTable leaveTable = null;
                    DateTime officeDate = DateTime.Parse(dTable.Rows[j]["DateOffice"].ToString());
                    try
                    {
                        // Only approved leave covering the day is used, including leave that
                        // spans the new year.
                        leaveTable = Database.ExecuteTextDataTable(con, "select StartTime,EndTime,Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + mDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + mDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + officeDate.Year + "  and  year(Todate)>=" + officeDate.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.ToString().Contains("Invalid column name 'StartTime'."))
                        {
                            // When the StartTime column is missing, it is added through the
                            // session's connection string, and the same query runs again.
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter  Table  mst_LeaveApplication Add StartTime Nvarchar(7),EndTime Nvarchar(7)");
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  mst_LeaveApplication set StartTime='00:00',EndTime='00:00'");
                            leaveTable = Database.ExecuteTextDataTable(con, "select StartTime,EndTime,Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + mDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + mDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + officeDate.Year + "  and  year(Todate)>=" + officeDate.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                        }
                    }
                    // Only the first leave row is used. A leave type not flagged for holidays or
                    // week-offs clears those values, so the leave is what counts for the day.
                    if (leaveTable.Rows.Count > 0)
                    {
                        if (leaveTable.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                        {
                            Holiday_Value = 1;
                        }
                        else
                        {
                            Holiday_Value = 0;
                        }
                        if (leaveTable.Rows[0]["iswo"].ToString() == "True" && Wo_Value == 1)
                        {
                            Wo_Value = 1;
                        }
                        else
                        {
                            leaveOnWo = 1;
                            Wo_Value = 0;
                        }
                        // A full-day leave replaces presence and absence, and its type code
                        // becomes the status and remark.
                        if (leaveTable.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                        {
                            LeaveValue = 1;
                            AbsentValue = 0;
                            PresentValue = 0;
                            dayRemark = leaveTable.Rows[0]["LTypeCode"].ToString();
                            Status = leaveTable.Rows[0]["LTypeCode"].ToString();
                            leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            try
                            {
                                // The leave columns are also written straight away. The final
                                // update writes the same LeaveValue again.
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + EscapeSqlText(leaveTable.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dTable.Rows[j]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // A half-day leave gives 0.5 leave. The other half counts as absent
                        // without an in punch and as present with one.
                        if (leaveTable.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                        {
                            LeaveValue = 0.5;
                            if (in1 == "null")
                            {
                                AbsentValue = 0.5;
                                PresentValue = 0;
                                dayRemark = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                AbsentValue = 0;
                                PresentValue = 0.5;
                                dayRemark = "P/2-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "P/2-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + EscapeSqlText(leaveTable.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dTable.Rows[j]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // A quarter leave gives 0.25 leave, and the remaining 0.75 is absent
                        // without an in punch or present with one.
                        if (leaveTable.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                        {
                            if (in1 == "null")
                            {
                                LeaveValue = 0.25;
                                AbsentValue = 0.75;
                                PresentValue = 0;
                                dayRemark = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                LeaveValue = 0.25;
                                AbsentValue = 0;
                                PresentValue = 0.75;
                                dayRemark = "P-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "P-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue + ", leaveamount=" + LeaveValue + ",LeaveCode= '" + EscapeSqlText(leaveTable.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dTable.Rows[j]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // An hourly leave measures its StartTime to EndTime, so 10:00 to 12:30
                        // gives 150 minutes, which come off WorkingHours at the end. The day's
                        // present and absent values are left as they were computed.
                        if (leaveTable.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                        {
                            try
                            {
                                TimeSpan leaveStart = TimeSpan.Parse(leaveTable.Rows[0]["StartTime"].ToString().Trim());
                                TimeSpan leaveEnd = TimeSpan.Parse(leaveTable.Rows[0]["EndTime"].ToString().Trim());
                                TimeSpan leaveSpan = leaveEnd - leaveStart;
                                timeaskvalue = leaveSpan.Hours * 60 + leaveSpan.Minutes;
                            }
                            catch (Exception)
                            {
                                timeaskvalue = 0;
                            }
                            if (in1 == "null")
                            {
                                dayRemark = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                dayRemark = "P-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                Status = "P-" + leaveTable.Rows[0]["LTypeCode"].ToString();
                                leaveStatus = Status;
                                leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set  LeaveCode= '" + EscapeSqlText(leaveTable.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dTable.Rows[j]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Unpaid leave overrides the cases above. The day becomes absent with no
                        // leave value, and the leave code becomes the status.
                        if (leaveTable.Rows[0]["Paid"].ToString() == "False")
                        {
                            AbsentValue = 1;
                            PresentValue = 0;
                            LeaveValue = 0;
                            Status = leaveTable.Rows[0]["LTypeCode"].ToString();
                            leavecd = leaveTable.Rows[0]["LTypeCode"].ToString();
                            dayRemark = leaveTable.Rows[0]["LTypeCode"].ToString();
                        }
                    }
                    // The week off is kept only when the sum of PresentValue over the seven days
                    // ending today reaches MinPresentForWO. Today's row still holds the value from
                    // its last write. With MinPresentForWO 4, values 1, 1, 0.5, 1, 1 and 0 add up
                    // to 4.5, so the week off stands.
                    if (shiftkind.Trim() == "OFF")
                    {
                        decimal minPresentForWo = decimal.Parse(dbo_Data.Rows[i]["MinPresentForWO"].ToString().Trim());
                        DateTime weekEnd = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                        DateTime weekStart = weekEnd.AddDays(-6);
                        DataTable presentTotal = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + weekStart.ToString("yyyyMMdd") + "' and  '" + weekEnd.ToString("yyyyMMdd") + "'  and Empid=" + dbo_Data.Rows[i]["Empid"].ToString());
                        if (presentTotal.Rows.Count > 0)
                        {
                            if (decimal.Parse(presentTotal.Rows[0]["total"].ToString()) >= minPresentForWo)
                            {
                                dayRemark = "";
                                AbsentValue = 0;
                                PresentValue = 0;
                                if (leaveOnWo == 0)
                                {
                                    Wo_Value = 1;
                                    Status = "WO";
                                }
                                if (in1 != "null")
                                {
                                    Status = "POW";
                                }
                            }
                            else if (leaveOnWo == 0)
                            {
                                dayRemark = "Due to Max Absent in this Week";
                                AbsentValue = 1;
                                PresentValue = 0;
                                Wo_Value = 0;
                                Status = "A";
                            }
                        }
                        // With AWAasAAA set, a kept week off becomes absent when there is no punch
                        // from the start of the day before until 23:59 of the day after. A holiday
                        // row on either neighbouring day, or an approved leave of this employee on
                        // either of them, keeps the week off.
                        if (dbo_Data.Rows[i]["AWAasAAA"].ToString() == "True")
                        {
                            if (shiftkind == "OFF" && Wo_Value == 1)
                            {
                                DateTime dayBefore = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                                dayBefore = dayBefore.AddDays(-1);
                                DateTime dayAfter = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                                dayAfter = dayAfter.AddDays(1);
                                DataTable punchCount = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[i]["CardNo"].ToString()) + "'  and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + dayAfter.ToString("MMM dd yyyy 23:59") + "' ");
                                if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
                                    if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
                                    }
                                }
                                try
                                {
                                    if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
                                        }
                                    }
                                    // Approved leave is checked only after the holiday counts are
                                    // zero, first for the day before and then for the day after.
                                    if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        punchCount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayBefore.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayBefore.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayBefore.Year + "  and  year(Todate)>=" + dayBefore.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            punchCount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayAfter.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayAfter.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayAfter.Year + "  and  year(Todate)>=" + dayAfter.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                if (punchCount.Rows.Count > 0)
                                {
                                    if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dayRemark = "Due to Absent Before and after WO";
                                        AbsentValue = 1;
                                        PresentValue = 0;
                                        Wo_Value = 0;
                                        Status = "A";
                                    }
                                    else
                                    {
                                        dayRemark = "";
                                        AbsentValue = 0;
                                        PresentValue = 0;
                                        Wo_Value = 1;
                                        Status = "WO";
                                        // A kept week off with overtime minutes is shown as POW.
                                        if (OTmin > 0)
                                        {
                                            Status = "POW";
                                        }
                                    }
                                }
                                else
                                {
                                    dayRemark = "Due to Absent Before and after WO";
                                    AbsentValue = 1;
                                    PresentValue = 0;
                                    Wo_Value = 0;
                                    Status = "A";
                                }
                            }
                        }
                        try
                        {
                            if (shiftRows[0]["SalCalMode"].ToString() == "True")
                            {
                                if (shiftkind == "HLD" && Holiday_Value == 1)
                                {
                                    DateTime dayBefore = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                                    dayBefore = dayBefore.AddDays(-1);
                                    DateTime dayAfter = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                                    dayAfter = dayAfter.AddDays(1);
                                    DataTable punchCount = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[i]["CardNo"].ToString()) + "'  and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + dayAfter.ToString("MMM dd yyyy 23:59") + "' ");
                                    if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
                                        }
                                    }
                                    try
                                    {
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
                                            if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                            {
                                                punchCount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
                                            }
                                        }
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            punchCount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayBefore.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayBefore.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayBefore.Year + "  and  year(Todate)>=" + dayBefore.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                                            if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                            {
                                                punchCount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayAfter.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayAfter.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayAfter.Year + "  and  year(Todate)>=" + dayAfter.Year + "  ANd Empid=" + dbo_Data.Rows[0]["empid"].ToString());
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (punchCount.Rows.Count > 0)
                                    {
                                        if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            dayRemark = "Due to Absent Before and after Holiday";
                                            AbsentValue = 1;
                                            Holiday_Value = 0;
                                            PresentValue = 0;
                                            Status = "A";
                                        }
                                        else
                                        {
                                            dayRemark = "";
                                            AbsentValue = 0;
                                            PresentValue = 0;
                                            Holiday_Value = 1;
                                            Status = "HLD";
                                            if (OTmin > 0)
                                            {
                                                Status = "POH";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        dayRemark = "Due to Absent Before and after Holiday";
                                        AbsentValue = 0;
                                        PresentValue = 0;
                                        Holiday_Value = 0;
                                        Status = "A";
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The leave type's holiday and week-off flags are applied again, because the
                    // week-off rules above may have set Wo_Value back to 1.
                    if (leaveTable != null && leaveTable.Rows.Count > 0)
                    {
                        if (leaveTable.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                        {
                            Holiday_Value = 1;
                        }
                        else
                        {
                            Holiday_Value = 0;
                        }
                        if (leaveTable.Rows[0]["iswo"].ToString() == "True" && Wo_Value == 1)
                        {
                            Wo_Value = 1;
                        }
                        else
                        {
                            Wo_Value = 0;
                        }
                    }
                    if (dbo_Data.Rows[i]["HLAasAAA"].ToString() == "True" && ishlocc)
                    {
                        DateTime dayBefore = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                        dayBefore = dayBefore.AddDays(-1);
                        DateTime dayAfter = DateTime.Parse(mDate.ToString("yyyy-MM-dd"));
                        dayAfter = dayAfter.AddDays(1);
                        DataTable punchCount = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + EscapeSqlText(dbo_Data.Rows[i]["CardNo"].ToString()) + "' and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + dayAfter.ToString("MMM dd yyyy 23:59") + "' ");
                        if (punchCount.Rows.Count > 0)
                        {
                            if (punchCount.Rows[0]["empid"].ToString().Trim() == "0")
                            {
                                dayRemark = "Due to Absent Before and after Holiday";
                                AbsentValue = 1;
                                PresentValue = 0;
                                Holiday_Value = 0;
                                Status = "A";
                            }
                            else
                            {
                                dayRemark = "";
                                AbsentValue = 0;
                                PresentValue = 0;
                                Status = "HLD";
                                Holiday_Value = 1;
                                if (OTmin > 0)
                                {
                                    Status = "POH";
                                }
                            }
                        }
                        else
                        {
                            dayRemark = "Due to Absent Before and after Holiday";
                            PresentValue = 0;
                            AbsentValue = 1;
                            Holiday_Value = 0;
                            Status = "A";
                        }
                    }
                    // On plain working days, overtime up to IgnoreOTSetting, read as h:mm, is
                    // dropped along with overstay. With 00:30, 25 minutes are cleared and 45 are
                    // kept.
                    if (WorkingHours > 0 && Wo_Value == 0 && Holiday_Value == 0)
                    {
                        try
                        {
                            TimeSpan ignoreOt = TimeSpan.Parse(dbo_Data.Rows[0]["IgnoreOTSetting"].ToString());
                            int ignoreOtMin = ignoreOt.Hours * 60 + ignoreOt.Minutes;
                            if (OTmin <= ignoreOtMin)
                            {
                                OTmin = 0;
                                OstayMin = 0;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // On a worked holiday, every worked minute counts as overtime and overstay.
                    if (Status == "POH" && WorkingHours > 0)
                    {
                        OTmin = WorkingHours;
                        OstayMin = WorkingHours;
                    }
                    // Notices go out only when process is 1 and SMS_API Active is 1 for SMS and
                    // chat messages, 2 for email or 3 for push notifications. Each catch here
                    // swallows send failures, so a failed notice never stops the day's write.
                    if (process == 1)
                    {
                        try
                        {
                            dTable.Rows[j]["Sms1"].ToString();
                            dTable.Rows[j]["Sms2"].ToString();
                            try
                            {
                                if (smsApi != null && smsApi.Rows.Count > 0)
                                {
                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1" || smsApi.Rows[0]["Active"].ToString().Trim() == "2" || smsApi.Rows[0]["Active"].ToString().Trim() == "3")
                                    {
                                        try
                                        {
                                            if (in1 != "null")
                                            {
                                                // A late notice needs latesms1 at "0", LateStat at
                                                // "1", lateness above zero and Sms3 at "0".
                                                if (dTable.Rows[j]["latesms1"].ToString() == "0" && smsApi.Rows[0]["LateStat"].ToString() == "1" && Lytarrvl > 0 && dTable.Rows[j]["Sms3"].ToString() == "0")
                                                {
                                                    // The S_Api template gets its SID, UID, PWD, MSG and
                                                    // MNO markers by plain text replacement. The message
                                                    // template gets Name#, Date# and Time# the same way.
                                                    string smsUrl = smsApi.Rows[0]["S_Api"].ToString().Trim();
                                                    smsUrl = smsUrl.Replace("SID", smsApi.Rows[0]["SenderID"].ToString().Trim());
                                                    smsUrl = smsUrl.Replace("UID", smsApi.Rows[0]["uname"].ToString().Trim());
                                                    smsUrl = smsUrl.Replace("PWD", smsApi.Rows[0]["pwd"].ToString().Trim());
                                                    string message = smsApi.Rows[0]["Latesms"].ToString().Trim();
                                                    try
                                                    {
                                                        // With chtemp "1", the name and body temperature are
                                                        // filled only when inTemp has text.
                                                        if (smsApi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (inTemp.Length > 1)
                                                            {
                                                                message = message.Replace("Name#", " " + dbo_Data.Rows[i]["Empname"].ToString());
                                                                message = message.Replace("BodyTemp#", inTemp);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            message = message.Replace("Name#", " " + dbo_Data.Rows[i]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[i]["Empname"].ToString());
                                                    }
                                                    // in1 is quoted at this point, so positions 1 to 10
                                                    // hold the date and 12 to 16 the time.
                                                    message = message.Replace("Date#", " " + in1.Substring(1, 10));
                                                    message = message.Replace("Time#", " " + in1.Substring(12, 5));
                                                    smsUrl = smsUrl.Replace("MSG", message);
                                                    smsUrl = smsUrl.Replace("MNO", dbo_Data.Rows[i]["PhoneNo"].ToString());
                                                    string imagePath = "";
                                                    try
                                                    {
                                                        // Image# becomes a link built from the domainName
                                                        // setting, the database name and inPunchId.
                                                        // imagePath is the matching file under
                                                        // RealtimeAttendancepath, handed on to the
                                                        // TelegramSend methods.
                                                        if (smsUrl.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                            string database = builder.InitialCatalog;
                                                            string domain = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string imageUrl = domain + "/AttendancePhoto/" + database + "/" + inPunchId + ".jpg";
                                                            imagePath = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + database + "/" + inPunchId + ".jpg";
                                                            smsUrl = smsUrl.Replace("Image#", " " + imageUrl);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // Phone numbers of 9 characters or fewer are
                                                        // skipped. A sent SMS sets latesms1 in dTable and
                                                        // TheInsms, and the final update stores that flag.
                                                        if (dbo_Data.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Late_Sms(smsUrl, "", dTable.Rows[j]["RowId"].ToString(), con, message);
                                                            dTable.Rows[j]["latesms1"] = "1";
                                                            TheInsms = 1;
                                                        }
                                                        try
                                                        {
                                                            // Each user whose Branch_per list includes this
                                                            // branch and who has both a chat key and a chat id
                                                            // receives a copy through
                                                            // TelegramSendMessagetoAdmin.
                                                            DataTable telegramUsers = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramUsers.Rows.Count > 0)
                                                            {
                                                                for (int k = 0; k <= telegramUsers.Rows.Count - 1; k++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dTable.Rows[j]["RowId"].ToString(), con, telegramUsers.Rows[k]["TeleGramapi"].ToString(), telegramUsers.Rows[k]["chatid"].ToString(), message, imagePath, dbo_Data.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        try
                                                        {
                                                            if (dbo_Data.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageLate(dTable.Rows[j]["RowId"].ToString(), con, dbo_Data.Rows[0]["TeleGramapi"].ToString(), dbo_Data.Rows[0]["chatid"].ToString(), message, imagePath, dbo_Data.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    else if (smsApi.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        // Email goes out only when Database.ismultiusers is
                                                        // "0" and the employee has an address. The flag is
                                                        // written before sending, so a failed send still
                                                        // counts as sent.
                                                        if (Database.ismultiusers == "0" && dbo_Data.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                            TheInsms = 1;
                                                            SendEmail mail = new SendEmail();
                                                            try
                                                            {
                                                                mail.sendmailUser(dbo_Data.Rows[0]["EmailAddress"].ToString().Trim(), message, "In Attendance Of : " + dbo_Data.Rows[0]["Empname"].ToString(), con);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                try
                                                                {
                                                                    // The catch adds the SMTP columns to SMS_API for
                                                                    // later runs, and this notice is not sent again.
                                                                    Database.ExecuteText(con, "alter table SMS_API Add Smtp_Name varchar(250) ,Smtp_port  varchar(10) ,Smtp_Email varchar(250) ,smtp_pwd  varchar(250)");
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                            mail.Dispose();
                                                        }
                                                    }
                                                    else if (smsApi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // For push notices, adminnotification "1" on the
                                                        // employee row sends to the employee's DeviceToken.
                                                        // Only type "1" marks latesms1, while type "2" sends
                                                        // without marking.
                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                        message = message.Replace("Date#", " " + in1.Substring(1, 10));
                                                        message = message.Replace("Time#", " " + in1.Substring(12, 5));
                                                        if (dbo_Data.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dbo_Data.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                TheInsms = 1;
                                                            }
                                                            if (dbo_Data.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                            }
                                                        }
                                                        // Every user of this branch with a device token and
                                                        // adminnotification "1" is notified, and type "1"
                                                        // recipients mark the row as notified.
                                                        DataTable admins = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString() + "  and len(DeviceToken)>10");
                                                        if (admins.Rows.Count > 0)
                                                        {
                                                            for (int k = 0; k <= admins.Rows.Count - 1; k++)
                                                            {
                                                                if (admins.Rows[k]["adminnotification"].ToString() == "1")
                                                                {
                                                                    if (admins.Rows[k]["type"].ToString() == "1")
                                                                    {
                                                                        CommonFunctions notifier = new CommonFunctions();
                                                                        notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[k]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                        Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                        TheInsms = 1;
                                                                    }
                                                                    if (admins.Rows[k]["type"].ToString() == "2")
                                                                    {
                                                                        CommonFunctions notifier = new CommonFunctions();
                                                                        notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[k]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // && binds tighter than ||, so an empty Sms1 alone
                                                // is enough to send the in notice. Otherwise Sms1
                                                // must be "0", inStat "1" and Sms3 "0".
                                                if (dTable.Rows[j]["Sms1"].ToString() == "" || dTable.Rows[j]["Sms1"].ToString() == "0" && smsApi.Rows[0]["inStat"].ToString() == "1" && dTable.Rows[j]["Sms3"].ToString() == "0")
                                                {
                                                    string imagePath = "";
                                                    string smsUrl = smsApi.Rows[0]["S_Api"].ToString().Trim();
                                                    smsUrl = smsUrl.Replace("SID", smsApi.Rows[0]["SenderID"].ToString().Trim());
                                                    smsUrl = smsUrl.Replace("UID", smsApi.Rows[0]["uname"].ToString().Trim());
                                                    smsUrl = smsUrl.Replace("PWD", smsApi.Rows[0]["pwd"].ToString().Trim());
                                                    string message = smsApi.Rows[0]["InSms"].ToString().Trim();
                                                    try
                                                    {
                                                        if (smsApi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (inTemp.Length > 1)
                                                            {
                                                                message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                message = message.Replace("BodyTemp#", inTemp);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                    }
                                                    message = message.Replace("Date#", " " + in1.Substring(1, 10));
                                                    message = message.Replace("Time#", " " + in1.Substring(12, 5));
                                                    smsUrl = smsUrl.Replace("MSG", message);
                                                    smsUrl = smsUrl.Replace("MNO", dbo_Data.Rows[0]["PhoneNo"].ToString());
                                                    try
                                                    {
                                                        if (smsUrl.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                            string database = builder.InitialCatalog;
                                                            string domain = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string imageUrl = domain + "/AttendancePhoto/" + database + "/" + inPunchId + ".jpg";
                                                            imagePath = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + database + "/" + inPunchId + ".jpg";
                                                            smsUrl = smsUrl.Replace("Image#", " " + imageUrl);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable telegramUsers = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramUsers.Rows.Count > 0)
                                                            {
                                                                for (int k = 0; k <= telegramUsers.Rows.Count - 1; k++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dTable.Rows[j]["RowId"].ToString(), con, telegramUsers.Rows[k]["TeleGramapi"].ToString(), telegramUsers.Rows[k]["chatid"].ToString(), message, imagePath, dbo_Data.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        try
                                                        {
                                                            if (dbo_Data.Rows[i]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageinSms(dTable.Rows[j]["RowId"].ToString(), con, dbo_Data.Rows[0]["TeleGramapi"].ToString(), dbo_Data.Rows[0]["chatid"].ToString(), message, imagePath, dbo_Data.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // The in SMS needs latesms1 still at "0" in dTable,
                                                        // and a late SMS sent just above sets it to "1". A
                                                        // pass therefore sends at most one of the two SMS
                                                        // texts.
                                                        if (dbo_Data.Rows[i]["PhoneNo"].ToString().Length > 9 && dTable.Rows[j]["latesms1"].ToString() == "0")
                                                        {
                                                            SendSms.Present_inSms(smsUrl, "", dTable.Rows[j]["RowId"].ToString(), con, message);
                                                            Minpresent = 1;
                                                        }
                                                    }
                                                    else if (smsApi.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        if (Database.ismultiusers == "0" && dbo_Data.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            // As with the late email, Sms1 is written before the
                                                            // send is tried.
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                            Minpresent = 1;
                                                            SendEmail mail = new SendEmail();
                                                            try
                                                            {
                                                                mail.sendmailUser(dbo_Data.Rows[0]["EmailAddress"].ToString().Trim(), message, "In Attendance Of : " + dbo_Data.Rows[0]["Empname"].ToString(), con);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                try
                                                                {
                                                                    Database.ExecuteText(con, "alter table SMS_API Add Smtp_Name varchar(250) ,Smtp_port  varchar(10) ,Smtp_Email varchar(250) ,smtp_pwd  varchar(250)");
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                            mail.Dispose();
                                                        }
                                                    }
                                                    else if (smsApi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                        message = message.Replace("Date#", " " + in1.Substring(1, 10));
                                                        message = message.Replace("Time#", " " + in1.Substring(12, 5));
                                                        if (dbo_Data.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dbo_Data.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                Minpresent = 1;
                                                            }
                                                            if (dbo_Data.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                Minpresent = 1;
                                                            }
                                                        }
                                                        // Only the first user row for the branch is checked
                                                        // here, unlike the late notice, which loops over
                                                        // every user.
                                                        DataTable admins = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString());
                                                        if (admins.Rows.Count > 0 && admins.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (admins.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                Minpresent = 1;
                                                            }
                                                            if (admins.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dTable.Rows[j]["RowId"].ToString());
                                                                Minpresent = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        string photoPath = "";
                                        try
                                        {
                                            if (out2 != "null")
                                            {
                                                string smsUrl = "";
                                                string message = "";
                                                // As above, an empty Sms2 alone is enough to
                                                // send.
                                                if (dTable.Rows[j]["Sms2"].ToString() == "" || (dTable.Rows[j]["Sms2"].ToString() == "0" && smsApi.Rows[0]["OutStat"].ToString() == "1" && dTable.Rows[j]["Sms3"].ToString() == "0"))
                                                {
                                                    // With andriodstate "1", the parity of today's punch
                                                    // count picks the text. An even count sends OutSms
                                                    // and an odd count sends InSms, both with out2's
                                                    // date and time and the photo of the latest punch.
                                                    if (smsApi.Rows[0]["andriodstate"].ToString() == "1")
                                                    {
                                                        DataTable rawPunches = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + EscapeSqlText(dbo_Data.Rows[0]["cardno"].ToString()) + "' and convert(char(10),punchdatetime,112)= '" + mDate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");
                                                        if (rawPunches.Rows.Count > 0)
                                                        {
                                                            if (rawPunches.Rows.Count % 2 == 0)
                                                            {
                                                                smsUrl = smsApi.Rows[0]["S_Api"].ToString().Trim();
                                                                message = smsApi.Rows[0]["OutSms"].ToString().Trim();
                                                                smsUrl = smsUrl.Replace("SID", smsApi.Rows[0]["SenderID"].ToString().Trim());
                                                                smsUrl = smsUrl.Replace("UID", smsApi.Rows[0]["uname"].ToString().Trim());
                                                                smsUrl = smsUrl.Replace("PWD", smsApi.Rows[0]["pwd"].ToString().Trim());
                                                                try
                                                                {
                                                                    if (smsApi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                        message = message.Replace("BodyTemp#", inTemp);
                                                                    }
                                                                    else
                                                                    {
                                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                }
                                                                message = message.Replace("Date#", " " + out2.Substring(1, 10));
                                                                message = message.Replace("Time#", " " + out2.Substring(12, 5));
                                                                try
                                                                {
                                                                    if (smsUrl.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                        string database = builder.InitialCatalog;
                                                                        string domain = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string imageUrl = domain + "/AttendancePhoto/" + database + "/" + rawPunches.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        photoPath = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + database + "/" + rawPunches.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        smsUrl = smsUrl.Replace("Image#", imageUrl);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                            else
                                                            {
                                                                message = smsApi.Rows[0]["InSms"].ToString().Trim();
                                                                smsUrl = smsApi.Rows[0]["S_Api"].ToString().Trim();
                                                                smsUrl = smsUrl.Replace("SID", smsApi.Rows[0]["SenderID"].ToString().Trim());
                                                                smsUrl = smsUrl.Replace("UID", smsApi.Rows[0]["uname"].ToString().Trim());
                                                                smsUrl = smsUrl.Replace("PWD", smsApi.Rows[0]["pwd"].ToString().Trim());
                                                                try
                                                                {
                                                                    if (smsApi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                        message = message.Replace("BodyTemp#", outTemp);
                                                                    }
                                                                    else
                                                                    {
                                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                }
                                                                message = message.Replace("Date#", " " + out2.Substring(1, 10));
                                                                message = message.Replace("Time#", " " + out2.Substring(12, 5));
                                                                try
                                                                {
                                                                    if (smsUrl.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                        string database = builder.InitialCatalog;
                                                                        string domain = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string imageUrl = domain + "/AttendancePhoto/" + database + "/" + rawPunches.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        photoPath = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + database + "/" + rawPunches.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        smsUrl = smsUrl.Replace("Image#", imageUrl);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Otherwise OutSms is sent, and Image# is replaced
                                                        // with a server path mapped from outPunchId.
                                                        smsUrl = smsApi.Rows[0]["S_Api"].ToString().Trim();
                                                        smsUrl = smsUrl.Replace("SID", smsApi.Rows[0]["SenderID"].ToString().Trim());
                                                        smsUrl = smsUrl.Replace("UID", smsApi.Rows[0]["uname"].ToString().Trim());
                                                        smsUrl = smsUrl.Replace("PWD", smsApi.Rows[0]["pwd"].ToString().Trim());
                                                        message = smsApi.Rows[0]["OutSms"].ToString().Trim();
                                                        try
                                                        {
                                                            if (smsApi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                                message = message.Replace("BodyTemp#", outTemp);
                                                            }
                                                            else
                                                            {
                                                                message = message.Replace("Name#", " " + dbo_Data.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            message = message.Replace("Name#", " " + dbo_Data.Rows[i]["Empname"].ToString());
                                                        }
                                                        try
                                                        {
                                                            if (smsUrl.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                string database = builder.InitialCatalog;
                                                                string localPath = HttpContext.Current.Server.MapPath("~/AttendancePhoto/" + database + "/" + outPunchId + ".jpg");
                                                                smsUrl = smsUrl.Replace("Image#", " " + localPath);
                                                                photoPath = localPath;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        message = message.Replace("Date#", " " + out2.Substring(1, 10));
                                                        message = message.Replace("Time#", " " + out2.Substring(12, 5));
                                                    }
                                                    // The message is placed into the URL only after all
                                                    // of its own markers are filled.
                                                    smsUrl = smsUrl.Replace("MSG", message);
                                                    smsUrl = smsUrl.Replace("MNO", dbo_Data.Rows[i]["PhoneNo"].ToString());
                                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable telegramUsers = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramUsers.Rows.Count > 0)
                                                            {
                                                                for (int k = 0; k <= telegramUsers.Rows.Count - 1; k++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dTable.Rows[j]["RowId"].ToString(), con, telegramUsers.Rows[k]["TeleGramapi"].ToString(), telegramUsers.Rows[k]["chatid"].ToString(), message, photoPath, dbo_Data.Rows[i]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        try
                                                        {
                                                            if (dbo_Data.Rows[i]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageOutSms(dTable.Rows[j]["RowId"].ToString(), con, dbo_Data.Rows[i]["TeleGramapi"].ToString(), dbo_Data.Rows[i]["chatid"].ToString(), message, photoPath, dbo_Data.Rows[i]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    if (smsApi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (dbo_Data.Rows[i]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            // A sent out SMS sets FillPunc, which the final
                                                            // update stores in Sms2.
                                                            SendSms.Present_OutSms(smsUrl, "", dTable.Rows[j]["RowId"].ToString(), con, message);
                                                            FillPunc = 1;
                                                        }
                                                    }
                                                    else if (smsApi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Push out notices set FillPunc before any send is
                                                        // tried.
                                                        FillPunc = 1;
                                                        message = message.Replace("Name#", " " + dbo_Data.Rows[i]["Empname"].ToString());
                                                        message = message.Replace("Date#", " " + out2.Substring(1, 10));
                                                        message = message.Replace("Time#", " " + out2.Substring(12, 5));
                                                        if (dbo_Data.Rows[i]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dbo_Data.Rows[i]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[i]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                            if (dbo_Data.Rows[i]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, dbo_Data.Rows[i]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                        }
                                                        DataTable admins = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dbo_Data.Rows[0]["BranchId"].ToString());
                                                        if (admins.Rows.Count > 0 && admins.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (admins.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                            }
                                                            if (admins.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions notifier = new CommonFunctions();
                                                                notifier.SendNotificationFromFirebaseCloud(message, admins.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Unless the holiday allows adjustment, a holiday that falls on a week off
                    // counts only as the holiday.
                    if (holidayAdjustment == 0 && Holiday_Value > 0 && Wo_Value == 1)
                    {
                        Wo_Value = 0;
                    }
                    // Lateness and early leaving can each cut the day through up to four slabs:
                    // thresholds txtLate1 to 4 and txtEalry1 to 4, with percentage cuts
                    // cboLateded1 to 4 and cboEarlyded1 to 4. The slabs are tested in order, and
                    // each one that matches overwrites the last, so the last exceeded slab with a
                    // positive cut decides.
                    double lateValue = 0;
                    double earlyValue = 0;
                    try
                    {
                        double latePresent = 0;
                        double earlyPresent = 0;
                        int activeLate = 0;
                        try
                        {
                            activeLate = int.Parse(dbo_Data.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        {
                            activeLate = 0;
                        }
                        int activeEarly = 0;
                        try
                        {
                            activeEarly = int.Parse(dbo_Data.Rows[0]["chkActiveEralygoing"].ToString());
                        }
                        catch (Exception)
                        {
                            activeEarly = 0;
                        }
                        int lateFlag = 0;
                        // lateFlag and latePresent are 1 when the day has lateness, or when an OFF
                        // day has active late checks. Otherwise latePresent carries PresentValue.
                        if (Lytarrvl > 0 && shiftkind != "OFF")
                        {
                            lateFlag = 1;
                            latePresent = 1;
                        }
                        else if (activeLate == 1 && shiftkind == "OFF")
                        {
                            lateFlag = 1;
                            latePresent = 1;
                        }
                        else
                        {
                            lateFlag = 0;
                            latePresent = PresentValue;
                        }
                        if (Elydept > 0 && shiftkind != "OFF")
                        {
                            earlyPresent = 1;
                        }
                        else if (activeEarly == 1 && shiftkind == "OFF")
                        {
                            earlyPresent = 1;
                        }
                        else
                        {
                            earlyPresent = PresentValue;
                        }
                        // With late checks active on a week off, the cut is taken from Wo_Value
                        // instead of PresentValue, and the statuses carry the WP prefix.
                        if (activeLate == 1 && Wo_Value == 1)
                        {
                            if (Lytarrvl > 0 && dayRemark != "Due to Single Punch" && Wo_Value > 0 && WorkingHours > 0 && dbo_Data.Rows.Count > 0 && lateFlag == 1)
                            {
                                try
                                {
                                    TimeSpan late1 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate1"].ToString());
                                    TimeSpan late2 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate2"].ToString());
                                    TimeSpan late3 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate3"].ToString());
                                    TimeSpan late4 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate4"].ToString());
                                    long lateLimit1 = late1.Hours * 60 + late1.Minutes;
                                    long lateLimit2 = late2.Hours * 60 + late2.Minutes;
                                    long lateLimit3 = late3.Hours * 60 + late3.Minutes;
                                    long lateLimit4 = late4.Hours * 60 + late4.Minutes;
                                    if (Lytarrvl > lateLimit1 && lateLimit1 > 0 && latePresent == 1 && int.Parse(dbo_Data.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && !ishlocc)
                                    {
                                        int deduction = 100;
                                        deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded1"].ToString().Trim());
                                        // A cut of 25 leaves deduction 75, so Wo_Value reads ".75"
                                        // as 0.75, then becomes 1 − 0.75 = 0.25, and the status is
                                        // WP/2-LT.
                                        Wo_Value = double.Parse("." + deduction.ToString());
                                        Wo_Value = 1 - Wo_Value;
                                        Status = "WP/LT";
                                        if (Wo_Value > 0.5)
                                        {
                                            Status = "WP-LT";
                                        }
                                        else if (Wo_Value <= 0.5 && Wo_Value > 0)
                                        {
                                            Status = "WP/2-LT";
                                        }
                                        else
                                        {
                                            Status = "WP-LT";
                                        }
                                        dayRemark = "Due to late Arrival";
                                    }
                                    if (Lytarrvl > lateLimit2 && lateLimit2 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && !ishlocc)
                                    {
                                        int deduction = 100;
                                        deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded2"].ToString().Trim());
                                        Wo_Value = double.Parse("." + deduction.ToString());
                                        Wo_Value = 1 - Wo_Value;
                                        Status = "WP/LT";
                                        if (Wo_Value > 0.5)
                                        {
                                            Status = "WP-LT";
                                        }
                                        else if (Wo_Value <= 0.5 && Wo_Value > 0)
                                        {
                                            Status = "WP/2-LT";
                                        }
                                        else
                                        {
                                            Status = "WP-LT";
                                        }
                                        dayRemark = "Due to late Arrival";
                                    }
                                    if (Lytarrvl > lateLimit3 && lateLimit3 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && !ishlocc)
                                    {
                                        int deduction = 100;
                                        deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded3"].ToString().Trim());
                                        Wo_Value = double.Parse("." + deduction.ToString());
                                        Wo_Value = 1 - Wo_Value;
                                        Status = "WP/LT";
                                        if (Wo_Value > 0.5)
                                        {
                                            Status = "WP-LT";
                                        }
                                        else if (Wo_Value <= 0.5 && Wo_Value > 0)
                                        {
                                            Status = "WP/2-LT";
                                        }
                                        else
                                        {
                                            Status = "WP-LT";
                                        }
                                        dayRemark = "Due to late Arrival";
                                    }
                                    if (Lytarrvl > lateLimit4 && lateLimit4 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftkind != "OFF" && !ishlocc)
                                    {
                                        int deduction = 100;
                                        deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded4"].ToString().Trim());
                                        Wo_Value = double.Parse("." + deduction.ToString());
                                        Wo_Value = 1 - Wo_Value;
                                        Status = "WP/LT";
                                        if (Wo_Value > 0.5)
                                        {
                                            Status = "WP-LT";
                                        }
                                        else if (Wo_Value <= 0.5 && Wo_Value > 0)
                                        {
                                            Status = "WP/2-LT";
                                        }
                                        else
                                        {
                                            Status = "WP-LT";
                                        }
                                        dayRemark = "Due to late Arrival";
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                lateValue = PresentValue;
                            }
                        }
                        else if (Lytarrvl > 0 && dayRemark != "Due to Single Punch" && PresentValue > 0 && dbo_Data.Rows.Count > 0 && lateFlag == 1)
                        {
                            try
                            {
                                TimeSpan late1 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate1"].ToString());
                                TimeSpan late2 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate2"].ToString());
                                TimeSpan late3 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate3"].ToString());
                                TimeSpan late4 = TimeSpan.Parse(dbo_Data.Rows[0]["txtLate4"].ToString());
                                long lateLimit1 = late1.Hours * 60 + late1.Minutes;
                                long lateLimit2 = late2.Hours * 60 + late2.Minutes;
                                long lateLimit3 = late3.Hours * 60 + late3.Minutes;
                                long lateLimit4 = late4.Hours * 60 + late4.Minutes;
                                if (Lytarrvl > lateLimit1 && lateLimit1 > 0 && latePresent == 1 && int.Parse(dbo_Data.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded1"].ToString().Trim());
                                    // A cut of 25 leaves ".75", so PresentValue 0.75 and
                                    // AbsentValue 0.25 with status P-LT. A cut of 100 leaves ".0",
                                    // giving PresentValue 0 and A-LT.
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/LT";
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-LT";
                                    }
                                    else
                                    {
                                        Status = "A-LT";
                                    }
                                    dayRemark = "Due to late Arrival";
                                }
                                if (Lytarrvl > lateLimit2 && lateLimit2 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded2"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/LT";
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-LT";
                                    }
                                    else
                                    {
                                        Status = "A-LT";
                                    }
                                    dayRemark = "Due to late Arrival";
                                }
                                if (Lytarrvl > lateLimit3 && lateLimit3 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded3"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/LT";
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-LT";
                                    }
                                    else
                                    {
                                        Status = "A-LT";
                                    }
                                    dayRemark = "Due to late Arrival";
                                }
                                if (Lytarrvl > lateLimit4 && lateLimit4 > 0 && latePresent == 1 && dayRemark != "Due to Single Punch" && int.Parse(dbo_Data.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftkind != "OFF" && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboLateded4"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/LT";
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-LT";
                                    }
                                    else
                                    {
                                        Status = "A-LT";
                                    }
                                    dayRemark = "Due to late Arrival";
                                }
                            }
                            catch (Exception)
                            {
                            }
                            lateValue = PresentValue;
                        }
                        // Early-going slabs work the same way, and earlyValue records the value
                        // the last matching slab left.
                        if (Elydept > 0 && dayRemark != "Due to Single Punch" && PresentValue > 0 && dbo_Data.Rows.Count > 0 && earlyPresent == 1)
                        {
                            try
                            {
                                TimeSpan early1 = TimeSpan.Parse(dbo_Data.Rows[0]["txtEalry1"].ToString());
                                TimeSpan early2 = TimeSpan.Parse(dbo_Data.Rows[0]["txtEalry2"].ToString());
                                TimeSpan early3 = TimeSpan.Parse(dbo_Data.Rows[0]["txtEalry3"].ToString());
                                TimeSpan early4 = TimeSpan.Parse(dbo_Data.Rows[0]["txtEalry4"].ToString());
                                long earlyLimit1 = early1.Hours * 60 + early1.Minutes;
                                long earlyLimit2 = early2.Hours * 60 + early2.Minutes;
                                long earlyLimit3 = early3.Hours * 60 + early3.Minutes;
                                long earlyLimit4 = early4.Hours * 60 + early4.Minutes;
                                if (Elydept > earlyLimit1 && earlyLimit1 > 0 && earlyPresent == 1 && int.Parse(dbo_Data.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboEarlyded1"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/EG";
                                    earlyValue = PresentValue;
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-EG";
                                    }
                                    else
                                    {
                                        Status = "A-EG";
                                    }
                                    dayRemark = "Due to Early Going";
                                }
                                if (Elydept > earlyLimit2 && earlyLimit2 > 0 && earlyPresent == 1 && int.Parse(dbo_Data.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboEarlyded2"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/EG";
                                    earlyValue = PresentValue;
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-EG";
                                    }
                                    else
                                    {
                                        Status = "A-EG";
                                    }
                                    dayRemark = "Due to Early Going";
                                }
                                if (Elydept > earlyLimit3 && earlyLimit3 > 0 && earlyPresent == 1 && int.Parse(dbo_Data.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboEarlyded3"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/EG";
                                    earlyValue = PresentValue;
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-EG";
                                    }
                                    else
                                    {
                                        Status = "A-EG";
                                    }
                                    dayRemark = "Due to Early Going";
                                }
                                if (Elydept > earlyLimit4 && earlyLimit4 > 0 && earlyPresent == 1 && int.Parse(dbo_Data.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && !ishlocc)
                                {
                                    int deduction = 100;
                                    deduction -= int.Parse(dbo_Data.Rows[0]["cboEarlyded4"].ToString().Trim());
                                    PresentValue = double.Parse("." + deduction.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    Status = "P/EG";
                                    earlyValue = PresentValue;
                                    if (PresentValue > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        Status = "P/2-EG";
                                    }
                                    else
                                    {
                                        Status = "A-EG";
                                    }
                                    dayRemark = "Due to Early Going";
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // When an early slab applied and the late step ran, the two results are
                        // combined. The larger value loses the other's shortfall: a late result of
                        // 0.75 and an early result of 0.5 give 0.75 − 0.5 = 0.25 present and 0.75
                        // absent.
                        if (earlyValue > 0 && lateValue > 0)
                        {
                            if (lateValue > earlyValue)
                            {
                                lateValue -= 1 - earlyValue;
                            }
                            else
                            {
                                lateValue = earlyValue - (1 - lateValue);
                            }
                            PresentValue = lateValue;
                            if (PresentValue > 0)
                            {
                                AbsentValue = 1 - PresentValue;
                            }
                            else
                            {
                                PresentValue = 0;
                                AbsentValue = 1;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // A day never reports presence and a week off together, so a week-off day
                    // shows no presence.
                    if (PresentValue > 0 && Wo_Value > 0)
                    {
                        PresentValue = 0;
                    }
                    // The punch remark is added after a colon. If both parts are empty, the bare
                    // ":" is cleared below.
                    if (dayRemark.Length > 0)
                    {
                        dayRemark = dayRemark + ":" + remarkcheck;
                    }
                    else
                    {
                        dayRemark = remarkcheck;
                    }
                    remarkcheck = "";
                    double Ot1 = 0;
                    double Ot2 = 0;
                    double Ot3 = 0;
                    // Ot1 is working-day overtime times 1.5. On a full week off or holiday, all
                    // worked minutes move to overtime, HoursWorked becomes 0, and Ot2 or Ot3 is
                    // three times those minutes. For example, 40 minutes on a working day give Ot1
                    // 60, and 300 minutes on a week off give Ot2 900.
                    if (Holiday_Value == 0 && Wo_Value == 0 && OTmin > 0)
                    {
                        Ot1 = (int)OTmin;
                        Ot1 *= 1.5;
                    }
                    if (Wo_Value == 1)
                    {
                        OTmin = WorkingHours;
                        WorkingHours = 0;
                        if (OTmin > 0)
                        {
                            Ot2 = (int)OTmin;
                            Ot2 *= 3;
                        }
                    }
                    if (Holiday_Value == 1)
                    {
                        OTmin = WorkingHours;
                        WorkingHours = 0;
                        if (OTmin > 0)
                        {
                            Ot3 = (int)OTmin;
                            Ot3 *= 3;
                        }
                    }
                    // With RoundClock on, overtime minutes come out of HoursWorked on working
                    // days, so 560 worked with 80 overtime leaves 480. Worked minutes on an OFF
                    // day move wholly to overtime.
                    if (bool.Parse(dbo_Data.Rows[0]["RoundClock"].ToString()) || dbo_Data.Rows[0]["RoundClock"].ToString() == "True")
                    {
                        if (shiftkind == "OFF" && WorkingHours > 0)
                        {
                            OTmin = WorkingHours;
                            WorkingHours = 0;
                        }
                        if (OTmin > 0 && shiftkind != "OFF" && WorkingHours > 0)
                        {
                            WorkingHours -= OTmin;
                        }
                    }
                    if (dayRemark.Trim() == ":")
                    {
                        dayRemark = "";
                    }
                    // A partial-leave status replaces Status and Remark, and any lateness above 1
                    // minute is cleared.
                    if (leaveStatus.Length > 1 && dayRemark != "Due to Single Punch")
                    {
                        dayRemark = leaveStatus;
                        Status = leaveStatus;
                        if (Lytarrvl > 1)
                        {
                            Lytarrvl = 0;
                            dayRemark += "-LT";
                        }
                        else
                        {
                            dayRemark += "-LT";
                        }
                    }
                    // A late day with no remark gets its status plus "-LT" as the remark, and a
                    // plain P status becomes P-LT.
                    if (dayRemark.Trim() == "" && Lytarrvl > 0)
                    {
                        dayRemark = Status + "-LT";
                    }
                    if (Status.Trim() == "P" && Lytarrvl > 0)
                    {
                        Status += "-LT";
                    }
                    // Each of these SQL values is either null, 4 characters long, or a quoted
                    // date, so the length tests check whether an in or out time is present.
                    if (outTimeSql.Length < 8 && inTimeSql.Length > 8)
                    {
                        dayRemark += " Miss Punch";
                    }
                    if (outTimeSql.Length > 8 && inTimeSql.Length > 8 && Elydept > 0)
                    {
                        dayRemark += "-EG";
                    }
                    if (partrecord.Length > 4000)
                    {
                        partrecord = partrecord.Substring(0, 3999);
                    }
                    leaveStatus = "";
                    if (outTimeSql.Length > 10)
                    {
                        try
                        {
                            // The quotes are stripped and the out time is stored back in dTable,
                            // so the next auto-shift day can start after it.
                            dTable.Rows[j]["Out2"] = DateTime.Parse(outTimeSql.Replace("'", ""));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // In machine-split mode, an out time without an in time replaces the remark
                    // with In Punch Miss.
                    if (LunchDeductAccordingtopunch && outTimeSql.Length > 8 && inTimeSql.Length < 8)
                    {
                        dayRemark = "In Punch Miss";
                    }

                    // Hourly leave minutes come off the hours worked. 150 minutes against 480
                    // worked leave 330, and against 120 worked the result is 0.
                    if (timeaskvalue > 0 && WorkingHours > 0)
                    {
                        dayRemark = dayRemark + " : Hourly Leave Taken";
                        if (timeaskvalue > 0 && WorkingHours > timeaskvalue)
                        {
                            WorkingHours -= timeaskvalue;
                        }
                        else
                        {
                            WorkingHours = 0;
                        }
                    }

                    // One write per day. Sms1, Sms2 and latesms1 stay 1 once their notice was sent,
                    // in this pass or an earlier one. Sms3 is written as 0.
                    string Query = "   Update Tran_Attendance Set  LeaveCode ='" + EscapeSqlText(leavecd) + "' ,Ot1 =" + Ot1 + ",Ot2=" + Ot2 + ",Ot3=" + Ot3 + ", in_temp ='" + EscapeSqlText(inTemp) + "',out_temp ='" + EscapeSqlText(outTemp) + "', ShiftStartTime=" + shiftStartSql + ", ShiftEndTime=" + shiftEndSql + ",LunchStartTime=" + lunchStartSql + ", LunchEndTime=" + lunchEndSql + ", HoursWorked=" + WorkingHours + ",ExcLunchHours=" + ExcessLunch + ",OtDuration=" + OTmin + ", OsDuration=" + OstayMin + ",OtAmount=" + OTAmnt + ", EarlyArrival=" + Elyarrvl + ",EarlyDeparture=" + Elydept + ",LateArrival=" + Lytarrvl + ", LunchEarlyDeparture=" + LunchEarly + ", LunchLateArrival=" + LunchLate + ",TotalLossHrs=" + losstothepolicy + ",Status='" + EscapeSqlText(Status) + "',ShiftAttended='" + EscapeSqlText(shiftkind) + "',In1=" + inTimeSql + ",In2=" + in2 + ",out1=" + out1 + ",Out2=" + outTimeSql + ",In1Mannual='" + inmanual + "',In2Mannual='" + in2manual + "',Out1Mannual='" + outmanual + "',Out2Mannual='" + out2manual + "', leaveamount=" + LeaveValue + ", LeaveValue=" + LeaveValue + ",PresentValue=" + PresentValue + ",AbsentValue=" + AbsentValue + ",Holiday_Value=" + Holiday_Value + ",Wo_Value=" + Wo_Value + ", Sms1=" + Minpresent + ",Sms2=" + FillPunc + ",latesms1=" + TheInsms + ", Sms3=" + ThreefourthHrs + ", OutWorkDuration =" + OutWorkDuration + ",Remark='" + EscapeSqlText(dayRemark) + "', allpunchs='" + EscapeSqlText(partrecord) + "' where RowId=" + dTable.Rows[j]["RowId"];
                    // The notice flags and hourly leave minutes are cleared after the query text
                    // is built. Every other per-day value is reset at the top of the next pass.
                    timeaskvalue = 0; Minpresent = 0; FillPunc = 0; TheInsms = 0; ThreefourthHrs = 0;
                    try
                    {
                        Database.ExecuteText(con, Query);
                    }
                    catch (Exception ex)
                    {
                        Zaltezo._7.ERPtable.insert_Error("Process_Data Line no-4579", ex.Message.ToString(), con);
                        // A failed write is logged and the day keeps its old values. A too-long
                        // text widens allpunchs, and a missing Ot1 column adds the three overtime
                        // columns, so the next run can write.
                        if (ex.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
                        {
                            try
                            {
                                Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
                            }
                            catch (Exception) { }
                        }
                        if (ex.Message.ToString().Contains("Invalid column name 'Ot1'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                            }
                            catch (Exception) { }
                        }
                    }
                    // Per-day text is cleared, prevOutFilter included, so the next day carries no
                    // previous-out bound until the auto-shift step sets one.
                    partrecord = "";
                    prevOutFilter = "";
                    Query = "";
                    shiftStartSql = "";
                    shiftEndSql = "";
                    lunchStartSql = "";
                    lunchEndSql = "";
                    inTimeSql = "";
                    outTimeSql = "";
                    inTemp = "";
                    outTemp = "";
                    holidayAdjustment = 0;
                }
            }
        }
        catch (Exception ex)
        {
            // The outer catch repairs schema for the next call. A missing cl column is added to
            // the policy table.
            if (ex.Message.ToString() == "Invalid column name 'cl'.")
            {
                try
                {
                    Database.ExecuteText(con, "Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                }
                catch (Exception) { }
            }
            // When the procedure itself is missing, the shift allowance columns and cl are added,
            // and then Process_Data_1_2 is created with the column list, including the late and
            // early slab settings, that the day loop reads from the employee row.
            if (ex.Message.ToString() == "Could not find stored procedure 'Process_Data_1_2'.")
            {
                try
                {
                    Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                    Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
                }
                catch (Exception) { }
                try
                {
                    Database.ExecuteTextDataTable(con, " Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                }
                catch (Exception)
                {
                }
                try
                {
                    Database.ExecuteText(con, @"Create    PROCEDURE [dbo].[Process_Data_1_2] @Empid  Nvarchar(25),   @FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(max), @temp1 Nvarchar(max), @temp2 Nvarchar(max),@temp3 Nvarchar(max)   as begin select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2,  txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3,txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4, a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting, b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId,   a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour,b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate,  b.RequiredPunch,  b.SinglePunchValue,s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds, s1.MinPresentForWO, AWAasAAA,'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime))  else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date) and a.shiftid = s1.shiftid and a.EmpId = @Empid Select * from Sms_Api     EXEC(@temp) EXEC(@temp1)  EXEC(@temp2) EXEC(@temp3) end");
                }
                catch (Exception procedureEx)
                {
                    if (procedureEx.Message.ToString() == "Invalid column name 'cl'.")
                    {
                        try
                        {
                            Database.ExecuteTextDataTable(con, " Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                        }
                        catch (Exception) { }
                    }
                }
            }
            if (ex.Message.ToString() == "Could not find stored procedure 'Process_Data_1_2'.")
            {
                try
                {
                    Database.ExecuteText(con, @"Create    PROCEDURE [dbo].[Process_Data_1_2] @Empid  Nvarchar(25),   @FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(max), @temp1 Nvarchar(max), @temp2 Nvarchar(max),@temp3 Nvarchar(max)   as begin select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2,  txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3,txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4, a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting, b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId,   a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour,b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate,  b.RequiredPunch,  b.SinglePunchValue,s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds, s1.MinPresentForWO, AWAasAAA,'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime))  else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date) and a.shiftid = s1.shiftid and a.EmpId = @Empid Select * from Sms_Api     EXEC(@temp) EXEC(@temp1)  EXEC(@temp2) EXEC(@temp3) end");
                }
                catch (Exception procedureEx)
                {
                    if (procedureEx.Message.ToString() == "Invalid column name 'cl'.")
                    {
                        try
                        {
                            Database.ExecuteTextDataTable(con, " Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                        }
                        catch (Exception) { }
                    }
                }
            }

            // Every error that reaches the outer catch is logged with its message, after any
            // repairs.
            Zaltezo._7.ERPtable.insert_Error("Process_Data", ex.Message.ToString(), con);
        }

        // The tables are disposed whether or not the loop finished, and Allshift is disposed even
        // when the caller supplied it.
        if (dTable != null)
        {
            dTable.Dispose();
        }
        if (smsApi != null)
        {
            smsApi.Dispose();
        }
        if (holidayTable != null)
        {
            holidayTable.Dispose();
        }
        if (dbo_Data != null)
        {
            dbo_Data.Dispose();
        }
        if (Allshift != null)
        {
            Allshift.Dispose();
        }
    }

    /// <summary>
    /// Doubles each single quote, so a value can sit inside a quoted T-SQL literal, and returns
    /// empty text for null. For example, it's becomes it''s.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
