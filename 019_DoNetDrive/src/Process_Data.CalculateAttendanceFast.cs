/*
 * Recomputes one employee's attendance for each existing Tran_Attendance row between two dates,
 * turning raw machine punches into in and out times, worked, late, early and overtime minutes, and
 * present, absent, leave, holiday and week-off values. Rows are walked oldest first, and each
 * day's final Out2 is kept in memory so the next day ignores punches already used. Stages run in a
 * fixed order and may override earlier ones: punches, week off, holiday, leave, weekly minimum,
 * overtime limits, lateness slabs. The first day is written at once, later days in one batch after
 * the loop; process 1 also sends notices.
 */
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using Zaltezo._7;
using SelmelioClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using static obrato.TelegramSMs;

public static partial class Process_Data
{

    /// <summary>
    /// Works on the employee whose EmpId equals eEmpId, over every attendance row whose DateOffice
    /// falls from mNDate to MxDate inclusive, compared as yyyyMMdd text. Mst_allshift must hold the
    /// shift rows, because each day's shift is filtered from it by ShiftId or Shiftcode. dtcheckapi
    /// supplies notification settings from its first row. An isholiday of 1 turns on the per-day
    /// Mst_Holiday lookup. Nothing is returned; failures inside are swallowed, so results show only
    /// as updated rows.
    /// </summary>
    public static void CalculateAttendanceFast(double eEmpId, DateTime mNDate, DateTime MxDate, string con, DataTable dtcheckapi, DataTable Mst_allshift, int process, int isholiday = 1)
    {

        string str = "";
        int checkHoliday = 0;
        // The two break tables are declared outside the day loop; each is read only right after it
        // is filled for the current day.
        DataTable break1Punches = null;
        DataTable break2Punches = null;
        // CheckDate and CheckDate1 bound the day's main punch window, CheckDate2 and CheckDate3
        // the first break window, CheckDate4 and CheckDate5 the second break window; all are
        // rebuilt for each day from the shift chosen for it.
        DateTime CheckDate = default(DateTime);
        DateTime CheckDate1 = default(DateTime);
        DateTime CheckDate2 = default(DateTime);
        DateTime CheckDate3 = default(DateTime);
        DateTime CheckDate4 = default(DateTime);
        DateTime CheckDate5 = default(DateTime);
        DateTime break1In = default(DateTime);
        DateTime break1Out = default(DateTime);
        DateTime break2In = default(DateTime);
        DateTime break2Out = default(DateTime);
        // workDate starts as mNDate only so the leave query before the loop has a date; inside the
        // loop it is reset from each row's DateOffice.
        DateTime workDate = mNDate;
        // isHoliday lives outside the loop and is only reassigned by the holiday lookup, so it
        // stays false for the whole call when isholiday is not 1.
        bool isHoliday = false;
        // shiftRows holds the rows of the shift chosen for the current day; every timing and
        // setting is read from its first row.
        DataRow[] shiftRows = null;
        // qry1 collects the UPDATE statements of every day after the first, joined with spaces,
        // and runs as one batch after the loop.
        string qry1 = "";
        // Loads one row joining the employee, the shift named by the employee's ShiftId and the
        // office-time policy. The date test keeps the employee when ReginDate, if longer than 8
        // characters, is on or after MxDate; without such a value it compares today plus 45 days,
        // so an MxDate up to 45 days ahead passes. HLAasAAA is not a column but the literal
        // 'False'.
        str = "select a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo,Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,b.SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing, s1.MaxEarlyComming2,s1.MaxLateGoing2,s1.LunchDeductAccordingtopunch,s1.LunchDeduct_lunchbreakexceeds ,s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and   (case when   len(ReginDate)>8 then  DATEADD(DAY , 0, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >= cast('" + MxDate.ToString("yyyy-MM-dd") + "' as date) and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId.ToString();
        // The outer try covers the whole calculation; an exception that escapes the step-level
        // catches below ends the call, and statements still waiting in qry1 are then not run.
        try
        {
            DataTable dt = null;
            try
            {
                // If the query fails, dt stays null; unless one of the two recognised column
                // errors below is handled, the dt.Rows check then throws and the outer catch ends
                // the call.
                dt = Database.ExecuteTextDataTable(con, str);
            }
            catch (Exception xx)
            {
                // A missing LunchDeductAccordingtopunch column is created together with
                // LunchDeduct_lunchbreakexceeds and both are set to 0 on every shift; a failing
                // ALTER or UPDATE, for example when one of the columns already exists, is ignored
                // and the query is simply run again.
                if (xx.Message.ToString().Contains("Invalid column name 'LunchDeductAccordingtopunch'"))
                {
                   try
                    {
                        Database.ExecuteText(con, "alter table   mst_shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                        Database.ExecuteText(con, "update    mst_shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                    }
                    catch (Exception)
                    {

                    }
                    dt = Database.ExecuteTextDataTable(con, str);
                    // Mst_allshift is reloaded so the shift rows used later carry the new columns;
                    // the assignment replaces only this call's reference, not the caller's table.
                    Mst_allshift = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
                }

                // Same recovery for the break window allowances: MaxEarlyComming2 and
                // MaxLateGoing2 are added as text and filled with '00:00', which the break window
                // code reads as a zero offset.
                if (xx.Message.ToString().Contains("Invalid column name 'MaxEarlyComming2'"))
                {
                    try
                    {
                        Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                        Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");

                    }
                    catch (Exception)
                    {
                    } 
                    dt = Database.ExecuteTextDataTable(con, str);
                    Mst_allshift = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");

                }
            }
           
            // No row means the employee failed the join or the date filter, and nothing is
            // calculated.
            if (dt.Rows.Count > 0)
            {
                DataTable dtin = null;
                checkHoliday = 0;
                DataTable lateRules = null;
                // Checks approved leave covering the first date only, since workDate still equals
                // mNDate here; the range is inclusive at both ends through yyyyMMdd text
                // comparison.
                string leaveQuery = "select Paid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + workDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + workDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved'   and Empid=" + dt.Rows[0]["empid"].ToString();
                DataTable leaveToday = Database.ExecuteTextDataTable(con, leaveQuery);
                string str3 = "";
                // Both branches load the same rows: the employee's attendance rows in the range,
                // oldest first. The method only updates rows, so a date with no existing row is
                // not calculated.
                if (leaveToday.Rows.Count > 0 || isholiday == 1)
                {
                    str3 = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dt.Rows[0]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") +   "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    dtin = Database.ExecuteTextDataTable(con, str3);
                }
                else
                {
                    str3 = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dt.Rows[0]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") +   "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    dtin = Database.ExecuteTextDataTable(con, str3);
                }
                // The slab settings are loaded only when there are days to process; otherwise
                // lateRules stays null, and each later read of it sits inside a try.
                if (dtin.Rows.Count > 0)
                {

                    // txtLate1..4 and txtEalry1..4 are thresholds read as times, cboLateded1..4
                    // and cboEarlyded1..4 are deduction percentages, and chkativelate and
                    // chkActiveEralygoing switch the slabs on for week-off days.
                    lateRules = Database.ExecuteTextDataTable(con, "Select chkativelate,chkActiveEralygoing,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1,txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4 from Mst_EmpOfficeTime Where OTimePoliceId=" + dt.Rows[0]["OTimePoliceID"].ToString());
                }

                // checkHoliday gates the per-day Mst_Holiday lookup and is set once for the whole
                // call.
                if (isholiday == 1) {
                    checkHoliday = 1; }
                DataTable Mdtshift = Mst_allshift;
                // Keeps the rows of the employee's default shift; CopyToDataTable throws when no
                // row matches, which ends the call through the outer catch.
                Mdtshift = (Mst_allshift.Select("ShiftId=" + dt.Rows[0]["ShiftId"].ToString().Trim())).CopyToDataTable();
                // originalShift lets each day start again from the default shift after the
                // auto-shift branch has replaced Mdtshift.
                DataTable originalShift = Mdtshift;

                // Days are handled in date order because each day reads the previous row's Out2 to
                // skip punches that closed the earlier day.
                for (int it = 0; it <= dtin.Rows.Count-1; it+=1)
                {
                    string photoId = "";
                    string outPhotoId = "";
                    string punchRemark = "";
                    // Punch times are kept as text, either the word "null" or "yyyy-MM-dd HH:mm".
                    // The word is written straight into SQL later, so every test compares against
                    // the text "null" rather than a C# null.
                    string in1 = "null";
                    string in2 = "null";
                    string out1 = "null";
                    string out2 = "null";
                    // shiftStart and shiftEnd become the dated scheduled start and end once the
                    // shift timings are read, and stay "null" only when no shift rows are loaded.
                    string shiftStart = "null";
                    string shiftEnd = "null";
                    string lunchStart = "null";
                    string lunchEnd = "null";
                    string in1Manual = "N";
                    string in2Manual = "N";
                    string out1Manual = "N";
                    string out2Manual = "N";
                    // Every day starts as absent with zero values; the stages below raise or
                    // override them.
                    string status = "A";
                    // hoursWorked and the other durations in this group are whole minutes.
                    long hoursWorked = 0;
                    long excessLunch = 0;
                    long otDuration = 0;
                    long osDuration = 0;
                    double otAmount = 0;
                    long earlyArrival = 0;
                    long earlyDeparture = 0;
                    long lateArrival = 0;
                    long lunchEarlyDeparture = 0;
                    long lunchLateArrival = 0;
                    long totalLoss = 0;
                    double leaveValue = 0;
                    double presentValue = 0;
                    double absentValue = 0;
                    double holidayValue = 0;
                    int woValue = 0;
                    int outWorkDuration = 0;
                    // shiftMinutes is the scheduled shift length, used by overtime formula 2.
                    long shiftMinutes = 0;
                    // breakDuration is the configured total of both breaks; a break measured from
                    // punches is charged at least this much.
                    long breakDuration = 0;
                    long breakTaken = 0;
                    // lunchMinutes is the scheduled first-break length, the base for excess lunch.
                    long lunchMinutes = 0;
                    string timeText = "";
                    string dateTimeText = "";
                    string remark = "";
                    string leaveRemark = "";
                    // afterLastOut is an SQL fragment that, when set, limits punch queries to
                    // times after the previous day's final out.
                    string afterLastOut = "";
                    // allPunches lists every kept punch as HH:mm separated by spaces, for the
                    // allpunchs column.
                    string allPunches = "";
                    string inTemperature = "";
                    string outTemperature = "";
                    // holidayAdjusted is 1 when the matching holiday row has IsAdjustment set; it
                    // decides whether a holiday falling on a week off keeps the week-off value.
                    int holidayAdjusted = 0;
                    // Shif ends up as the day's shift code, or OFF, IGN or WO, and is written back
                    // as ShiftAttended.
                    string Shif = "";

                    if (dtin.Rows.Count > 0)
                    {

                        // ShiftAttended wins over Shift; only a non-null but blank ShiftAttended
                        // falls back to Shift. A DBNull ShiftAttended gives an empty code, which
                        // the lookup below resolves to the default shift unless some shift has a
                        // blank code.
                        Shif = dtin.Rows[it]["ShiftAttended"].ToString();
                        if (dtin.Rows[it]["ShiftAttended"] != DBNull.Value)
                        {
                            if (dtin.Rows[it]["ShiftAttended"].ToString().Trim().Equals(""))
                            {
                                Shif = dtin.Rows[it]["Shift"].ToString();
                            }

                        }
                        Shif = Shif.Trim();
                    }


                    // DateOffice is parsed with the current culture; this date anchors the shift
                    // window, the punch queries and the holiday and leave checks for the day.
                    workDate = DateTime.Parse(dtin.Rows[it]["DateOffice"].ToString());


                    // Week-off and ignore codes still need clock times for the punch window, so
                    // the employee's default shift supplies them while Shif keeps the code.
                    if (Shif == "OFF" || Shif == "IGN" || Shif == "WO")
                    {
                        if (Mdtshift.Rows.Count > 0)
                        {
                            Mdtshift = (Mst_allshift.Select("ShiftId=" + dt.Rows[0]["ShiftId"].ToString().Trim())).CopyToDataTable();
                            // Only rows with the first default row's Shiftcode are kept, so
                            // shiftRows[0] is that shift.
                            shiftRows = Mdtshift.Select("Shiftcode='" + Mdtshift.Rows[0]["Shiftcode"].ToString() + "'");
                        }
                    }
                    else
                    {
                        if (Mdtshift.Rows.Count > 0)
                        {
                            try
                            {
                                // A code missing from Mst_allshift makes shiftRows[0] throw. The
                                // catch then takes the employee's default shift.
                                shiftRows = Mst_allshift.Select("Shiftcode='" + Shif + "'");
                                if (Shif.Trim() == "OFF")
                                { 
                                    shiftRows = Mst_allshift.Select("Shiftcode='" + Mdtshift.Rows[0]["Shiftcode"].ToString() + "'");
                                }
                                // Shif is replaced by the code as stored, so the value written
                                // back matches the shift table's spelling.
                                Shif = shiftRows[0]["Shiftcode"].ToString();
                            }
                            catch (Exception)
                            {
                                shiftRows = Mdtshift.Select("Shiftcode='" + Mdtshift.Rows[0]["Shiftcode"].ToString() + "'");
                            }
                        }
                    }
                   
                    
                    // completemin is the first punch of the day as minutes after midnight, left at
                    // 0 when there is none; the auto-shift choice compares it with each candidate
                    // start.
                    int completemin = 0;
                    //First punch time
                    if (dt.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        // Auto_Shifts is placed as it is inside IN(...), so it must be a
                        // comma-separated list of ShiftIds; a list the query cannot use makes it
                        // fail and ends the call.
                        Mdtshift = Database.ExecuteTextDataTable(con, "select * from mst_shift where ShiftId  in(" + dt.Rows[0]["Auto_Shifts"].ToString() + ")");
                        // Until a candidate is picked by start time, the first candidate shift is
                        // used.
                        shiftRows = Mdtshift.Select("Shiftcode='" + Mdtshift.Rows[0]["Shiftcode"].ToString() + "'");
                        int[] starttime = new int[Mdtshift.Rows.Count];
                        for (int i = 0; i <= Mdtshift.Rows.Count - 1; i += 1)
                        {
                            string abc = CommonFunctions.FmtTime(Mdtshift.Rows[i]["StartTime"].ToString());
                            // Start times become minutes after midnight, e.g. 08:30 gives 510, in
                            // the same order as the Mdtshift rows.
                            starttime[i] = TimeSpan.Parse(abc).Hours * 60 + TimeSpan.Parse(abc).Minutes;
                        }
                        DateTime earlydate = workDate;
                        earlydate = earlydate.AddDays(-1);
                        DataTable previousOut = null;
                       
                        string punt = "";
                        // For the first day the previous out comes from the stored row of the day
                        // before mNDate, taking the earliest Out2 if several rows exist; for later
                        // days it comes from the previous row in dtin, whose Out2 this loop
                        // updates in memory.
                        if (it == 0)
                        {
                            previousOut = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + earlydate.ToString("yyyyMMdd") + "'  and  Empid=" + dt.Rows[0]["Empid"].ToString());
                          
                            if (previousOut.Rows[0]["Out2"] != DBNull.Value)
                            {
                                // Seconds are forced to 59, so the later "after" test also
                                // excludes punches in the same minute as that out: an out at 18:05
                                // excludes a punch at 18:05:30 and admits 18:06.
                                punt = DateTime.Parse(previousOut.Rows[0]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                         
                        }
                        else
                        {
                           
                            if (dtin.Rows[it - 1]["Out2"] != DBNull.Value)
                            {
                                punt = DateTime.Parse(dtin.Rows[it - 1]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                            
                        }

                        DataTable firstPunch = null;
                      
                        // A formatted date is longer than 10 characters; anything shorter means no
                        // previous out was found and the first punch is taken without the filter.
                        if (punt.Length > 10)
                        {
                            try
                            {
                                afterLastOut = "and  punchdatetime>  '" + punt + "'";
                                // The minimum over HH:mm text picks the earliest time of the day
                                // because the format has fixed width.
                                firstPunch = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and  convert(char(10),punchdatetime,112) ='" + workDate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + punt + "'");
                            }
                            catch (Exception)
                            {
                                // If the filtered query fails, the first punch of the day is taken
                                // without the after-out filter.
                                firstPunch = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + workDate.Date.ToString("yyyyMMdd") + "'");
                            }
                        }
                        else
                        {
                            firstPunch = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + workDate.Date.ToString("yyyyMMdd") + "'");
                        }
                        if (firstPunch.Rows.Count > 0)
                        {

                            // A day with no punch gives a NULL minimum, whose text is empty, so
                            // completemin stays 0.
                            if (firstPunch.Rows[0]["intime"].ToString().Length > 1)
                            {
                                completemin = TimeSpan.Parse(firstPunch.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(firstPunch.Rows[0]["intime"].ToString()).Minutes;
                            }
                        }

                        in1 = "null";
                        out1 = "null";
                        try
                        {
                            // On a week-off day the chosen candidate only supplies timings; Shif
                            // stays OFF so the day is still treated as a week off.
                            if (Shif.Trim() == "OFF")
                            {
                                int indexValue;
                                indexValue = ClosestTo(starttime, completemin);

                                // Array.IndexOf maps the start value picked by ClosestTo back to
                                // its row; if two candidates share a start time, the earlier row
                                // wins.
                                var index = Array.IndexOf(starttime, indexValue);
                                String shii = Mdtshift.Rows[index]["ShiftCode"].ToString();

                                shiftRows = Mdtshift.Select("Shiftcode='" + shii + "'");
                            }
                            else
                            {
                                try
                                {
                                    int indexValue;
                                    indexValue = ClosestTo(starttime, completemin);


                                    var index = Array.IndexOf(starttime, indexValue);
                                    String shii = Mdtshift.Rows[index]["ShiftCode"].ToString();
                                    // Mdtshift becomes every row of the chosen code from the full
                                    // shift table, and Shif takes that code, which is what gets
                                    // written as ShiftAttended.
                                    Mdtshift = (Mst_allshift.Select("Shiftcode='" + shii + "'")).CopyToDataTable();
                                    Shif = shii.Trim();

                                    shiftRows = Mdtshift.Select("Shiftcode='" + shii + "'");
                                }
                                catch (Exception)
                                {
                                    // If the choice fails, the default shift is reloaded and
                                    // searched for the current code.
                                    Mdtshift = (Mst_allshift.Select("ShiftId=" + dt.Rows[0]["ShiftId"].ToString().Trim())).CopyToDataTable();
                                    shiftRows = Mdtshift.Select("Shiftcode='" + Shif + "'");
                                }

                            }
                        }
                        catch (Exception )
                        {
                        }
                    }
                    else
                    {
                        // Fixed-shift employees skip the shift choice but still need the
                        // after-previous-out filter, built with the same rules as the auto-shift
                        // path.
                        DateTime aaa = workDate;
                        aaa = aaa.AddDays(-1);
                        DataTable bbb = null;
                        String abc = "";
                        if (it == 0)
                        {
                          
                            bbb = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + aaa.ToString("yyyyMMdd") + "'  and  Empid=" + dt.Rows[0]["Empid"].ToString());

                            if (bbb.Rows[0]["Out2"] != DBNull.Value)
                            {
                                abc = DateTime.Parse(bbb.Rows[0]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                         
                        }
                        else
                        {
                            if (dtin.Rows[it - 1]["Out2"] != DBNull.Value)
                            {
                                abc = DateTime.Parse(dtin.Rows[it - 1]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                         
                        }

                        if (abc.Length > 10)
                        {
                            afterLastOut = "and  punchdatetime>  '" + abc + "'";
                        }
                    }

                    // The second break's begin and end default to 00:00, which the lunch-deduct
                    // methods read as zero extra minutes around the lunch window.
                    string break2Begin = "00:00";
                    string break2End = "00:00";
                    if (Mdtshift.Rows.Count > 0)
                    {
                        // The day's shift settings are copied into the employee row, so later
                        // reads of dt.Rows[0] for lunch deduction and the duplicate-punch gap use
                        // the shift actually chosen for this day.
                        dt.Rows[0]["LunchDeduct_lunchbreakexceeds"] = shiftRows[0]["LunchDeduct_lunchbreakexceeds"].ToString();
                        dt.Rows[0]["LunchDeductAccordingtopunch"] = shiftRows[0]["LunchDeductAccordingtopunch"].ToString();

                        dt.Rows[0]["DuplidatePunchMin"] = shiftRows[0]["DuplidatePunchMin"].ToString();
                        timeText = CommonFunctions.FmtTime(shiftRows[0]["StartTime"].ToString());
                        // FmtTime's result is joined to the work date and parsed; the code below
                        // reads its characters 0-1 as hours and 3-4 as minutes.
                        dateTimeText = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
                        CheckDate = DateTime.Parse(dateTimeText);
               
                        shiftStart = dateTimeText;
                        timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming"].ToString());
                        // The window opens MaxEarlyComming before the start: a 09:00 start with
                        // 02:00 allowed opens at 07:00.
                        CheckDate = CheckDate.AddHours(-(double.Parse(timeText.ToString().Trim().Substring(0, 2))));
                        CheckDate = CheckDate.AddMinutes(-(double.Parse(timeText.ToString().Trim().Substring(3, 2))));

                        timeText = CommonFunctions.FmtTime(shiftRows[0]["EndTime"].ToString());
                        dateTimeText = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

                        CheckDate1 = DateTime.Parse(dateTimeText);

                        // The stored times are compared as decimals; an end smaller than the
                        // start, such as 6.00 against 22.00, marks an overnight shift whose end
                        // moves to the next day.
                        if (decimal.Parse(shiftRows[0]["EndTime"].ToString()) < decimal.Parse(shiftRows[0]["StartTime"].ToString()))
                        {
                            CheckDate1 = CheckDate1.AddDays(1);
                        }

                        // shiftEnd keeps the scheduled end, before the late-going allowance is
                        // added.
                        shiftEnd = CheckDate1.ToString("yyyy-MM-dd HH:mm:ss");

                        timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing"].ToString());
                        // The window closes MaxLateGoing after the end: an 18:00 end with 03:00
                        // allowed closes at 21:00.
                        CheckDate1 = CheckDate1.AddHours(double.Parse(timeText.ToString().Trim().Substring(0, 2)));
                        CheckDate1 = CheckDate1.AddMinutes(double.Parse(timeText.ToString().Trim().Substring(3, 2)));

                        // If the widened end still lies before the widened start, it moves one
                        // more day so the window runs forward.
                        if (CheckDate1 < CheckDate)
                        {
                            CheckDate1 = CheckDate1.AddDays(1);
                        }

                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
                        lunchStart = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
                        lunchEnd = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

                        // A first break ending before it begins crosses midnight, so its end moves
                        // to the next day before the length is taken.
                        if (decimal.Parse(shiftRows[0]["Break1End"].ToString()) < decimal.Parse(shiftRows[0]["Break1Begun"].ToString()))
                        {
                            DateTime nextDay = DateTime.Parse(lunchEnd);
                            nextDay = nextDay.AddDays(1);
                            lunchEnd = nextDay.ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        // breakTaken starts as the scheduled first-break length, e.g. 13:00 to
                        // 14:00 gives 60, and lunchMinutes keeps this value for the excess-lunch
                        // test.
                        breakTaken = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchStart), DateTime.Parse(lunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        lunchMinutes = breakTaken;
                        // breakDuration adds both configured break durations as minutes from
                        // GetTotMin.
                        breakDuration = CommonFunctions.GetTotMin(shiftRows[0]["Break1Duration"].ToString().Trim());
                        breakDuration += CommonFunctions.GetTotMin(shiftRows[0]["Break2Duration"].ToString().Trim());
                        // Scheduled shift length in minutes, e.g. 09:00 to 18:00 gives 540.
                        shiftMinutes = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftStart), DateTime.Parse(shiftEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

                        // The first break window is rebuilt on the work date and opened earlier by
                        // MaxEarlyComming2.
                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
                        lunchStart = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
                        CheckDate2 = DateTime.Parse(lunchStart);

                        try
                        {
                            // Colons are turned into dots before FmtTime. A read failure, such as
                            // a missing column, tries to add the four newer shift columns and
                            // falls back to a zero offset.
                            timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            try
                            {
                                Database.ExecuteText(con, "alter table   Mst_Shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10),LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                                Database.ExecuteText(con, "update    Mst_Shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00',LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                            }
                            catch (Exception)
                            {
                            }
                            timeText = CommonFunctions.FmtTime("0.00");
                        }
                      
                        CheckDate2 = CheckDate2.AddHours(-(double.Parse(timeText.ToString().Trim().Substring(0, 2))));
                        CheckDate2 = CheckDate2.AddMinutes(-(double.Parse(timeText.ToString().Trim().Substring(3, 2))));

                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
                        lunchEnd = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

                        // The first break window closes MaxLateGoing2 after the break end.
                        CheckDate3 = DateTime.Parse(lunchEnd);
                        try
                        {
                            timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeText = CommonFunctions.FmtTime("0.00");
                        }

                        CheckDate3 = CheckDate3.AddHours(double.Parse(timeText.ToString().Trim().Substring(0, 2)));
                        CheckDate3 = CheckDate3.AddMinutes(double.Parse(timeText.ToString().Trim().Substring(3, 2)));

                        
                        // Break2Begun is kept as HH:mm text; the lunch-deduct methods use it as
                        // extra minutes before the lunch window.
                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break2Begun"].ToString());
                        break2Begin = timeText;
                        lunchStart = workDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

                        CheckDate4 = DateTime.Parse(lunchStart);
                        try
                        {
                            timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeText = CommonFunctions.FmtTime("0.00");
                        }
                        // lunchStart and lunchEnd are replaced by the HH:mm of the widened
                        // first-break window; from here on they are times of day, which the lunch
                        // deduction parses and the saved lunch columns append to the shift end's
                        // date.
                        lunchStart = CheckDate2.ToString("HH:mm");
                        lunchEnd = CheckDate3.ToString("HH:mm");
                        // The second break window opens MaxEarlyComming2 before Break2Begun.
                        CheckDate4 = CheckDate4.AddHours(-(double.Parse(timeText.ToString().Trim().Substring(0, 2))));
                        CheckDate4 = CheckDate4.AddMinutes(-(double.Parse(timeText.ToString().Trim().Substring(3, 2))));

                        timeText = CommonFunctions.FmtTime(shiftRows[0]["Break2End"].ToString());
                        // Break2End is kept as HH:mm for the extra minutes after the lunch window.
                        break2End = timeText;
                        try
                        {
                            timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeText = CommonFunctions.FmtTime("0.00");
                        }
                        // The second break window closes MaxLateGoing2 after Break2End.
                        CheckDate5 = DateTime.Parse(workDate.Date.ToString("yyyy-MM-dd") + " " + break2End);
                        CheckDate5 = CheckDate5.AddHours(double.Parse(timeText.ToString().Trim().Substring(0, 2)));
                        CheckDate5 = CheckDate5.AddMinutes(double.Parse(timeText.ToString().Trim().Substring(3, 2)));
                    }

                    // Both branches ask for the earliest and latest punch on the employee's card
                    // inside the main window, after the previous out when known, together with the
                    // highest IsManual and remark among those punches.
                    DataTable punchSummary = null;
                    if (dt.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        punchSummary = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + CheckDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + CheckDate1.ToString("MMM dd yyyy HH:mm:ss") + "'  " + afterLastOut);
                    }
                    else
                    {
                        punchSummary = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + CheckDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + CheckDate1.ToString("MMM dd yyyy HH:mm:ss") + "'  " + afterLastOut);
                    }

                    try
                    {
                        string nullText = "NULL";
                        allPunches = "";
                        // All sixteen punch columns are cleared first, so a day with fewer punches
                        // than before keeps no old values; the UPDATE below then refills them.
                        Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + nullText + ",Punch2=" + nullText + " ,Punch3=" + nullText + " ,Punch4=" + nullText + ",Punch5=" + nullText + " ,Punch6=" + nullText + ",Punch7=" + nullText + ",Punch8=" + nullText + "  ,Punch9=" + nullText + ",Punch10=" + nullText + " ,Punch11=" + nullText + " ,Punch12=" + nullText + " ,Punch13=" + nullText + ",Punch14=" + nullText + " ,Punch15=" + nullText + " ,Punch16=" + nullText + "        where RowId=" + dtin.Rows[it]["RowId"]?.ToString());
                        // The list is rebuilt only when the window holds at least one punch;
                        // otherwise the columns stay cleared.
                        if (punchSummary.Rows[0]["intime"] != DBNull.Value)
                        {
                            // Distinct timestamps in the same window, in time order, are the
                            // punches listed on the row.
                            DataTable punches = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + CheckDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + CheckDate1.ToString("MMM dd yyyy HH:mm:ss") + "'  " + afterLastOut + " order by  punchdatetime");
                            string punchQuery = "";
                            if (punches.Rows.Count > 0)
                            {
                                // Removes near-duplicates: when the next punch lies within
                                // DuplidatePunchMin of the current one it is deleted and p is
                                // stepped back, so the current punch is compared with its new
                                // neighbour. With a 5-minute gap, 09:00, 09:02, 09:04 and 09:07
                                // keep 09:00 and 09:07. The loop bound is re-read as rows go.
                                for (int p = 0; p < punches.Rows.Count - 1; p += 1)
                                {
                                    try
                                    {
                                        string min = "";
                                        try
                                        {
                                            // The stored gap may use a dot, as in 0.05, which
                                            // becomes 0:05, five minutes; without a readable value
                                            // one minute is used.
                                            min = dt.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            min = "00:01";
                                        }
                                        TimeSpan t1 = TimeSpan.Parse(DateTime.Parse(punches.Rows[p]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan t2 = TimeSpan.Parse(DateTime.Parse(punches.Rows[p + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan tabc = TimeSpan.Parse(min);
                                        // All three values are minutes after midnight, so the
                                        // comparison ignores the date.
                                        int minGap = tabc.Hours * 60 + tabc.Minutes;
                                        int firstMinutes = t1.Hours * 60 + t1.Minutes;
                                        int secondMinutes = t2.Hours * 60 + t2.Minutes;
                                        // A later punch with an earlier clock time, such as one
                                        // after midnight, gives a negative difference and is kept.
                                        if (secondMinutes - firstMinutes < minGap && secondMinutes - firstMinutes > -1)
                                        {
                                            DataRow duplicate = punches.Rows[p + 1];
                                            punches.Rows.Remove(duplicate);
                                            punches.AcceptChanges();
                                            p -= 1;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                // Up to 16 punches fit: with more, Punch1 to Punch15 take the
                                // first fifteen and Punch16 the last, so 20 punches store the 1st
                                // to 15th and the 20th. allPunches still gets every punch.
                                string updateText = " Update Tran_Attendance Set ";
                                for (int k = 0; k <= punches.Rows.Count - 1; k += 1)
                                {
                                    allPunches = allPunches + DateTime.Parse(punches.Rows[k]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                    if (punches.Rows.Count > 16)
                                    {
                                        if (k < 15)
                                        {
                                            updateText = updateText + " punch" + (k + 1).ToString() + "='" + DateTime.Parse(punches.Rows[k]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                        else if (k == 15)
                                        {
                                            updateText = updateText + " punch" + (k + 1).ToString() + "='" + DateTime.Parse(punches.Rows[punches.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                    else if (k < 16)
                                    {
                                        updateText = updateText + " punch" + (k + 1).ToString() + "='" + DateTime.Parse(punches.Rows[k]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                    }
                                }
                                // The trailing comma is dropped and the row is addressed by its
                                // RowId.
                                punchQuery = updateText.Remove(updateText.Length - 1, 1) + "  where RowId=" + dtin.Rows[it]["RowId"]?.ToString() + "  ";
                                punchQuery += " ";
                            }
                            Database.ExecuteText(con, punchQuery);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The earliest punch becomes in1 and the latest out1; the punches' remark is
                    // carried into the day's remark near the end.
                    if (punchSummary.Rows[0]["intime"] != DBNull.Value)
                    {
                        punchRemark = punchSummary.Rows[0]["remark1"].ToString();
                        in1 = DateTime.Parse(punchSummary.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                        if (DateTime.Parse(punchSummary.Rows[0]["intime"].ToString()) != DateTime.Parse(punchSummary.Rows[0]["outtime"].ToString()))
                        {
                            out1 = DateTime.Parse(punchSummary.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                            TimeSpan inSpan = TimeSpan.Parse(in1.Substring(11, 5));
                            TimeSpan outSpan = TimeSpan.Parse(out1.Substring(11, 5));
                            // When the out is not earlier in the day than the in, a span no longer
                            // than the duplicate gap counts as one punch: with 0.05, in 09:00 and
                            // out 09:04 leave only in1 and mark Mis Punch.
                            if (!(outSpan < inSpan))
                            {
                                TimeSpan duplicateSpan = TimeSpan.Parse(dt.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":"));
                                int duplicateMinutes = duplicateSpan.Hours * 60 + duplicateSpan.Minutes;
                                int inMinutes = inSpan.Hours * 60 + inSpan.Minutes;
                                int outMinutes = outSpan.Hours * 60 + outSpan.Minutes;
                                if (outMinutes - inMinutes <= duplicateMinutes)
                                {
                                    out1 = "null";
                                    remark = "Mis Punch";
                                }
                            }
                        }
                        else
                        {
                            // A single punch in the window leaves only in1.
                            out1 = "null";
                            remark = "Mis Punch";
                        }
                    }
                    // With no second in-punch, the last punch becomes the final out, out2, and
                    // out1 is cleared; out2 is what hours and departure use.
                    if (out2 == "null" && out1 != "null" && in2 == "null")
                    {
                        out2 = out1;
                        out1 = "null";
                    }

                    // lunchDeduct holds the minutes taken off for lunch by work-hour methods 2 and
                    // 3.
                    int lunchDeduct = 0;
                    string mw = "";
                    // mw is the chosen shift's WorkHrCalc: 1 sums punch pairs, 2 takes in to out
                    // and deducts only lunch overrun, 3 takes in to out minus lunch. Every branch
                    // reads the same field; any other value leaves this step without hours.
                    if (dt.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        if (Shif.Trim() == "OFF")
                        {
                            if (Mdtshift.Rows.Count > 0)
                            {
                                mw = shiftRows[0]["WorkHrCalc"].ToString();
                            }
                        }
                        else
                        {
                            if (Mdtshift.Rows.Count > 0)
                            {
                                mw = shiftRows[0]["WorkHrCalc"].ToString();
                            }
                        }
                    }
                    else
                    {
                        if (Shif.Trim() == "OFF")
                        {
                            if (Mdtshift.Rows.Count > 0)
                            {
                                mw = shiftRows[0]["WorkHrCalc"].ToString();
                            }

                        }
                        else
                        {
                            if (Mdtshift.Rows.Count > 0)
                            {
                                mw = shiftRows[0]["WorkHrCalc"].ToString();
                            }
                            
                        }
                    }

                    // RequiredPunch 0 or 1 fills gaps from the schedule: no punch gives the whole
                    // shift, a lone punch becomes the in with out at shift end, and a lone punch
                    // after the shift end becomes the out with in at shift start, so shift
                    // 09:00-18:00 and one punch at 19:10 give 09:00 to 19:10.
                    if (dt.Rows[0]["Requiredpunch"].ToString().Trim().Equals("0") || dt.Rows[0]["Requiredpunch"].ToString().Trim().Equals("1"))
                    {

                        if (in1 == "null")
                        {
                            in1 = shiftStart;
                            out2 = shiftEnd;
                        }
                        if (in1 != "null" && out2 == "null")
                        {
                            if (DateTime.Parse(in1) > DateTime.Parse(shiftEnd))
                            {
                                out2 = in1;
                                in1 = shiftStart;
                            }
                            else
                            {
                                out2 = shiftEnd;
                            }
                        }

                    }

                    // Method 1 reads all punches in the window again, cut to the minute and
                    // without the after-previous-out filter, and adds the spans of consecutive
                    // pairs.
                    if (mw == "1")
                    {
                        try
                        {
                            long efs = 0;
                            DataTable hsql = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + CheckDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + CheckDate1.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ");

                            if (hsql.Rows.Count > 0)
                            {
                                if (hsql.Rows.Count >= 2)
                                {
                                    // Duplicates are removed as for the stored punches, but the
                                    // gap is read from the first row of Mdtshift.
                                    for (int p = 0; p < hsql.Rows.Count - 1; p += 1)
                                    {
                                        try
                                        {
                                            string min = "";
                                            try
                                            {
                                                min = Mdtshift.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                min = "00:01";
                                            }
                                            TimeSpan t1 = TimeSpan.Parse(DateTime.Parse(hsql.Rows[p]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan t2 = TimeSpan.Parse(DateTime.Parse(hsql.Rows[p + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan tabc = TimeSpan.Parse(min);
                                            int xx1 = tabc.Hours * 60 + tabc.Minutes;
                                            int xx2 = t1.Hours * 60 + t1.Minutes;
                                            int xx3 = t2.Hours * 60 + t2.Minutes;


                                            if (xx3 - xx2 < xx1 && xx3 - xx2 > -1)
                                            {
                                                DataRow dr1 = hsql.Rows[p + 1];
                                                hsql.Rows.Remove(dr1);
                                                hsql.AcceptChanges();
                                                p -= 1;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    // Pairs (0,1), (2,3) and so on each add out minus in; an odd
                                    // last punch adds nothing. 09:00, 13:00, 13:30 and 18:00 give
                                    // 240 + 270 = 510 minutes, while 09:00, 13:00 and 13:30 give
                                    // 240.
                                    for (int i = 0; i < hsql.Rows.Count - 1; i += 2)
                                    {
                                        
                                        string min = "";
                                        try
                                        {
                                            min = Mdtshift.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            min = "00:01";
                                        }

                                        TimeSpan t1 = TimeSpan.Parse(DateTime.Parse(hsql.Rows[i]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan t2 = TimeSpan.Parse(DateTime.Parse(hsql.Rows[i + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));

                                        TimeSpan tabc = TimeSpan.Parse(min);
                                        int xx1 = tabc.Hours * 60 + tabc.Minutes;
                                        int xx2 = t1.Hours * 60 + t1.Minutes;
                                        int xx3 = t2.Hours * 60 + t2.Minutes;
                                        if (xx3 - xx2 < xx1 && xx3 - xx2 > 0)
                                        {
                                            efs += DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(hsql.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(hsql.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            i += 1;
                                        }
                                        else
                                        {
                                            efs += DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(hsql.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(hsql.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                    }
                                }
                            }
                            // hoursWorked takes the summed spans; lunchDeduct is still 0 at this
                            // point.
                            hoursWorked = efs;
                            hoursWorked += lunchDeduct;
                        }
                        catch (Exception)
                        {

                        }

                    }

                    // Method 3 counts from in1 to out2 and then takes off the lunch.
                    if (mw == "3")
                    {
                        if (out2 != "null")
                        {
                            try
                            {
                                hoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        try
                        {
                            // With LunchDeductAccordingtopunch set to 1, the scheduled lunch is
                            // measured from the widened window times, then punches are searched in
                            // a range stretched by Break2Begun before and Break2End after.
                            if (dt.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
                            {
                                TimeSpan lunchBegin = TimeSpan.Parse(lunchStart);
                                TimeSpan lunchFinish = TimeSpan.Parse(lunchEnd);
                                // Lunch minutes come from Hours and Minutes of the difference:
                                // 13:00 to 14:00 gives 60. A lunch across midnight gives a
                                // negative value, and the guard below then deducts nothing.
                                lunchDeduct = lunchFinish.Subtract(lunchBegin).Hours * 60 + lunchFinish.Subtract(lunchBegin).Minutes;

                                int beforeLunch = TimeSpan.Parse(break2Begin).Hours * 60 + TimeSpan.Parse(break2Begin).Minutes;
                                int afterLunch = TimeSpan.Parse(break2End).Hours * 60 + TimeSpan.Parse(break2End).Minutes;

                                // The search range takes the shift start's date for its start and
                                // the shift end's date for its end: lunch 13:00-14:00 with 00:15
                                // and 00:30 gives 12:45 to 14:30.
                                DateTime windowStart = DateTime.Parse(DateTime.Parse(shiftStart).ToString("yyyy-MM-dd") + " " + lunchStart);
                                windowStart = windowStart.AddMinutes(-beforeLunch);
                                DateTime windowEnd = DateTime.Parse(DateTime.Parse(shiftEnd).ToString("yyyy-MM-dd") + " " + lunchEnd);
                                windowEnd = windowEnd.AddMinutes(afterLunch);

                                DataTable lunchPunches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + windowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
                                
                                // With at least two different punches, their first-to-last span is
                                // compared with the scheduled lunch; a longer span replaces the
                                // deduction by the overrun alone, so 75 taken against 60 deducts
                                // 15, while 50 taken leaves 60.
                                if (lunchPunches.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()) != DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()))
                                {
                                    TimeSpan timetaken = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                    TimeSpan timetaken1 = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                    int lunchTaken = timetaken1.Subtract(timetaken).Hours * 60 + timetaken1.Subtract(timetaken).Minutes;
                                    if (lunchTaken > lunchDeduct)
                                    {
                                        lunchDeduct = lunchTaken - lunchDeduct;
                                    }
                                }

                                // Lunch is taken off only when it is positive and smaller than the
                                // hours, so the result stays above zero.
                                if (hoursWorked > lunchDeduct && lunchDeduct > 0)
                                {
                                    hoursWorked -= lunchDeduct;
                                }

                            }
                            else
                            {
                                // Otherwise the scheduled lunch length is deducted outright:
                                // 09:00-18:00 worked with a 60-minute lunch gives 480.
                                TimeSpan lunchBegin = TimeSpan.Parse(lunchStart);
                                TimeSpan lunchFinish = TimeSpan.Parse(lunchEnd);
                                lunchDeduct = lunchFinish.Subtract(lunchBegin).Hours * 60 + lunchFinish.Subtract(lunchBegin).Minutes;

                                if (hoursWorked > lunchDeduct && lunchDeduct > 0)
                                {
                                    hoursWorked -= lunchDeduct;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                    // Method 2 counts from in1 to out2 and deducts nothing unless
                    // LunchDeduct_lunchbreakexceeds is 1 and the lunch punches overrun.
                    if (mw == "2")
                    {
                        if (out2 != "null")
                        {
                            try
                            {
                                hoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        try
                        {
                            if (dt.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
                            {
                                TimeSpan lunchBegin = TimeSpan.Parse(lunchStart);
                                TimeSpan lunchFinish = TimeSpan.Parse(lunchEnd);
                                lunchDeduct = lunchFinish.Subtract(lunchBegin).Hours * 60 + lunchFinish.Subtract(lunchBegin).Minutes;

                                int beforeLunch = TimeSpan.Parse(break2Begin).Hours * 60 + TimeSpan.Parse(break2Begin).Minutes;
                                int afterLunch = TimeSpan.Parse(break2End).Hours * 60 + TimeSpan.Parse(break2End).Minutes;

                                DateTime windowStart = DateTime.Parse(DateTime.Parse(shiftStart).ToString("yyyy-MM-dd") + " " + lunchStart);
                                windowStart = windowStart.AddMinutes(-beforeLunch);
                                DateTime windowEnd = DateTime.Parse(DateTime.Parse(shiftEnd).ToString("yyyy-MM-dd") + " " + lunchEnd);
                                windowEnd = windowEnd.AddMinutes(afterLunch);

                                DataTable lunchPunches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + windowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
                                
                                if (lunchPunches.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()) != DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()))
                                {
                                    TimeSpan timetaken = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                    TimeSpan timetaken1 = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                    int lunchTaken = timetaken1.Subtract(timetaken).Hours * 60 + timetaken1.Subtract(timetaken).Minutes;
                                    // Only the overrun is taken off: a 60-minute lunch with
                                    // punches at 13:00 and 14:20 removes 20 minutes.
                                    if (lunchTaken > lunchDeduct)
                                    {
                                        lunchDeduct = lunchTaken - lunchDeduct;
                                        if (hoursWorked > lunchDeduct && lunchDeduct > 0)
                                        {
                                            hoursWorked -= lunchDeduct;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }

                    // A week-off code sets the day to WO; any punch makes it POW, and gross
                    // in-to-out minutes replace the method result.
                    if (Shif == "OFF")
                    {
                        woValue = 1;
                        status = "WO";
                        if (in1 != "null")
                        {
                            status = "POW";
                            if (out2 != "null")
                            {

                                hoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                //Break Diff
                                if (in2 != "null")
                                {
                                    breakTaken = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    // A measured break shorter than the configured total is
                                    // charged at the configured total.
                                    if (breakTaken < breakDuration)
                                    {
                                        breakTaken = breakDuration;
                                    }
                                    hoursWorked -= breakTaken;
                                }
                            }
                        }
                    }
                    else if (in1 != "null")
                    {
                        // A lone punch counts as present for now; the minute difference to shift
                        // start is positive when early. With a 09:00 start and LateHour worth 10
                        // minutes, in 08:50 gives 10 early, 09:25 gives 25 late and 09:05 gives
                        // neither.
                        if (in1 != "null" && out2 == "null")
                        {
                            earlyArrival = 0;
                            status = "P";
                            presentValue = 1;
                            long singleDiff = 0;
                            if (Shif != "IGN" && Shif != "OFF")
                            {
                                singleDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (singleDiff > 0)
                                {
                                    earlyArrival = singleDiff;
                                }
                                else if (Math.Abs(singleDiff) > CommonFunctions.GetTotMin(dt.Rows[0]["LateHour"].ToString()))
                                {
                                    lateArrival = Math.Abs(singleDiff);
                                }
                            }
                        }
                        if (out2 != "null" && in1 != "null")
                        {
                            // Early arrival is recorded whenever in1 is before the shift start.
                            long arrivalDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                            if (arrivalDiff > 0)
                            {
                                earlyArrival = arrivalDiff;
                            }
                            if (in2 != "null")
                            {
                                breakTaken = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (breakTaken < breakDuration)
                                {
                                    breakTaken = breakDuration;
                                }
                                hoursWorked -= breakTaken;
                            }
                        }
                        // Grades the day on hoursWorked. halfDayHour is replaced by
                        // HalfDayAbsentHour, so the P/2 and A tests share one limit. Tests run in
                        // order and later ones win: PresentDuration 8.00 and HalfDayAbsentHour
                        // 4.00 give P for 500 minutes, P/2 for exactly 480 and for 300, and A for
                        // 200.
                        try
                        {
                            string presentDuration = dt.Rows[0]["PresentDuration"].ToString();
                            string halfDayHour = dt.Rows[0]["HalfDayWorkHour"].ToString();
                            string halfDayAbsent = dt.Rows[0]["HalfDayAbsentHour"].ToString();
                            halfDayHour = halfDayAbsent;
                            halfDayHour = halfDayHour.Replace(".", ":");
                            halfDayAbsent = halfDayAbsent.Replace(".", ":");
                            presentDuration = presentDuration.Replace(".", ":");
                            TimeSpan halfDaySpan = TimeSpan.Parse(halfDayHour);
                            int absentMinutes = 0;
                            TimeSpan absentSpan = TimeSpan.Parse(halfDayAbsent);
                            absentMinutes = absentSpan.Hours * 60 + absentSpan.Minutes;
                            int halfDayMinutes = halfDaySpan.Hours * 60 + halfDaySpan.Minutes;
                            TimeSpan presentSpan = TimeSpan.Parse(presentDuration);
                            int presentMinutes = presentSpan.Hours * 60 + presentSpan.Minutes;
                            if (hoursWorked >= presentMinutes && Shif != "OFF")
                            {
                                status = "P";
                                presentValue = 1;
                                absentValue = 0;
                            }
                            if (hoursWorked <= presentMinutes && presentMinutes >= halfDayMinutes && halfDayMinutes >= 0 && Shif != "OFF")
                            {
                                status = "P/2";
                                presentValue = 0.5;
                                absentValue = 0.5;
                            }
                            if (hoursWorked < absentMinutes && Shif != "OFF")
                            {
                                status = "A";
                                presentValue = 0;
                                absentValue = 1;
                            }
                            // An absent grade clears any remark set so far, such as Mis Punch.
                            if (status == "A")
                            {
                                remark = "";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // A lone in-punch is then graded by absentonsinglePunch: 1 makes it
                        // absent, 2 half present, anything else present with remark MIS; early and
                        // late minutes are measured again against shift start unless the code is
                        // IGN.
                        if (in1 != "null" && out2 == "null")
                        {
                            if (dt.Rows[0]["absentonsinglePunch"].ToString() == "1")
                            {
                                presentValue = 0;
                                absentValue = 1;
                                status = "A";
                                remark = "Due to Single Punch";
                            }
                            else if (dt.Rows[0]["absentonsinglePunch"].ToString() == "2")
                            {
                                presentValue = 0.5;
                                absentValue = 0.5;
                                status = "P/2";
                                remark = "Due to Single Punch";
                            }
                            else
                            {
                                earlyArrival = 0;
                                status = "P";
                                remark = "MIS";
                                absentValue = 0;
                                presentValue = 1;
                            }
                            long singleDiff = 0;
                            if (Shif != "IGN")
                            {
                                singleDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (singleDiff > 0)
                                {
                                    earlyArrival = singleDiff;
                                }
                                else if (Math.Abs(singleDiff) > CommonFunctions.GetTotMin(dt.Rows[0]["LateHour"].ToString()))
                                {
                                    lateArrival = Math.Abs(singleDiff);
                                }
                            }
                        }
                        else
                        {
                            // With both in and out, a measured break is charged at least the
                            // configured break total.
                            if (out2 != "null" && in1 != "null")
                            {
                                if (in2 != "null")
                                {
                                    breakTaken = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (breakTaken < breakDuration)
                                    {
                                        breakTaken = breakDuration;
                                    }
                                }
                            }
                            // A full day, with hoursWorked at or above the PresentDuration minutes
                            // from GetTotMin and a code other than IGN, is set to P and gets
                            // lunch, lateness, early departure and overtime figures.
                            if (Shif != "IGN" && hoursWorked >= CommonFunctions.GetTotMin(dt.Rows[0]["PresentDuration"].ToString()))
                            {
                                if (in2 != "null" && out1 != "null" && lunchStart != "null")
                                {
                                    // Lunch early departure is out1 before lunch start, lunch late
                                    // arrival is in2 after lunch end, and excess lunch is break
                                    // taken beyond the scheduled length; all three need a second
                                    // in-punch.
                                    long lunchEarly = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(lunchStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchEarly > 0)
                                    {
                                        lunchEarlyDeparture = lunchEarly;
                                    }
                                    long lunchLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchEnd), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchLate > 0)
                                    {
                                        lunchLateArrival = lunchLate;
                                    }
                                    if (breakTaken > lunchMinutes)
                                    {
                                        excessLunch = breakTaken - lunchMinutes;
                                    }
                                }
                                // Positive means in before shift start, recorded as early arrival;
                                // a later in counts as late only beyond LateHour.
                                long lateComing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (lateComing > 0)
                                {
                                    earlyArrival = lateComing;
                                }
                                else if (Math.Abs(lateComing) > CommonFunctions.GetTotMin(dt.Rows[0]["latehour"].ToString()))
                                {
                                    lateArrival = Math.Abs(lateComing);
                                }
                                // Negative means out2 before shift end: end 18:00, out 17:30 and
                                // EarlyHour worth 15 minutes give 30 minutes early departure.
                                long earlyGoing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (earlyGoing < 0 && Math.Abs(earlyGoing) > CommonFunctions.GetTotMin(dt.Rows[0]["EarlyHour"].ToString()))
                                {
                                    earlyDeparture = Math.Abs(earlyGoing);
                                }
                                status = "P";
                                presentValue = 1;
                                // Overtime by otFormula: 1 is out2 past shift end, 2 is hours
                                // beyond the scheduled length, 3 is early arrival plus out2 past
                                // shift end minus excess lunch. Out 19:30 after an 18:00 end under
                                // formula 1 gives 90 minutes; negative results become 0.
                                if (dt.Rows[0]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                {
                                    if (dt.Rows[0]["otFormula"].ToString().Trim().Equals("1"))
                                    {
                                        otDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    else if (dt.Rows[0]["otFormula"].ToString().Trim().Equals("2"))
                                    {
                                        otDuration = hoursWorked - shiftMinutes;
                                    }
                                    else if (dt.Rows[0]["otFormula"].ToString().Trim().Equals("3"))
                                    {
                                        otDuration = earlyArrival + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System) - excessLunch;
                                    }
                                    if (otDuration < 0)
                                    {
                                        otDuration = 0;
                                    }
                                    // Overtime minutes are priced at OTRate per hour: 90 minutes
                                    // at a rate of 120 give 90 × 120 / 60 = 180.
                                    otAmount = double.Parse(otDuration.ToString()) * (double.Parse(dt.Rows[0]["otrate"].ToString()) / 60.00);
                                }
                            }
                        }
                    }

                    // SQL literals for the schedule; on a week-off day all four are NULL.
                    string shiftStartSql = "";
                    string shiftEndSql = "";
                    string lunchStartSql = "";
                    string lunchEndSql = "";
                    if (Shif.Trim() != "OFF")
                    {
                        // yyyy-MM-dd HH:mm text is rearranged into 'MM/dd/yyyy HH:mm': characters
                        // 5-6 are the month, 8-9 the day, 0-3 the year and 11-15 the time.
                        shiftStartSql = shiftStart.Substring(5, 2) + "/" + shiftStart.Substring(8, 2) + "/" + shiftStart.Substring(0, 4) + " " + shiftStart.Substring(11, 5);
                        shiftEndSql = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + " " + shiftEnd.Substring(11, 5);
                        // Both lunch literals take the shift end's date with the HH:mm lunch times
                        // set earlier.
                        lunchStartSql = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchStart;
                        lunchEndSql = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchEnd;
                        shiftStartSql = "'" + shiftStartSql + "'";
                        shiftEndSql = "'" + shiftEndSql + "'";
                        lunchStartSql = "'" + lunchStartSql + "'";
                        lunchEndSql = "'" + lunchEndSql + "'";
                    }
                    else
                    {
                        shiftStartSql = "null";
                        shiftEndSql = "null";
                        lunchStartSql = "null";
                        lunchEndSql = "null";
                    }
                    try
                    {
                        // With twoShiftinaday set to 1, the first and last punches inside the
                        // first break window are stored, and the minutes between them, floored at
                        // 0, go to mGatePass.
                        if (dt.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            // The window bounds are written with the default DateTime text of the
                            // current culture.
                            break1Punches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and punchdatetime Between  '" + CheckDate2.ToString() + "' and '" + CheckDate3.ToString() + "'");
                            if (break1Punches != null && break1Punches.Rows[0]["intime"] != DBNull.Value)
                            {
                                break1In = DateTime.Parse(break1Punches.Rows[0]["intime"].ToString());
                                break1Out = DateTime.Parse(break1Punches.Rows[0]["outtime"].ToString());
                                TimeSpan timetaken = TimeSpan.Parse(DateTime.Parse(break1Punches.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan timetaken1 = TimeSpan.Parse(DateTime.Parse(break1Punches.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int xx2 = timetaken.Hours * 60 + timetaken.Minutes;
                                int xx3 = timetaken1.Hours * 60 + timetaken1.Minutes;
                                // mGatePass is the clock-time difference between first and last
                                // punch, 0 when the last is earlier in the day.
                                int xx1 = xx3 - xx2;
                                if (xx1 < 0)
                                {
                                    xx1 = 0;
                                }

                                // Equal text means one punch, so only the break in columns are
                                // written; Break1in uses MM/dd/yyyy HH:mm while Break1Shiftin gets
                                // the stored value's text.
                                if (break1Punches.Rows[0]["intime"].ToString() == break1Punches.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + break1Punches.Rows[0]["intime"].ToString() + "' ,Break1in='" + break1In.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + xx1.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + break1Punches.Rows[0]["intime"].ToString() + "',Break1in='" + break1In.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + xx1.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());

                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + break1Punches.Rows[0]["outtime"].ToString() + "',Break1Out='" + break1Out.ToString("MM/dd/yyyy HH:mm") + "' , mGatePass='" + xx1.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());
                                }
                            }
                        }

                        if (dt.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            // The second break window also uses the after-previous-out filter,
                            // with bounds written as MM/dd/yyyy HH:mm.
                            break2Punches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and punchdatetime Between  '" + CheckDate4.ToString("MM/dd/yyyy HH:mm") + "' and '" + CheckDate5.ToString("MM/dd/yyyy HH:mm") + "'  " + afterLastOut);
                            
                            if (break2Punches.Rows[0]["intime"] != DBNull.Value)
                            {
                                break2In = DateTime.Parse(break2Punches.Rows[0]["intime"].ToString());
                                break2Out = DateTime.Parse(break2Punches.Rows[0]["outtime"].ToString());
                                TimeSpan timetaken = TimeSpan.Parse(DateTime.Parse(break2Punches.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan timetaken1 = TimeSpan.Parse(DateTime.Parse(break2Punches.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int xx2 = timetaken.Hours * 60 + timetaken.Minutes;
                                int xx3 = timetaken1.Hours * 60 + timetaken1.Minutes;
                                int xx1 = xx3 - xx2;
                                if (xx1 < 0)
                                {
                                    xx1 = 0;
                                }
                                if (break2Punches.Rows[0]["intime"].ToString() == break2Punches.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + break2Punches.Rows[0]["intime"].ToString() + "' ,Break2in='" + break2In.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + break2Punches.Rows[0]["intime"].ToString() + "' ,  Break2in='" + break2In.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());

                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + break2Punches.Rows[0]["outtime"].ToString() + "' , Break2Out='" + break2Out.ToString() + "' where   RowId=" + dtin.Rows[it]["RowId"]?.ToString());
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // in1Sql and out2Sql are the quoted or NULL SQL forms used by the final UPDATE
                    // and by the Miss Punch test.
                    string in1Sql = "";
                    string out2Sql = "";
                    if (in1 != "null")
                    {
                        in1Sql = in1;
                        in1Sql = "'" + in1Sql + "'";
                    }
                    else
                    {
                        in1Sql = "null";
                    }

                    if (out2 != "null")
                    {
                        out2Sql = out2;
                        out2Sql = "'" + out2Sql + "'";
                    }
                    else
                    {
                        out2Sql = "null";
                    }
                    // out1 is quoted when it holds a time; the text "null" has 4 characters and
                    // becomes SQL NULL.
                    if (out1.Length > 5)
                    {
                        out1 = "'" + out1 + "'";
                    }
                    else
                    {
                        out1 = "null";
                    }
                    // A day with no present, leave, holiday or week-off value is fully absent.
                    if (leaveValue == 0 && presentValue == 0 && holidayValue == 0 && woValue == 0)
                    {
                        absentValue = 1;
                    }
                    // Total loss is summed before late arrival is recomputed below, so it uses the
                    // earlier late minutes.
                    totalLoss = lateArrival + earlyDeparture + lunchLateArrival + lunchEarlyDeparture;
                    // From here the time strings carry surrounding quotes, so substring offsets
                    // below are one higher: in 'yyyy-MM-dd HH:mm' characters 1-10 are the date and
                    // 12-16 the time.
                    if (shiftStart != "null")
                    {
                        shiftStart = "'" + shiftStart + "'";
                    }
                    if (shiftEnd != "null")
                    {
                        shiftEnd = "'" + shiftEnd + "'";
                    }
                    if (lunchStart != "null")
                    {
                        lunchStart = "'" + lunchStart + "'";
                    }
                    if (lunchEnd != "null")
                    {
                        lunchEnd = "'" + lunchEnd + "'";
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

                    // Late arrival is recomputed from in1 against the scheduled start for any day
                    // with an in punch, replacing earlier values; it counts only beyond LateHour
                    // and is then taken as clock minutes. Start 09:00 and LateHour 0.10: in 09:25
                    // gives 25, in 09:08 gives 0.
                    if (in1 != "null")
                    {
                        try
                        {
                            string shiftStartText = shiftStart.Substring(1, shiftStart.Length - 2);
                            string shiftStartTime = shiftStart.Substring(12, 5);
                            string inTime = in1.Substring(12, 5);
                            string inText = in1.Substring(1, in1.Length - 2);
                            string lateHour = dt.Rows[0]["LateHour"].ToString().Replace(".", ":");
                            string earlyHour = dt.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
                            int lateHourMinutes = TimeSpan.Parse(lateHour).Minutes;
                            int earlyHourMinutes = TimeSpan.Parse(earlyHour).Minutes;
                            if (inText.Length > 10)
                            {
                                // Hours are scaled only when positive, and a negative total is
                                // clamped to 0, so in 08:50 against 09:00 gives 0.
                                int lateMinutes = DateTime.Parse(inText).Subtract(DateTime.Parse(shiftStartText)).Minutes;
                                int lateHours = DateTime.Parse(inText).Subtract(DateTime.Parse(shiftStartText)).Hours;
                                if (lateHours > 0)
                                {
                                    lateHours *= 60;
                                }
                                lateMinutes += lateHours;
                                lateArrival = lateMinutes;
                                if (lateArrival < 0)
                                {
                                    lateArrival = 0;
                                }
                            }
                            // The threshold is LateHour in minutes, hours × 60 plus minutes.
                            if (Convert.ToInt32(lateArrival) > Convert.ToInt32(TimeSpan.Parse(lateHour).Minutes) + TimeSpan.Parse(lateHour).Hours * 60)
                            {
                                TimeSpan lateSpan = TimeSpan.Parse(inTime).Subtract(TimeSpan.Parse(shiftStartTime));
                                lateArrival = lateSpan.Hours * 60 + lateSpan.Minutes;
                            }
                            else
                            {
                                lateArrival = 0;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Week-off days follow chkativelate: 0, or a setting that cannot be read,
                    // gives WO with late and early cleared and all worked minutes as overtime and
                    // overstay; 1 only sets absent; any punch makes it POW.
                    if (Shif.Trim() == "OFF")
                    {
                        int opp = 0;
                        try
                        {
                            try
                            {
                                opp = int.Parse(lateRules.Rows[0]["chkativelate"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception)
                        {
                        }


                        if (opp == 0)
                        {
                            lateArrival = 0;
                            earlyDeparture = 0;
                            absentValue = 1;
                            presentValue = 0;
                            woValue = 1;
                            otDuration = hoursWorked;
                            osDuration = hoursWorked;
                            status = "WO";
                            remark = "Week OFF";

                        }
                        if (opp == 1)
                        {
                            absentValue = 1;
                        }

                        if (in1 != "null")
                        {
                            status = "POW";
                        }
                    }
                    // The employee-specific search runs only when some holiday row exists for the
                    // date.
                    if (checkHoliday == 1)
                    {
                        DataTable holidays = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + workDate.ToString("yyyyMMdd") + "'");
                        if (holidays.Rows.Count > 0)
                        {
                            holidayAdjusted = 0;
                            try
                            {

                                // LIKE on the Empid text finds holiday rows naming this employee
                                // among others; the exact check follows.
                                DataTable hmk = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + dt.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + workDate.ToString("yyyyMMdd") + "'");
                                if (hmk.Rows.Count > 0)
                                {
                                    // IsAdjustment true or 1 sets holidayAdjusted, which lets a
                                    // holiday on a week off keep its week-off value.
                                    if (hmk.Rows[0]["IsAdjustment"].ToString() == "True" || hmk.Rows[0]["IsAdjustment"].ToString() == "1")
                                    {
                                        holidayAdjusted = 1;
                                    }
                                    else
                                    {
                                        holidayAdjusted = 0;
                                    }
                                    String[] printItems;
                                    printItems = null;
                                    // The first matching row's Empid is split on commas and must
                                    // hold the employee id as an exact item: for employee 12,
                                    // "112,45" passes the LIKE but not the split, so the day is
                                    // not a holiday.
                                    printItems = hmk.Rows[0]["empid"].ToString().Split(',');
                                    string stringToFind = dt.Rows[0]["Empid"].ToString();
                                    var foundItem = Array.Find(printItems,
                   element => element == stringToFind);
                                    if (holidays.Rows.Count > 0 && dt.Rows[0]["Empid"].ToString().Trim() == foundItem)
                                    {
                                        isHoliday = true;
                                    }
                                    else
                                    {
                                        isHoliday = false;
                                    }


                                }
                                else
                                {
                                    isHoliday = false;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            isHoliday = false;
                        }
                        // A holiday sets HLD with holiday value 1; with a punch it becomes POH
                        // with present value 0, and worked minutes later become overtime.
                        if (isHoliday)
                        {
                            holidayValue = 1;
                            absentValue = 0;
                            status = "HLD";
                            remark = "Holiday";
                            if (in1 != "null")
                            {
                                holidayValue = 1;
                                presentValue = 0;
                                status = "POH";
                                remark = "POH";
                                if (out2 != "null")
                                {
                                    try
                                    {
                                        hoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    if (in2 != "null")
                                    {

                                        breakTaken = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        hoursWorked -= breakTaken;

                                        if (dt.Rows[0]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            osDuration = hoursWorked;
                                        }
                                        if (dt.Rows[0]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            otDuration = hoursWorked;
                                            otAmount = (double.Parse(otDuration.ToString())) * (double.Parse(dt.Rows[0]["otrate"].ToString()) / 60.00);

                                        }


                                    }

                                    // Any worked minutes on a holiday count as overtime.
                                    if (hoursWorked > 0)
                                    {
                                        otDuration = hoursWorked;
                                    }

                                }
                            }
                        }
                    }
                    int pop = 0;
                    int gio = 0;
                    DataTable s2 = null;
                    // Approved leave covering the date is looked up again, this time with its type
                    // code and duration fields, including leave that crosses a year end, and only
                    // the first row is used.
                    s2 = Database.ExecuteTextDataTable(con,"select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + workDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + workDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + workDate.Year.ToString() + "  and  year(Todate)>=" + workDate.Year.ToString() + "  ANd Empid=" + dt.Rows[0]["empid"].ToString());
                    // With approved leave, the day keeps its holiday or week-off value only when
                    // the leave type's Holiday or Weekoff flag is True and the value is already
                    // set; otherwise the value is dropped, and gio set to 1 later stops the weekly
                    // check from deciding the week off.
                    if (s2.Rows.Count > 0)
                    {
                        if (s2.Rows[0]["isholiday"].ToString() == "True" && holidayValue == 1)
                        {
                            holidayValue = 1;// if holaiday leave then holiday not consider
                        }
                        else
                        {
                            pop = 1;
                            holidayValue = 0;
                        }

                        if (s2.Rows[0]["iswo"].ToString() == "True" && woValue == 1)
                        {//if week off leave then wo not consider
                            woValue = 1;
                        }
                        else
                        {
                            gio = 1;
                            woValue = 0;
                        }

                        // Full-day leave gives leave value 1 and the leave type code as status and
                        // remark; the leave columns are also written at once, and the final UPDATE
                        // writes the values again.
                        if (s2.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                        {
                            leaveValue = 1;
                            absentValue = 0;
                            presentValue = 0;
                            remark = s2.Rows[0]["LTypeCode"].ToString();
                            status = s2.Rows[0]["LTypeCode"].ToString();
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + SqlText(s2.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dtin.Rows[it]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Half-day leave gives 0.5; without a punch the rest is absent, with a
                        // punch the rest is present. The combined status is kept in leaveRemark,
                        // which replaces status and remark near the end.
                        if (s2.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                        {
                            leaveValue = 0.5;
                            if (in1 == "null")
                            {
                                absentValue = 0.5;
                                presentValue = 0;
                                remark = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;

                            }
                            else
                            {
                                absentValue = 0;
                                presentValue = 0.5;
                                remark = "P/2" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "P/2" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + SqlText(s2.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dtin.Rows[it]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Quarter leave gives 0.25 leave with 0.75 absent without a punch or 0.75
                        // present with one; each duration field is tested on its own, so a later
                        // match overrides an earlier one.
                        if (s2.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                        {
                            if (in1 == "null")
                            {
                                leaveValue = 0.25;
                                absentValue = .75;
                                presentValue = 0;
                                remark = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            else
                            {
                                leaveValue = 0.25;
                                absentValue = 0;
                                presentValue = .75;
                                remark = "P" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "P" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + leaveValue.ToString() + ", leaveamount=" + leaveValue.ToString() + ",LeaveCode= '" + SqlText(s2.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dtin.Rows[it]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }

                        }
                        // Three Fourth leave gives 0.75 leave with 0.25 absent or 0.25 present.
                        if (s2.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                        {
                            if (in1 == "null")
                            {
                                leaveValue = 0.75;
                                absentValue = 0.25;
                                presentValue = 0;
                                remark = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "A" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            else
                            {
                                leaveValue = 0.75;
                                absentValue = 0;
                                presentValue = 0.25;
                                remark = "P" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                status = "P" + "-" + s2.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            try
                            {
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + leaveValue.ToString() + ",leaveamount=" + leaveValue.ToString() + ",LeaveCode= '" + SqlText(s2.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dtin.Rows[it]["RowId"].ToString());
                            }
                            catch (Exception)
                            {
                            }

                        }
                        // Unpaid leave counts as absent with leave value 0, whichever duration
                        // matched.
                        if (s2.Rows[0]["Paid"].ToString() == "False")
                        {
                            absentValue = 1;
                            presentValue = 0;
                            leaveValue = 0;
                            status = s2.Rows[0]["LTypeCode"].ToString();
                            remark = s2.Rows[0]["LTypeCode"].ToString();
                        }
                    }
                    // On a week off, the stored present values of the seven days ending on this
                    // date must reach MinPresentForWO: with 3 required, 4.5 keeps WO or POW and 2
                    // makes the day absent, unless leave removed the week off.
                    if (Shif.Trim() == "OFF")
                    {
                        decimal asmer = decimal.Parse(dt.Rows[0]["MinPresentForWO"].ToString().Trim());

                        DateTime week;
                        DateTime Week;
                        week = DateTime.Parse(workDate.ToString("MM/dd/yyyy"));
                        Week = week.AddDays(-6);


                        // The sum reads what is stored now; this call has written only the first
                        // day of its range so far, while later days' updates still wait in qry1.
                        DataTable s2f = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + Week.ToString("yyyyMMdd") + "' and  '" + week.ToString("yyyyMMdd") + "'  and Empid=" + dt.Rows[0]["Empid"].ToString());
                        if (s2f.Rows.Count > 0)
                        {
                            if (decimal.Parse(s2f.Rows[0]["total"].ToString()) >= asmer)
                            {
                                remark ="";
                                absentValue = 0;
                                presentValue = 0;
                                if (gio == 0)
                                {
                                    woValue = 1;
                                    status = "WO";
                                }
                                if (in1 != "null")
                                {
                                    status = "POW";
                                }
                            }
                            else
                            {
                                if (gio == 0)
                                {
                                    remark = "Due to Max Absent in this Week";
                                    absentValue = 1;
                                    presentValue = 0;
                                    woValue = 0;
                                    status = "A";
                                }

                            }


                        }

                        // AWAasAAA makes a week off absent when there is no punch, no holiday on
                        // either neighbour day and no approved leave on either; any one of these
                        // keeps WO, or POW when overtime was recorded.
                        if (dt.Rows[0]["AWAasAAA"].ToString() == "True")
                        {
                            if (Shif == "OFF")
                            {
                                //AWA as AAA
                                DateTime dayBefore = DateTime.Parse(workDate.ToString("MM/dd/yyyy"));
                                dayBefore = dayBefore.AddDays(-1);

                                DateTime checknm = DateTime.Parse(workDate.ToString("MM/dd/yyyy"));
                                checknm = checknm.AddDays(1);



                                // The punch count covers this day too, from 00:00 of the day
                                // before to 23:59 of the day after.
                                DataTable hk = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "'  and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + checknm.ToString("MMM dd yyyy 23:59") + "' ");
                                if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    hk = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");

                                    if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        hk = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + checknm.ToString("yyyyMMdd") + "'");
                                    }

                                }

                                try
                                {

                                    // If still zero, the neighbour-holiday checks are asked again
                                    // and then approved leave on the day before and the day after.
                                    if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        hk = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
                                        if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            hk = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + checknm.ToString("yyyyMMdd") + "'");
                                        }
                                    }
                                    if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        // Leave counts only when approved and covering the
                                        // neighbour day.
                                        hk = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayBefore.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayBefore.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayBefore.Year.ToString() + "  and  year(Todate)>=" + dayBefore.Year.ToString() + "  ANd Empid=" + dt.Rows[0]["empid"].ToString());

                                        if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            hk = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + checknm.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + checknm.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + checknm.Year.ToString() + "  and  year(Todate)>=" + checknm.Year.ToString() + "  ANd Empid=" + dt.Rows[0]["empid"].ToString());
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }



                                if (hk.Rows.Count > 0)
                                {
                                    if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        remark = "Due to Absent Before and after WO";
                                        absentValue = 1;
                                        presentValue = 0;
                                        woValue = 0;
                                        status = "A";
                                    }
                                    else
                                    {
                                        remark = "";
                                        absentValue = 0;
                                        presentValue = 0;
                                        woValue = 1;
                                        status = "WO";
                                        if (otDuration > 0)
                                        {
                                            status = "POW";
                                        }
                                    }
                                }
                                else
                                {
                                    remark = "Due to Absent Before and after WO";
                                    absentValue = 1;
                                    presentValue = 0;
                                    woValue = 0;
                                    status = "A";
                                }
                            }
                        }
                    }

                    // The leave flags are applied again because the weekly and neighbour checks
                    // can set the week-off value back to 1.
                    if (s2 != null && s2.Rows.Count > 0)
                    {

                        if (s2.Rows[0]["isholiday"].ToString() == "True" && holidayValue == 1)
                        {
                            holidayValue = 1;
                        }
                        else
                        {
                            holidayValue = 0;
                        }

                        if (s2.Rows[0]["iswo"].ToString() == "True" && woValue == 1)
                        {
                            woValue = 1;
                        }
                        else
                        {
                            woValue = 0;
                        }

                    }
                    // HLAasAAA comes from the literal in the employee query; when it reads True, a
                    // holiday with no punch from the day before through the day after becomes
                    // absent, otherwise HLD or POH.
                    if (dt.Rows[0]["HLAasAAA"].ToString() == "True")
                    {
                        if (isHoliday)
                        {
                            DateTime dayBefore = DateTime.Parse(workDate.ToString("MM/dd/yyyy"));
                            dayBefore = dayBefore.AddDays(-1);

                            DateTime checknm = DateTime.Parse(workDate.ToString("MM/dd/yyyy"));
                            checknm = checknm.AddDays(1);

                            DataTable hk = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + SqlText(dt.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + checknm.ToString("MMM dd yyyy 23:59") + "' ");
                            if (hk.Rows.Count > 0)
                            {
                                if (hk.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    remark = "Due to Absent Before and after Holiday";
                                    absentValue = 1;
                                    presentValue = 0;
                                    holidayValue = 0;
                                    status = "A";
                                }
                                else
                                {
                                    remark = "";
                                    absentValue = 0;
                                    presentValue = 0;
                                    status = "HLD";
                                    holidayValue = 1;
                                    if (otDuration > 0)
                                    {
                                        status = "POH";
                                    }
                                }
                            }
                            else
                            {
                                remark = "Due to Absent Before and after Holiday";
                                presentValue = 0;
                                absentValue = 1;
                                holidayValue = 0;
                                status = "A";
                            }
                        }
                    }



                    // On ordinary days with worked minutes, overtime at or below IgnoreOTSetting
                    // is dropped together with overstay: with 00:30, 25 minutes become 0 and 45
                    // stay.
                    if (hoursWorked > 0 && woValue == 0 && holidayValue == 0)
                    {
                        try
                        {
                            TimeSpan wophult = TimeSpan.Parse(dt.Rows[0]["IgnoreOTSetting"].ToString());
                            int wophultx = wophult.Hours * 60 + wophult.Minutes;
                            if (otDuration <= wophultx)
                            {
                                otDuration = 0;
                                osDuration = 0;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // A worked holiday puts all worked minutes into overtime and overstay.
                    if (status == "POH" && hoursWorked > 0)
                    {
                        otDuration = hoursWorked;
                        osDuration = hoursWorked;
                    }

                    // Notifications are sent only when process is 1.
                    if (process == 1)
                    {
                        byte[] file = null;
                        string jsondata = "";
                        string imageBytes = "";
                        try
                        {
                            // The profile picture is Base64-encoded and passed to CreateThumbnail
                            // at 25 by 25; any failure leaves jsondata empty.
                            if (!string.IsNullOrEmpty(dt.Rows[0]["profilePic"].ToString()))
                            {
                                file = (byte[])dt.Rows[0]["profilePic"];
                                imageBytes = Convert.ToBase64String(file, 0, file.Length);
                                jsondata = CommonFunctions.CreateThumbnail(imageBytes, 25, 25);
                            }
                            else
                            {
                                jsondata = "";
                            }
                        }
                        catch
                        {
                            jsondata = "";
                        }

                        try
                        {
                            try
                            {

                                // Notices go out only when the first settings row is active as 1,
                                // 2 or 3; the sending branches below handle 1 and 3.
                                if (dtcheckapi != null && dtcheckapi.Rows.Count > 0)
                                {

                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1" || dtcheckapi.Rows[0]["Active"].ToString().Trim() == "2" || dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                    {


                                        string outPhoto = "";
                                        try
                                        {
                                            if (in1 != "null")
                                            {
                                                // A late notice needs an in punch, late minutes,
                                                // LateStat 1, and the row's latesms1 and Sms3 flags
                                                // still 0.
                                                if (dtin.Rows[it]["latesms1"].ToString() == "0" && dtcheckapi.Rows[0]["LateStat"].ToString() == "1" && lateArrival > 0 && dtin.Rows[it]["Sms3"].ToString() == "0")
                                                {
                                                    // S_Api is a URL template whose SID, UID and PWD
                                                    // tokens are filled from the settings; MSG and MNO
                                                    // take the message and phone number afterwards.
                                                    string lateApi = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                    lateApi = lateApi.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                    lateApi = lateApi.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                    lateApi = lateApi.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());


                                                    // Message tokens: Name# and BodyTemp# are filled
                                                    // here, Date# and Time# from the quoted in1, whose
                                                    // characters 1-10 are the date and 12-16 the time.
                                                    string lateMessage = dtcheckapi.Rows[0]["Latesms"].ToString().Trim();

                                                    try
                                                    {
                                                        // With chtemp 1, the name is filled only when an in
                                                        // temperature is present.
                                                        if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (inTemperature.Length > 1)
                                                            {

                                                                lateMessage = lateMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                lateMessage = lateMessage.Replace("BodyTemp#", inTemperature ?? "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            lateMessage = lateMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        lateMessage = lateMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                    }
                                                    lateMessage = lateMessage.Replace("Date#", " " + in1.Substring(1, 10));
                                                    lateMessage = lateMessage.Replace("Time#", " " + in1.Substring(12, 5));

                                                    lateApi = lateApi.Replace("MSG", lateMessage);

                                                    lateApi = lateApi.Replace("MNO", dt.Rows[0]["PhoneNo"].ToString());

                                                    string latePhoto = "";
                                                    try
                                                    {
                                                        // Image# is replaced by a photo URL built from the
                                                        // domain, the database name and the punch photo id.
                                                        if (lateApi.Contains("Image#"))
                                                        {
                                                            // InitialCatalog is the database name in the
                                                            // connection string and forms one folder level of
                                                            // the photo path.
                                                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                            string w2 = builder.InitialCatalog;
                                                            String Domain = Database.domainName;
                                                            string wgh = Domain + "/AttendancePhoto/" + w2 + "/" + photoId + ".jpg";

                                                            latePhoto = Database.RealtimeAttendancepath + "/" + w2 + "/" + photoId + ".jpg";
                                                            lateApi = lateApi.Replace("Image#", " " + wgh);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                    // Active 1: the SMS goes to numbers longer than 9
                                                    // characters and the in-memory latesms1 flag becomes
                                                    // 1, which stops the in SMS below for the same row.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (dt.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Late_Sms(lateApi, "", dtin.Rows[it]["RowId"].ToString(), con, lateMessage);
                                                            dtin.Rows[it]["latesms1"] = "1";

                                                        }


                                                        try
                                                        {
                                                            // Every user allowed on the employee's branch, found
                                                            // by splitting Branch_per, who has Telegram details
                                                            // gets the notice; failures are ignored.
                                                            DataTable admins = Database.ExecuteTextDataTable(con, "select distinct  User_login_id TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (admins.Rows.Count > 0)
                                                            {
                                                                for (int u = 0; u <= admins.Rows.Count - 1; u += 1)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtin.Rows[it]["RowId"].ToString(), con, admins.Rows[u]["TeleGramapi"].ToString(), admins.Rows[u]["chatid"].ToString(), lateMessage, latePhoto, dt.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }


                                                        try
                                                        {
                                                          
                                                            // The employee's own Telegram notice is sent when a
                                                            // Telegram key is present; any error is swallowed.
                                                            if (dt.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageLate(dtin.Rows[it]["RowId"].ToString(), con, dt.Rows[0]["TeleGramapi"].ToString(), dt.Rows[0]["chatid"].ToString(), lateMessage, latePhoto, dt.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }


                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {

                                                        lateMessage = lateMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        lateMessage = lateMessage.Replace("Date#", " " + in1.Substring(1, 10));
                                                        lateMessage = lateMessage.Replace("Time#", " " + in1.Substring(12, 5));

                                                        if (dt.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dt.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(lateMessage, dt.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());
                                                            }
                                                            if (dt.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(lateMessage, dt.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());

                                                            }
                                                        }
                                                            
                                                        // Only the first user found for the branch is
                                                        // checked for an admin push.
                                                        DataTable br = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString());
                                                        if (br.Rows.Count > 0 && br.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (br.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(lateMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());
                                                            }
                                                            if (br.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(lateMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());
                                                            }
                                                        }
                                                    }

                                                }
                                                // An in notice goes out when Sms1 is empty, or when
                                                // Sms1 is 0 with inStat 1 and Sms3 0; an empty Sms1
                                                // alone is enough.
                                                if (dtin.Rows[it]["Sms1"].ToString() == "" || (dtin.Rows[it]["Sms1"].ToString() == "0" && dtcheckapi.Rows[0]["inStat"].ToString() == "1" && dtin.Rows[it]["Sms3"].ToString() == "0"))
                                                {

                                                    string inPhoto = "";
                                                    string inApi = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                    inApi = inApi.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                    inApi = inApi.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                    inApi = inApi.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());
                                                    string inMessage = dtcheckapi.Rows[0]["InSms"].ToString().Trim();

                                                    try
                                                    {
                                                        if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (inTemperature.Length > 1)
                                                            {
                                                                inMessage = inMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                inMessage = inMessage.Replace("BodyTemp#", inTemperature ?? "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            inMessage = inMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        inMessage = inMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                    }
                                                    inMessage = inMessage.Replace("Date#", " " + in1.Substring(1, 10));
                                                    inMessage = inMessage.Replace("Time#", " " + in1.Substring(12, 5));

                                                    inApi = inApi.Replace("MSG", inMessage);
                                                    inApi = inApi.Replace("MNO", dt.Rows[0]["PhoneNo"].ToString());
                                                    try
                                                    {
                                                        if (inApi.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                            string w2 = builder.InitialCatalog;
                                                            string Domain = Database.domainName;
                                                            string qwa0 = Domain + "/AttendancePhoto/" + w2 + "/" + photoId + ".jpg";
                                                            inPhoto = Database.RealtimeAttendancepath + "/" + w2 + "/" + photoId + ".jpg";
                                                            inApi = inApi.Replace("Image#", " " + qwa0);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }

                                                    // Active 1 sends Telegram to branch users and to the
                                                    // employee, then the SMS.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            if (inApi.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                string w2 = builder.InitialCatalog;
                                                                inPhoto = Database.RealtimeAttendancepath + "/" + w2 + "/" + photoId + ".jpg";
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }


                                                        try
                                                        {
                                                            DataTable admins = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (admins.Rows.Count > 0)
                                                            {
                                                                for (int u = 0; u <= admins.Rows.Count - 1; u += 1)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtin.Rows[it]["RowId"].ToString(), con, admins.Rows[u]["TeleGramapi"].ToString(), admins.Rows[u]["chatid"].ToString(), inMessage, inPhoto, dt.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }

                                                        try
                                                        {
                                                            if (dt.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageinSms(dtin.Rows[it]["RowId"].ToString(), con, dt.Rows[0]["TeleGramapi"].ToString(), dt.Rows[0]["chatid"].ToString(), inMessage, inPhoto, dt.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }


                                                    }
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // The in SMS is skipped when latesms1 is already 1,
                                                        // including right after a late SMS sent for this row
                                                        // above.
                                                        if (dt.Rows[0]["PhoneNo"].ToString().Length > 9 && dtin.Rows[it]["latesms1"].ToString() == "0")
                                                        {
                                                            SendSms.Present_inSms(inApi, "", dtin.Rows[it]["RowId"].ToString(), con, inMessage);
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Active 3 pushes to the employee and the first
                                                        // branch user and marks Sms1 as sent.
                                                        inMessage = inMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        inMessage = inMessage.Replace("Date#", " " + in1.Substring(1, 10));
                                                        inMessage = inMessage.Replace("Time#", " " + in1.Substring(12, 5));

                                                        if (dt.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dt.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(inMessage, dt.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());

                                                            }
                                                            if (dt.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(inMessage, dt.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());

                                                            }
                                                        }
                                                        DataTable br = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString());
                                                        if (br.Rows.Count > 0 && br.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (br.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(inMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());
                                                            }
                                                            if (br.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(inMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());

                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        outPhoto = "";
                                        try
                                        {
                                            // An out notice needs out2, and Sms2 empty or Sms2 0
                                            // with OutStat 1 and Sms3 0.
                                            if (out2 != "null")
                                            {
                                                string outApi = "";
                                                string outMessage = "";
                                                if (dtin.Rows[it]["Sms2"].ToString() == "" || (dtin.Rows[it]["Sms2"].ToString() == "0" && dtcheckapi.Rows[0]["OutStat"].ToString() == "1" && dtin.Rows[it]["Sms3"].ToString() == "0"))
                                                {
                                                    // With andriodstate 1, the day's raw punches decide
                                                    // the text: an even count sends OutSms, an odd count
                                                    // sends InSms, taking the last punch as an in.
                                                    if (dtcheckapi.Rows[0]["andriodstate"].ToString() == "1")
                                                    {
                                                        // Raw punches of the work date for the card, newest
                                                        // first, so row 0 is the latest punch.
                                                        DataTable hsk = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + SqlText(dt.Rows[0]["cardno"].ToString()) + "' and convert(char(10),punchdatetime,112)= '" + workDate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");
                                                        if (hsk.Rows.Count > 0)
                                                        {
                                                            if (hsk.Rows.Count % 2 == 0)
                                                            {
                                                                outApi = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                                outMessage = dtcheckapi.Rows[0]["OutSms"].ToString().Trim();
                                                                outApi = outApi.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                                outApi = outApi.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                                outApi = outApi.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());

                                                                try
                                                                {
                                                                    if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                        outMessage = outMessage.Replace("BodyTemp#", inTemperature ?? "");
                                                                    }
                                                                    else
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                }
                                                                outMessage = outMessage.Replace("Date#", " " + out2.Substring(1, 10));
                                                                outMessage = outMessage.Replace("Time#", " " + out2.Substring(12, 5));

                                                                try
                                                                {
                                                                    if (outApi.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                        string w2 = builder.InitialCatalog;
                                                                        string Domain = Database.domainName;
                                                                        // The photo file is named after the newest punch's
                                                                        // Tran_MachineRawPunchid.
                                                                        string w24 = Domain + "/AttendancePhoto/" + w2 + "/" + hsk.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outPhoto = Database.RealtimeAttendancepath + "/" + w2 + "/" + hsk.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outApi = outApi.Replace("Image#", w24);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                            else
                                                            {
                                                                outMessage = dtcheckapi.Rows[0]["InSms"].ToString().Trim();
                                                                outApi = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                                outApi = outApi.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                                outApi = outApi.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                                outApi = outApi.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());
                                                                try
                                                                {
                                                                    if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                        outMessage = outMessage.Replace("BodyTemp#", outTemperature ?? "");
                                                                    }
                                                                    else
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                }

                                                                outMessage = outMessage.Replace("Date#", " " + out2.Substring(1, 10));
                                                                outMessage = outMessage.Replace("Time#", " " + out2.Substring(12, 5));
                                                                try
                                                                {
                                                                    if (outApi.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                        string w2 = builder.InitialCatalog;
                                                                        string Domain = Database.domainName;
                                                                        string w24 = Domain + "/AttendancePhoto/" + w2 + "/" + hsk.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outPhoto = Database.RealtimeAttendancepath + "/" + w2 + "/" + hsk.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outApi = outApi.Replace("Image#", w24);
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
                                                        // Otherwise OutSms is used, with outPhotoId naming
                                                        // the photo.
                                                        outApi = dtcheckapi.Rows[0]["S_Api"].ToString().Trim();
                                                        outApi = outApi.Replace("SID", dtcheckapi.Rows[0]["SenderID"].ToString().Trim());
                                                        outApi = outApi.Replace("UID", dtcheckapi.Rows[0]["uname"].ToString().Trim());
                                                        outApi = outApi.Replace("PWD", dtcheckapi.Rows[0]["pwd"].ToString().Trim());

                                                        outMessage = dtcheckapi.Rows[0]["OutSms"].ToString().Trim();


                                                        try
                                                        {
                                                            if (dtcheckapi.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                                outMessage = outMessage.Replace("BodyTemp#", outTemperature ?? "");
                                                            }
                                                            else
                                                            {
                                                                outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        }
                                                        try
                                                        {
                                                            if (outApi.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(con);
                                                                string w2 = builder.InitialCatalog;
                                                                string w24 = Database.RealtimeAttendancepath + "/" + w2 + "/" + outPhotoId + ".jpg";
                                                                outApi = outApi.Replace("Image#", " " + w24);
                                                                outPhoto = w24;

                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        outMessage = outMessage.Replace("Date#", " " + out2.Substring(1, 10));
                                                        outMessage = outMessage.Replace("Time#", " " + out2.Substring(12, 5));

                                                    }
                                                    outApi = outApi.Replace("MSG", outMessage);
                                                    outApi = outApi.Replace("MNO", dt.Rows[0]["PhoneNo"].ToString());

                                                    // Active 1 sends Telegram to branch users and to the
                                                    // employee; failures are ignored.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable admins = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (admins.Rows.Count > 0)
                                                            {
                                                                for (int u = 0; u <= admins.Rows.Count - 1; u += 1)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtin.Rows[it]["RowId"].ToString(), con, admins.Rows[u]["TeleGramapi"].ToString(), admins.Rows[u]["chatid"].ToString(), outMessage, outPhoto, dt.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }

                                                        try
                                                        {

                                                            if (dt.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageOutSms(dtin.Rows[it]["RowId"].ToString(), con, dt.Rows[0]["TeleGramapi"].ToString(), dt.Rows[0]["chatid"].ToString(), outMessage, outPhoto, dt.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }



                                                    }



                                                    // Then the SMS, for numbers longer than 9
                                                    // characters.
                                                    if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (dt.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Present_OutSms(outApi, "", dtin.Rows[it]["RowId"].ToString(), con, outMessage);
                                                        }
                                                    }
                                                    else if (dtcheckapi.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Active 3 marks Sms2 as sent before any push is
                                                        // tried.
                                                        Database.ExecuteText(con, "update Tran_Attendance Set Sms2=1 WHere RowId=" + dtin.Rows[it]["RowId"].ToString());
                                                        outMessage = outMessage.Replace("Name#", " " + dt.Rows[0]["Empname"].ToString());
                                                        outMessage = outMessage.Replace("Date#", " " + out2.Substring(1, 10));
                                                        outMessage = outMessage.Replace("Time#", " " + out2.Substring(12, 5));

                                                        if (dt.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (dt.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(outMessage, dt.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                            if (dt.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(outMessage, dt.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                        }
                                                        DataTable br = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt.Rows[0]["BranchId"].ToString());
                                                        if (br.Rows.Count > 0 && br.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (br.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(outMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                            }
                                                            if (br.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions common = new CommonFunctions();
                                                                common.SendNotificationFromFirebaseCloud(outMessage, br.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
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
                        { }
                    }


                    // A holiday falling on a week off drops the week-off value unless the holiday
                    // row allows adjustment.
                    if (holidayAdjusted == 0 && holidayValue > 0 && woValue == 1)
                    {
                        woValue = 0;
                    }

                    // qrt and qrt1 keep the present value left by the late and early slabs, so
                    // both can be combined afterwards.
                    double qrt;
                    double qrt1;
                    qrt = 0;
                    qrt1 = 0;


                    try
                    {
                        double worktime = 0;
                        double earlydepart = 0;
                        int chkleave = 0;
                        int chkleave1 = 0;
                        // Settings that cannot be read, including a null lateRules, count as 0.
                        try
                        {
                            chkleave = int.Parse(lateRules.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        {
                            chkleave = 0;
                        }
                        chkleave1 = 0;
                        try
                        {
                            chkleave1 = int.Parse(lateRules.Rows[0]["chkActiveEralygoing"].ToString());
                        }
                        catch (Exception)
                        {
                            chkleave1 = 0;
                        }


                        int latearr1 = 0;
                        // Late slabs run only when latearr1 is 1: late minutes on a working day,
                        // or chkativelate 1 on a week off. Early slabs need earlydepart equal to
                        // 1, which the fallback also gives when the present value is exactly 1.
                        if (lateArrival > 0 && Shif != "OFF") { latearr1 = 1; worktime = 1; }
                        else if (chkleave == 1 && Shif == "OFF") { latearr1 = 1; worktime = 1; }
                        else { latearr1 = 0; worktime = presentValue; }

                        int earlydepart1 = 0;
                        if (earlyDeparture > 0 && Shif != "OFF") { earlydepart1 = 1; earlydepart = 1; }
                        else if (chkleave1 == 1 && Shif == "OFF") { earlydepart1 = 1; earlydepart = 1; }
                        else { earlydepart1 = 0; earlydepart = presentValue; }

                        // Late slabs are tested from 1 to 4 and each match overrides the last, so
                        // the highest threshold passed decides. The percent becomes the present
                        // value through text: 25 gives ".75", 0.75 present, 0.25 absent, P-LT; 50
                        // gives P/2-LT; 100 gives 0 and A-LT. Holidays are exempt.
                        if (lateArrival > 0 && dt.Rows.Count > 0 && latearr1 == 1)
                        {
                            try
                            {
                                long t1, t2, t3, t4;
                                // Thresholds are parsed as times and turned into minutes, e.g.
                                // 00:15 gives 15.
                                TimeSpan tl1 = TimeSpan.Parse(lateRules.Rows[0]["txtLate1"].ToString());
                                TimeSpan tl2 = TimeSpan.Parse(lateRules.Rows[0]["txtLate2"].ToString());
                                TimeSpan tl3 = TimeSpan.Parse(lateRules.Rows[0]["txtLate3"].ToString());
                                TimeSpan tl4 = TimeSpan.Parse(lateRules.Rows[0]["txtLate4"].ToString());
                                t1 = tl1.Hours * 60 + tl1.Minutes;
                                t2 = tl2.Hours * 60 + tl2.Minutes;
                                t3 = tl3.Hours * 60 + tl3.Minutes;
                                t4 = tl4.Hours * 60 + tl4.Minutes;


                                if (lateArrival > t1 && worktime == 1 && int.Parse(lateRules.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int lk = 100;
                                    lk = lk - int.Parse(lateRules.Rows[0]["cboLateded1"].ToString().Trim());
                                    presentValue = double.Parse("." + lk.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/LT";
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-LT";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-LT";

                                    }
                                    else
                                    {

                                        status = "A-LT";

                                    }

                                    remark = "Due to late Arrival";


                                }
                                if (lateArrival > t2 && worktime == 1 && int.Parse(lateRules.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int lk = 100;
                                    lk = lk - int.Parse(lateRules.Rows[0]["cboLateded2"].ToString().Trim());
                                    presentValue = double.Parse("." + lk.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/LT";
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-LT";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-LT";

                                    }
                                    else
                                    {

                                        status = "A-LT";

                                    }

                                    remark = "Due to late Arrival";


                                }

                                if (lateArrival > t3 && worktime == 1 && int.Parse(lateRules.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int lk = 100;
                                    lk = lk - int.Parse(lateRules.Rows[0]["cboLateded3"].ToString().Trim());
                                    presentValue = double.Parse("." + lk.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/LT";
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-LT";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-LT";

                                    }
                                    else
                                    {

                                        status = "A-LT";

                                    }
                                    remark = "Due to late Arrival";

                                }

                                // The fourth slab also skips week-off days.
                                if (lateArrival > t4 && worktime == 1 && int.Parse(lateRules.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && Shif != "OFF" && isHoliday == false)
                                {
                                    int lk = 100;
                                    lk = lk - int.Parse(lateRules.Rows[0]["cboLateded4"].ToString().Trim());
                                    presentValue = double.Parse("." + lk.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/LT";
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-LT";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-LT";

                                    }
                                    else
                                    {

                                        status = "A-LT";

                                    }
                                    remark = "Due to late Arrival";

                                }
                            }
                            catch (Exception)
                            {


                            }
                            // qrt takes the present value after the late step, whether or not a
                            // slab matched.
                            qrt = presentValue;



                        }

                        // Early-going slabs work like the late ones on earlyDeparture with
                        // txtEalry and cboEarlyded, and qrt1 records the present value only when a
                        // slab matches.
                        if (earlyDeparture > 0 && dt.Rows.Count > 0 && earlydepart == 1)
                        {


                            try
                            {
                                long t1, t2, t3, t4;
                                TimeSpan tee1 = TimeSpan.Parse(lateRules.Rows[0]["txtEalry1"].ToString());
                                TimeSpan tee2 = TimeSpan.Parse(lateRules.Rows[0]["txtEalry2"].ToString());
                                TimeSpan tee3 = TimeSpan.Parse(lateRules.Rows[0]["txtEalry3"].ToString());
                                TimeSpan tee4 = TimeSpan.Parse(lateRules.Rows[0]["txtEalry4"].ToString());
                                t1 = tee1.Hours * 60 + tee1.Minutes;
                                t2 = tee2.Hours * 60 + tee2.Minutes;
                                t3 = tee3.Hours * 60 + tee3.Minutes;
                                t4 = tee4.Hours * 60 + tee4.Minutes;

                                if (earlyDeparture > t1 && earlydepart == 1 && int.Parse(lateRules.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int ki = 100;
                                    ki = ki - int.Parse(lateRules.Rows[0]["cboEarlyded1"].ToString().Trim());
                                    presentValue = double.Parse("." + ki.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/EG";
                                    qrt1 = presentValue;
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-EG";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-EG";

                                    }
                                    else
                                    {

                                        status = "A-EG";

                                    }
                                    remark = "Due to Early Going";

                                }
                                if (earlyDeparture > t2 && earlydepart == 1 && int.Parse(lateRules.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int ki = 100;
                                    ki = ki - int.Parse(lateRules.Rows[0]["cboEarlyded2"].ToString().Trim());
                                    presentValue = double.Parse("." + ki.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/EG";
                                    qrt1 = presentValue;
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-EG";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-EG";

                                    }
                                    else
                                    {

                                        status = "A-EG";

                                    }
                                    remark = "Due to Early Going";

                                }
                                if (earlyDeparture > t3 && earlydepart == 1 && int.Parse(lateRules.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int ki = 100;
                                    ki = ki - int.Parse(lateRules.Rows[0]["cboEarlyded3"].ToString().Trim());
                                    presentValue = double.Parse("." + ki.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/EG";
                                    qrt1 = presentValue;
                                    if (presentValue > 0.50)
                                    {
                                        status = "P-EG";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-EG";

                                    }
                                    else
                                    {

                                        status = "A-EG";

                                    }
                                    remark = "Due to Early Going";

                                }
                                if (earlyDeparture > t4 && earlydepart == 1 && int.Parse(lateRules.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int ki = 100;
                                    ki = ki - int.Parse(lateRules.Rows[0]["cboEarlyded4"].ToString().Trim());
                                    presentValue = double.Parse("." + ki.ToString());
                                    absentValue = 1 - presentValue;
                                    status = "P/EG";
                                    qrt1 = presentValue;

                                    if (presentValue > 0.50)
                                    {
                                        status = "P-EG";

                                    }
                                    else if (presentValue <= 0.50 && presentValue > 0)
                                    {

                                        status = "P/2-EG";

                                    }
                                    else
                                    {

                                        status = "A-EG";

                                    }
                                    remark = "Due to Early Going";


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

                        // When both steps cut the day, both formulas equal qrt + qrt1 - 1: 0.75
                        // and 0.75 give 0.5, while 0.5 and 0.5 give 0, which becomes fully absent.
                        if (qrt1 > 0 && qrt > 0)
                        {
                            if (qrt > qrt1)
                            {
                                qrt = qrt - (1 - qrt1);
                            }

                            else
                            {
                                qrt = qrt1 - (1 - qrt);
                            }


                            presentValue = qrt;
                            if (presentValue > 0)
                            {
                                absentValue = 1 - presentValue;
                            }
                            else
                            {
                                presentValue = 0;
                                absentValue = 1;

                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // A week-off day carries no present value.
                    if (presentValue > 0 && woValue > 0)
                    {
                        presentValue = 0;
                    }

                    // The punch remark is appended after a colon; an empty remark takes the punch
                    // remark alone.
                    if (remark.Length > 0)
                    {
                        remark = remark + ":" + punchRemark;
                    }
                    else
                    {
                        remark = punchRemark;
                    }
                    punchRemark = "";
                    double ot1 = 0;
                    double ot2 = 0;
                    double ot3 = 0;

                    // On ordinary days ot1 is overtime × 1.5, so 100 minutes give 150.
                    if (holidayValue == 0 && woValue == 0 && otDuration > 0)
                    {
                        ot1 = (int)(otDuration);

                        ot1 = ot1 * 1.5;

                    }
                    // On a week off, worked minutes move into overtime, hoursWorked becomes 0, and
                    // ot2 is overtime × 3, so 240 minutes give 720.
                    if (woValue == 1)
                    {
                        otDuration = hoursWorked;
                        hoursWorked = 0;
                        if (otDuration > 0)
                        {
                            ot2 = (int)(otDuration);

                            ot2 = ot2 * 3;

                        }
                    }
                    // A holiday does the same into ot3, also weighted × 3.
                    if (holidayValue == 1)
                    {
                        otDuration = hoursWorked;
                        hoursWorked = 0;
                        if (otDuration > 0)
                        {
                            ot3 = (int)(otDuration);

                            ot3 = ot3 * 3;
                        }
                    }
                    // A remark holding only the colon separator is cleared.
                    if (remark.Trim() == ":")
                    {
                        remark = "";
                    }
                    // A partial-leave status replaces both status and remark, and -LT is appended
                    // whether or not the day was late; late minutes above 1 are cleared.
                    if (leaveRemark.Length > 1)
                    {
                        remark = leaveRemark;
                        status = leaveRemark;
                        if (lateArrival > 1)
                        {
                            lateArrival = 0;
                            remark += "-LT";
                        }
                        else
                        {
                            remark += "-LT";
                        }
                    }
                    // A late day without remark gets its status plus -LT, and a plain P status
                    // becomes P-LT.
                    if (remark.Trim() == "" && lateArrival > 0)
                    {

                        remark = status + "-LT";
                    }
                    if (status.Trim() == "P" && lateArrival > 0)
                    {

                        status = status + "-LT";
                    }

                    // in1Sql holds a quoted time longer than 8 characters while an out2Sql of
                    // "null" has 4, which marks a missing out punch.
                    if (out2Sql.Length < 8 && in1Sql.Length > 8)
                    {
                        remark += " Miss Punch";
                    }

                    if (out2Sql.Length > 8 && in1Sql.Length > 8 && earlyDeparture > 0)
                    {
                        remark += "-EG";
                    }
                    // The allpunchs text is cut to 3999 characters.
                    if (allPunches.Length > 4000)
                    {
                        allPunches = allPunches.Substring(0, 3999);
                    }
                    leaveRemark = "";


                    // Stores the final out on the in-memory row, so the next day's
                    // after-previous-out filter excludes punches up to it.
                    if (out2Sql.Length > 10)
                    {
                        try
                        {
                            dtin.Rows[it]["Out2"] = DateTime.Parse(out2Sql.Replace("'", ""));
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // One UPDATE writes every computed value to the row; status, ShiftAttended,
                    // remark, allpunchs and the temperatures pass through SqlText, and time
                    // columns use the quoted or NULL forms built above.
                    string tr = "   Update Tran_Attendance Set Ot1=" + ot1.ToString() + ",Ot2=" + ot2.ToString() + ",Ot3=" + ot3.ToString() + ", in_temp ='" + SqlText(inTemperature) + "',out_temp ='" + SqlText(outTemperature) + "', ShiftStartTime=" + shiftStartSql + ", ShiftEndTime=" + shiftEndSql + ",LunchStartTime=" + lunchStartSql + ", LunchEndTime=" + lunchEndSql + ", HoursWorked=" + hoursWorked.ToString() + ",ExcLunchHours=" + excessLunch.ToString() + ",OtDuration=" + otDuration.ToString() + ", OsDuration=" + osDuration.ToString() + ",OtAmount=" + otAmount.ToString() + ", EarlyArrival=" + earlyArrival.ToString() + ",EarlyDeparture=" + earlyDeparture.ToString() + ",LateArrival=" + lateArrival.ToString() + ", LunchEarlyDeparture=" + lunchEarlyDeparture.ToString() + ", LunchLateArrival=" + lunchLateArrival.ToString() + ",TotalLossHrs=" + totalLoss.ToString() + ",Status='" + SqlText(status) + "',ShiftAttended='" + SqlText(Shif) + "',In1=" + in1Sql + ",In2=" + in2 + ",out1=" + out1 + ",Out2=" + out2Sql + ",In1Mannual='" + in1Manual + "',In2Mannual='" + in2Manual + "',Out1Mannual='" + out1Manual + "',Out2Mannual='" + out2Manual + "', leaveamount=" + leaveValue.ToString() + ", LeaveValue=" + leaveValue.ToString() + ",PresentValue=" + presentValue.ToString() + ",AbsentValue=" + absentValue.ToString() + ",Holiday_Value=" + holidayValue.ToString() + ",Wo_Value=" + woValue.ToString() + ",OutWorkDuration=" + outWorkDuration.ToString() + ",Remark='" + SqlText(remark) + "', allpunchs='" + SqlText(allPunches) + "' where RowId=" + dtin.Rows[it]["RowId"]?.ToString();

                    // Mdtshift returns to the default shift before the next day.
                    Mdtshift = originalShift;
                   
                    // The first day is written immediately; a failure is logged and may add or
                    // widen columns, but the UPDATE is not retried. Later days are appended to
                    // qry1.
                    if (it == 0)
                    {
                        try
                        {

                            Database.ExecuteText(con, tr);

                        }
                        catch (Exception ay)
                        {
                            ThirtPartyApi.insert_Error("Process_Data", ay.Message.ToString(), con);

                            // A truncation error widens allpunchs to Nvarchar(4000), matching the
                            // 3999-character cut.
                            if (ay.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
                            {
                                try
                                {
                                    Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // A missing Ot1 column adds the OT1, OT2 and OT3 integer columns.
                            if (ay.Message.ToString().Contains("Invalid column name 'Ot1'"))
                            {
                                try
                                {
                                    Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                    else
                    {

                        if (tr.Length > 0)
                        {
                            qry1 = qry1 + "  " + tr;
                        }
                    }
                }


                // All later days run as one batch with the same error handling; a failure is
                // logged and the batch is not run again.
                if (qry1.Length > 10)
                {
                   
                    try
                    {
                        Database.ExecuteText(con, qry1);
                    }
                    catch (Exception ay)
                    {
                        ThirtPartyApi.insert_Error("Process_Data", ay.Message.ToString(), con);
                        if (ay.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
                        {
                            try
                            {
                                Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (ay.Message.ToString().Contains("Invalid column name 'Ot1'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                            }
                            catch (Exception)
                            {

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

    /// <summary>
    /// Doubles each single quote so text can sit inside a quoted SQL literal without ending it,
    /// turning a'b into a''b; null becomes the empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
}
