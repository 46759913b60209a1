using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Sql;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using Newtonsoft.Json;
using FirebaseAdmin;
using Google.Apis.Auth.OAuth2;
using System.Web.UI;
using System.Configuration;
using FirebaseAdmin.Messaging;

public static partial class Process_Data
{
    /// <summary>
    /// Processes the days from mNDate to MxDate for employee eEmpId in the database named by con.
    /// Mst_allshift must hold the mst_shift rows, because shift ids and shift codes are looked up
    /// in it. dtcheckapi carries the notification settings and is read only when process is 1.
    /// isholiday set to 1 turns on the Mst_Holiday check for each day; any other value leaves
    /// IsHoliday false for the whole range. Nothing is returned: every result is written to
    /// Tran_Attendance.
    /// </summary>
    public static void CalculateAttendanceFast(double eEmpId, DateTime mNDate, DateTime MxDate, string con, DataTable dtcheckapi, DataTable Mst_allshift,int process,int isholiday=1)
    {
        // cmdstr first holds the employee query and is later reused for the per-day UPDATE of
        // Tran_Attendance.
        string cmdstr = "";
        DataTable rsini;
        int HLDateCount = 0;
        string chintemprature = "";
        string pasttemprature = "";
        DataTable rsEmployee = null;
        DataTable rsEmpDet = null;
        DateTime break1WindowStart = default(DateTime);
        DateTime break1WindowEnd = default(DateTime);
        DateTime break2WindowStart = default(DateTime);
        DateTime break2WindowEnd = default(DateTime);
        DateTime TmpTime = default(DateTime);
        DateTime MyTimeOut = default(DateTime);
        DateTime HCStart = default(DateTime);
        DateTime HCEnd = default(DateTime);
        DataTable dtgetinout;
        DateTime staticdate = DateTime.Today;
        DataTable dtt;
        DateTime startnext = default(DateTime);
        DateTime endnext = default(DateTime);
        // The time strings use the text "null" as their empty value. That text is concatenated
        // into the UPDATE without quotes, so it becomes SQL NULL, while a filled value is wrapped
        // in quotes before it is written.
        string In1 = "null";
        string In2 = "null";
        string Out1 = "null";
        string Out2 = "null";
        // intime2 will hold the shift start and mEndTimeIn the shift end, each as date-then-time
        // text; intime and outtime hold the first break's start and end.
        string intime2 = "null";
        string mEndTimeIn = "null";
        string intime = "null";
        string outtime = "null";
        string In1Mannual = "N";
        string In2Mannual = "N";
        string Out1Mannual = "N";
        string Out2Mannual = "N";

        // status starts as "A" and is overwritten step by step; the last rule that sets it before
        // the UPDATE decides the stored Status.
        string status = "A";

        // The long counters below are minutes: HoursWorked is worked time, otDur and osDur are
        // overtime and overstay, lslate is early arrival, ersearly is early departure and
        // LateArrivalbank is late arrival.
        long HoursWorked = 0;
        long ExcLunchHours = 0;
        long otDur = 0;
        long osDur = 0;
        // otAum is a money amount: overtime minutes times the policy's OTRate per hour.
        double otAum = 0;
        long lslate = 0;
        long ersearly = 0;
        long LateArrivalbank = 0;
        long lunchearlydept = 0;
        long lunchlatearrival = 0;
        long TotalLostHours = 0;
        // These four are fractions of one day, written as LeaveValue, PresentValue, AbsentValue
        // and Holiday_Value. For example, a half-day leave with a punch ends as 0.5 leave and 0.5
        // present.
        double LeaveValue = 0;
        double PresentValue = 0;
        double AbsentValue = 0;
        double HolidayValue = 0;

        // isWoPermi is 1 when the day counts as a week-off and is written as Wo_Value.
        int isWoPermi = 0;
        int OutWorkDurationint = 0;
        string shiftCode = "";
        // ishldPermi is 1 when the matching holiday row is marked IsAdjustment. It decides, near
        // the end of the day, whether a week-off flag may stay set on a holiday.
        int ishldPermi = 0;
        // IsHoliday is declared outside the day loop and is set again by the holiday lookup for
        // each day while that lookup is enabled.
        bool IsHoliday = false;
        long shiftLengthMinutes = 0;
        long shearly = 0;
        long shlate = 0;
        // LunchHrLateArrDeductOn and LunchHrEarlyDeductOn are raw lunch differences; only their
        // positive parts are copied into lunchlatearrival and lunchearlydept.
        long LunchHrLateArrDeductOn = 0;
        long LunchHrEarlyDeductOn = 0;
        // TotalBreakMin is the sum of the shift's two break durations. It is the least lunch gap
        // taken off when an Out1/In2 pair exists.
        long TotalBreakMin = 0;
        long lunchearlydeptbank = 0;
        // pucjdetails collects every kept punch as "HH:mm " text for the allpunchs column and is
        // capped in length before the UPDATE.
        string pucjdetails = "";
        long lunchlatearrivalbank = 0;
        // sistart is scratch text, reused for each formatted shift time read from rsIgn; sms1send
        // builds the Remark written for the day.
        string sistart = "";
        string sms1send = "";
        // Reason1 holds a partial-leave status made of a prefix plus the leave type code. When it
        // is set, it replaces the day's status near the end and is cleared after each day.
        string Reason1 = "";
        // cmdstrdat first holds the attendance query. It is later reused as an extra SQL filter
        // that hides punches at or before the previous day's last out.
        string cmdstrdat = "";
        // j indexes dtgetinout. The shown code only ever sets it to 0, so Rows[j] and Rows[0] read
        // the same employee row.
        int j = 0;
        // staticdate starts at mNDate, so the leave check before the loop looks at the first date
        // of the range only; inside the loop it becomes each row's DateOffice.
        staticdate = mNDate;
        // These four become the quoted ShiftStartTime, ShiftEndTime, LunchStartTime and
        // LunchEndTime values, or NULL on OFF days.
        string start1InTime = "";
        string end1InTime = "";
        string start2InTime = "";
        string end2InTime = "";
        // En_lunchMinustmpeort and En_lunchAddtmpeort carry the quoted In1 and Out2 values that
        // the UPDATE writes to the In1 and Out2 columns.
        string En_lunchMinustmpeort = "";
        string En_lunchAddtmpeort = "";
        // rsIgn holds the shift row or rows whose timings apply to the current day; every
        // shift-based calculation reads rsIgn[0].
        DataRow[] rsIgn = null;

        // Loads the employee joined with the office-time policy (b) and the assigned shift (s1).
        // When ReginDate is longer than 8 characters, the row is returned only if that date falls
        // on or after MxDate. With no such date the comparison uses today plus 45 days, so it
        // holds unless MxDate lies further ahead. An empty result skips all processing for this
        // employee.
        cmdstr = "select a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo,Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,b.SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing, s1.MaxEarlyComming2,s1.MaxLateGoing2,s1.LunchDeductAccordingtopunch,s1.LunchDeduct_lunchbreakexceeds ,s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and   (case when   len(ReginDate)>8 then  DATEADD(DAY , 0, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >= cast('" + MxDate.ToString("yyyy-MM-dd") + "' as date) and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId;

        // Any exception that escapes the steps below lands in the outer catch, which logs it and
        // leaves the remaining days of the range unprocessed.
        try
        {
            dtgetinout = null;
            try
            { 
                 // The employee query names mst_shift columns that a database may not have yet;
                 // the catch adds them on demand and runs the query again.
                 dtgetinout = Database.ExecuteTextDataTable(con, cmdstr);
            }
            catch(Exception ex)
            {
                // When LunchDeductAccordingtopunch is absent, both lunch columns are added with
                // default 0. The query is then rerun and Mst_allshift reloaded, so later shift
                // lookups see the new columns. Only the local Mst_allshift reference changes; the
                // caller's variable is untouched.
                if (ex.Message.ToString().Contains("Invalid column name 'LunchDeductAccordingtopunch'"))
                {
                    try
                    {
                        // The ALTER fails when the columns already exist; the empty catch lets the
                        // retry run either way.
                        Database.ExecuteText(con, "alter table   mst_shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                        Database.ExecuteText(con, "update    mst_shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                    }
                    catch (Exception)
                    {
                    }
                    dtgetinout = Database.ExecuteTextDataTable(con, cmdstr);
                    Mst_allshift = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                }
                
                // Same repair for MaxEarlyComming2 and MaxLateGoing2, defaulted to '00:00'. If the
                // error matches neither message, dtgetinout stays null and the Rows access below
                // throws into the outer catch.
                if (ex.Message.ToString().Contains("Invalid column name 'MaxEarlyComming2'"))
                {
                    try
                    {
                        Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                        Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
                    }
                    catch (Exception)
                    {
                    }
                    dtgetinout = Database.ExecuteTextDataTable(con, cmdstr);
                    Mst_allshift = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                }
             }

            // Nothing happens when the query filters the employee out, for example once ReginDate
            // lies before MxDate.
            if (dtgetinout.Rows.Count > 0)
            {
                DataTable rsRaw = null;
                HLDateCount = 0;
                int rowno;
                DataTable rsOfficeTime = null;
                // rslve lists approved leaves that cover staticdate, which is still mNDate at this
                // point.
                DataTable rslve = Database.ExecuteTextDataTable(con, "select Paid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + staticdate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + staticdate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved'   and Empid=" + dtgetinout.Rows[0]["empid"].ToString() + "");

                cmdstrdat = "";
                if (rslve.Rows.Count > 0 || isholiday==1 )
                {
                    // Loads the employee's attendance rows for the range in date order. The loop
                    // relies on this order: row rowno-1 is the day before row rowno whenever a row
                    // exists for every date. Dates without a Tran_Attendance row are not created
                    // here and are not processed.
                    cmdstrdat = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dtgetinout.Rows[j]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    rsRaw = Database.ExecuteTextDataTable(con, cmdstrdat);
                }
                else
                {
                    cmdstrdat = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dtgetinout.Rows[j]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    rsRaw = Database.ExecuteTextDataTable(con, cmdstrdat);
                }
                // rsOfficeTime holds the policy's late and early slab settings: an on/off switch,
                // four thresholds and four deduction percents for each. It is loaded only when
                // there are days to process.
                if (rsRaw.Rows.Count > 0)
                {
                    rsOfficeTime = Database.ExecuteTextDataTable(con, "Select chkativelate,chkActiveEralygoing,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1,txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4 from Mst_EmpOfficeTime Where OTimePoliceId=" + dtgetinout.Rows[0]["OTimePoliceID"].ToString() + "");
                }

                // HLDateCount enables the per-day Mst_Holiday lookup further down.
                if (isholiday == 1)
                {
                    HLDateCount = 1;
                }

                dtt = Mst_allshift;
                // dtt becomes a copy of the employee's assigned shift row, and rsini keeps it so
                // dtt can be reset at the end of every day after auto-shift or code lookups
                // replace it. CopyToDataTable throws when the ShiftId has no row in Mst_allshift,
                // which ends processing for the employee through the outer catch.
                dtt = (Mst_allshift.Select("ShiftId=" + dtgetinout.Rows[0]["ShiftId"].ToString().Trim() + "")).CopyToDataTable();
                rsini = dtt;

                // One pass per attendance row: pick the shift, read the punches, compute the day,
                // apply week-off, holiday and leave rules, notify, then UPDATE the row.
                for (rowno = 0; rowno <= rsRaw.Rows.Count - 1; rowno++)
                {
                    // These flags come from the stored row, so a notification sent on an earlier
                    // run is not repeated. The UPDATE writes them back, including any that were
                    // set during this pass.
                    int Sms1 = rsRaw.Rows[rowno]["Sms1"].ToString() == "1" ? 1 : 0;
                    int Sms2 = rsRaw.Rows[rowno]["Sms2"].ToString() == "1" ? 1 : 0;
                    int latesms1 = rsRaw.Rows[rowno]["latesms1"].ToString() == "1" ? 1 : 0;
                    int Sms3 = 0;
                    string rcdid = "";
                    string imgstixcolock = "";
                    string remark = "";

                    // Per-day values are reset here so nothing carries over from the previous day;
                    // a few others, such as Reason1 and pucjdetails, are cleared at the end of the
                    // day instead.
                    In1 = "null";
                    In2 = "null";
                    Out1 = "null";
                    Out2 = "null";
                    intime2 = "null";
                    mEndTimeIn = "null";
                    intime = "null";
                    In1Mannual = "N";
                    In2Mannual = "N";
                    Out1Mannual = "N";
                    Out2Mannual = "N";
                    status = "A";
                    ExcLunchHours = 0;
                    otDur = 0;
                    osDur = 0;
                    otAum = 0;
                    lslate = 0;
                    ersearly = 0;
                    LateArrivalbank = 0;
                    lunchearlydept = 0;
                    lunchlatearrival = 0;
                    TotalLostHours = 0;
                    LeaveValue = 0; PresentValue = 0; AbsentValue = 0; HolidayValue = 0;
                    isWoPermi = 0;
                    OutWorkDurationint = 0;
                    shiftLengthMinutes = 0;
                    shearly = 0;
                    shlate = 0;
                    LunchHrLateArrDeductOn = 0;
                    LunchHrEarlyDeductOn = 0;
                    TotalBreakMin = 0;
                    lunchearlydeptbank = 0;
                    lunchlatearrivalbank = 0;
                    HoursWorked = 0;
                    sistart = "";
                    sms1send = "";

                    if (rsRaw.Rows.Count > 0)
                    {
                        // The shift code comes from ShiftAttended, falling back to Shift only when
                        // ShiftAttended is present but blank. A NULL ShiftAttended gives an empty
                        // code. The lookup below does not find an empty code, so the assigned
                        // shift's timings are used while the code itself stays empty.
                        shiftCode = rsRaw.Rows[rowno]["ShiftAttended"].ToString();
                        if (rsRaw.Rows[rowno]["ShiftAttended"] != DBNull.Value)
                        {
                            if (rsRaw.Rows[rowno]["ShiftAttended"].ToString().Trim().Equals(""))
                            {
                                shiftCode = rsRaw.Rows[rowno]["Shift"].ToString();
                            }
                        }
                        shiftCode = shiftCode.Trim();
                    }
                    // From here on, staticdate is this row's office date, and every window and
                    // lookup date is built from it.
                    staticdate = DateTime.Parse(rsRaw.Rows[rowno]["DateOffice"].ToString());
                    // OFF, IGN and WO days keep their code but take their timings from the
                    // employee's assigned shift. The week-off rules further down test only for
                    // "OFF", so IGN and WO days go through the normal present and absent rules,
                    // and several late and early checks skip IGN.
                    if (shiftCode == "OFF" || shiftCode == "IGN" || shiftCode == "WO")
                    {
                        if (dtt.Rows.Count > 0)
                        {
                            // Takes the assigned shift again from Mst_allshift; rsIgn is then that
                            // shift's rows, selected by its own code.
                            dtt = Mst_allshift.Select("ShiftId=" + dtgetinout.Rows[0]["ShiftId"].ToString().Trim() + "").CopyToDataTable();
                            rsIgn = dtt.Select("Shiftcode='" + dtt.Rows[0]["Shiftcode"].ToString() + "'");
                        }
                    }
                    else
                    {
                        if (dtt.Rows.Count > 0)
                        {
                            try
                            {
                                // When the code is not found in Mst_allshift, rsIgn[0] throws and
                                // the catch takes the employee's assigned shift.
                                rsIgn = Mst_allshift.Select("Shiftcode='" + shiftCode + "'");
                                // DataTable.Select compares strings case-insensitively by default,
                                // so on a match the code takes the spelling stored in
                                // Mst_allshift.
                                shiftCode = rsIgn[0]["Shiftcode"].ToString();
                            }
                            catch (Exception)
                            {
                                // rsIgn becomes the assigned shift row, but shiftCode keeps the
                                // unmatched value and is written back as ShiftAttended.
                                rsIgn = Mst_allshift.Select("ShiftId=" + dtgetinout.Rows[0]["ShiftId"].ToString().Trim() + "");
                            }
                        }
                    }

                    // firstPunchMinutes is the day's first punch, used to pick an auto shift; it
                    // stays 0 for employees not on auto shift.
                    int firstPunchMinutes = 0;

                    #region AutoShift
                    // Auto-shift employees list candidate shift ids in Auto_Shifts. The candidate
                    // whose start is closest to the first punch supplies the day's timings.
                    if (dtgetinout.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        // Each comma-separated id is trimmed, blanks are dropped and each is
                        // parsed as a long before joining, so only numbers reach the IN list. A
                        // non-numeric entry throws and ends processing for the employee.
                        dtt = Database.ExecuteTextDataTable(con, "select * from mst_shift where ShiftId  in(" + string.Join(",", dtgetinout.Rows[0]["Auto_Shifts"].ToString().Split(',').Select(shiftId => shiftId.Trim()).Where(shiftId => shiftId.Length > 0).Select(shiftId => long.Parse(shiftId).ToString())) + ")");
                        // rsIgn defaults to the first candidate until the closest start has been
                        // found.
                        rsIgn = dtt.Select("Shiftcode='" + dtt.Rows[0]["Shiftcode"].ToString() + "'");
                        int[] startMinutes = new int[dtt.Rows.Count];
                        for (int r = 0; r <= dtt.Rows.Count - 1; r++)
                        {
                            string time = CommonFunctions.FmtTime(dtt.Rows[r]["StartTime"].ToString());
                            // Start times become minutes past midnight; for example 21:30 gives
                            // 1290. The array index matches the row index in dtt.
                            startMinutes[r] = (TimeSpan.Parse(time).Hours * 60) + TimeSpan.Parse(time).Minutes;
                        }

                        // prevdayout is the previous day's last out, with the seconds forced to 59
                        // so any punch in that same minute counts as already used. For example, an
                        // out at 18:05 gives 18:05:59, so a punch at 18:05:40 is ignored and one
                        // at 18:06 counts.
                        DateTime prevDay = staticdate;
                        prevDay = prevDay.AddDays(-1);
                        DataTable dtcheckout = null; string prevdayout = "";
                        if (rowno == 0)
                        {
                            // For the first day of the range, the previous day's Out2 is read from
                            // the database. The aggregate returns one row, holding NULL when there
                            // is no out.
                            dtcheckout = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + prevDay.ToString("yyyyMMdd") + "'  and  Empid=" + dtgetinout.Rows[0]["Empid"].ToString() + "");
                            if (dtcheckout.Rows[0]["Out2"] != DBNull.Value)
                            {
                                DateTime tempdooutday = DateTime.Parse(dtcheckout.Rows[0]["Out2"].ToString());
                                prevdayout = tempdooutday.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            // For later days the previous row's Out2 is taken from rsRaw, which
                            // the end of each day updates in memory. It is the previous calendar
                            // day only if a row exists for that date.
                            if (rsRaw.Rows[rowno - 1]["Out2"] != DBNull.Value)
                            {
                                DateTime tempdooutday = DateTime.Parse(rsRaw.Rows[rowno - 1]["Out2"].ToString());
                                prevdayout = tempdooutday.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        DataTable dtIn = null;

                        // A formatted datetime is far longer than 10 characters, so this only
                        // tests whether a previous out was found.
                        if (prevdayout.Length > 10)
                        {
                            try
                            {
                                // cmdstrdat becomes an SQL fragment that is appended to this day's
                                // later punch queries, so punches that closed the previous day are
                                // not reused as today's in.
                                cmdstrdat = "and  punchdatetime>  '" + prevdayout + "'";
                                // Earliest punch on the office date after the previous out, as
                                // "HH:mm" text; if the filtered query fails, it is run again
                                // without the filter.
                                dtIn = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and  convert(char(10),punchdatetime,112) ='" + staticdate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + prevdayout + "'");
                            }
                            catch (Exception)
                            {
                                dtIn = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and convert(char(10),punchdatetime,112) ='" + staticdate.Date.ToString("yyyyMMdd") + "'");
                            }
                        }
                        else
                        {
                            dtIn = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and convert(char(10),punchdatetime,112) ='" + staticdate.Date.ToString("yyyyMMdd") + "'");
                        }
                        // When there is no punch, firstPunchMinutes stays 0, which is midnight, and the closest
                        // start is then the earliest shift.
                        if (dtIn.Rows.Count > 0 && dtIn.Rows[0]["intime"].ToString().Length > 1)
                        {
                            // firstPunchMinutes is the first punch of the day in minutes past midnight, for
                            // example 08:47 becomes 527.
                            firstPunchMinutes = (TimeSpan.Parse(dtIn.Rows[0]["intime"].ToString()).Hours * 60) + TimeSpan.Parse(dtIn.Rows[0]["intime"].ToString()).Minutes;
                        }
                        
                        In1 = "null";
                        Out1 = "null";
                        try
                        {
                            if (shiftCode.Trim() == "OFF")
                            {
                                // ClosestTo's result is looked up with Array.IndexOf, so it is
                                // expected to be one of the start values; when two candidates
                                // share a start, the first row wins.
                                int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                string closestShiftCode = dtt.Rows[closestIndex]["ShiftCode"].ToString();
                                // On an OFF day only the shift timings are switched. shiftCode stays
                                // OFF, so week-off handling still applies.
                                rsIgn = dtt.Select("Shiftcode='" + closestShiftCode + "'");
                            }
                            else
                            {
                                try
                                {
                                    int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                    int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                    string closestShiftCode = dtt.Rows[closestIndex]["ShiftCode"].ToString();
                                    // dtt is replaced by the chosen shift's row from Mst_allshift
                                    // for the rest of this day and goes back to rsini at the end
                                    // of the day.
                                    dtt = (Mst_allshift.Select("Shiftcode='" + closestShiftCode + "'")).CopyToDataTable();

                                    // The chosen code becomes the day's shift code and is written
                                    // back as ShiftAttended.
                                    shiftCode = closestShiftCode.Trim();
                                    rsIgn = dtt.Select("Shiftcode='" + closestShiftCode + "'");
                                }
                                catch (Exception)
                                {
                                    // If choosing fails, the timings come from the assigned shift,
                                    // filtered by the current code.
                                    dtt = (Mst_allshift.Select("ShiftId=" + dtgetinout.Rows[0]["ShiftId"].ToString().Trim() + "")).CopyToDataTable();
                                    rsIgn = dtt.Select("Shiftcode='" + shiftCode + "'");
                                }
                            }
                        }
                        catch(Exception)
                        { }
                    }
                    #endregion
                    else
                    {
                        // Non-auto employees get the same previous-out filter for their punch
                        // queries, without the first-punch lookup.
                        DateTime prevDay = staticdate;
                        prevDay = prevDay.AddDays(-1); 
                        DataTable dtcheckout = null; string prevdayout = "";
                        if (rowno == 0)
                        {
                            dtcheckout = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + prevDay.ToString("yyyyMMdd") + "'  and  Empid=" + dtgetinout.Rows[0]["Empid"].ToString() + "");
                            if (dtcheckout.Rows[0]["Out2"] != DBNull.Value)
                            {
                                DateTime tempdooutday = DateTime.Parse(dtcheckout.Rows[0]["Out2"].ToString());
                                prevdayout = tempdooutday.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            if (rsRaw.Rows[rowno - 1]["Out2"] != DBNull.Value)
                            {
                                DateTime tempdooutday = DateTime.Parse(rsRaw.Rows[rowno - 1]["Out2"].ToString());
                                prevdayout = tempdooutday.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        if (prevdayout.Length > 10)
                        {
                            cmdstrdat = "and  punchdatetime>  '" + prevdayout + "'";
                        }
                    }

                    // HC1Start and HC2Start receive the formatted clock values of Break2Begun and
                    // Break2End. The break deductions for WorkHrCalc 2 and 3 read them as margins
                    // in minutes.
                    string HC1Start = "00:00";
                    string HC2Start = "00:00";
                    // This block builds the day's shift window, punch window and break windows
                    // from rsIgn[0].
                    if (dtt.Rows.Count > 0)
                    {
                        // The day's shift settings are copied into the employee row so later steps
                        // can read them from dtgetinout. Each day overwrites them with its own
                        // shift's values.
                        dtgetinout.Rows[0]["LunchDeduct_lunchbreakexceeds"] = rsIgn[0]["LunchDeduct_lunchbreakexceeds"].ToString();
                        dtgetinout.Rows[0]["LunchDeductAccordingtopunch"] = rsIgn[0]["LunchDeductAccordingtopunch"].ToString();
                        dtgetinout.Rows[0]["DuplidatePunchMin"] = rsIgn[0]["DuplidatePunchMin"].ToString();

                        // intime2 is the shift start on the office date. FmtTime's result is read
                        // as "HH:mm" here and below, because hours and minutes are cut out with
                        // Substring(0, 2) and Substring(3, 2).
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["StartTime"].ToString());
                        string shiftStartDateTime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();
                        startnext = DateTime.Parse(shiftStartDateTime);
                        intime2 = shiftStartDateTime;

                        // startnext opens the punch window MaxEarlyComming before the shift start;
                        // for example, a 09:00 start with 02:00 allowed opens it at 07:00.
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxEarlyComming"].ToString());
                        startnext = startnext.AddHours(-double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        startnext = startnext.AddMinutes(-double.Parse(sistart.ToString().Trim().Substring(3, 2)));

                        sistart = CommonFunctions.FmtTime(rsIgn[0]["EndTime"].ToString());
                        endnext = DateTime.Parse(staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString());
                        // StartTime and EndTime are compared as decimal numbers. An end smaller
                        // than the start marks a shift that crosses midnight, such as 22.00 to
                        // 06.00, so the end moves to the next day.
                        if (decimal.Parse(rsIgn[0]["EndTime"].ToString()) < decimal.Parse(rsIgn[0]["StartTime"].ToString()))
                        {
                            endnext = endnext.AddDays(1);
                        }
                        // mEndTimeIn is the scheduled shift end, which may fall on the next day.
                        mEndTimeIn = endnext.ToString("yyyy-MM-dd HH:mm:ss");

                        // endnext closes the punch window MaxLateGoing after the shift end. For a
                        // 22:00 to 06:00 shift with 04:00 allowed, the window closes at 10:00 on
                        // the next day.
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxLateGoing"].ToString());
                        endnext = endnext.AddHours(double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        endnext = endnext.AddMinutes(double.Parse(sistart.ToString().Trim().Substring(3, 2)));

                        // A window that still ends before it starts once the margins are applied
                        // is pushed one day on.
                        if (endnext < startnext)
                        {
                            endnext = endnext.AddDays(1);
                        }

                        // intime and outtime are the first break's start and end on the office
                        // date; a break end earlier than its start moves to the next day.
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break1Begun"].ToString());
                        intime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();

                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break1End"].ToString());
                        outtime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();

                        if (decimal.Parse(rsIgn[0]["Break1End"].ToString()) < decimal.Parse(rsIgn[0]["Break1Begun"].ToString()))
                        {
                            DateTime breakEnd = DateTime.Parse(outtime);
                            breakEnd = breakEnd.AddDays(1);
                            outtime = breakEnd.ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        // Both lunch banks start at the scheduled break-1 length, so 13:00 to
                        // 14:00 gives 60. lunchearlydeptbank is later replaced by the real
                        // Out1-to-In2 gap when one exists.
                        lunchearlydeptbank = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(outtime), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        lunchlatearrivalbank = lunchearlydeptbank;

                        // GetTotMin turns each break duration into minutes, and their sum is the
                        // least lunch deduction.
                        TotalBreakMin = CommonFunctions.GetTotMin(rsIgn[0]["Break1Duration"].ToString().Trim());
                        TotalBreakMin += CommonFunctions.GetTotMin(rsIgn[0]["Break2Duration"].ToString().Trim());

                        // shiftLengthMinutes is the scheduled shift length in minutes. For example, 09:00 to 18:00
                        // gives 540. Overtime formula 2 uses it.
                        shiftLengthMinutes = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime2), DateTime.Parse(mEndTimeIn), FirstDayOfWeek.System, FirstWeekOfYear.System);

                        // break1WindowStart is Break1Begun minus MaxEarlyComming2. The break
                        // windows are used to find break punches when the employee has
                        // twoShiftinaday set.
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break1Begun"].ToString());
                        intime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();
                        break1WindowStart = DateTime.Parse(intime);
                        try
                        {
                            // The colon is swapped for a dot before formatting, the same form as
                            // the "0.00" fallback passed to FmtTime below.
                            sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            // Reading MaxEarlyComming2 throws when the shift row has no such
                            // column; the newer columns are then added with defaults, and this day
                            // uses a zero margin.
                            try
                            {
                                Database.ExecuteText(con, "alter table   Mst_Shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10),LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");

                                Database.ExecuteText(con, "update    Mst_Shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00',LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                            }
                            catch (Exception)
                            {
                            }
                            sistart = CommonFunctions.FmtTime("0.00");
                        }
                        break1WindowStart = break1WindowStart.AddHours(-double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        break1WindowStart = break1WindowStart.AddMinutes(-double.Parse(sistart.ToString().Trim().Substring(3, 2)));

                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break1End"].ToString());
                        outtime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();
                        // break1WindowEnd is Break1End plus MaxLateGoing2, on the office date with
                        // no next-day adjustment.
                        break1WindowEnd = DateTime.Parse(outtime);
                        try
                        {
                            sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            sistart = CommonFunctions.FmtTime("0.00");
                        }
                        break1WindowEnd = break1WindowEnd.AddHours(double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        break1WindowEnd = break1WindowEnd.AddMinutes(double.Parse(sistart.ToString().Trim().Substring(3, 2)));

                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break2Begun"].ToString());
                        // HC1Start keeps Break2Begun's formatted value for the break deductions
                        // below.
                        HC1Start = sistart;
                        intime = staticdate.Date.ToString("yyyy-MM-dd") + " " + sistart.ToString();
                        break2WindowStart = DateTime.Parse(intime);
                        try
                        {
                            sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            sistart = CommonFunctions.FmtTime("0.00");
                        }
                        // From here on, intime and outtime hold only the "HH:mm" of the widened
                        // break-1 window, without a date. The break deductions parse them as
                        // TimeSpans, and the LunchStartTime and LunchEndTime text is built from
                        // them.
                        intime = break1WindowStart.ToString("HH:mm");
                        outtime = break1WindowEnd.ToString("HH:mm");

                        // break2WindowStart is Break2Begun minus MaxEarlyComming2, the same margin
                        // as for break 1.
                        break2WindowStart = break2WindowStart.AddHours(-double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        break2WindowStart = break2WindowStart.AddMinutes(-double.Parse(sistart.ToString().Trim().Substring(3, 2)));
                        sistart = CommonFunctions.FmtTime(rsIgn[0]["Break2End"].ToString());
                        HC2Start = sistart;
                        try
                        {
                            sistart = CommonFunctions.FmtTime(rsIgn[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            sistart = CommonFunctions.FmtTime("0.00");
                        }
                        // break2WindowEnd is Break2End plus MaxLateGoing2; both break-2 times stay
                        // on the office date.
                        break2WindowEnd = DateTime.Parse(staticdate.Date.ToString("yyyy-MM-dd") + " " + HC2Start);
                        break2WindowEnd = break2WindowEnd.AddHours(double.Parse(sistart.ToString().Trim().Substring(0, 2)));
                        break2WindowEnd = break2WindowEnd.AddMinutes(double.Parse(sistart.ToString().Trim().Substring(3, 2)));
                    }

                    DataTable dtout = null;
                    // dtout gets the first and last punch inside the punch window, after the
                    // previous-out filter. MIN and MAX return one row whose values are NULL when
                    // there are no punches.
                    if (dtgetinout.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        dtout = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and  punchdatetime between '" + startnext.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + endnext.ToString("MMM dd yyyy HH:mm:ss") + "'  " + cmdstrdat + "");
                    }
                    else
                    {
                        dtout = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and punchdatetime between '" + startnext.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + endnext.ToString("MMM dd yyyy HH:mm:ss") + "'  " + cmdstrdat + "");
                    }

                    try
                    {
                        string sqlNull;
                        sqlNull = "NULL";
                        pucjdetails = "";
                        // All sixteen punch columns are cleared first, so a rerun that finds fewer
                        // punches leaves no stale values behind.
                        Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + sqlNull + ",Punch2=" + sqlNull + " ,Punch3=" + sqlNull + " ,Punch4=" + sqlNull + ",Punch5=" + sqlNull + " ,Punch6=" + sqlNull + ",Punch7=" + sqlNull + ",Punch8=" + sqlNull + "  ,Punch9=" + sqlNull + ",Punch10=" + sqlNull + " ,Punch11=" + sqlNull + " ,Punch12=" + sqlNull + " ,Punch13=" + sqlNull + ",Punch14=" + sqlNull + " ,Punch15=" + sqlNull + " ,Punch16=" + sqlNull + "        where RowId=" + rsRaw.Rows[rowno]["RowId"] + "");

                        if (dtout.Rows[0]["intime"] != DBNull.Value)
                        {
                            // dtMaxTime lists the distinct punches in the window, in time order,
                            // for the Punch1 to Punch16 columns.
                            DataTable dtMaxTime = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and punchdatetime between '" + startnext.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + endnext.ToString("MMM dd yyyy HH:mm:ss") + "'  " + cmdstrdat + " order by  punchdatetime");

                            string punchUpdateSql = "";
                            if (dtMaxTime.Rows.Count > 0)
                            {
                                // Near-duplicate punches are dropped. When the next punch is
                                // within DuplidatePunchMin of the current one, it is removed, and
                                // --i makes the current punch be compared with the new next one.
                                // With a window of 00:05, punches 09:00, 09:02 and 09:07 keep
                                // 09:00 and 09:07. Only the time of day is compared, so a pair
                                // across midnight gives a negative gap and both punches are kept.
                                for (int i = 0; i < dtMaxTime.Rows.Count - 1; i++)
                                {
                                    try
                                    {
                                        string duplicateWindow = "";
                                        try
                                        {
                                            // DuplidatePunchMin is stored with a dot, such as
                                            // 00.05, and becomes 00:05 for TimeSpan.Parse; if the
                                            // column cannot be read, 00:01 is used.
                                            duplicateWindow = dtgetinout.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicateWindow = "00:01";
                                        }

                                        // A pair that fails to parse is passed over by the catch
                                        // below, and both of its punches are kept.
                                        TimeSpan Atime = TimeSpan.Parse(DateTime.Parse(dtMaxTime.Rows[i]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan etime = TimeSpan.Parse(DateTime.Parse(dtMaxTime.Rows[i + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan mTime = TimeSpan.Parse(duplicateWindow);
                                        int windowMinutes = (mTime.Hours * 60) + mTime.Minutes;
                                        int t1 = (Atime.Hours * 60) + Atime.Minutes;
                                        int t2 = (etime.Hours * 60) + etime.Minutes;
                                        if (t2 - t1 < windowMinutes && t2 - t1 >-1)
                                        {
                                            DataRow dupRow = dtMaxTime.Rows[i + 1];
                                            dtMaxTime.Rows.Remove(dupRow);
                                            dtMaxTime.AcceptChanges();
                                            --i;
                                        }
                                    }
                                    catch (Exception) { }
                                }
                                // Builds one UPDATE for the punch columns together with the
                                // space-separated allpunchs text. With more than 16 punches,
                                // Punch1 to Punch15 take the first fifteen and Punch16 takes the
                                // last. For example, with 20 punches the 16th to 19th are left out
                                // of the columns but still appear in allpunchs.
                                punchUpdateSql = " Update Tran_Attendance Set ";
                                for (int i = 0; i <= dtMaxTime.Rows.Count - 1; i++)
                                {
                                    pucjdetails = pucjdetails + DateTime.Parse(dtMaxTime.Rows[i]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                    if (dtMaxTime.Rows.Count > 16)
                                    {
                                        if (i < 15)
                                        {
                                            punchUpdateSql = punchUpdateSql + " punch" + (i + 1) + "='" + DateTime.Parse(dtMaxTime.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                        else if (i == 15)
                                        {
                                            punchUpdateSql = punchUpdateSql + " punch" + (i + 1) + "='" + DateTime.Parse(dtMaxTime.Rows[dtMaxTime.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                    else
                                    {
                                        if (i < 16)
                                        {
                                            punchUpdateSql = punchUpdateSql + " punch" + (i + 1) + "='" + DateTime.Parse(dtMaxTime.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                }
                                // Drops the trailing comma left by the last assignment before
                                // adding the row filter.
                                punchUpdateSql = punchUpdateSql.Remove(punchUpdateSql.Length - 1, 1) + "  where RowId=" + rsRaw.Rows[rowno]["RowId"] + "  ";

                                punchUpdateSql = punchUpdateSql + " ";
                            }
                            Database.ExecuteText(con, punchUpdateSql);
                        }
                    }
                    catch (Exception)
                    { }

                    // In1 is the first punch in the window. Out2 is the last punch, but only when
                    // it differs from the first and is more than DuplidatePunchMin later;
                    // otherwise the day counts as a single punch and is noted as "Mis Punch".
                    if (dtout.Rows[0]["intime"] != DBNull.Value)
                    {
                        remark = dtout.Rows[0]["remark1"].ToString();
                        // Remarks over 45 characters are cut to their first 40; remarks of 41 to
                        // 45 characters are kept whole.
                        if (remark.Length > 45)
                        {
                            remark = remark.Substring(0, 40);
                        }

                        DateTime mmInTime = DateTime.Parse(dtout.Rows[0]["intime"].ToString());
                        In1 = mmInTime.ToString("yyyy-MM-dd HH:mm");

                        if (DateTime.Parse(dtout.Rows[0]["intime"].ToString()) != DateTime.Parse(dtout.Rows[0]["outtime"].ToString()))
                        {
                            mmInTime = DateTime.Parse(dtout.Rows[0]["outtime"].ToString());
                            Out2 = mmInTime.ToString("yyyy-MM-dd HH:mm");

                            // The gap is checked on time of day only. For example, in 09:00, out
                            // 09:03 and a 00:05 window give 3 ≤ 5, so Out2 is dropped. When the
                            // out's clock time is earlier than the in's, as across midnight, the
                            // check is skipped and Out2 stays.
                            TimeSpan tsping = TimeSpan.Parse(In1.Substring(11, 5));
                            TimeSpan tspout = TimeSpan.Parse(Out2.Substring(11, 5));
                            if (tspout >= tsping)
                            {
                                TimeSpan mTime = TimeSpan.Parse((dtgetinout.Rows[0]["DuplidatePunchMin"].ToString()).Replace(".", ":"));
                                int Totalminmust = (mTime.Hours * 60) + mTime.Minutes;
                                int inmin = (tsping.Hours * 60) + tsping.Minutes;
                                int outmin = (tspout.Hours * 60) + tspout.Minutes;
                                if (outmin - inmin <= Totalminmust)
                                {
                                    Out2 = "null";
                                    sms1send = "Mis Punch";
                                }
                            }
                        }
                        else
                        {
                            Out2 = "null"; sms1send = "Mis Punch";
                        }
                    }

                    // Moves a lone Out1 into Out2 when both Out2 and In2 are empty.
                    if (Out2 == "null" && Out1 != "null" && In2 == "null")
                    {
                        Out2 = Out1;
                        Out1 = "null";
                    }

                    // duplidatebreakhours is the break time deducted under WorkHrCalc 2 and 3.
                    // workHrCalc, read from the day's shift, selects how worked minutes are
                    // counted.
                    int duplidatebreakhours = 0;
                    string workHrCalc = "";
                    if (dtgetinout.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        if (shiftCode.Trim() == "OFF")
                        {
                            if (dtt.Rows.Count > 0)
                            {
                                workHrCalc = rsIgn[0]["WorkHrCalc"].ToString();
                            }
                        }
                        else
                        {
                            if (dtt.Rows.Count > 0)
                            {
                                workHrCalc = rsIgn[0]["WorkHrCalc"].ToString();
                            }
                        }
                    }
                    else if (shiftCode.Trim() == "OFF")
                    {
                        if (dtt.Rows.Count > 0)
                        {
                            workHrCalc = rsIgn[0]["WorkHrCalc"].ToString();
                        }
                    }
                    else
                    {
                        if (dtt.Rows.Count > 0)
                        {
                            workHrCalc = rsIgn[0]["WorkHrCalc"].ToString();
                        }
                    }

                    // Policies with RequiredPunch 0 or 1 fill in missing punches from the shift.
                    // No punch gives the full shift. A single punch after the shift end is taken
                    // as the out, with the shift start as the in. Any other single punch gets the
                    // shift end as its out; for a 09:00 to 18:00 shift and one punch at 09:12,
                    // Out2 becomes 18:00.
                    if (dtgetinout.Rows[j]["Requiredpunch"].ToString().Trim().Equals("0") || dtgetinout.Rows[j]["Requiredpunch"].ToString().Trim().Equals("1"))
                    {
                        if (In1 == "null")
                        {
                            In1 = intime2;
                            Out2 = mEndTimeIn;
                        }
                        else
                        {
                            if (In1 != "null" && Out2 == "null")
                            {
                                if (DateTime.Parse(In1) > DateTime.Parse(mEndTimeIn))
                                {
                                    Out2 = In1;
                                    In1 = intime2;
                                }
                                else
                                {
                                    Out2 = mEndTimeIn;
                                }
                            }
                        }
                    }

                    // Mode 1 adds up the time between punch pairs in the window. This query has no
                    // previous-out filter, and it truncates punches to the minute.
                    if (workHrCalc == "1")
                    {
                        try
                        {
                            long otmin = 0;
                            DataTable windowPunches = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and punchdatetime between '" + startnext.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + endnext.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ");

                            if (windowPunches.Rows.Count > 0)
                            {
                                if (windowPunches.Rows.Count >= 2)
                                {
                                    // Same near-duplicate removal as above, using the shift's own
                                    // DuplidatePunchMin.
                                    for (int i = 0; i < windowPunches.Rows.Count - 1; i++)
                                    {
                                        try
                                        {
                                            string duplicateWindow = "";
                                            try
                                            {
                                                duplicateWindow = rsIgn[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                duplicateWindow = "00:01";
                                            }
                                            TimeSpan Atime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan etime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan mTime = TimeSpan.Parse(duplicateWindow);
                                            int windowMinutes = (mTime.Hours * 60) + mTime.Minutes;
                                            int t1 = (Atime.Hours * 60) + Atime.Minutes;
                                            int t2 = (etime.Hours * 60) + etime.Minutes;
                                            if (t2 - t1 < windowMinutes && t2 - t1 > -1)
                                            {
                                                DataRow dupRow = windowPunches.Rows[i + 1];
                                                windowPunches.Rows.Remove(dupRow);
                                                windowPunches.AcceptChanges();
                                                --i;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    // Punches are taken in pairs, first with second, third with
                                    // fourth and so on, and each pair's minutes are added. For
                                    // 09:00, 13:00, 14:00 and 18:00 the result is 240 + 240 = 480.
                                    // An odd last punch adds nothing. A pair closer than the
                                    // duplicate window still counts, but ++i then also skips the
                                    // following punch.
                                    for (int i = 0; i < windowPunches.Rows.Count - 1; i = i + 2)
                                    {
                                        string duplicateWindow = "";
                                        try
                                        {
                                            duplicateWindow = rsIgn[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicateWindow = "00:01";
                                        }
                                        TimeSpan Atime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan etime = TimeSpan.Parse(DateTime.Parse(windowPunches.Rows[i + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan mTime = TimeSpan.Parse(duplicateWindow);
                                        int windowMinutes = (mTime.Hours * 60) + mTime.Minutes;
                                        int t1 = (Atime.Hours * 60) + Atime.Minutes;
                                        int t2 = (etime.Hours * 60) + etime.Minutes;
                                        if (t2 - t1 < windowMinutes && t2 - t1 > 0)
                                        {
                                            otmin = otmin + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(windowPunches.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(windowPunches.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            ++i;
                                        }
                                        else
                                        {
                                            otmin = otmin + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(windowPunches.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(windowPunches.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                    }
                                }
                            }
                            // duplidatebreakhours is still 0 in this mode, so HoursWorked is the
                            // paired total; an exception anywhere above leaves HoursWorked at 0.
                            HoursWorked = otmin;
                            HoursWorked = HoursWorked + duplidatebreakhours;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (workHrCalc == "3")
                    {
                        // Mode 3 takes the span from In1 to Out2 and then removes the break.
                        if (Out2 != "null")
                        {
                            try
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            { }
                        }
                        try
                        {
                            //lunchdeductaccordingto punch
                            if (dtgetinout.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
                            {
                                TimeSpan t1TimeIn = TimeSpan.Parse(intime);
                                TimeSpan t1TimeOut = TimeSpan.Parse(outtime);
                                TimeSpan t1Time = t1TimeOut.Subtract(t1TimeIn);
                                duplidatebreakhours = (t1Time.Hours * 60) + t1Time.Minutes;
                                t1Time = TimeSpan.Parse(HC1Start);
                                int hcTimeInmin = (t1Time.Hours * 60) + t1Time.Minutes;
                                t1Time = TimeSpan.Parse(HC2Start);
                                int hcTimeOutmin = (t1Time.Hours * 60) + t1Time.Minutes;

                                //actual
                                DateTime breakWindowStart = DateTime.Parse(DateTime.Parse(intime2).ToString("yyyy-MM-dd") + " " + intime);
                                // For a 13:00 to 14:00 break and an HC1Start of 00:30, the search
                                // opens at 12:30. The window end takes the shift end's date, so a
                                // night shift's break end lands on the next day.
                                breakWindowStart = breakWindowStart.AddMinutes(-hcTimeInmin);

                                DateTime breakWindowEnd = DateTime.Parse(DateTime.Parse(mEndTimeIn).ToString("yyyy-MM-dd") + " " + outtime);
                                breakWindowEnd = breakWindowEnd.AddMinutes(hcTimeOutmin);
                                DataTable dtcheckbreakintime = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and  punchdatetime between '" + breakWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + breakWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");

                                // When the first and last punches in that window span more than
                                // the scheduled break, only the excess is deducted. For a
                                // 60-minute break with punches at 12:50 and 14:20, a 90-minute
                                // span, 30 is deducted. A shorter span, or no punches at all,
                                // deducts the full scheduled break.
                                if (dtcheckbreakintime.Rows[0]["intime"] != DBNull.Value)
                                {
                                    if (DateTime.Parse(dtcheckbreakintime.Rows[0]["intime"].ToString()) != DateTime.Parse(dtcheckbreakintime.Rows[0]["outtime"].ToString()))
                                    {
                                        TimeSpan Atime = TimeSpan.Parse(DateTime.Parse(dtcheckbreakintime.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                        TimeSpan etime = TimeSpan.Parse(DateTime.Parse(dtcheckbreakintime.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                        t1Time = etime.Subtract(Atime);
                                        int currentbreakslot = (t1Time.Hours * 60) + t1Time.Minutes;
                                        if (currentbreakslot > duplidatebreakhours)
                                        {
                                            duplidatebreakhours = currentbreakslot - duplidatebreakhours;
                                        }
                                    }
                                }
                                // The deduction applies only when it is positive and smaller than
                                // HoursWorked, so HoursWorked cannot go negative here.
                                if (HoursWorked > duplidatebreakhours && duplidatebreakhours > 0)
                                {
                                    HoursWorked = HoursWorked - duplidatebreakhours;
                                }
                            }
                            else
                            {
                                //normal deduct break
                                TimeSpan t1TimeIn = TimeSpan.Parse(intime);
                                TimeSpan t1TimeOut = TimeSpan.Parse(outtime);
                                TimeSpan t1Time = t1TimeOut.Subtract(t1TimeIn);
                                // Without the punch rule, the whole break window, margins
                                // included, is deducted. For example, 09:00 to 18:00 gives 540,
                                // and a 13:00 to 14:00 break leaves 480. An error leaves the
                                // undeducted span.
                                duplidatebreakhours = (t1Time.Hours * 60) + t1Time.Minutes;
                                if (HoursWorked > duplidatebreakhours && duplidatebreakhours > 0)
                                {
                                    HoursWorked = HoursWorked - duplidatebreakhours;
                                }
                            }
                        }
                        catch (Exception)
                        { }  
                    }
                    else if (workHrCalc == "2")
                    {
                        // Mode 2 also starts from the In1-to-Out2 span. It removes break time only
                        // when LunchDeduct_lunchbreakexceeds is on, and then only the part of the
                        // break punches that exceeds the scheduled break; with the setting off,
                        // nothing is deducted.
                        if (Out2 != "null")
                        {
                            try
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            { }
                        }
                        try
                        {
                            //lunchdeduct exceeds to break
                            if (dtgetinout.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
                            {
                                TimeSpan t1TimeIn = TimeSpan.Parse(intime);
                                TimeSpan t1TimeOut = TimeSpan.Parse(outtime);
                                TimeSpan t1Time = t1TimeOut.Subtract(t1TimeIn);
                                duplidatebreakhours = (t1Time.Hours * 60) + t1Time.Minutes;
                                t1Time = TimeSpan.Parse(HC1Start);
                                int hcTimeInmin = (t1Time.Hours * 60) + t1Time.Minutes;
                                t1Time = TimeSpan.Parse(HC2Start);
                                int hcTimeOutmin = (t1Time.Hours * 60) + t1Time.Minutes;

                                //actual
                                DateTime breakWindowStart = DateTime.Parse(DateTime.Parse(intime2).ToString("yyyy-MM-dd") + " " + intime);
                                breakWindowStart = breakWindowStart.AddMinutes(-hcTimeInmin);

                                DateTime breakWindowEnd = DateTime.Parse(DateTime.Parse(mEndTimeIn).ToString("yyyy-MM-dd") + " " + outtime);
                                breakWindowEnd = breakWindowEnd.AddMinutes(hcTimeOutmin);
                                DataTable dtcheckbreakintime = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and  punchdatetime between '" + breakWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + breakWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");

                                if (dtcheckbreakintime.Rows[0]["intime"] != DBNull.Value)
                                {
                                    if (DateTime.Parse(dtcheckbreakintime.Rows[0]["intime"].ToString()) != DateTime.Parse(dtcheckbreakintime.Rows[0]["outtime"].ToString()))
                                    {
                                        TimeSpan Atime = TimeSpan.Parse(DateTime.Parse(dtcheckbreakintime.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                        TimeSpan etime = TimeSpan.Parse(DateTime.Parse(dtcheckbreakintime.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                        t1Time = etime.Subtract(Atime);
                                        int currentbreakslot = (t1Time.Hours * 60) + t1Time.Minutes;
                                        // For a 60-minute break and break punches 90 minutes
                                        // apart, 30 minutes come off; a span within the scheduled
                                        // break deducts nothing in this mode.
                                        if (currentbreakslot > duplidatebreakhours)
                                        {
                                            duplidatebreakhours = currentbreakslot - duplidatebreakhours;
                                            if (HoursWorked > duplidatebreakhours && duplidatebreakhours > 0)
                                            {
                                                HoursWorked = HoursWorked - duplidatebreakhours;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    // An OFF day is a week-off. With a punch it becomes POW, and HoursWorked is
                    // the plain In1-to-Out2 span, replacing any mode result.
                    if (shiftCode == "OFF")
                    {
                        isWoPermi = 1;
                        status = "WO";

                        if (In1 != "null")
                        {
                            status = "POW";
                            if (Out2 != "null")
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (In2 != "null")
                                {
                                    lunchearlydeptbank = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchearlydeptbank < TotalBreakMin)
                                        lunchearlydeptbank = TotalBreakMin;

                                    HoursWorked = HoursWorked - lunchearlydeptbank;
                                }
                            }
                        }
                    }
                    else if (In1 != "null")
                    {
                        // Working day with a first punch. A lone punch is first counted as
                        // present, with early or late arrival worked out; the rules below may
                        // still change it.
                        if (In1 != "null" && Out2 == "null")
                        {
                            lslate = 0;

                            status = "P";
                            PresentValue = 1;
                            long minutesBeforeStart = 0;
                            if (shiftCode != "IGN" && shiftCode != "OFF" && In1 != "null")
                            {
                                // A positive minutesBeforeStart means In1 was before the shift start. That value
                                // is stored as EarlyArrival (lslate). Arriving later than the
                                // LateHour tolerance goes to LateArrivalbank.
                                minutesBeforeStart = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(intime2), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (minutesBeforeStart > 0)
                                {
                                    lslate = minutesBeforeStart;
                                }
                                else if (Math.Abs(minutesBeforeStart) > CommonFunctions.GetTotMin(dtgetinout.Rows[0]["LateHour"].ToString()))
                                {
                                    LateArrivalbank = Math.Abs(minutesBeforeStart);
                                }
                            }
                        }

                        // With both punches, only early arrival is recorded here; lateness is
                        // worked out later.
                        if (Out2 != "null" && In1 != "null")
                        {
                            long minutesBeforeStart = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(intime2), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                            if (minutesBeforeStart > 0)
                            {
                                lslate = minutesBeforeStart;
                            }

                            if (In2 != "null")
                            {
                                lunchearlydeptbank = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (lunchearlydeptbank < TotalBreakMin)
                                    lunchearlydeptbank = TotalBreakMin;

                                HoursWorked = HoursWorked - lunchearlydeptbank;
                            }
                            else if (Out2 != "null" && outtime != "null")
                            {
                                if (DateTime.Parse(Out2) < DateTime.Parse(outtime))
                                {
                                    HoursWorked = HoursWorked;
                                }
                                else
                                {
                                    HoursWorked = HoursWorked;
                                }
                            }
                        }

                        // j is set to 0 before the threshold rules read the employee row.
                        j = 0;
                        try
                        {
                            // The present and half-day limits arrive from the policy with a dot
                            // separator and are turned into minutes. A blank or unparsable value
                            // throws into the empty catch and leaves the status as set above.
                            string Halfpresent = dtgetinout.Rows[0]["PresentDuration"].ToString(); 
                            string HalfHour = dtgetinout.Rows[0]["HalfDayWorkHour"].ToString();
                            string HalfDayAbsentHour = dtgetinout.Rows[0]["HalfDayAbsentHour"].ToString();

                            // HalfHour is overwritten with HalfDayAbsentHour, so HalfDayWorkHour
                            // is never used. halfDayMinutes and Halfabsentmin are therefore the same value.
                            HalfHour = HalfDayAbsentHour;
                            HalfHour = HalfHour.Replace(".", ":");
                            string HalfAbsenttime = HalfDayAbsentHour.Replace(".", ":");
                            Halfpresent = Halfpresent.Replace(".", ":");

                            TimeSpan TempTime = TimeSpan.Parse(HalfHour);
                            int Halfabsentmin = 0;
                            TimeSpan Halfabsenttime = TimeSpan.Parse(HalfAbsenttime);
                            Halfabsentmin = (Halfabsenttime.Hours * 60) + Halfabsenttime.Minutes;
                            int halfDayMinutes = (TempTime.Hours * 60) + TempTime.Minutes;

                            TempTime = TimeSpan.Parse(Halfpresent);
                            int presentMinutes = (TempTime.Hours * 60) + TempTime.Minutes;

                            // These three checks run in order and the last one that matches wins.
                            // For example, with PresentDuration 08:00 and HalfDayAbsentHour 04:00:
                            // 500 minutes gives P, 300 gives P/2 and 200 gives A. Exactly 480
                            // fails the second check's < and stays P.
                            if (HoursWorked >= presentMinutes && shiftCode != "OFF")
                            {
                                status = "P"; PresentValue = 1; AbsentValue = 0;
                            }
                            if (HoursWorked < presentMinutes && presentMinutes >= halfDayMinutes && halfDayMinutes >= 0 && shiftCode != "OFF")
                            {
                                status = "P/2"; PresentValue = 0.5; AbsentValue = 0.5;
                            }
                            if (HoursWorked < Halfabsentmin && shiftCode != "OFF")
                            {
                                status = "A"; PresentValue = 0; AbsentValue = 1;
                            }
                            // An absent day clears the mis-punch note.
                            if (status == "A")
                            {
                                sms1send = "";
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // This runs after the thresholds, so a single-punch day takes the policy's
                        // absentonsinglePunch value whatever HoursWorked was: 1 makes it absent, 2
                        // half present, and anything else present with the note "MIS".
                        if (In1 != "null" && Out2 == "null")
                        {
                            if (dtgetinout.Rows[0]["absentonsinglePunch"].ToString() == "1")
                            {
                                PresentValue = 0;
                                AbsentValue = 1;
                                status = "A";
                                sms1send = "Due to Single Punch";
                            }
                            else if (dtgetinout.Rows[0]["absentonsinglePunch"].ToString() == "2")
                            {
                                PresentValue = 0.5;
                                AbsentValue = 0.5;
                                status = "P/2";
                                sms1send = "Due to Single Punch";
                            }
                            else
                            {
                                lslate = 0;
                                status = "P";
                                sms1send = "MIS";
                                AbsentValue = 0;
                                PresentValue = 1;
                            }
                            // Early or late arrival is worked out again for the single punch,
                            // except on IGN days.
                            long minutesBeforeStart = 0;
                            if (shiftCode != "IGN")
                            {
                                minutesBeforeStart = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(intime2), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (minutesBeforeStart > 0)
                                {
                                    lslate = minutesBeforeStart;
                                }
                                else if (Math.Abs(minutesBeforeStart) > CommonFunctions.GetTotMin(dtgetinout.Rows[0]["LateHour"].ToString()))
                                {
                                    LateArrivalbank = Math.Abs(minutesBeforeStart);
                                }
                            }
                        }
                        else
                        {
                            if (Out2 != "null" && In1 != "null")
                            {
                                if (In2 != "null")
                                {
                                    lunchearlydeptbank = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchearlydeptbank < TotalBreakMin)
                                        lunchearlydeptbank = TotalBreakMin;
                                }
                                else if (Out2 != "null" && outtime != "null")
                                {
                                    if (DateTime.Parse(Out2) < DateTime.Parse(outtime))
                                    {
                                        HoursWorked = HoursWorked; 
                                    }
                                    else
                                    {
                                        HoursWorked = HoursWorked;
                                    }
                                }
                            }
                            // With both punches, lateness, early departure, lunch excess and
                            // overtime are worked out only when HoursWorked reaches
                            // PresentDuration on a non-IGN day. Days below that keep their status
                            // from the thresholds, and their lateness is worked out later from
                            // In1.
                            if (shiftCode != "IGN" && HoursWorked >= CommonFunctions.GetTotMin(dtgetinout.Rows[j]["PresentDuration"].ToString()))
                            {
                                // Lunch early departure and late return are counted only when both
                                // break punches exist. ExcLunchHours is the real lunch gap beyond
                                // the scheduled break-1 length.
                                if (In2 != "null" && Out1 != "null" && intime != "null")
                                {
                                    LunchHrEarlyDeductOn = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(intime), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (LunchHrEarlyDeductOn > 0)
                                    {
                                        lunchearlydept = LunchHrEarlyDeductOn;
                                    }
                                    LunchHrLateArrDeductOn = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (LunchHrLateArrDeductOn > 0)
                                    {
                                        lunchlatearrival = LunchHrLateArrDeductOn;
                                    }
                                    if (lunchearlydeptbank > lunchlatearrivalbank)
                                    {
                                        ExcLunchHours = lunchearlydeptbank - lunchlatearrivalbank;
                                    }
                                }

                                // A positive shlate is early arrival, and a negative one beyond
                                // LateHour is lateness. For a 09:00 start, a 09:20 punch and a
                                // LateHour of 10 minutes, shlate is -20 and LateArrivalbank is 20.
                                shlate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(intime2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (shlate > 0)
                                {
                                    lslate = shlate;
                                }
                                else if (Math.Abs(shlate) > CommonFunctions.GetTotMin(dtgetinout.Rows[j]["latehour"].ToString()))
                                {
                                    LateArrivalbank = Math.Abs(shlate);
                                }

                                // Early departure counts only beyond EarlyHour: an 18:00 end, a
                                // 17:30 out and an EarlyHour of 15 minutes give shearly -30 and
                                // ersearly 30.
                                shearly = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(mEndTimeIn), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (shearly < 0 && Math.Abs(shearly) > CommonFunctions.GetTotMin(dtgetinout.Rows[j]["EarlyHour"].ToString()))
                                {
                                    ersearly = Math.Abs(shearly);
                                }

                                status = "P";
                                PresentValue = 1;

                                // Overtime is worked out only when the policy's OverTime flag
                                // reads true.
                                if ((dtgetinout.Rows[j]["OverTime"].ToString()).Trim().ToUpper().Equals("TRUE"))
                                {
                                    // otFormula 1 is minutes past the shift end. Formula 2 is
                                    // hours worked less the scheduled length shiftLengthMinutes. Formula 3 adds
                                    // early arrival to minutes past the end and subtracts excess
                                    // lunch. Negative results are clamped to 0.
                                    if (dtgetinout.Rows[j]["otFormula"].ToString().Trim().Equals("1"))
                                    {
                                        otDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(mEndTimeIn), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    else if (dtgetinout.Rows[j]["otFormula"].ToString().Trim().Equals("2"))
                                    {
                                        otDur = HoursWorked - shiftLengthMinutes;
                                    }
                                    else if (dtgetinout.Rows[j]["otFormula"].ToString().Trim().Equals("3"))
                                    {
                                        otDur = lslate + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(mEndTimeIn), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System) - ExcLunchHours;
                                    }
                                    if (otDur < 0)
                                        otDur = 0;
                                    // otAum turns minutes into an amount using OTRate per hour: 90
                                    // minutes at a rate of 120 gives 180.
                                    otAum = (double.Parse(otDur.ToString()) * (double.Parse(dtgetinout.Rows[j]["otrate"].ToString()) / 60));
                                }
                            }
                        }
                    }

                    start1InTime = "";
                    end1InTime = "";
                    start2InTime = "";
                    end2InTime = "";

                    // The shift and lunch times are rebuilt as quoted "MM/dd/yyyy HH:mm" text for
                    // the UPDATE; the lunch times take the date of the shift end with the break
                    // window's clock time. A Substring failure, for example while intime2 is still
                    // "null", is logged.
                    try
                    {
                        if (shiftCode.Trim() != "OFF")
                        {
                            start1InTime = intime2.Substring(5, 2) + "/" + intime2.Substring(8, 2) + "/" + intime2.Substring(0, 4) + " " + intime2.Substring(11, 5);
                            end1InTime = mEndTimeIn.Substring(5, 2) + "/" + mEndTimeIn.Substring(8, 2) + "/" + mEndTimeIn.Substring(0, 4) + " " + mEndTimeIn.Substring(11, 5);

                            start2InTime = mEndTimeIn.Substring(5, 2) + "/" + mEndTimeIn.Substring(8, 2) + "/" + mEndTimeIn.Substring(0, 4) + "  " + intime;
                            end2InTime = mEndTimeIn.Substring(5, 2) + "/" + mEndTimeIn.Substring(8, 2) + "/" + mEndTimeIn.Substring(0, 4) + "  " + outtime;

                            start1InTime = "'" + start1InTime + "'";
                            end1InTime = "'" + end1InTime + "'";

                            start2InTime = "'" + start2InTime + "'";
                            end2InTime = "'" + end2InTime + "'";
                        }
                        else
                        {
                            start1InTime = "null";
                            end1InTime = "null";

                            start2InTime = "null";
                            end2InTime = "null";
                        }
                    }
                    catch (Exception within)
                    {
                        Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2266 ", within.Message.ToString(), con);
                    }
                    // Any failure in the break lookups below is ignored, and the day carries on.
                    try
                    {
                        // With twoShiftinaday set, the first and last punches inside the break-1
                        // window are stored as Break1in and Break1Out, and mGatePass holds the
                        // minutes between them. For 13:02 and 13:47 that is 45, and a negative
                        // clock difference counts as 0. When there is only one punch, only the in
                        // fields are written.
                        if (dtgetinout.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            // The window bounds are passed in the DateTime's default text form.
                            rsEmployee = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and punchdatetime Between  '" + break1WindowStart.ToString() + "' and '" + break1WindowEnd.ToString() + "'");
                            if (rsEmployee != null && rsEmployee.Rows[0]["intime"] != DBNull.Value)
                            {
                                TmpTime = DateTime.Parse(rsEmployee.Rows[0]["intime"].ToString());
                                MyTimeOut = DateTime.Parse(rsEmployee.Rows[0]["outtime"].ToString());
                                DateTime breakPunch = DateTime.Parse(rsEmployee.Rows[0]["intime"].ToString());
                                TimeSpan breakInTime = TimeSpan.Parse(breakPunch.ToString("HH:mm:ss"));
                                breakPunch = DateTime.Parse(rsEmployee.Rows[0]["outtime"].ToString());
                                TimeSpan breakOutTime = TimeSpan.Parse(breakPunch.ToString("HH:mm:ss"));
                                int breakInMin = (breakInTime.Hours * 60) + breakInTime.Minutes;
                                int gatePassMin = ((breakOutTime.Hours * 60) + breakOutTime.Minutes) - breakInMin;
                                if (gatePassMin < 0)
                                    gatePassMin = 0;
                                if (rsEmployee.Rows[0]["intime"].ToString() == rsEmployee.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + rsEmployee.Rows[0]["intime"].ToString() + "' ,Break1in='" + TmpTime.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatePassMin + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + rsEmployee.Rows[0]["intime"].ToString() + "',Break1in='" + TmpTime.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatePassMin + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + rsEmployee.Rows[0]["outtime"].ToString() + "',Break1Out='" + MyTimeOut.ToString("yyyy-MM-dd HH:mm") + "' , mGatePass='" + gatePassMin + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                }
                            }
                        }
                        if (dtgetinout.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            // Break 2 is handled the same way but also applies the previous-out
                            // filter; Break2in and Break2Out take HCStart and HCEnd in their
                            // default text form.
                            rsEmpDet = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[0]["CardNo"].ToString().Replace("'", "''") + "' and punchdatetime Between  '" + break2WindowStart.ToString("yyyy-MM-dd HH:mm") + "' and '" + break2WindowEnd.ToString("yyyy-MM-dd HH:mm") + "'  " + cmdstrdat + "");
                            if (rsEmpDet.Rows[0]["intime"] != DBNull.Value)
                            {
                                HCStart = DateTime.Parse(rsEmpDet.Rows[0]["intime"].ToString());
                                HCEnd = DateTime.Parse(rsEmpDet.Rows[0]["outtime"].ToString());
                                DateTime breakPunch = DateTime.Parse(rsEmpDet.Rows[0]["intime"].ToString());
                                TimeSpan breakInTime = TimeSpan.Parse(breakPunch.ToString("HH:mm:ss"));
                                breakPunch = DateTime.Parse(rsEmpDet.Rows[0]["outtime"].ToString());
                                TimeSpan breakOutTime = TimeSpan.Parse(breakPunch.ToString("HH:mm:ss"));
                                int breakInMin = (breakInTime.Hours * 60) + breakInTime.Minutes;
                                int gatePassMin = ((breakOutTime.Hours * 60) + breakOutTime.Minutes) - breakInMin;
                                if (gatePassMin < 0)
                                    gatePassMin = 0;
                                if (rsEmpDet.Rows[0]["intime"].ToString() == rsEmpDet.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + rsEmpDet.Rows[0]["intime"].ToString() + "' ,Break2in='" + HCStart + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + rsEmpDet.Rows[0]["intime"].ToString() + "' ,  Break2in='" + HCStart + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + rsEmpDet.Rows[0]["outtime"].ToString() + "' , Break2Out='" + HCEnd + "' where   RowId=" + rsRaw.Rows[rowno]["RowId"] + "");
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // In1 and Out2 are copied here as quoted text or the word null, before the
                    // variables themselves are quoted further down. These copies are what the
                    // UPDATE writes to In1 and Out2.
                    En_lunchMinustmpeort = "";
                    En_lunchAddtmpeort = "";
                    if (In1 != "null")
                    {
                        En_lunchMinustmpeort = In1;
                        En_lunchMinustmpeort = "'" + En_lunchMinustmpeort + "'";
                    }
                    else
                    {
                        En_lunchMinustmpeort = "null";
                    }
                    if (Out2 != "null")
                    {
                        En_lunchAddtmpeort = Out2;
                        En_lunchAddtmpeort = "'" + En_lunchAddtmpeort + "'";
                    }
                    else
                    {
                        En_lunchAddtmpeort = "null";
                    }
                    // "null" has four characters, so any real Out1 time passes this length test
                    // and is quoted.
                    if (Out1.Length > 5)
                    {
                        Out1 = "'" + Out1 + "'";
                    }
                    else
                    {
                        Out1 = "null";
                    }

                    // A day that is not leave, present, holiday or week-off defaults to absent.
                    if (LeaveValue == 0 && PresentValue == 0 && HolidayValue == 0 && isWoPermi == 0)
                    {
                        AbsentValue = 1;
                    }

                    // TotalLostHours uses the late and early values as they stand now; the late
                    // recalculation further down does not change it.
                    TotalLostHours = LateArrivalbank + ersearly + lunchlatearrival + lunchearlydept;

                    // Every filled time is quoted for the UPDATE. After this, In1 reads
                    // 'yyyy-MM-dd HH:mm' including the quotes, which is why the code below reads
                    // its date with Substring(1, 10) and its time with Substring(12, 5).
                    if (intime2 != "null")
                    {
                        intime2 = "'" + intime2 + "'";
                    }
                    if (mEndTimeIn != "null")
                    {
                        mEndTimeIn = "'" + mEndTimeIn + "'";
                    }
                    if (intime != "null")
                    {
                        intime = "'" + intime + "'";
                    }
                    if (outtime != "null")
                    {
                        outtime = "'" + outtime + "'";
                    }
                    if (In1 != "null")
                    {
                        In1 = "'" + In1 + "'";
                    }
                    if (In2 != "null")
                    {
                        In2 = "'" + In2 + "'";
                    }
                    if (Out2 != "null")
                    {
                        Out2 = "'" + Out2 + "'";
                    }

                    // For any day with an in punch, lateness is worked out again from In1 and the
                    // shift start, replacing the earlier values.
                    if (In1 != "null")
                    {
                        try
                        {
                            string shiftStart = intime2.Substring(1, intime2.Length - 2);
                            string shiftStartTime = intime2.Substring(12, 5);
                            string inTimeOnly = In1.Substring(12, 5);
                            string inDateTime = In1.Substring(1, In1.Length - 2);
                            string lateHour = dtgetinout.Rows[0]["LateHour"].ToString().Replace(".", ":");
                            string earlyHour = dtgetinout.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
                            int lateMin = (int)TimeSpan.Parse(lateHour).TotalMinutes;
                            int earlyMin = TimeSpan.Parse(earlyHour).Minutes;
                            if (inDateTime.Length > 10)
                            {
                                // Lateness is the minutes plus hours × 60 of In1 minus the shift
                                // start, floored at 0. A 09:00 start and a 10:25 punch give 25 +
                                // 60 = 85.
                                int lateMinutes = DateTime.Parse(inDateTime).Subtract(DateTime.Parse(shiftStart)).Minutes;
                                int lateHours = DateTime.Parse(inDateTime).Subtract(DateTime.Parse(shiftStart)).Hours;
                                if (lateHours > 0)
                                {
                                    lateHours *= 60;
                                }
                                LateArrivalbank = lateMinutes + lateHours;
                                if (LateArrivalbank < 0)
                                {
                                    LateArrivalbank = 0;
                                }
                            }
                            // The whole LateHour in minutes is tested, so only a tolerance of
                            // "00:00" clears late arrival for the day.
                            if (lateMin == 0)
                            {
                                LateArrivalbank = 0;
                            }
                            // Lateness within the LateHour tolerance is dropped; beyond it, the
                            // full clock difference is kept, not only the excess. With a tolerance
                            // of 15 minutes, 20 minutes late stays 20 and 10 minutes late becomes
                            // 0.
                            if (Convert.ToInt32(LateArrivalbank) > Convert.ToInt32(TimeSpan.Parse(lateHour).Minutes) + TimeSpan.Parse(lateHour).Hours * 60)
                            {
                                TimeSpan lateSpan = TimeSpan.Parse(inTimeOnly).Subtract(TimeSpan.Parse(shiftStartTime));
                                LateArrivalbank = (lateSpan.Hours * 60) + lateSpan.Minutes;
                            }
                            else
                            {
                                LateArrivalbank = 0;
                            }
                            if (earlyMin == 0)
                            {
                                ersearly = 0;
                            }
                        }
                        catch (Exception lateEx)
                        {
                            Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2455 ", lateEx.Message.ToString(), con);
                        }
                    }

                    // On OFF days the late slab switch decides the outcome. With slabs off, late
                    // and early are cleared, all hours become overtime and the day is WO; with
                    // slabs on, the day is marked absent for now. A punch turns the status into
                    // POW either way.
                    if (shiftCode.Trim() == "OFF")
                    {
                        int lateSlabsActive = 0;
                        try
                        {
                            lateSlabsActive = int.Parse(rsOfficeTime.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        {
                        }
                        if (lateSlabsActive == 0)
                        {
                            LateArrivalbank = 0;
                            ersearly = 0;
                            AbsentValue = 1;
                            PresentValue = 0;
                            isWoPermi = 1;
                            otDur = HoursWorked;
                            osDur = HoursWorked;
                            status = "WO";
                            sms1send = "Week OFF";
                        }
                        if (lateSlabsActive == 1)
                        {
                            AbsentValue = 1;
                        }
                        if (In1 != "null")
                        {
                            status = "POW";
                        }
                    }

                    // The holiday check runs only when isholiday was 1. Only holidays on this date
                    // matter, and only the first Mst_Holiday row whose Empid text contains the
                    // employee id is examined.
                    if (HLDateCount == 1)
                    {
                        dtout = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + staticdate.ToString("yyyyMMdd") + "'");
                        if (dtout.Rows.Count > 0)
                        {
                            ishldPermi = 0;
                            try
                            {
                                // LIKE only narrows the rows; the exact match comes from splitting
                                // the Empid list on commas. For employee 4 and a list "12,45",
                                // LIKE matches but the split finds no "4", so the day is not a
                                // holiday.
                                DataTable dtholiday = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + dtgetinout.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + staticdate.ToString("yyyyMMdd") + "'");
                                if (dtholiday.Rows.Count > 0)
                                {
                                    // IsAdjustment, read as "True" or "1", sets ishldPermi, which
                                    // lets a week-off flag stay set on a holiday near the end of
                                    // the day.
                                    if (dtholiday.Rows[0]["IsAdjustment"].ToString() == "True" || dtholiday.Rows[0]["IsAdjustment"].ToString() == "1")
                                    {
                                        ishldPermi = 1;
                                    }
                                    else
                                    {
                                        ishldPermi = 0;
                                    }
                                    string[] holidayEmps = dtholiday.Rows[0]["empid"].ToString().Split(',');
                                    string stringToFind = dtgetinout.Rows[0]["Empid"].ToString();
                                    string found = Array.Find(holidayEmps, element => element == stringToFind);
                                    if (dtout.Rows.Count > 0 && dtgetinout.Rows[0]["Empid"].ToString().Trim() == found)
                                    {
                                        IsHoliday = true;
                                    }
                                    else
                                    {
                                        IsHoliday = false;
                                    }
                                }
                                else
                                {
                                    IsHoliday = false;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            IsHoliday = false;
                        }
                        // A holiday becomes HLD. With a punch it becomes POH, and with both
                        // punches the whole span, less any break gap, becomes HoursWorked and then
                        // overtime.
                        if (IsHoliday)
                        {
                            HolidayValue = 1;
                            AbsentValue = 0;
                            status = "HLD";
                            sms1send = "Holiday";
                            if (In1 != "null")
                            {
                                HolidayValue = 1;
                                PresentValue = 0;
                                status = "POH";
                                sms1send = "POH";
                                if (Out2 != "null")
                                {
                                    try
                                    {
                                        HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(In1), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (In2 != "null")
                                    {
                                        lunchearlydeptbank = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        HoursWorked = HoursWorked - lunchearlydeptbank;
                                        if (dtgetinout.Rows[j]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            osDur = HoursWorked;
                                        }
                                        if (dtgetinout.Rows[j]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            otDur = HoursWorked;
                                            otAum = double.Parse(otDur.ToString()) * (double.Parse(dtgetinout.Rows[j]["otrate"].ToString()) / 60);
                                        }
                                    }
                                    if (HoursWorked > 0)
                                    {
                                        otDur = HoursWorked;
                                    }
                                }
                            }
                        }
                    }

                    // leaveOverWo is set when a leave applies and its type does not keep the
                    // week-off, so the week-off rules below do not put the status back to WO.
                    int leaveOverWo = 0;
                    DataTable dtLeave = null;
                    DateTime dateOffice = DateTime.Parse(rsRaw.Rows[rowno]["DateOffice"].ToString());
                    // Leave covering the office date is matched, including leave that spans the
                    // new year.
                    dtLeave = Database.ExecuteTextDataTable(con, "select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + staticdate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + staticdate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dateOffice.Year + "  and  year(Todate)>=" + dateOffice.Year + "  ANd Empid=" + dtgetinout.Rows[0]["empid"].ToString() + "");
                    // Only the first approved leave covering the date is used. A leave type
                    // carries a holiday or week-off over only when its Holiday or Weekoff flag is
                    // "True" and the day already is one; otherwise those values are cleared.
                    if (dtLeave.Rows.Count > 0)
                    {
                        if (dtLeave.Rows[0]["isholiday"].ToString() == "True" && HolidayValue == 1)
                        {
                            HolidayValue = 1;
                        }
                        else
                        {
                            HolidayValue = 0;
                        }
                        if (dtLeave.Rows[0]["iswo"].ToString() == "True" && isWoPermi == 1)
                        {
                            isWoPermi = 1;
                        }
                        else
                        {
                            leaveOverWo = 1;
                            isWoPermi = 0;
                        }
                        // The Dur fields are checked in turn: Full Day gives 1, Half Day 0.5,
                        // Quarter 0.25 and Three Fourth 0.75. For the partial kinds, the rest of
                        // the day is absent with no punch and present with one. Each match also
                        // writes LeaveValue and LeaveCode at once, and a later match overrides an
                        // earlier one.
                        if (dtLeave.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                        {
                            LeaveValue = 1;
                            AbsentValue = 0;
                            PresentValue = 0;
                            sms1send = dtLeave.Rows[0]["LTypeCode"].ToString();
                            status = dtLeave.Rows[0]["LTypeCode"].ToString();
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + dtLeave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // For a half day with no punch, the status becomes "A-" plus the leave
                        // code; with a punch it becomes "P/2-" plus the code. Reason1 keeps this
                        // text so it wins over later status changes.
                        if (dtLeave.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                        {
                            LeaveValue = 0.5;
                            if (In1 == "null")
                            {
                                AbsentValue = 0.5;
                                PresentValue = 0;
                                sms1send = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            else
                            {
                                AbsentValue = 0;
                                PresentValue = 0.5;
                                sms1send = "P/2-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P/2-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + dtLeave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (dtLeave.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                        {
                            if (In1 == "null")
                            {
                                LeaveValue = 0.25;
                                AbsentValue = 0.75;
                                PresentValue = 0;
                                sms1send = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            else
                            {
                                LeaveValue = 0.25;
                                AbsentValue = 0;
                                PresentValue = 0.75;
                                sms1send = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue + ", leaveamount=" + LeaveValue + ",LeaveCode= '" + dtLeave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (dtLeave.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                        {
                            if (In1 == "null")
                            {
                                LeaveValue = 0.75;
                                AbsentValue = 0.25;
                                PresentValue = 0;
                                sms1send = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            else
                            {
                                LeaveValue = 0.75;
                                AbsentValue = 0;
                                PresentValue = 0.25;
                                sms1send = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                Reason1 = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue + ",leaveamount=" + LeaveValue + ",LeaveCode= '" + dtLeave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Unpaid leave makes the day absent with LeaveValue 0. The UPDATE at the
                        // end writes LeaveValue again, so this 0 replaces the value written above.
                        if (dtLeave.Rows[0]["Paid"].ToString() == "False")
                        {
                            AbsentValue = 1;
                            PresentValue = 0;
                            LeaveValue = 0;
                            status = dtLeave.Rows[0]["LTypeCode"].ToString();
                            sms1send = dtLeave.Rows[0]["LTypeCode"].ToString();
                        }
                    }

                    // An OFF day stays a week-off only if the employee earned enough presence: the
                    // sum of PresentValue over the seven days ending today must reach
                    // MinPresentForWO. With 3 required and 2.5 earned, the day becomes absent
                    // unless a leave applies.
                    if (shiftCode.Trim() == "OFF")
                    {
                        decimal minPresentForWo = decimal.Parse(dtgetinout.Rows[j]["MinPresentForWO"].ToString().Trim());
                        DateTime weekEnd = DateTime.Parse(staticdate.ToString("yyyy-MM-dd"));
                        DateTime weekStart = weekEnd.AddDays(-6);
                        // Today's own row is in the range, so the sum includes the PresentValue
                        // stored for this day by the previous run.
                        DataTable dtweek = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + weekStart.ToString("yyyyMMdd") + "' and  '" + weekEnd.ToString("yyyyMMdd") + "'  and Empid=" + dtgetinout.Rows[j]["Empid"].ToString() + "");
                        if (dtweek.Rows.Count > 0)
                        {
                            try
                            {
                                string total = dtweek.Rows[0]["total"].ToString();
                            }
                            catch (Exception)
                            {
                                dtweek.Rows[0]["total"] = "0";
                            }
                            if (decimal.Parse(dtweek.Rows[0]["total"].ToString()) >= minPresentForWo)
                            {
                                sms1send = "";
                                AbsentValue = 0;
                                PresentValue = 0;
                                if (leaveOverWo == 0)
                                {
                                    isWoPermi = 1;
                                    status = "WO";
                                }
                                if (In1 != "null")
                                {
                                    status = "POW";
                                }
                            }
                            else if (leaveOverWo == 0)
                            {
                                sms1send = "Due to Max Absent in this Week";
                                AbsentValue = 1;
                                PresentValue = 0;
                                isWoPermi = 0;
                                status = "A";
                            }
                        }
                        // With AWAasAAA on, a week-off stands only if there is a punch from the
                        // start of the previous day to 23:59 of the next day, which includes the
                        // OFF day itself, or a holiday or approved leave on the day before or
                        // after. Otherwise it becomes absent. This check runs after the weekly
                        // presence rule and overrides it.
                        if (dtgetinout.Rows[j]["AWAasAAA"].ToString() == "True")
                        {
                            if (shiftCode == "OFF")
                            {
                                DateTime prevDay = DateTime.Parse(staticdate.ToString("yyyy-MM-dd"));
                                prevDay = prevDay.AddDays(-1);
                                DateTime nextDay = DateTime.Parse(staticdate.ToString("yyyy-MM-dd"));
                                nextDay = nextDay.AddDays(1);
                                DataTable dtcount = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[j]["CardNo"].ToString().Replace("'", "''") + "'  and  punchdatetime  Between  '" + prevDay.ToString("MMM dd yyyy HH:mm") + "' and '" + nextDay.ToString("MMM dd yyyy 23:59") + "' ");
                                if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    // With no punch, holidays are counted on the previous day and
                                    // then on the next day.
                                    dtcount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + prevDay.ToString("yyyyMMdd") + "'");
                                    if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dtcount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + nextDay.ToString("yyyyMMdd") + "'");
                                    }
                                }
                                try
                                {
                                    if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dtcount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + prevDay.ToString("yyyyMMdd") + "'");
                                        if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            dtcount = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + nextDay.ToString("yyyyMMdd") + "'");
                                        }
                                    }
                                    if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        // If that still finds nothing, approved leave covering the
                                        // previous day and then the next day is counted.
                                        dtcount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + prevDay.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + prevDay.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + prevDay.Year + "  and  year(Todate)>=" + prevDay.Year + "  ANd Empid=" + dtgetinout.Rows[0]["empid"].ToString() + "");
                                        if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            dtcount = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + nextDay.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + nextDay.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + nextDay.Year + "  and  year(Todate)>=" + nextDay.Year + "  ANd Empid=" + dtgetinout.Rows[0]["empid"].ToString() + "");
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // A nonzero count from any of these lookups keeps the week-off; it
                                // becomes POW when overtime was recorded.
                                if (dtcount.Rows.Count > 0)
                                {
                                    if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        sms1send = "Due to Absent Before and after WO";
                                        AbsentValue = 1;
                                        PresentValue = 0;
                                        isWoPermi = 0;
                                        status = "A";
                                    }
                                    else
                                    {
                                        sms1send = "";
                                        AbsentValue = 0;
                                        PresentValue = 0;
                                        isWoPermi = 1;
                                        status = "WO";
                                        if (otDur > 0)
                                        {
                                            status = "POW";
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty count result also makes the week-off absent.
                                    sms1send = "Due to Absent Before and after WO";
                                    AbsentValue = 1;
                                    PresentValue = 0;
                                    isWoPermi = 0;
                                    status = "A";
                                }
                            }
                        }
                    }

                    // The leave's holiday and week-off flags are applied again, because the
                    // week-off rules above can set isWoPermi back to 1.
                    if (dtLeave != null && dtLeave.Rows.Count > 0)
                    {
                        if (dtLeave.Rows[0]["isholiday"].ToString() == "True" && HolidayValue == 1)
                        {
                            HolidayValue = 1;
                        }
                        else
                        {
                            HolidayValue = 0;
                        }
                        if (dtLeave.Rows[0]["iswo"].ToString() == "True" && isWoPermi == 1)
                        {
                            isWoPermi = 1;
                        }
                        else
                        {
                            isWoPermi = 0;
                        }
                    }

                    if (dtgetinout.Rows[j]["HLAasAAA"].ToString() == "True" && IsHoliday)
                    {
                        DateTime prevDay = DateTime.Parse(staticdate.ToString("yyyy-MM-dd"));
                        prevDay = prevDay.AddDays(-1);
                        DateTime nextDay = DateTime.Parse(staticdate.ToString("yyyy-MM-dd"));
                        nextDay = nextDay.AddDays(1);
                        DataTable dtcount = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + dtgetinout.Rows[j]["CardNo"].ToString().Replace("'", "''") + "' and  punchdatetime  Between  '" + prevDay.ToString("MMM dd yyyy HH:mm") + "' and '" + nextDay.ToString("MMM dd yyyy 23:59") + "' ");
                        if (dtcount.Rows.Count > 0)
                        {
                            if (dtcount.Rows[0]["empid"].ToString().Trim() == "0")
                            {
                                sms1send = "Due to Absent Before and after Holiday";
                                AbsentValue = 1;
                                PresentValue = 0;
                                HolidayValue = 0;
                                status = "A";
                            }
                            else
                            {
                                sms1send = "";
                                AbsentValue = 0;
                                PresentValue = 0;
                                status = "HLD";
                                HolidayValue = 1;
                                if (otDur > 0)
                                {
                                    status = "POH";
                                }
                            }
                        }
                        else
                        {
                            sms1send = "Due to Absent Before and after Holiday";
                            PresentValue = 0;
                            AbsentValue = 1;
                            HolidayValue = 0;
                            status = "A";
                        }
                    }

                    // On regular working days, overtime up to IgnoreOTSetting is dropped: with
                    // 00:30 ignored, 25 minutes becomes 0 and 40 stays 40. A value that TimeSpan
                    // cannot parse leaves overtime as it is.
                    if (HoursWorked > 0 && isWoPermi == 0 && HolidayValue == 0)
                    {
                        try
                        {
                            TimeSpan ignoreOt = TimeSpan.Parse(dtgetinout.Rows[0]["IgnoreOTSetting"].ToString());
                            int ignoreOtMin = (ignoreOt.Hours * 60) + ignoreOt.Minutes;
                            if (otDur <= ignoreOtMin)
                            {
                                otDur = 0;
                                osDur = 0;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // On a holiday with a punch, every worked minute is overtime.
                    if (status == "POH" && HoursWorked > 0)
                    {
                        otDur = HoursWorked;
                        osDur = HoursWorked;
                    }

                    // Notifications are sent only when process is 1.
                    if (process==1)
                    {
                        byte[] img = null;
                        string profilePic = "";
                        try
                        {
                            // The profile picture becomes a 25×25 thumbnail, built from its Base64
                            // text, for admin push messages. A NULL picture or a failed conversion
                            // gives an empty string.
                            if (!string.IsNullOrEmpty(dtgetinout.Rows[0]["profilePic"].ToString()))
                            {
                                img = (byte[])(dtgetinout.Rows[0]["profilePic"]);
                                profilePic = CommonFunctions.CreateThumbnail(Convert.ToBase64String(img, 0, img.Length), 25, 25);
                            }
                            else
                            {
                                profilePic = "";
                            }
                        }
                        catch
                        {
                            profilePic = "";
                        }
                        try
                        {
                            try
                            {
                                // dtcheckapi's Active value picks the channel: 1 for SMS plus the
                                // SendSms Telegram helpers, 2 for email and 3 for Firebase push
                                // messages.
                                if (dtcheckapi != null && dtcheckapi.Rows.Count > 0)
                                {
                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1" || dtcheckapi.Rows[0]["Active"].ToString().Trim() == "2" || dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                    {
                                        string fname;
                                        try
                                        {
                                            if (In1 != "null")
                                            {
                                                // A late message goes out once per day: only when
                                                // the stored latesms1 and Sms3 are both "0", the
                                                // LateStat switch is on and the day has lateness.
                                                if (rsRaw.Rows[rowno]["latesms1"].ToString() == "0" && dtcheckapi.Rows[0]["LateStat"].ToString() == "1" && LateArrivalbank > 0 && rsRaw.Rows[rowno]["Sms3"].ToString() == "0")
                                                {
                                                    // S_Api is the gateway request template. SID, UID
                                                    // and PWD are replaced first, then MSG with the
                                                    // message text and MNO with the phone number.
                                                    string msgform = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();

                                                    msgform = msgform.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                    msgform = msgform.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                    msgform = msgform.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());
                                                    string lateMessage = dtcheckapi.Rows[0]["Latesms"].ToString().Trim();

                                                    try
                                                    {
                                                        // With chtemp on, the name and body temperature are
                                                        // filled in only when a temperature is present;
                                                        // otherwise only the name is filled in.
                                                        if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (chintemprature.Length > 1)
                                                            {
                                                                lateMessage = lateMessage.Replace("Name#", " " + dtgetinout.Rows[j]["Empname"].ToString());
                                                                lateMessage = lateMessage.Replace("BodyTemp#", "" + chintemprature);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            lateMessage = lateMessage.Replace("Name#", " " + dtgetinout.Rows[j]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        lateMessage = lateMessage.Replace("Name#", " " + dtgetinout.Rows[j]["Empname"].ToString());
                                                    }
                                                    // In1 is quoted at this point, so Substring(1, 10)
                                                    // is its date and Substring(12, 5) its time.
                                                    lateMessage = lateMessage.Replace("Date#", " " + In1.Substring(1, 10));
                                                    lateMessage = lateMessage.Replace("Time#", " " + In1.Substring(12, 5));

                                                    msgform = msgform.Replace("MSG", lateMessage);
                                                    msgform = msgform.Replace("MNO", dtgetinout.Rows[j]["PhoneNo"].ToString());
                                                    string img_url = "";
                                                    try
                                                    {
                                                        // Image# becomes a photo URL built from the
                                                        // domainName setting and the database name in con.
                                                        // img_url, built from RealtimeAttendancepath, is
                                                        // passed to the message helpers.
                                                        if (msgform.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                            string databasname = connectionBuilder.InitialCatalog;
                                                            string domainN = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string location = domainN + "/AttendancePhoto/" + databasname + "/" + rcdid + ".jpg";

                                                            img_url = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + databasname + "/" + rcdid + ".jpg";

                                                            msgform = msgform.Replace("Image#", " " + location);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    { }
                                                    // SMS goes only to phone numbers longer than nine
                                                    // characters. Sending marks latesms1 both in rsRaw
                                                    // and locally, so the in-SMS below is held back and
                                                    // the UPDATE stores the flag.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (dtgetinout.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Late_Sms(msgform, "", rsRaw.Rows[rowno]["RowId"].ToString(), con, lateMessage);
                                                            rsRaw.Rows[rowno]["latesms1"] = "1";
                                                            latesms1 = 1;
                                                        }
                                                        try
                                                        {
                                                            // Admins are users whose comma-separated Branch_per
                                                            // list contains the employee's branch and who have
                                                            // TeleGramapi and chatid values; each of them gets
                                                            // the message.
                                                            DataTable dtrootadmin = Database.ExecuteTextDataTable(con, "select distinct  User_login_id TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");

                                                            if (dtrootadmin.Rows.Count > 0)
                                                            {
                                                                for (int jk = 0; jk <= dtrootadmin.Rows.Count - 1; jk++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtrootadmin.Rows[jk]["TeleGramapi"].ToString(), dtrootadmin.Rows[jk]["chatid"].ToString(), lateMessage, img_url, dtgetinout.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                        try
                                                        {
                                                            if (dtgetinout.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageLate(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtgetinout.Rows[0]["TeleGramapi"].ToString(), dtgetinout.Rows[0]["chatid"].ToString(), lateMessage, img_url, dtgetinout.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception) { }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        //email
                                                        if (dtgetinout.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            // Email marks latesms1 in the database before
                                                            // sending. A send failure leads to the SMTP columns
                                                            // being added to SMS_API.
                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                            latesms1 = 1;
                                                            SendEmail sndm = new SendEmail();
                                                            try
                                                            {
                                                                sndm.sendmailUser(dtgetinout.Rows[0]["EmailAddress"].ToString().Trim(), lateMessage, "In Attendance Of : " + dtgetinout.Rows[0]["Empname"].ToString(), con);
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
                                                            sndm.Dispose();
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        //firebase
                                                        lateMessage = lateMessage.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());

                                                        lateMessage = lateMessage.Replace("Date#", " " + In1.Substring(1, 10));
                                                        lateMessage = lateMessage.Replace("Time#", " " + In1.Substring(12, 5));
                                                        // The employee's own device is notified only when
                                                        // adminnotification is 1; type 1 also records
                                                        // latesms1, while type 2 does not.
                                                        if (dtgetinout.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dtgetinout.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(lateMessage, dtgetinout.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                latesms1 = 1;
                                                            }
                                                            if (dtgetinout.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(lateMessage, dtgetinout.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                            }
                                                        }

                                                        // Each branch admin with a device token longer than
                                                        // ten characters gets the message with the profile
                                                        // thumbnail, under the same type rules.
                                                        DataTable dtfirerootadmin = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + "  and len(DeviceToken)>10");

                                                        if (dtfirerootadmin.Rows.Count > 0)
                                                        {
                                                            for (int jk = 0; jk <= dtfirerootadmin.Rows.Count - 1; jk++)
                                                            {
                                                                if (dtfirerootadmin.Rows[jk]["adminnotification"].ToString() == "1")
                                                                {
                                                                    if (dtfirerootadmin.Rows[jk]["type"].ToString() == "1")
                                                                    {
                                                                        CommonFunctions cmet = new CommonFunctions();
                                                                        cmet.SendNotificationFromFirebaseCloud(lateMessage, dtfirerootadmin.Rows[jk]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                                        Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                        latesms1 = 1;
                                                                    }
                                                                    if (dtfirerootadmin.Rows[jk]["type"].ToString() == "2")
                                                                    {
                                                                        CommonFunctions cmet = new CommonFunctions();
                                                                        cmet.SendNotificationFromFirebaseCloud(lateMessage, dtfirerootadmin.Rows[jk]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // An in message goes out when Sms1 is empty, or when
                                                // it is "0", the inStat switch is on and Sms3 is
                                                // "0". An empty Sms1, as a NULL gives, sends even
                                                // with inStat off.
                                                if (rsRaw.Rows[rowno]["Sms1"].ToString() == "" || (rsRaw.Rows[rowno]["Sms1"].ToString() == "0" && dtcheckapi.Rows[0]["inStat"].ToString() == "1" && rsRaw.Rows[rowno]["Sms3"].ToString() == "0"))
                                                {
                                                    string fnameImg = "";
                                                    string msgform = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();

                                                    msgform = msgform.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                    msgform = msgform.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                    msgform = msgform.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());

                                                    string inMessage = dtcheckapi.Rows[0]["InSms"].ToString().Trim();
                                                    try
                                                    {
                                                        if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (chintemprature.Length > 1)
                                                            {
                                                                inMessage = inMessage.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                inMessage = inMessage.Replace("BodyTemp#", "" + chintemprature);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            inMessage = inMessage.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        inMessage = inMessage.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                    }
                                                    inMessage = inMessage.Replace("Date#", " " + In1.Substring(1, 10));
                                                    inMessage = inMessage.Replace("Time#", " " + In1.Substring(12, 5));

                                                    msgform = msgform.Replace("MSG", inMessage);
                                                    msgform = msgform.Replace("MNO", dtgetinout.Rows[0]["PhoneNo"].ToString());

                                                    try
                                                    {
                                                        if (msgform.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                            string databasname = connectionBuilder.InitialCatalog;
                                                            string domainN = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string location = domainN + "/AttendancePhoto/" + databasname + "/" + rcdid + ".jpg";

                                                            fnameImg = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + databasname + "/" + rcdid + ".jpg";

                                                            msgform = msgform.Replace("Image#", " " + location);
                                                        }
                                                    }
                                                    catch (Exception) { }
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            if (msgform.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                                string databasname = connectionBuilder.InitialCatalog;
                                                                string domainN = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                fnameImg = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + databasname + "/" + rcdid + ".jpg";
                                                            }
                                                        }
                                                        catch (Exception) { }

                                                        try
                                                        {
                                                            DataTable dtrootadmin = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");

                                                            if (dtrootadmin.Rows.Count > 0)
                                                            { 
                                                                for (int jk = 0; jk <= dtrootadmin.Rows.Count - 1; jk++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtrootadmin.Rows[jk]["TeleGramapi"].ToString(), dtrootadmin.Rows[jk]["chatid"].ToString(), inMessage, fnameImg, dtgetinout.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }

                                                        try
                                                        {
                                                            if (dtgetinout.Rows[j]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageinSms(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtgetinout.Rows[0]["TeleGramapi"].ToString(), dtgetinout.Rows[0]["chatid"].ToString(), inMessage, fnameImg, dtgetinout.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                    }

                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // The in-SMS is held back when a late SMS has
                                                        // already been marked for the day.
                                                        if (dtgetinout.Rows[j]["PhoneNo"].ToString().Length > 9 && rsRaw.Rows[rowno]["latesms1"].ToString() == "0")
                                                        {
                                                            SendSms.Present_inSms(msgform, "", rsRaw.Rows[rowno]["RowId"].ToString(), con, inMessage);
                                                            Sms1 = 1;
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        // Email sets Sms1 before sending, as for the late
                                                        // message.
                                                        if (dtgetinout.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                            Sms1 = 1;
                                                            SendEmail sndm = new SendEmail();
                                                            try
                                                            {
                                                                sndm.sendmailUser(dtgetinout.Rows[0]["EmailAddress"].ToString().Trim(), inMessage, "In Attendance Of : " + dtgetinout.Rows[0]["Empname"].ToString(), con);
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
                                                            sndm.Dispose();
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        inMessage = inMessage.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());

                                                        inMessage = inMessage.Replace("Date#", " " + In1.Substring(1, 10));
                                                        inMessage = inMessage.Replace("Time#", " " + In1.Substring(12, 5));
                                                        // For Firebase, both device types record Sms1, and
                                                        // only the first branch user row returned is checked
                                                        // for admin notification.
                                                        if (dtgetinout.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dtgetinout.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(inMessage, dtgetinout.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                Sms1 = 1;
                                                            }
                                                            if (dtgetinout.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(inMessage, dtgetinout.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                Sms1 = 1;
                                                            }
                                                        }

                                                        DataTable rsRootU = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + "");
                                                        if (rsRootU.Rows.Count > 0 && rsRootU.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (rsRootU.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(inMessage, rsRootU.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                Sms1 = 1;
                                                            }
                                                            if (rsRootU.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(inMessage, rsRootU.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + rsRaw.Rows[rowno]["RowId"].ToString() + "");
                                                                Sms1 = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        fname = "";
                                        try
                                        {
                                            // An out message needs an Out2 and follows the same
                                            // rules using Sms2 and OutStat.
                                            if (Out2 != "null")
                                            {
                                                string abcOut = "";
                                                string imgname = "";
                                                if (rsRaw.Rows[rowno]["Sms2"].ToString() == "" || (rsRaw.Rows[rowno]["Sms2"].ToString() == "0" && dtcheckapi.Rows[0]["OutStat"].ToString() == "1" && rsRaw.Rows[rowno]["Sms3"].ToString() == "0"))
                                                {
                                                    // With andriodstate on, the number of punches on the
                                                    // day picks the text: an even count uses OutSms and
                                                    // an odd one InSms. The photo comes from the latest
                                                    // punch, which is the first row of the descending
                                                    // list.
                                                    if (dtcheckapi.Rows[0]["andriodstate"].ToString() == "1")
                                                    {
                                                        DataTable dtmaxpunchid = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + dtgetinout.Rows[0]["cardno"].ToString().Replace("'", "''") + "' and convert(char(10),punchdatetime,112)= '" + staticdate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");

                                                        if (dtmaxpunchid.Rows.Count > 0)
                                                        {
                                                            if (dtmaxpunchid.Rows.Count % 2 == 0)
                                                            {
                                                                abcOut = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                                imgname = dtcheckapi.Rows[0]["OutSms"].ToString().Trim();

                                                                abcOut = abcOut.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                                abcOut = abcOut.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                                abcOut = abcOut.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());

                                                                try
                                                                {
                                                                    if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                        imgname = imgname.Replace("BodyTemp#", "" + chintemprature);
                                                                    }
                                                                    else
                                                                    {
                                                                        imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                }
                                                                imgname = imgname.Replace("Date#", " " + Out2.Substring(1, 10));
                                                                imgname = imgname.Replace("Time#", " " + Out2.Substring(12, 5));

                                                                try
                                                                {
                                                                    if (abcOut.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                                        string databasname = connectionBuilder.InitialCatalog;
                                                                        string domainN = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string location = domainN + "/AttendancePhoto/" + databasname + "/" + dtmaxpunchid.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        fname = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + databasname + "/" + dtmaxpunchid.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";

                                                                        abcOut = abcOut.Replace("Image#", location);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                            else
                                                            {
                                                                // An odd count uses the in text, with pasttemprature
                                                                // filling BodyTemp#.
                                                                imgname = dtcheckapi.Rows[0]["InSms"].ToString().Trim();

                                                                abcOut = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();

                                                                abcOut = abcOut.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                                abcOut = abcOut.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                                abcOut = abcOut.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());

                                                                try
                                                                {
                                                                    if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                        imgname = imgname.Replace("BodyTemp#", "" + pasttemprature);
                                                                    }
                                                                    else
                                                                    {
                                                                        imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                }
                                                                imgname = imgname.Replace("Date#", " " + Out2.Substring(1, 10));
                                                                imgname = imgname.Replace("Time#", " " + Out2.Substring(12, 5));

                                                                try
                                                                {
                                                                    if (abcOut.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                                        string databasname = connectionBuilder.InitialCatalog;
                                                                        string domainN = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string location = domainN + "/AttendancePhoto/" + databasname + "/" + dtmaxpunchid.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        fname = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + databasname + "/" + dtmaxpunchid.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";

                                                                        abcOut = abcOut.Replace("Image#", location);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without andriodstate, OutSms is used, and Image#
                                                        // becomes a server file path under AttendancePhoto.
                                                        abcOut = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                        abcOut = abcOut.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                        abcOut = abcOut.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                        abcOut = abcOut.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());
                                                        imgname = dtcheckapi.Rows[0]["OutSms"].ToString().Trim();
                                                        try
                                                        {
                                                            if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            { 
                                                                imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                                imgname = imgname.Replace("BodyTemp#", "" + pasttemprature);
                                                            }
                                                            else
                                                            {
                                                                imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { 
                                                            imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[j]["Empname"].ToString());
                                                        }
                                                        try
                                                        {
                                                            if (abcOut.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(con);

                                                                string databasname = connectionBuilder.InitialCatalog;

                                                                // MapPath needs a current web request; outside one
                                                                // it throws, and the catch leaves Image# unreplaced.
                                                                string location = System.Web.HttpContext.Current.Server.MapPath("~/AttendancePhoto/" + databasname + "/" + imgstixcolock + ".jpg");
                                                                abcOut = abcOut.Replace("Image#", " " + location);

                                                                fname = location;
                                                            }
                                                        }
                                                        catch(Exception)
                                                        { }
                                                        imgname = imgname.Replace("Date#", " " + Out2.Substring(1, 10));
                                                        imgname = imgname.Replace("Time#", " " + Out2.Substring(12, 5));
                                                    }

                                                    abcOut = abcOut.Replace("MSG", imgname);
                                                    abcOut = abcOut.Replace("MNO", dtgetinout.Rows[j]["PhoneNo"].ToString());

                                                    // Channel 1 sends the out text to branch admins and
                                                    // to the employee through the Telegram helpers.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable dtrootadmin = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (dtrootadmin.Rows.Count > 0)
                                                            {
                                                                for (int jk = 0; jk <= dtrootadmin.Rows.Count - 1; jk++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtrootadmin.Rows[jk]["TeleGramapi"].ToString(), dtrootadmin.Rows[jk]["chatid"].ToString(), imgname, fname, dtgetinout.Rows[j]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }

                                                        try
                                                        {
                                                            if (dtgetinout.Rows[j]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageOutSms(rsRaw.Rows[rowno]["RowId"].ToString(), con, dtgetinout.Rows[j]["TeleGramapi"].ToString(), dtgetinout.Rows[j]["chatid"].ToString(), imgname, fname, dtgetinout.Rows[j]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                    }

                                                    // Channel 1 then sends the out SMS when the phone
                                                    // number is long enough; there is no out-message
                                                    // branch for channel 2.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (dtgetinout.Rows[j]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Present_OutSms(abcOut, "", rsRaw.Rows[rowno]["RowId"].ToString(), con, imgname);
                                                            Sms2 = 1;
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        Sms2 = 1;
                                                        imgname = imgname.Replace("Name#", " " + dtgetinout.Rows[j]["Empname"].ToString());

                                                        imgname = imgname.Replace("Date#", " " + Out2.Substring(1, 10));
                                                        imgname = imgname.Replace("Time#", " " + Out2.Substring(12, 5));
                                                        if (dtgetinout.Rows[j]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dtgetinout.Rows[j]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(imgname, dtgetinout.Rows[j]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                            if (dtgetinout.Rows[j]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(imgname, dtgetinout.Rows[j]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                        }
                                                        DataTable rsRootU = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtgetinout.Rows[0]["BranchId"].ToString() + "");
                                                        if (rsRootU.Rows.Count > 0 && rsRootU.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (rsRootU.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(imgname, rsRootU.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                            }
                                                            if (rsRootU.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cmet = new CommonFunctions();
                                                                cmet.SendNotificationFromFirebaseCloud(imgname, rsRootU.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profilePic);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        { }
                                    }
                                }
                            }
                            catch(Exception)
                            {
                            }
                        }
                        catch
                        { }
                    }

                    // A holiday that is not an adjustment holiday clears the week-off flag, so the
                    // day counts as a holiday only.
                    if (ishldPermi == 0 && HolidayValue > 0 && isWoPermi == 1)
                    {
                        isWoPermi = 0;
                    }

                    double presentAfterLate = 0;
                    double presentAfterEarly = 0;

                    presentAfterLate = 0;
                    presentAfterEarly = 0;
                    try
                    {
                        double latecnt = 0;
                        double earlycnt = 0;
                        // The slab switches come from rsOfficeTime, and a value that does not
                        // parse as an integer counts as off.
                        int lateSlabsActive = 0;
                        try
                        {
                            lateSlabsActive = int.Parse(rsOfficeTime.Rows[0]["chkativelate"].ToString());
                        }
                        catch(Exception) { lateSlabsActive = 0; }

                        int earlySlabsActive = 0;
                        try
                        {
                            earlySlabsActive = int.Parse(rsOfficeTime.Rows[0]["chkActiveEralygoing"].ToString());
                        }
                        catch (Exception) { earlySlabsActive = 0; }

                        int lslatsms = 0;
                        // latecnt and earlycnt are 1 when a slab deduction may apply: lateness or
                        // early going on a working day, or slabs switched on for an OFF day.
                        if (LateArrivalbank > 0 && shiftCode !="OFF")
                        {
                            lslatsms = 1; latecnt = 1;
                        }
                        else if (lateSlabsActive == 1 && shiftCode == "OFF")
                        {
                            lslatsms = 1; latecnt = 1;
                        }
                        else
                        {
                            lslatsms = 0; latecnt = PresentValue;
                        }

                        if (ersearly > 0 && shiftCode !="OFF")
                        {
                            earlycnt = 1;
                        }
                        else if (earlySlabsActive == 1 && shiftCode == "OFF")
                        {
                            earlycnt = 1;
                        }
                        else
                        {
                            earlycnt = PresentValue;
                        }

                        //STATUS CALCULATION
                        if (LateArrivalbank > 0 && dtgetinout.Rows.Count > 0 && lslatsms == 1)
                        {
                            try
                            {
                                // The four late slabs are tested in order, and each later match
                                // overrides the earlier one, so the highest threshold passed
                                // decides. A match sets PresentValue to 100 minus the deduction
                                // percent, read after a decimal point: 25 gives ".75", or 0.75
                                // (P-LT); 50 gives ".50", or 0.5 (P/2-LT); 100 gives ".0", or 0
                                // (A-LT). No slab applies on a holiday, and the fourth does not
                                // apply on OFF days.
                                long lateLimit1 = 0;
                                long lateLimit2 = 0;
                                long lateLimit3 = 0;
                                long lateLimit4 = 0;
                                TimeSpan late1 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtLate1"].ToString());
                                TimeSpan late2 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtLate2"].ToString());
                                TimeSpan late3 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtLate3"].ToString());
                                TimeSpan late4 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtLate4"].ToString());
                                lateLimit1 = (late1.Hours * 60) + late1.Minutes;
                                lateLimit2 = (late2.Hours * 60) + late2.Minutes;
                                lateLimit3 = (late3.Hours * 60) + late3.Minutes;
                                lateLimit4 = (late4.Hours * 60) + late4.Minutes;
                                if (LateArrivalbank > lateLimit1 && latecnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboLateded1"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    sms1send = "Due to late Arrival";
                                }

                                if (LateArrivalbank > lateLimit2 && latecnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboLateded2"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    sms1send = "Due to late Arrival";
                                }

                                if (LateArrivalbank > lateLimit3 && latecnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboLateded3"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    sms1send = "Due to late Arrival";
                                }

                                if (LateArrivalbank > lateLimit4 && latecnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftCode !="OFF" && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboLateded4"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    sms1send = "Due to late Arrival";
                                }
                            }
                            catch (Exception)
                            { }
                            // presentAfterLate keeps the present value after late deductions so it can be
                            // combined with an early-going deduction.
                            presentAfterLate = PresentValue;
                        }

                        //STATUS CALCULATION
                        if (ersearly > 0 && dtgetinout.Rows.Count > 0 && earlycnt == 1)
                        {
                            // Early slabs follow the same pattern with the txtEalry thresholds and
                            // cboEarlyded percents, giving P-EG, P/2-EG or A-EG; all four may
                            // apply on OFF days.
                            try
                            {
                                long earlyLimit1 = 0;
                                long earlyLimit2 = 0;
                                long earlyLimit3 = 0;
                                long earlyLimit4 = 0;
                                // A threshold that TimeSpan cannot parse skips every early slab
                                // for the day.
                                TimeSpan early1 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtEalry1"].ToString());
                                TimeSpan early2 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtEalry2"].ToString());
                                TimeSpan early3 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtEalry3"].ToString());
                                TimeSpan early4 = TimeSpan.Parse(rsOfficeTime.Rows[0]["txtEalry4"].ToString());
                                earlyLimit1 = (early1.Hours * 60) + early1.Minutes;
                                earlyLimit2 = (early2.Hours * 60) + early2.Minutes;
                                earlyLimit3 = (early3.Hours * 60) + early3.Minutes;
                                earlyLimit4 = (early4.Hours * 60) + early4.Minutes;
                                if (ersearly > earlyLimit1 && earlycnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboEarlyded1"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    // presentAfterEarly keeps the present value after early-going deductions.
                                    presentAfterEarly = PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    sms1send = "Due to Early Going";
                                }

                                if (ersearly > earlyLimit2 && earlycnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboEarlyded2"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    presentAfterEarly = PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    sms1send = "Due to Early Going";
                                }

                                if (ersearly > earlyLimit3 && earlycnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboEarlyded3"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    presentAfterEarly = PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    sms1send = "Due to Early Going";
                                }

                                if (ersearly > earlyLimit4 && earlycnt == 1 && int.Parse(rsOfficeTime.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && !IsHoliday)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(rsOfficeTime.Rows[0]["cboEarlyded4"].ToString().Trim());
                                    PresentValue = double.Parse("." + remainingPercent.ToString());
                                    AbsentValue = 1 - PresentValue;
                                    presentAfterEarly = PresentValue;

                                    if (PresentValue > 0.5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (PresentValue <= 0.5 && PresentValue > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    sms1send = "Due to Early Going";
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // When both late and early results are set, the two deductions add up: the
                        // result is the larger value minus the other's deduction, that is late +
                        // early − 1. For 0.75 after late and 0.5 after early that is 0.25, and a
                        // result of 0 or less makes the day fully absent.
                        if (presentAfterEarly > 0 && presentAfterLate > 0)
                        {
                            if (presentAfterLate > presentAfterEarly)
                            {
                                presentAfterLate -= (1.0 - presentAfterEarly);
                            }
                            else
                            {
                                presentAfterLate = presentAfterEarly - (1.0 - presentAfterLate);
                            }
                            PresentValue = presentAfterLate;
                            if (PresentValue > 0)
                            {
                                AbsentValue = 1 - PresentValue;
                            }
                            else
                            {
                                PresentValue = 0.0;
                                AbsentValue = 1.0;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // A day flagged as week-off is written with PresentValue 0.
                    if (PresentValue > 0 && isWoPermi > 0)
                    {
                        PresentValue = 0;
                    }

                    // The punch remark is appended to the reason note and then cleared.
                    if (sms1send.Length > 0)
                    {
                        sms1send = sms1send + ":" + remark;
                    }
                    else
                    {
                        sms1send = remark;
                    }
                    remark = "";
                    // Weighted overtime: on regular days Ot1 is overtime × 1.5, so 40 minutes
                    // become 60. On week-offs every worked minute becomes overtime, Ot2 is those
                    // minutes × 3 and HoursWorked is set to 0; holidays do the same into Ot3.
                    double otadd1 = 0; double otadd2 = 0; double otadd3 = 0;
                    if (HolidayValue == 0 && isWoPermi == 0 && otDur > 0)
                    {
                        otadd1 = (int)otDur;
                        otadd1 = otadd1 * 1.5;
                    }
                    if (isWoPermi == 1)
                    {
                        otDur = HoursWorked;
                        HoursWorked = 0;

                        if (otDur > 0)
                        {
                            otadd2 = (int)otDur;
                            otadd2 = otadd2 * 3;
                        }
                    }

                    if (HolidayValue == 1)
                    {
                        otDur = HoursWorked;
                        HoursWorked = 0;

                        if (otDur > 0)
                        {
                            otadd3 = (int)otDur;
                            otadd3 = otadd3 * 3;
                        }
                    }

                    // With RoundClock on, overtime on a regular day is taken out of HoursWorked:
                    // 600 minutes worked with 60 of overtime stores 540.
                    if (bool.Parse(dtgetinout.Rows[0]["RoundClock"].ToString()) && otDur > 0 && HoursWorked > 0)
                    {
                        HoursWorked = HoursWorked - otDur;
                    }
                    if (sms1send.Trim() == ":")
                    {
                        sms1send = "";
                    }

                    // A partial-leave status in Reason1 replaces the day's status. Lateness over
                    // one minute is then cleared and shown only as "-LT" in the remark.
                    if (Reason1.Length > 1)
                    {
                        sms1send = sms1send + ":" + Reason1;
                        status = Reason1;
                        if (LateArrivalbank > 1)
                        {
                            LateArrivalbank = 0;
                            sms1send += "-LT";
                        }
                    }

                    // Otherwise lateness adds "-LT" to an empty remark and to a plain "P" status.
                    if (sms1send.Trim() == "" && LateArrivalbank > 0)
                    {
                        sms1send = status + "-LT";
                    }
                    if (status.Trim() == "P" && LateArrivalbank > 0)
                    {
                        status = status + "-LT";
                    }

                    // The stored Out2 is the four-character word null when there is no out, while
                    // a quoted In1 is much longer, so this flags a missing out punch.
                    if (En_lunchAddtmpeort.Length < 8 && En_lunchMinustmpeort.Length > 8)
                    {
                        sms1send += " Miss Punch";
                    }

                    // Early departure with both punches present adds "-EG" to the remark.
                    if (En_lunchAddtmpeort.Length > 8 && En_lunchMinustmpeort.Length > 8 && ersearly > 0)
                    {
                        sms1send += "-EG";
                    }

                    // allpunchs is capped at 3999 characters; the truncation handler below widens
                    // the column to 4000.
                    if (pucjdetails.Length > 4000)
                    {
                        pucjdetails = pucjdetails.Substring(0, 3999);
                    }

                    // Reason1 is cleared so a partial leave does not carry into the next day.
                    Reason1 = "";
                    if (En_lunchAddtmpeort.Length > 10)
                    {
                        try
                        {
                            // The day's Out2 is stored back into rsRaw, so the next row can
                            // exclude punches up to this out.
                            rsRaw.Rows[rowno]["Out2"] = DateTime.Parse(En_lunchAddtmpeort.Replace("'", ""));
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // One UPDATE writes the whole day: weighted overtime, shift and lunch times,
                    // minute counters, status, shift code, In/Out times, day fractions,
                    // notification flags, remark and allpunchs.
                    cmdstr = "   Update Tran_Attendance Set Ot1=" + otadd1 + ",Ot2=" + otadd2 + ",Ot3=" + otadd3 + ", in_temp ='" + chintemprature.Replace("'", "''") + "',out_temp ='" + pasttemprature.Replace("'", "''") + "', ShiftStartTime=" + start1InTime + ", ShiftEndTime=" + end1InTime + ",LunchStartTime=" + start2InTime + ", LunchEndTime=" + end2InTime + ", HoursWorked=" + HoursWorked + ",ExcLunchHours=" + ExcLunchHours + ",OtDuration=" + otDur + ", OsDuration=" + osDur + ",OtAmount=" + otAum + ", EarlyArrival=" + lslate + ",EarlyDeparture=" + ersearly + ",LateArrival=" + LateArrivalbank + ", LunchEarlyDeparture=" + lunchearlydept + ", LunchLateArrival=" + lunchlatearrival + ",TotalLossHrs=" + TotalLostHours + ",Status='" + status.Replace("'", "''") + "',ShiftAttended='" + shiftCode.Replace("'", "''") + "',In1=" + En_lunchMinustmpeort + ",In2=" + In2 + ",out1=" + Out1 + ",Out2=" + En_lunchAddtmpeort + ",In1Mannual='" + In1Mannual + "',In2Mannual='" + In2Mannual + "',Out1Mannual='" + Out1Mannual + "',Out2Mannual='" + Out2Mannual + "', leaveamount=" + LeaveValue + ", LeaveValue=" + LeaveValue + ",PresentValue=" + PresentValue + ",AbsentValue=" + AbsentValue + ",Holiday_Value=" + HolidayValue + ",Wo_Value=" + isWoPermi + ", Sms1=" + Sms1 + ",Sms2=" + Sms2 + ",latesms1=" + latesms1 + ", Sms3=" + Sms3 + ", OutWorkDuration =" + OutWorkDurationint + ",Remark='" + sms1send.Replace("'", "''") + "', allpunchs='" + pucjdetails.Replace("'", "''") + "' where RowId=" + rsRaw.Rows[rowno]["RowId"] + "";

                    // dtt goes back to the assigned shift, and the notification flags are reset
                    // for the next day.
                    dtt = rsini;
                    Sms1 = 0; Sms2 = 0; latesms1 = 0; Sms3 = 0;

                    try
                    {
                        Database.ExecuteText(con, cmdstr);
                    }
                    catch (Exception cd)
                    {
                        // A failed UPDATE is logged. A truncation error widens allpunchs, and a
                        // missing Ot1 column adds the three Ot columns. The row is not retried
                        // here, so it keeps its earlier values until the next run.
                        Zaltezo._7.ERPtable.insert_Error("Process_Data Line no-4579", cd.Message.ToString(), con);
                        if (cd.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
                        {
                            try
                            {
                                Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
                            }
                            catch (Exception)
                            { }
                        }
                        if (cd.Message.ToString().Contains("Invalid column name 'Ot1'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                            }
                            catch (Exception)
                            { }
                        }
                    }

                    // The remaining per-day text and the holiday adjustment flag are cleared
                    // before the next row.
                    pucjdetails = "";
                    cmdstrdat = "";
                    cmdstr = "";
                    start1InTime = ""; end1InTime = ""; start2InTime = ""; end2InTime = "";
                    En_lunchMinustmpeort = ""; En_lunchAddtmpeort = "";
                    chintemprature = ""; pasttemprature = "";
                    ishldPermi = 0;
                }
            }
        }
        catch (Exception er)
        {
            // Logs any error that escaped the loop; the days after the failing one are left as
            // they were.
            Zaltezo._7.ERPtable.insert_Error("Process_Data", er.Message.ToString(), con);
        }
    }
}
