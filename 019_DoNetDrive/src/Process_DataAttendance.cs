/*
 * Recomputes each stored daily attendance row of one employee over a date range and writes the
 * results back to Tran_Attendance. It draws on raw machine punches, the shift master, the
 * office-time policy, holidays and approved leave. When process is 1 it also sends late, in and
 * out notices. CalculateAttendanceFast_New_old loads the employee and policy once, then walks the
 * existing rows in date order; for each day it picks a shift, reads punches inside that shift's
 * window, works out hours, status and deductions, and builds one UPDATE. QueryWithParams and
 * ExecuteWithParams run parameterised SQL on a fresh connection for each call. Most failures are
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using WebApplication1.Models;

public static partial class Process_DataAttendance
{

    /// <summary>
    /// Takes one employee id and an inclusive date range, compared as yyyyMMdd text.
    /// RequiredGenrateshift 0 first calls GenerateDutyRegisterforMonthFast, process 1 turns on
    /// notices, and isholiday 1 turns on the holiday lookup. Only dates that already have a
    /// Tran_Attendance row are recomputed. The method returns "1" on every normal exit, including
    /// after a swallowed error. Only failures in the Sms_Api and mst_shift reads, which run before
    /// the main try, reach the caller.
    /// </summary>
    public static string CalculateAttendanceFast_New_old(Double eEmpId, DateTime mNDate, DateTime MxDate, String con, Int32 process, int RequiredGenrateshift, int smsapiactive, int isholiday = 1)
    {
        #region
        // GenerateDutyRegisterforMonthFast gets mNDate as both of its date arguments, so it only
        // ever sees the first day of the range, whatever MxDate is. Any exception it throws is
        // dropped and processing carries on.
        if (RequiredGenrateshift == 0)
        {
            try
            {
                GenerateDutyRegisterforMonthFast(eEmpId, mNDate, mNDate, con, 0);
            }
            catch (Exception)
            { }
        }
        DataTable ds1 = null;
        DataTable DtSMS = null;
        // Setting smsapiactive to 1 here makes the branch below run on every call. DtSMS is
        // therefore read from Sms_Api whatever the caller passed; the notice code further down
        // still checks that DtSMS has rows before using it.
        smsapiactive = 1;
        if (smsapiactive == 1)
        {
            DtSMS = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
        }
        // Dt holds every shift, ordered by shiftcode, and is the source for all later per-day
        // shift lookups. It is read before the main try block, so a failure here reaches the
        // caller instead of being swallowed.
        DataTable Dt = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");

        int m = 0;
        String Text2 = "";
        String Text3 = "";
        DataTable DS12 = null;
        DataTable DS22 = null;
        DataTable ds3 = null;
        DateTime ShiftStartTime = default(DateTime);
        DateTime ShiftEndTime = default(DateTime);
        DateTime Break1Start = default(DateTime);
        DateTime Break1End = default(DateTime);
        DateTime Break2Start = default(DateTime);
        DateTime Break2End = default(DateTime);
        DateTime StatusShiftStartTime = default(DateTime);
        DateTime StatusShiftEndTime = default(DateTime);
        DateTime mdFrom = DateTime.Parse(mNDate.ToString("MM/01/yyyy"));
        DateTime OACtrlDate = System.DateTime.Today;
        int cd = 0;
        string Sms1 = "0";
        string Sms2 = "0";
        string ShiftDete = "";
        List<string> Emailid = new List<string>();
        string Id = "0";
        string intime = "null";
        string In2 = "null";
        string outtime = "null";
        string Out2 = "null";
        string Shiftstarttimes = "null";
        string shiftendtimes = "null";
        string lunchstarttimes = "null";
        string lunchendtimes = "null";
        string IsMannual = "N";
        string IsMannual1 = "N";
        string IsMannual12 = "N";
        string IsMannual2 = "N";
        string Status = "A";
        long HoursWorked = 0;
        long ExcLunchHours = 0;
        long OtDuration = 0;
        long OsDuration = 0;
        double OtAmount = 0;
        long EarlyArrival = 0;
        long EarlyDeparture = 0;
        long LateArrival = 0;
        long LunchEarlyDeparture = 0;
        long LunchLateArrival = 0;
        long TotalLossHrs = 0;
        string Sel_Sql = "";
        Double Leavevalue = 0;
        Double Presentvalues = 0;
        Double abasetvalue1 = 0;
        Double Holiday_Value = 0;
        int Wo_Value = 0;
        int OutWorkDuration = 0;
        int IsAdjustment = 0;
        Boolean isMannualEditAddEvent = false;
        long ShiftHours = 0;
        long BreakAdmissible = 0;
        long Break2 = 0;
        string allpunchs = "";
        Boolean IsInPunch = false;
        string Remark = "";
        string Step1 = "";
        int OneCount = 0;
        string BatchSql = "";
        // BatchSql collects the UPDATE text of every row after the first, and BatchParams collects
        // their Status, Shift and Remark parameters. Both are sent as one command once the loop
        // finishes.
        List<SqlParameter> BatchParams = new List<SqlParameter>();

        #endregion


        TimeSpan OPeriod = MxDate - mNDate;
        cd = OPeriod.Days + 1;
        // OACtrlDate starts at the range's first day, so the approved-leave check just below is
        // made for mNDate only. Inside the loop it is reset to each row's own date.
        OACtrlDate = mNDate;
        string timein = "";
        string timeout = "";
        string timelbin = "";
        string timelbout = "";
        string tttimmm = "";
        string tttimmm2 = "";
        string inimage1 = "";
        string outimage2 = "";
        DataRow[] DA = null;
        // The employee query joins the employee, the employee's shift and the office-time policy.
        // It returns a row only for an active employee whose shift id and policy id both match
        // existing rows. With no row, ds3 is empty and nothing below runs. The id is spliced in
        // through Double.ToString, so 12 becomes the text 12.
        Sel_Sql = "select chatid,TeleGramapi,a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo,Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,b.SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing,s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and a.[Active]=1 and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId.ToString();
        String Shift = "";
        try
        {
            try
            {
                // If this query throws, the catch below adds the TeleGramapi and chatid columns to
                // Mst_Employee and Mst_User, ignoring errors. ds3 then stays null, so reading
                // ds3.Rows throws into the outer catch and this call writes nothing. A later call
                // can read the new columns.
                ds3 = Database.ExecuteTextDataTable(con, Sel_Sql);
            }
            catch (Exception)
            {
                try
                {
                    Database.ExecuteText(con, " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");
                    Database.ExecuteText(con, " Alter Table Mst_employee Add chatid Nvarchar(50)");
                    Database.ExecuteText(con, " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");
                    Database.ExecuteText(con, " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");
                }
                catch (Exception)
                { }
            }
            // m stays 0 throughout the method. ds3.Rows[m] and ds3.Rows[0] therefore always refer
            // to the same single employee row.
            if (ds3.Rows.Count > 0)
            {
                OneCount = 0;
                DataTable dtpol = null;
                String DirPath = "";
                String Filname1 = "";
                // dt2 lists approved leave covering OACtrlDate, which still equals mNDate here,
                // and is only used in the branch test below. Both branches run the same attendance
                // query, so the rows loaded do not depend on leave or on isholiday.
                DataTable dt2 = Database.ExecuteTextDataTable(con, "select Paid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + OACtrlDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + OACtrlDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved'   and Empid=" + ds3.Rows[0]["empid"].ToString());


                string Atten_Sql = "";

                DataTable ds22 = null;

                if (dt2.Rows.Count > 0 || isholiday == 1)
                {
                    // ds1 is the driving list: one existing Tran_Attendance row per date in the
                    // range, matched by comparing yyyyMMdd strings and sorted by date ascending.
                    // Dates without a row are never processed. Later steps rely on this order when
                    // they read the previous row's Out2 to skip punches already used.
                    Atten_Sql = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + ds3.Rows[m]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    ds1 = Database.ExecuteTextDataTable(con, Atten_Sql);
                }
                else
                {
                    Atten_Sql = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + ds3.Rows[m]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                    ds1 = Database.ExecuteTextDataTable(con, Atten_Sql);

                }

                // Policy tiers are loaded only when there is at least one row to process.
                // Otherwise dtpol stays null, and every later read of it falls into a catch, which
                // turns late and early deductions off.
                if (ds1.Rows.Count > 0)
                {
                    // dtpol carries the office-time policy's switches for late and early
                    // deductions, four time thresholds for each, and the percentage cut for each
                    // threshold. The deduction section near the end of the loop reads them.
                    dtpol = Database.ExecuteTextDataTable(con, "Select chkativelate,chkActiveEralygoing,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1,txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4 from Mst_EmpOfficeTime Where OTimePoliceId=" + ds3.Rows[0]["OTimePoliceID"].ToString());
                }

                // OneCount turns on the holiday lookup made for each date further down. Unless
                // isholiday is 1, no date is marked as a holiday by this method.
                if (isholiday == 1)
                {
                    OneCount = 1;
                }


                DataTable DtPlus = Dt;
                // DtPlus starts as the employee's own shift rows. CopyToDataTable throws on an
                // empty selection, but the employee query already joined on this ShiftId, so at
                // least one row exists. DtPlusNext keeps a reference to this table so that each
                // date can restore it at the end of its pass.
                DtPlus = Dt.Select("ShiftId=" + ds3.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();
                DataTable DtPlusNext = DtPlus;
                // Each pass recomputes one date. Row 0's UPDATE runs at once and the rest are
                // batched. An exception that escapes a pass therefore ends the loop through the
                // outer catch, and the batched updates of earlier dates are never sent. Row 0's
                // update and each row's punch-column update stay written.
                for (int k = 0; k <= ds1.Rows.Count - 1; k++)
                {
                    // Every per-day figure is reset here so that nothing carries over from the
                    // previous date. DA is not reset, so it can carry over when a shift lookup
                    // below fails.
                    inimage1 = "";
                    outimage2 = "";
                    Id = "0";
                    intime = "null";
                    In2 = "null";
                    outtime = "null";
                    Out2 = "null";
                    Shiftstarttimes = "null";
                    shiftendtimes = "null";
                    lunchstarttimes = "null";
                    IsMannual = "N";
                    IsMannual1 = "N";
                    IsMannual12 = "N";
                    IsMannual2 = "N";
                    Status = "A";
                    ExcLunchHours = 0;
                    OtDuration = 0;
                    OsDuration = 0;
                    OtAmount = 0;
                    EarlyArrival = 0;
                    EarlyDeparture = 0;
                    LateArrival = 0;
                    LunchEarlyDeparture = 0;
                    LunchLateArrival = 0;
                    TotalLossHrs = 0;
                    Leavevalue = 0;
                    Presentvalues = 0;
                    abasetvalue1 = 0;
                    Holiday_Value = 0;
                    Wo_Value = 0;
                    OutWorkDuration = 0;
                    ShiftHours = 0;
                    BreakAdmissible = 0;
                    Break2 = 0;
                    HoursWorked = 0;
                    Remark = "";
                    if (ds1.Rows.Count > 0)
                    {

                        // Shift comes from ShiftAttended and falls back to the scheduled Shift
                        // column only when ShiftAttended holds a blank string. A DBNull
                        // ShiftAttended gives an empty code, which then goes through the lookup
                        // below like any other code.
                        Shift = ds1.Rows[k]["ShiftAttended"].ToString();
                        if (ds1.Rows[k]["ShiftAttended"] != DBNull.Value && ds1.Rows[k]["ShiftAttended"].ToString().Trim().Equals(""))
                        {
                            Shift = ds1.Rows[k]["Shift"].ToString();
                        }
                        Shift = Shift.Trim();
                    }

                    // OACtrlDate becomes this row's date. The shift start, shift end, lunch and
                    // punch-window times below are all built on it.
                    OACtrlDate = DateTime.Parse(ds1.Rows[k]["DateOffice"].ToString());
                    // For OFF, IGN and WO the code is kept as it is, and DA takes the first row of
                    // the employee's own shift. Those days therefore still get a punch window and
                    // shift times from the employee's regular shift.
                    if (Shift == "OFF" || Shift == "IGN" || Shift == "WO")
                    {
                        if (DtPlus.Rows.Count > 0)
                        {
                            // DtPlus is re-selected from Dt here because an auto-shift pass on an
                            // earlier date may have narrowed it to a different shift.
                            DtPlus = Dt.Select("ShiftId=" + ds3.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();
                            DA = DtPlus.Select("Shiftcode='" + DtPlus.Rows[0]["Shiftcode"].ToString() + "'");
                        }
                    }
                    else
                    {
                        if (DtPlus.Rows.Count > 0)
                        {
                            try
                            {
                                // If the code matches no shift, DAFound[0] throws. The catch leaves DA
                                // and Shift as they were, and the shift times below then come from
                                // the previous DA.
                                DataRow[] DAFound = Dt.Select("Shiftcode='" + Shift + "'");
                                Shift = DAFound[0]["Shiftcode"].ToString();
                                DA = DAFound;
                                // A match on OFF can happen when the stored code differs only in
                                // letter case, since DataTable.Select compares text
                                // case-insensitively by default. DA then takes the employee's
                                // regular shift row, and the assignment after this block sets
                                // Shift to that shift's code, so the day is handled as a working
                                // day on that shift.
                                if (Shift.Trim() == "OFF")
                                {
                                    DA = Dt.Select("Shiftcode='" + DtPlus.Rows[0]["Shiftcode"].ToString() + "'");
                                    ShiftDete = DA[0]["ShiftCode"].ToString();
                                }

                                Shift = DA[0]["Shiftcode"].ToString();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // CalculateTimeValuetofindShifrt holds the day's first usable punch as minutes
                    // after midnight. It stays 0 when there is no punch, and shift choice then
                    // starts from midnight.
                    int CalculateTimeValuetofindShifrt = 0;

                    // IsAutoShift is compared as text, and a boolean column reads as "True"
                    // through ToString. With auto shifts, the day's shift is chosen from the
                    // Auto_Shifts list by comparing each start time with the first punch.
                    if (ds3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {

                        // Auto_Shifts is a comma-separated list of shift ids, expanded by the
                        // database's SplitString function. If it yields no rows, DtPlus.Rows[0]
                        // throws outside any inner try, and the whole loop ends in the outer
                        // catch.
                        DtPlus = QueryWithParams(con, "select * from mst_shift where ShiftId  in(select item from [dbo].[SplitString](@AutoShifts,','))", new SqlParameter("@AutoShifts", ds3.Rows[0]["Auto_Shifts"].ToString()));
                        DA = DtPlus.Select("Shiftcode='" + DtPlus.Rows[0]["Shiftcode"].ToString() + "'");
                        // Values holds each candidate shift's start as minutes after midnight; a
                        // start of 09:30, for example, gives 570. ValuesIndex is filled with the
                        // same numbers. FmtTime's text is parsed with TimeSpan.Parse, so it must
                        // read as a time of day.
                        int[] Values = new int[DtPlus.Rows.Count];
                        int[] ValuesIndex = new int[DtPlus.Rows.Count];
                        for (int x = 0; x <= DtPlus.Rows.Count - 1; x++)
                        {
                            string starttime = CommonFunctions.FmtTime(DtPlus.Rows[x]["StartTime"].ToString());
                            Values[x] = TimeSpan.Parse(starttime).Hours * 60 + TimeSpan.Parse(starttime).Minutes;
                            ValuesIndex[x] = TimeSpan.Parse(starttime).Hours * 60 + TimeSpan.Parse(starttime).Minutes;
                        }
                        DateTime Afterdate;

                        // Afterdate starts as the day before this row. That day's Out2 is used to
                        // leave out punches already counted as the previous day's exit, so a night
                        // shift's morning out is not taken as today's in.
                        Afterdate = OACtrlDate;
                        Afterdate = Afterdate.AddDays(-1);

                        DataTable dtshift = null;
                        String AfterDates = "";
                        // For the first row, the previous day lies outside ds1, so its Out2 is
                        // read from the table. An aggregate always returns one row, holding DBNull
                        // when that day has no row or no out. Later rows use the previous ds1
                        // row's Out2 as loaded before this call, not the value recomputed in this
                        // loop.
                        if (k == 0)
                        {
                            dtshift = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + Afterdate.ToString("yyyyMMdd") + "'  and  Empid=" + ds3.Rows[0]["Empid"].ToString());
                            if (dtshift.Rows[0]["Out2"] != DBNull.Value)
                            {
                                Afterdate = DateTime.Parse(dtshift.Rows[0]["Out2"].ToString());
                                // The seconds are forced to 59 so that the strict greater-than
                                // filter also drops any punch in the same minute as that out. For
                                // example, an out at 07:02:10 becomes 07:02:59, and a punch at
                                // 07:02:40 is excluded.
                                AfterDates = Afterdate.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            // Rows after the first take the previous row's Out2 straight from ds1.
                            // No query is needed because the rows are sorted by date.
                            if (ds1.Rows[k - 1]["Out2"] != DBNull.Value)
                            {
                                Afterdate = DateTime.Parse(ds1.Rows[k - 1]["Out2"].ToString());
                                AfterDates = Afterdate.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }

                        DataTable dt1 = null;

                        // AfterDates is empty when there was no previous out, and any formatted
                        // value is longer than 10 characters, so this test only asks whether a
                        // previous out exists. Step1 is set before the query runs, so it stays set
                        // for the later punch queries even when this query fails and the
                        // unfiltered fallback runs.
                        if (AfterDates.Length > 10)
                        {
                            try
                            {
                                Step1 = "and  punchdatetime>  '" + AfterDates + "'";
                                dt1 = QueryWithParams(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo and  convert(char(10),punchdatetime,112) ='" + OACtrlDate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + AfterDates + "'", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                            }
                            catch (Exception)
                            {
                                dt1 = QueryWithParams(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo and convert(char(10),punchdatetime,112) ='" + OACtrlDate.Date.ToString("yyyyMMdd") + "'", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                            }
                        }
                        else
                        {
                            dt1 = QueryWithParams(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo and convert(char(10),punchdatetime,112) ='" + OACtrlDate.Date.ToString("yyyyMMdd") + "'", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                        }

                        if (dt1.Rows.Count > 0 && dt1.Rows[0]["intime"].ToString().Length > 1)
                        {
                            // intime arrives as HH:mm text from convert style 108, cut to five
                            // characters. A first punch at 08:50, for example, gives 530 minutes,
                            // which is then compared with Values to pick the shift.
                            CalculateTimeValuetofindShifrt = TimeSpan.Parse(dt1.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(dt1.Rows[0]["intime"].ToString()).Minutes;
                        }

                        // intime and outtime go back to the text null because the later punch
                        // lookup fills them from scratch.
                        intime = "null";
                        outtime = "null";

                        try
                        {
                            if (Shift.Trim() == "OFF")
                            {
                                // On an OFF day the nearest auto shift only supplies DA's times,
                                // and Shift stays "OFF". ClosestTo's result is found with
                                // Array.IndexOf, so it must be an element of Values. If two shifts
                                // share a start, the first one listed wins, and an index of -1
                                // throws into the surrounding catch.
                                int c = ClosestTo(Values, CalculateTimeValuetofindShifrt);
                                int index = Array.IndexOf(Values, c);
                                string Shifcode = DtPlus.Rows[index]["ShiftCode"].ToString();
                                ShiftDete = Shifcode;
                                DA = DtPlus.Select("Shiftcode='" + Shifcode + "'");
                            }

                            else
                            {
                                try
                                {
                                    // Example: candidate starts of 540 (09:00) and 1320 (22:00)
                                    // with a first punch at 530; if ClosestTo returns 540, the
                                    // 09:00 shift is taken. DtPlus is then narrowed to that one
                                    // shift and Shift takes its code, so ShiftAttended is later
                                    // written as the chosen shift.
                                    int c = ClosestTo(Values, CalculateTimeValuetofindShifrt);
                                    int index = Array.IndexOf(Values, c);
                                    string Shifcode = DtPlus.Rows[index]["ShiftCode"].ToString();
                                    DtPlus = Dt.Select("Shiftcode='" + Shifcode + "'").CopyToDataTable();
                                    Shift = Shifcode.Trim();
                                    DA = DtPlus.Select("Shiftcode='" + Shifcode + "'");

                                }
                                catch (Exception)
                                {
                                    // When picking a shift fails, DtPlus returns to the employee's
                                    // regular shift and DA is selected by the current code. If
                                    // that code is not in the regular shift table, DA is empty,
                                    // and the first DA[0] read below throws out of the loop.
                                    DtPlus = Dt.Select("ShiftId=" + ds3.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();
                                    DA = DtPlus.Select("Shiftcode='" + Shift + "'");

                                }

                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Without auto shifts, the previous day's out is looked up the same way,
                        // but only to build Step1. Step1 narrows the punch queries that follow.
                        DateTime Afterdate;

                        Afterdate = OACtrlDate;
                        Afterdate = Afterdate.AddDays(-1);

                        DataTable dtshift = null;
                        String AfterDates = "";
                        if (k == 0)
                        {
                            dtshift = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + Afterdate.ToString("yyyyMMdd") + "'  and  Empid=" + ds3.Rows[0]["Empid"].ToString());
                            if (dtshift.Rows[0]["Out2"] != DBNull.Value)
                            {
                                Afterdate = DateTime.Parse(dtshift.Rows[0]["Out2"].ToString());
                                AfterDates = Afterdate.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            if (ds1.Rows[k - 1]["Out2"] != DBNull.Value)
                            {
                                Afterdate = DateTime.Parse(ds1.Rows[k - 1]["Out2"].ToString());
                                AfterDates = Afterdate.ToString("MMM dd yyyy HH:mm:59");
                            }
                        }

                        if (AfterDates.Length > 10)
                        {

                            Step1 = "and  punchdatetime>  '" + AfterDates + "'";
                        }
                    }


                    // minbr keeps the scheduled lunch length. Break2 can later be replaced by a
                    // measured break, and minbr lets excess lunch be measured against the
                    // schedule.
                    long minbr = 0;

                    if (DtPlus.Rows.Count > 0)
                    {
                        // DA[0] must exist here. With an empty DA this throws and ends the loop
                        // through the outer catch.
                        ShiftDete = DA[0]["ShiftCode"].ToString();

                        // The duplicate-punch minutes of the shift chosen for this date overwrite
                        // the value in the employee row. The dedup steps below then use this
                        // date's shift, not the one from the employee query.
                        ds3.Rows[0]["DuplidatePunchMin"] = DA[0]["DuplidatePunchMin"].ToString();

                        // Shiftstarttimes is the nominal start as yyyy-MM-dd HH:mm text on this
                        // row's date. FmtTime's result must carry the hour at characters 0-1 and
                        // the minutes at 3-4, which is how MaxEarlyComming is read below.
                        Shiftstarttimes = CommonFunctions.FmtTime(DA[0]["StartTime"].ToString());
                        Shiftstarttimes = OACtrlDate.Date.ToString("yyyy-MM-dd") + " " + Shiftstarttimes.ToString();
                        ShiftStartTime = DateTime.Parse(Shiftstarttimes);

                        string nn6 = CommonFunctions.FmtTime(DA[0]["MaxEarlyComming"].ToString());
                        // ShiftStartTime becomes the opening of the punch window, moved earlier by
                        // MaxEarlyComming. For example, a 09:00 start with MaxEarlyComming 02:00
                        // opens the window at 07:00.
                        ShiftStartTime = ShiftStartTime.AddHours(-Double.Parse(nn6.ToString().Trim().Substring(0, 2)));
                        ShiftStartTime = ShiftStartTime.AddMinutes(-Double.Parse(nn6.ToString().Trim().Substring(3, 2)));

                        // shiftendtimes is the nominal end. It moves to the next day when EndTime
                        // is below StartTime as stored numbers, as for a shift starting at 22 and
                        // ending at 6. It is reformatted before MaxLateGoing is added, so
                        // shiftendtimes stays the nominal end while ShiftEndTime becomes the
                        // window's close.
                        nn6 = CommonFunctions.FmtTime(DA[0]["EndTime"].ToString());
                        shiftendtimes = OACtrlDate.Date.ToString("yyyy-MM-dd") + " " + nn6.ToString();
                        ShiftEndTime = DateTime.Parse(shiftendtimes);

                        if (Decimal.Parse(DA[0]["EndTime"].ToString()) < Decimal.Parse(DA[0]["StartTime"].ToString()))
                        {
                            ShiftEndTime = ShiftEndTime.AddDays(1);
                        }
                        shiftendtimes = ShiftEndTime.ToString("yyyy-MM-dd HH:mm:ss");

                        // Example: an 18:00 end with MaxLateGoing 04:00 closes the window at
                        // 22:00. Together with the start example, the day's punches are searched
                        // from 07:00 to 22:00.
                        string nn7 = CommonFunctions.FmtTime(DA[0]["MaxLateGoing"].ToString());
                        ShiftEndTime = ShiftEndTime.AddHours(Double.Parse(nn7.ToString().Trim().Substring(0, 2)));
                        ShiftEndTime = ShiftEndTime.AddMinutes(Double.Parse(nn7.ToString().Trim().Substring(3, 2)));


                        // This second guard moves the window's close one more day forward if it
                        // still falls before the window's opening.
                        if (ShiftEndTime < ShiftStartTime)
                        {
                            ShiftEndTime = ShiftEndTime.AddDays(1);
                        }


                        // The lunch times are built on the row's date in the same way. A lunch
                        // that ends numerically before it starts, such as one crossing midnight,
                        // gets its end moved to the next day.
                        string nn8 = CommonFunctions.FmtTime(DA[0]["Break1Begun"].ToString());
                        lunchstarttimes = OACtrlDate.Date.ToString("yyyy-MM-dd") + " " + nn8.ToString();
                        string nn9 = CommonFunctions.FmtTime(DA[0]["Break1End"].ToString());
                        lunchendtimes = OACtrlDate.Date.ToString("yyyy-MM-dd") + " " + nn9.ToString();

                        if (Decimal.Parse(DA[0]["Break1End"].ToString()) < Decimal.Parse(DA[0]["Break1Begun"].ToString()))
                        {
                            DateTime LunchEndTime = DateTime.Parse(lunchendtimes);
                            LunchEndTime = LunchEndTime.AddDays(1);
                            lunchendtimes = LunchEndTime.ToString("yyyy-MM-dd HH:mm:ss");
                        }

                        // DateDiff with DateInterval.Minute counts minute boundaries, which equals
                        // the plain difference for these whole-minute times; 13:00 to 14:00 gives
                        // 60. ShiftHours is the nominal shift length, 540 for 09:00 to 18:00, and
                        // is used by overtime formula 2. BreakAdmissible adds both break durations
                        // through GetTotMin.
                        Break2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchstarttimes), DateTime.Parse(lunchendtimes), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        minbr = Break2;
                        BreakAdmissible = CommonFunctions.GetTotMin(DA[0]["Break1Duration"].ToString().Trim());
                        BreakAdmissible = BreakAdmissible + CommonFunctions.GetTotMin(DA[0]["Break2Duration"].ToString().Trim());
                        ShiftHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Shiftstarttimes), DateTime.Parse(shiftendtimes), FirstDayOfWeek.System, FirstWeekOfYear.System);

                    }


                    DataTable dtIn = null;
                    DataTable dtOut = null;

                    // The aggregate returns exactly one row even when there are no punches; the
                    // values are then DBNull. min and max give the first and last punch time and
                    // id inside the window, after Step1's previous-out filter. Both branches send
                    // the same text.
                    if (ds3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        dtIn = QueryWithParams(con, "select min(Tran_MachineRawPunchid) as Tran_MachineRawPunchin,max(Tran_MachineRawPunchid) as Tran_MachineRawPunchout,  min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo and  punchdatetime between '" + ShiftStartTime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ShiftEndTime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + Step1, new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                    }
                    else
                    {
                        dtIn = QueryWithParams(con, "select min(Tran_MachineRawPunchid) as Tran_MachineRawPunchin,max(Tran_MachineRawPunchid) as Tran_MachineRawPunchout,   min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime between '" + ShiftStartTime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ShiftEndTime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + Step1, new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                    }

                    try
                    {
                        string NullValue = "NULL";
                        allpunchs = "";
                        // All sixteen punch columns are cleared before the new set is written, so
                        // a recalculation that finds fewer punches leaves no stale values behind.
                        // If the day has no punch at all, they stay NULL.
                        Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + NullValue + ",Punch2=" + NullValue + " ,Punch3=" + NullValue + " ,Punch4=" + NullValue + ",Punch5=" + NullValue + " ,Punch6=" + NullValue + ",Punch7=" + NullValue + ",Punch8=" + NullValue + "  ,Punch9=" + NullValue + ",Punch10=" + NullValue + " ,Punch11=" + NullValue + " ,Punch12=" + NullValue + " ,Punch13=" + NullValue + ",Punch14=" + NullValue + " ,Punch15=" + NullValue + " ,Punch16=" + NullValue + "        where RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                        if (dtIn.Rows[0]["intime"] != DBNull.Value)
                        {
                            try
                            {
                                // The first and last punch ids name the photos used in notices, as
                                // the id followed by .jpg.
                                inimage1 = dtIn.Rows[0]["Tran_MachineRawPunchin"].ToString();
                                outimage2 = dtIn.Rows[0]["Tran_MachineRawPunchout"].ToString();
                            }
                            catch (Exception)
                            {

                            }
                            // Unlike the aggregate above, dtpunches lists each distinct punch time
                            // in order, so that near-duplicates can be removed before the punches
                            // are stored.
                            DataTable dtpunches = QueryWithParams(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime between '" + ShiftStartTime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ShiftEndTime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + Step1 + " order by  punchdatetime", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));

                            String innn = "";
                            String outt = "";
                            if (dtpunches.Rows.Count > 0)
                            {
                                // Adjacent punches closer together than the shift's duplicate
                                // window are merged. The later punch is removed and ii steps back,
                                // so the next punch is compared with the one kept. With a 5-minute
                                // window, 09:00, 09:02 and 09:04 become just 09:00, while 09:00,
                                // 09:04 and 09:08 keep 09:00 and 09:08. The loop bound is re-read
                                // on every pass, so removals shorten the loop.
                                for (int ii = 0; ii < dtpunches.Rows.Count - 1; ii++)
                                {

                                    try
                                    {
                                        String DuplidatePunchMin = "";
                                        try
                                        {
                                            // The window is stored with a dot, as in 00.05, and
                                            // read as 00:05, which gives 5 minutes. If it cannot
                                            // be read, 00:01 is used.
                                            DuplidatePunchMin = ds3.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            DuplidatePunchMin = "00:01";
                                        }
                                        TimeSpan ts11 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[ii]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan ts2 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[ii + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan ts3 = TimeSpan.Parse(DuplidatePunchMin);
                                        int ValueDMin = ts3.Hours * 60 + ts3.Minutes;
                                        int ValueDMin1 = ts11.Hours * 60 + ts11.Minutes;
                                        int ValueDMin2 = ts2.Hours * 60 + ts2.Minutes;

                                        // Gaps are taken from time of day only. A pair crossing
                                        // midnight gives a negative gap and both punches stay. A
                                        // zero gap counts as a duplicate.
                                        if (ValueDMin2 - ValueDMin1 < ValueDMin && ValueDMin2 - ValueDMin1 > -1)
                                        {
                                            DataRow drr11 = dtpunches.Rows[ii + 1];
                                            dtpunches.Rows.Remove(drr11);
                                            dtpunches.AcceptChanges();
                                            ii--;
                                        }
                                    }
                                    catch (Exception)
                                    { }

                                }
                                // Punches fill the columns from punch1 onward. With more than 16
                                // punches, the first 15 are kept and punch16 takes the last punch;
                                // 20 punches, for example, store punches 1 to 15 and the 20th.
                                // allpunchs collects every kept punch as HH:mm followed by a
                                // space, so it can hold more punches than the columns.
                                string PunchSql = " Update Tran_Attendance Set ";
                                for (int i = 0; i <= dtpunches.Rows.Count - 1; i++)
                                {
                                    allpunchs = allpunchs + DateTime.Parse(dtpunches.Rows[i]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                    if (dtpunches.Rows.Count > 16)
                                    {
                                        if (i < 15)
                                        {
                                            PunchSql = PunchSql + " punch" + (i + 1).ToString() + "='" + DateTime.Parse(dtpunches.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                        else if (i == 15)
                                        {
                                            PunchSql = PunchSql + " punch" + (i + 1).ToString() + "='" + DateTime.Parse(dtpunches.Rows[dtpunches.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                    else
                                    {
                                        if (i < 16)
                                        {
                                            PunchSql = PunchSql + " punch" + (i + 1).ToString() + "='" + DateTime.Parse(dtpunches.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                }


                                // The trailing comma is removed and the statement is limited to
                                // this row's RowId. It runs inside the try, so a failed write
                                // leaves the punch columns cleared.
                                outt = PunchSql.Remove(PunchSql.Length - 1, 1) + "  where RowId=" + ds1.Rows[k]["RowId"]?.ToString() + "  ";
                                outt = outt + " ";
                            }
                            Database.ExecuteText(con, outt);
                        }
                    }
                    catch (Exception)
                    { }

                    // The first punch in the window becomes the in time. The last punch becomes
                    // the out only when it differs from the first and, when the clock time rises,
                    // lies more than the duplicate window after it. For example, in at 09:00 and
                    // last at 09:03 with a 5-minute window leaves only an in, marked "Mis Punch".
                    // A last punch at an earlier clock time, as across midnight, is kept without
                    // this check.
                    if (dtIn.Rows[0]["intime"] != DBNull.Value)
                    {
                        IsInPunch = true;
                        intime = DateTime.Parse(dtIn.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        if (DateTime.Parse(dtIn.Rows[0]["intime"].ToString()) != DateTime.Parse(dtIn.Rows[0]["outtime"].ToString()))
                        {
                            outtime = DateTime.Parse(dtIn.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                            TimeSpan ts1 = TimeSpan.Parse(intime.Substring(11, 5));
                            TimeSpan ts2 = TimeSpan.Parse(outtime.Substring(11, 5));
                            if (ts2 >= ts1)
                            {
                                string DuplidatePunchMin = ds3.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                TimeSpan ts3 = TimeSpan.Parse(DuplidatePunchMin);
                                int ValueDMin = ts3.Hours * 60 + ts3.Minutes;
                                int value1 = ts1.Hours * 60 + ts1.Minutes;
                                int value2 = ts2.Hours * 60 + ts2.Minutes;
                                if (value2 - value1 <= ValueDMin)
                                {

                                    outtime = "null";
                                    Remark = "Mis Punch";
                                }
                            }
                        }
                        else
                        {

                            outtime = "null";
                            Remark = "Mis Punch";
                        }
                    }




                    // The last punch moves into Out2 and outtime is cleared, so the rest of the
                    // pass describes the day by intime and Out2.
                    if (Out2 == "null" && outtime != "null" && In2 == "null")
                    {
                        Out2 = outtime;
                        outtime = "null";
                    }
                    int Twoshifts = 0;
                    DataTable dtjj = null;
                    String twoshiftstrings = "";
                    String isNoauto = "";

                    // twoshiftstrings takes the chosen shift's WorkHrCalc, which selects how
                    // HoursWorked is counted: "1" sums punch pairs, "2" takes in to out, and "3"
                    // takes in to out less the scheduled lunch. Any other value leaves HoursWorked
                    // at 0 unless a later rule sets it. Every branch here reads the same columns.
                    if (ds3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {


                        if (Shift.Trim() == "OFF")
                        {
                            if (DtPlus.Rows.Count > 0)
                            {
                                twoshiftstrings = DA[0]["WorkHrCalc"].ToString();
                                isNoauto = DtPlus.Rows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {
                            if (DtPlus.Rows.Count > 0)
                            {
                                twoshiftstrings = DA[0]["WorkHrCalc"].ToString();
                                isNoauto = DtPlus.Rows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                    }
                    else
                    {
                        if (Shift.Trim() == "OFF")
                        {
                            if (DtPlus.Rows.Count > 0)
                            {
                                twoshiftstrings = DA[0]["WorkHrCalc"].ToString();
                                isNoauto = DtPlus.Rows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {

                            if (DtPlus.Rows.Count > 0)
                            {
                                twoshiftstrings = DA[0]["WorkHrCalc"].ToString();
                                isNoauto = DtPlus.Rows[0]["DuplidatePunchMin"].ToString();

                            }
                        }
                    }



                    // With Requiredpunch 0 or 1, missing punches are filled from the shift. No
                    // punch gives the nominal start and end. A single punch gets the nominal end
                    // as its out, unless the punch falls after the nominal end; then it becomes
                    // the out and the nominal start becomes the in. For example, a 09:00 to 18:00
                    // shift with one punch at 08:55 gives 08:55 to 18:00.
                    if (ds3.Rows[m]["Requiredpunch"].ToString().Trim().Equals("0") || ds3.Rows[m]["Requiredpunch"].ToString().Trim().Equals("1"))
                    {
                        if (intime == "null")
                        {
                            intime = Shiftstarttimes;
                            Out2 = shiftendtimes;
                        }
                        if (intime != "null" && Out2 == "null")
                        {

                            if (DateTime.Parse(intime) > DateTime.Parse(shiftendtimes))
                            {
                                Out2 = intime;
                                intime = Shiftstarttimes;
                            }
                            else
                            {
                                Out2 = shiftendtimes;

                            }
                        }


                    }




                    // Pair summing reads the punches at minute precision over the whole window,
                    // without the Step1 filter, and removes duplicates the same way as above. It
                    // then adds the gap of each pair: 09:00, 13:00, 14:00 and 18:00 give 240 + 240
                    // = 480. With an odd count, the last punch has no partner and adds nothing.
                    // Any error skips the final assignment and leaves HoursWorked at 0.
                    if (twoshiftstrings == "1")
                    {
                        try
                        {
                            long PairMinutes = 0;


                            // left(convert(varchar, ..., 120), 16) cuts each punch to yyyy-MM-dd
                            // HH:mm, so punches within the same minute collapse into one row
                            // through DISTINCT.
                            DataTable dtotnew = QueryWithParams(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime between '" + ShiftStartTime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ShiftEndTime.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                            if (dtotnew.Rows.Count > 0)
                            {
                                if (dtotnew.Rows.Count >= 2)
                                {
                                    for (int ii = 0; ii < dtotnew.Rows.Count - 1; ii++)
                                    {

                                        try
                                        {
                                            String DuplidatePunchMin1 = "";
                                            try
                                            {
                                                DuplidatePunchMin1 = DtPlus.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                DuplidatePunchMin1 = "00:01";
                                            }

                                            TimeSpan ts11 = TimeSpan.Parse(DateTime.Parse(dtotnew.Rows[ii]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan ts2 = TimeSpan.Parse(DateTime.Parse(dtotnew.Rows[ii + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan ts3 = TimeSpan.Parse(DuplidatePunchMin1);
                                            int ValueDMin = ts3.Hours * 60 + ts3.Minutes;
                                            int ValueDMin1 = ts11.Hours * 60 + ts11.Minutes;
                                            int ValueDMin2 = ts2.Hours * 60 + ts2.Minutes;

                                            if (ValueDMin2 - ValueDMin1 < ValueDMin && ValueDMin2 - ValueDMin1 > -1)
                                            {
                                                DataRow drr11 = dtotnew.Rows[ii + 1];
                                                dtotnew.Rows.Remove(drr11);
                                                dtotnew.AcceptChanges();
                                                ii--;
                                            }
                                        }
                                        catch (Exception)
                                        { }

                                    }
                                    // The pair loop steps two rows at a time and stops while a
                                    // partner row remains, so an unpaired last punch is never read
                                    // past the end of the table.
                                    for (int jjj = 0; jjj < dtotnew.Rows.Count - 1; jjj = jjj + 2)
                                    {
                                        string DuplidatePunchMin1 = "";
                                        try
                                        {
                                            DuplidatePunchMin1 = DtPlus.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            DuplidatePunchMin1 = "00:01";
                                        }
                                        TimeSpan ts11 = TimeSpan.Parse(DateTime.Parse(dtotnew.Rows[jjj]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan ts2 = TimeSpan.Parse(DateTime.Parse(dtotnew.Rows[jjj + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan ts3 = TimeSpan.Parse(DuplidatePunchMin1);
                                        int ValueDMin = ts3.Hours * 60 + ts3.Minutes;
                                        int ValueDMin1 = ts11.Hours * 60 + ts11.Minutes;
                                        int ValueDMin2 = ts2.Hours * 60 + ts2.Minutes;
                                        // A pair whose gap falls inside the duplicate window still
                                        // adds its minutes, and jjj is bumped once more, so the
                                        // next pair starts three rows on. After the dedup pass
                                        // above, gaps that small remain only where that pass
                                        // skipped a comparison through its catch.
                                        if (ValueDMin2 - ValueDMin1 < ValueDMin && ValueDMin2 - ValueDMin1 > 0)
                                        {
                                            PairMinutes = PairMinutes + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dtotnew.Rows[jjj]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dtotnew.Rows[jjj + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            jjj++;
                                        }
                                        else
                                        {
                                            PairMinutes = PairMinutes + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dtotnew.Rows[jjj]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dtotnew.Rows[jjj + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                    }
                                }

                            }
                            HoursWorked = PairMinutes;
                            HoursWorked = HoursWorked + Twoshifts;

                        }
                        catch (Exception)
                        { }
                    }


                    // Formula 3 subtracts the length of the lunch window from the in-to-out span:
                    // 09:00 to 18:00 with lunch 13:00 to 14:00 gives 540 - 60 = 480. The lunch
                    // length comes from clock times only, so a lunch crossing midnight gives a
                    // negative value and nothing is subtracted. Without an out, HoursWorked stays
                    // 0.
                    if (twoshiftstrings == "3")
                    {
                        if (Out2 != "null")
                        {
                            try
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            { }
                        }
                        TimeSpan ts11 = TimeSpan.Parse(lunchstarttimes.Substring(11, 5));
                        TimeSpan ts2 = TimeSpan.Parse(lunchendtimes.Substring(11, 5));
                        TimeSpan ts3 = ts2.Subtract(ts11);
                        Twoshifts = ts3.Hours * 60 + ts3.Minutes;

                        if (HoursWorked > Twoshifts && Twoshifts > 0)
                        {
                            HoursWorked = HoursWorked - Twoshifts;
                        }
                    }

                    // Formula 2 is the plain in-to-out span; 08:55 to 18:10, for example, gives
                    // 555. A parse failure leaves HoursWorked at its reset value.
                    if (twoshiftstrings == "2")
                    {
                        if (Out2 != "null")
                        {
                            try
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    // On an OFF day the status starts as WO and becomes POW when there is an in
                    // punch. When an out exists, HoursWorked is recomputed as the in-to-out span,
                    // replacing the WorkHrCalc result.
                    if (Shift == "OFF")
                    {
                        Wo_Value = 1;
                        Status = "WO";
                        if (intime != "null")
                        {
                            Status = "POW";
                            if (Out2 != "null")
                            {
                                HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (In2 != "null")
                                {
                                    Break2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (Break2 < BreakAdmissible)
                                    {
                                        Break2 = BreakAdmissible;
                                    }
                                    HoursWorked = HoursWorked - Break2;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On other days, an in time with no out counts as present for now. Its
                        // distance from the nominal start goes to EarlyArrival when the employee
                        // was early, or to LateArrival when later than the policy's LateHour
                        // grace. For example, a 09:00 start, an in at 09:20 and a 10-minute grace
                        // give LateArrival 20.
                        if (intime != "null")
                        {
                            if (intime != "null" && Out2 == "null")
                            {
                                EarlyArrival = 0;
                                Status = "P";
                                Presentvalues = 1;
                                long ldown = 0;
                                if (Shift != "IGN" || Shift != "OFF")
                                {
                                    ldown = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Shiftstarttimes), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                    if (ldown > 0)
                                    {
                                        EarlyArrival = ldown;
                                    }
                                    else
                                    {
                                        if (Math.Abs(ldown) > CommonFunctions.GetTotMin(ds3.Rows[0]["LateHour"].ToString()))
                                        {
                                            LateArrival = Math.Abs(ldown);
                                        }
                                    }
                                }
                            }
                            if (Out2 != "null" && intime != "null")
                            {

                                // With both an in and an out, only early arrival is recorded at
                                // this point. Late arrival is measured in the full-day checks
                                // further down.
                                long lup = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Shiftstarttimes), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (lup > 0)
                                {
                                    EarlyArrival = lup;
                                }

                                if (In2 != "null")
                                {
                                    Break2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (Break2 < BreakAdmissible)
                                    {
                                        Break2 = BreakAdmissible;
                                    }
                                    HoursWorked = HoursWorked - Break2;
                                }
                            }

                            // Hours are graded against policy thresholds stored with dots and read
                            // as TimeSpans after the dot becomes a colon. HalfDayWorkHour is
                            // replaced by HalfDayAbsentHour first, so both half-day thresholds
                            // hold the same minutes. With PresentDuration 08:00 and
                            // HalfDayAbsentHour 04:00: 500 minutes gives P, 480 or 400 gives P/2
                            // because the second test includes equality, and 200 gives A. A parse
                            // failure keeps the earlier status.
                            try
                            {
                                string PresentDuration = ds3.Rows[0]["PresentDuration"].ToString();
                                string HalfDayWorkHour = ds3.Rows[0]["HalfDayWorkHour"].ToString();
                                string HalfDayAbsentHour = ds3.Rows[0]["HalfDayAbsentHour"].ToString();
                                HalfDayWorkHour = HalfDayAbsentHour;
                                HalfDayWorkHour = HalfDayWorkHour.Replace(".", ":");
                                HalfDayAbsentHour = HalfDayAbsentHour.Replace(".", ":");
                                PresentDuration = PresentDuration.Replace(".", ":");
                                TimeSpan ts1 = TimeSpan.Parse(HalfDayWorkHour);
                                int halfdayworkhhour1 = 0;
                                TimeSpan ts2 = TimeSpan.Parse(HalfDayAbsentHour);

                                halfdayworkhhour1 = ts2.Hours * 60 + ts2.Minutes;
                                int halfdayworkhhour = ts1.Hours * 60 + ts1.Minutes;
                                TimeSpan ts = TimeSpan.Parse(PresentDuration);
                                int totalworkhour = ts.Hours * 60 + ts.Minutes;
                                if (HoursWorked >= totalworkhour && Shift != "OFF")
                                {
                                    Status = "P";
                                    Presentvalues = 1;
                                    abasetvalue1 = 0;
                                    if (Shift == "OFF")
                                    {
                                        Status = "POW";
                                        Presentvalues = 0;
                                        abasetvalue1 = 0;
                                        Wo_Value = 1;
                                    }
                                }

                                if (HoursWorked <= totalworkhour && totalworkhour >= halfdayworkhhour && halfdayworkhhour >= 0 && Shift != "OFF")
                                {
                                    Status = "P/2";
                                    Presentvalues = 0.5;
                                    abasetvalue1 = 0.5;
                                    if (Shift == "OFF")
                                    {
                                        Status = "P/2OW";
                                    }
                                }
                                if (HoursWorked < halfdayworkhhour1 && Shift != "OFF")
                                {
                                    Status = "A";
                                    Presentvalues = 0;
                                    abasetvalue1 = 1;
                                    if (Shift == "OFF")
                                    {
                                        Status = "WO";
                                        Remark = "";
                                    }

                                }


                                if (Status == "A")
                                {
                                    Remark = "";
                                }
                            }
                            catch (Exception)
                            {

                            }
                            // A day with an in and no out follows the policy's
                            // absentonsinglePunch: "1" makes it absent, "2" half present, and any
                            // other value present with the remark MIS. Late or early arrival is
                            // then measured again against the nominal start, using the LateHour
                            // grace.
                            if (intime != "null" && Out2 == "null")
                            {
                                if (ds3.Rows[0]["absentonsinglePunch"].ToString() == "1")
                                {
                                    Presentvalues = 0;
                                    abasetvalue1 = 1;
                                    Status = "A";
                                    Remark = "Due to Single Punch";
                                }
                                else if (ds3.Rows[0]["absentonsinglePunch"].ToString() == "2")
                                {

                                    Presentvalues = 0.5;
                                    abasetvalue1 = 0.5;
                                    Status = "P/2";
                                    Remark = "Due to Single Punch";
                                }
                                else
                                {
                                    EarlyArrival = 0;

                                    Status = "P";
                                    Remark = "MIS";
                                    abasetvalue1 = 0;
                                    Presentvalues = 1;
                                }


                                long ldoseb = 0;
                                if (Shift != "IGN")
                                {
                                    ldoseb = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Shiftstarttimes), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                    if (ldoseb > 0)
                                    {
                                        EarlyArrival = ldoseb;
                                    }
                                    else
                                    {
                                        if (Math.Abs(ldoseb) > CommonFunctions.GetTotMin(ds3.Rows[0]["LateHour"].ToString()))
                                        {
                                            LateArrival = Math.Abs(ldoseb);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With both an in and an out, the full-day checks run only when
                                // HoursWorked reaches PresentDuration through GetTotMin and the
                                // code is not IGN. Shorter days keep the grade given above.
                                if (Out2 != "null" && intime != "null")
                                {
                                    if (In2 != "null")
                                    {
                                        Break2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (Break2 < BreakAdmissible)
                                        {
                                            Break2 = BreakAdmissible;
                                        }
                                    }
                                }

                                if (Shift != "IGN" && (HoursWorked >= CommonFunctions.GetTotMin(ds3.Rows[m]["PresentDuration"].ToString())))
                                {
                                    if (In2 != "null" && outtime != "null" && lunchstarttimes != "null")
                                    {

                                        long wlhoursss = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(lunchstarttimes), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (wlhoursss > 0)
                                        {
                                            LunchEarlyDeparture = wlhoursss;
                                        }

                                        long luhourss = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchendtimes), DateTime.Parse(In2), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (luhourss > 0)
                                        {
                                            LunchLateArrival = luhourss;
                                        }
                                        if (Break2 > minbr)
                                        {
                                            ExcLunchHours = Break2 - minbr;
                                        }
                                    }

                                    // Arrival is measured as in the single-punch case. Leaving
                                    // earlier than the nominal end by more than the EarlyHour
                                    // grace sets EarlyDeparture; an 18:00 end, an out at 17:30 and
                                    // a 15-minute grace, for example, give 30.
                                    long lupfdg = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Shiftstarttimes), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lupfdg > 0)
                                    {
                                        EarlyArrival = lupfdg;
                                    }
                                    else
                                    {
                                        if (Math.Abs(lupfdg) > CommonFunctions.GetTotMin(ds3.Rows[m]["latehour"].ToString()))
                                        {
                                            LateArrival = Math.Abs(lupfdg);
                                        }
                                    }



                                    long ldoser = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftendtimes), DateTime.Parse(Out2), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (ldoser < 0 && Math.Abs(ldoser) > CommonFunctions.GetTotMin(ds3.Rows[m]["EarlyHour"].ToString()))
                                    {
                                        EarlyDeparture = Math.Abs(ldoser);
                                    }
                                    Status = "P";
                                    Presentvalues = 1;


                                    // lpdg is the nominal shift length minus the hours worked
                                    // minus the scheduled lunch; 540 - 300 - 60, for example,
                                    // gives 180. With HalfDay enabled, hours at or below
                                    // HalfDayWorkHour and lpdg above HalfDayAbsentHour, the day
                                    // becomes HLF and its early departure is cleared.
                                    long lpdg = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Shiftstarttimes), DateTime.Parse(shiftendtimes), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System) - HoursWorked;

                                    if (lunchstarttimes != "null")
                                    {
                                        lpdg = lpdg - DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchstarttimes), DateTime.Parse(lunchendtimes), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }

                                    if (lpdg > 0 && ds3.Rows[m]["HalfDay"].ToString().Trim().ToUpper().Equals("TRUE") && (HoursWorked <= CommonFunctions.GetTotMin(ds3.Rows[m]["HalfDayWorkHour"].ToString())) && (lpdg > CommonFunctions.GetTotMin(ds3.Rows[m]["HalfDayAbsentHour"].ToString())))
                                    {
                                        Status = "HLF";
                                        Presentvalues = 0.5;
                                        abasetvalue1 = 0.5;
                                        EarlyDeparture = 0;
                                        TotalLossHrs = 0;
                                    }
                                    // Overtime minutes depend on otFormula. "1" is time after the
                                    // nominal end, so an out at 19:30 after an 18:00 end gives 90.
                                    // "2" is hours worked minus ShiftHours. "3" adds early arrival
                                    // to the late stay and removes excess lunch; arriving 30
                                    // minutes early and leaving 45 late gives 75. Negative results
                                    // become 0.
                                    if (ds3.Rows[m]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        if (ds3.Rows[m]["otFormula"].ToString().Trim().Equals("1"))
                                        {
                                            OtDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftendtimes), DateTime.Parse(Out2), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                        else if (ds3.Rows[m]["otFormula"].ToString().Trim().Equals("2"))
                                        {
                                            OtDuration = HoursWorked - ShiftHours;
                                        }
                                        else if (ds3.Rows[m]["otFormula"].ToString().Trim().Equals("3"))
                                        {
                                            OtDuration = EarlyArrival + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftendtimes), DateTime.Parse(Out2), Microsoft.VisualBasic.FirstDayOfWeek.System, FirstWeekOfYear.System) - ExcLunchHours;
                                        }

                                        if (OtDuration < 0)
                                        {
                                            OtDuration = 0;
                                        }
                                        // OtAmount is the overtime minutes times otrate divided by
                                        // 60, so otrate is a rate per hour: 90 minutes at a rate
                                        // of 120 gives 180.
                                        OtAmount = Double.Parse(OtDuration.ToString()) * (Double.Parse(ds3.Rows[m]["otrate"].ToString()) / 60);
                                    }
                                }
                            }
                        }
                    }


                    timein = "";
                    timeout = "";
                    timelbin = "";
                    timelbout = "";
                    // The shift and lunch times are rewritten from yyyy-MM-dd HH:mm text into
                    // quoted MM/dd/yyyy HH:mm literals for the UPDATE by cutting fixed character
                    // ranges: month at 5-6, day at 8-9, year at 0-3 and time at 11-15. These cuts
                    // need full timestamps in all four strings. On OFF days the columns are
                    // written as NULL.
                    if (Shift.Trim() != "OFF")
                    {
                        timein = Shiftstarttimes.Substring(5, 2) + "/" + Shiftstarttimes.Substring(8, 2) + "/" + Shiftstarttimes.Substring(0, 4) + " " + Shiftstarttimes.Substring(11, 5);
                        timeout = shiftendtimes.Substring(5, 2) + "/" + shiftendtimes.Substring(8, 2) + "/" + shiftendtimes.Substring(0, 4) + " " + shiftendtimes.Substring(11, 5);
                        timelbin = lunchstarttimes.Substring(5, 2) + "/" + lunchstarttimes.Substring(8, 2) + "/" + lunchstarttimes.Substring(0, 4) + " " + lunchstarttimes.Substring(11, 5);
                        timelbout = lunchendtimes.Substring(5, 2) + "/" + lunchendtimes.Substring(8, 2) + "/" + lunchendtimes.Substring(0, 4) + " " + lunchendtimes.Substring(11, 5);

                        timein = "'" + timein + "'";
                        timeout = "'" + timeout + "'";
                        timelbin = "'" + timelbin + "'";
                        timelbout = "'" + timelbout + "'";
                    }
                    else
                    {
                        timein = "null";
                        timeout = "null";
                        timelbin = "null";
                        timelbout = "null";
                    }


                    try
                    {
                        // With twoShiftinaday "1", the first and last punch between the stored
                        // break-window times are written to the Break1 shift columns, and the
                        // minutes between them go into mGatePass; 13:05 to 13:50, for example,
                        // gives 45. An equal pair writes only the in. A second query does the same
                        // for the Break2 columns with Step1 applied. All failures here are
                        // ignored.
                        if (ds3.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            DS12 = QueryWithParams(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime Between  '" + Break2Start.ToString() + "' and '" + Break2End.ToString() + "'", new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                            if (DS12 != null || DS12.Rows[0]["intime"] != DBNull.Value)
                            {
                                TimeSpan ts1 = TimeSpan.Parse(DateTime.Parse(DS12.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan ts2 = TimeSpan.Parse(DateTime.Parse(DS12.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int value1 = ts1.Hours * 60 + ts1.Minutes;
                                int value2 = ts2.Hours * 60 + ts2.Minutes;
                                int shiftlossss = value2 - value1;
                                if (shiftlossss <= 0)
                                {
                                    shiftlossss = 0;
                                }
                                if (DS12.Rows[0]["intime"].ToString() == DS12.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + DS12.Rows[0]["intime"].ToString() + "' ,Break1in='" + Break1Start.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + shiftlossss.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + DS12.Rows[0]["intime"].ToString() + "',Break1in='" + Break1Start.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + shiftlossss.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + DS12.Rows[0]["outtime"].ToString() + "',Break1Out='" + Break1End.ToString("MM/dd/yyyy HH:mm") + "' , mGatePass='" + shiftlossss.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                }
                            }

                        }

                        if (ds3.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                        {
                            DS22 = QueryWithParams(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime Between  '" + StatusShiftStartTime.ToString("MM/dd/yyyy HH:mm") + "' and '" + StatusShiftEndTime.ToString("MM/dd/yyyy HH:mm") + "'  " + Step1, new SqlParameter("@CardNo", ds3.Rows[0]["CardNo"].ToString()));
                            if (DS22.Rows[0]["intime"] != DBNull.Value)
                            {
                                TimeSpan ts12 = TimeSpan.Parse(DateTime.Parse(DS22.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan ts22 = TimeSpan.Parse(DateTime.Parse(DS22.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int value12 = ts12.Hours * 60 + ts12.Minutes;
                                int value21 = ts22.Hours * 60 + ts22.Minutes;

                                int shiftlossss = value21 - value12;
                                if (shiftlossss <= 0)
                                {
                                    shiftlossss = 0;
                                }
                                if (DS22.Rows[0]["intime"].ToString() == DS22.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + DS22.Rows[0]["intime"].ToString() + "Break2in='" + Break2Start.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + DS22.Rows[0]["intime"].ToString() + "' ,  Break2in='" + Break2Start.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + DS22.Rows[0]["outtime"].ToString() + "' , Break2Out='" + Break2End.ToString() + "' where   RowId=" + ds1.Rows[k]["RowId"]?.ToString());
                                }
                            }

                        }
                    }
                    catch
                    {
                    }


                    // tttimmm and tttimmm2 are the in time and the final out, either as quoted
                    // MM/dd/yyyy HH:mm literals or as the bare word null, ready to splice into the
                    // UPDATE.
                    tttimmm = "";
                    tttimmm2 = "";
                    if (intime != "null")
                    {
                        tttimmm = intime.Substring(5, 2) + "/" + intime.Substring(8, 2) + "/" + intime.Substring(0, 4) + " " + intime.Substring(11, 5);
                        tttimmm = "'" + tttimmm + "'";
                    }
                    else
                    {
                        tttimmm = "null";
                    }
                    if (Out2 != "null")
                    {
                        tttimmm2 = Out2.Substring(5, 2) + "/" + Out2.Substring(8, 2) + "/" + Out2.Substring(0, 4) + " " + Out2.Substring(11, 5);
                        tttimmm2 = "'" + tttimmm2 + "'";
                    }
                    else
                    {
                        tttimmm2 = "null";
                    }
                    // outtime is quoted only when it holds a timestamp. The text "null" is four
                    // characters long, so it stays an SQL NULL.
                    if (outtime.Length > 5)
                    {
                        outtime = "'" + outtime + "'";
                    }
                    else
                    {
                        outtime = "null";
                    }


                    // A day with no leave, presence, holiday or week off is fully absent, whatever
                    // the earlier steps left in abasetvalue1.
                    if (Leavevalue == 0 && Presentvalues == 0 && Holiday_Value == 0 && Wo_Value == 0)
                    {
                        abasetvalue1 = 1;
                    }
                    // TotalLossHrs is summed before the late-arrival recalculation below, so it
                    // keeps the earlier LateArrival figure.
                    TotalLossHrs = LateArrival + EarlyDeparture + LunchLateArrival + LunchEarlyDeparture;
                    // From here on, the time strings carry SQL quotes, so later substring reads
                    // start one character further in. A quoted timestamp has its date at positions
                    // 1 to 10 and its HH:mm at 12 to 16.
                    if (Shiftstarttimes != "null")
                    {
                        Shiftstarttimes = "'" + Shiftstarttimes + "'";
                    }
                    if (shiftendtimes != "null")
                    {
                        shiftendtimes = "'" + shiftendtimes + "'";
                    }
                    if (lunchstarttimes != "null")
                    {
                        lunchstarttimes = "'" + lunchstarttimes + "'";
                    }
                    if (lunchendtimes != "null")
                    {
                        lunchendtimes = "'" + lunchendtimes + "'";
                    }
                    if (intime != "null")
                    {
                        intime = "'" + intime + "'";
                    }
                    if (In2 != "null")
                    {
                        In2 = "'" + In2 + "'";
                    }
                    if (Out2 != "null")
                    {
                        Out2 = "'" + Out2 + "'";
                    }

                    // Late arrival is recomputed from clock times, comparing the in time's HH:mm
                    // with the nominal start's. When the delay exceeds the LateHour grace in
                    // minutes it is kept in full; otherwise it is cleared. With a 09:00 start and
                    // a 00:10 grace, an in at 09:25 keeps 25 and an in at 09:08 clears it. Any
                    // parse failure leaves the earlier value.
                    if (intime != "null")
                    {

                        try
                        {
                            String timeDiffLunches;
                            String timeDiffLunche;
                            timeDiffLunche = Shiftstarttimes.Substring(12, 5);
                            timeDiffLunches = intime.Substring(12, 5);


                            string x2 = ds3.Rows[0]["LateHour"].ToString().Replace(".", ":");
                            string x3 = ds3.Rows[0]["EarlyHour"].ToString().Replace(".", ":");

                            TimeSpan ts1 = TimeSpan.Parse(x2);
                            int s1 = ts1.Minutes;
                            ts1 = TimeSpan.Parse(x3);
                            int e1 = ts1.Minutes;

                            if (TimeSpan.Parse(timeDiffLunches) > TimeSpan.Parse(timeDiffLunche))
                            {
                                ts1 = TimeSpan.Parse(timeDiffLunches);
                                ts1 = ts1.Subtract(TimeSpan.Parse(timeDiffLunche));
                                LateArrival = ts1.Hours * 60 + ts1.Minutes;
                            }

                            int LungtleateA = Convert.ToInt32(LateArrival);

                            ts1 = TimeSpan.Parse(x2);
                            int halfdaypresent = Convert.ToInt32(ts1.Minutes);
                            ts1 = TimeSpan.Parse(x2);
                            // The grace is rebuilt as hours times 60 plus minutes, so a LateHour
                            // of 01.15 gives 75 minutes. A delay exactly equal to the grace is
                            // cleared.
                            if (LungtleateA > halfdaypresent + ts1.Hours * 60)
                            {

                                ts1 = TimeSpan.Parse(timeDiffLunches);
                                ts1 = ts1.Subtract(TimeSpan.Parse(timeDiffLunche));
                                LateArrival = ts1.Hours * 60 + ts1.Minutes;
                            }
                            else
                            {
                                LateArrival = 0;
                            }
                        }
                        catch (Exception)
                        { }
                    }

                    // On an OFF day the week-off outcome depends on the policy's chkativelate; a
                    // missing or unreadable value counts as 0. With 0, the day becomes WO and
                    // every worked minute counts as both overtime and overstay. With 1, only the
                    // absent value is set. Either way, an in punch then turns the status into POW.
                    if (Shift.Trim() == "OFF")
                    {

                        int value = 0;
                        try
                        {
                            try
                            {
                                value = int.Parse(dtpol.Rows[0]["chkativelate"].ToString());
                            }

                            catch (Exception)
                            { }
                        }
                        catch (Exception)
                        { }
                        if (value == 0)
                        {
                            LateArrival = 0;
                            EarlyDeparture = 0;
                            abasetvalue1 = 1;
                            Presentvalues = 0;
                            Wo_Value = 1;
                            OtDuration = HoursWorked;
                            OsDuration = HoursWorked;
                            Status = "WO";
                            Remark = "Week OFF";
                        }
                        if (value == 1)
                        {
                            abasetvalue1 = 1;
                        }
                        if (intime != "null")
                        {

                            Status = "POW";

                        }
                    }

                    // The holiday check first looks for any holiday row on this date, then for one
                    // whose Empid text contains this employee's id. The LIKE match is confirmed by
                    // splitting Empid on commas and requiring an exact element. For example, Empid
                    // "12,125" is found by LIKE for employee 25, but splitting gives "12" and
                    // "125", so employee 25 gets no holiday. A confirmed match sets
                    // isMannualEditAddEvent, which also blocks late and early deductions later.
                    if (OneCount == 1)
                    {
                        DataTable dtHoliday = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + OACtrlDate.ToString("yyyyMMdd") + "'");
                        if (dtHoliday.Rows.Count > 0)
                        {
                            try
                            {
                                // The drop of the Tempid table is tried before each holiday
                                // lookup, and any failure, such as the table not existing, is
                                // ignored.
                                Database.ExecuteText(con, "Drop Table  Tempid");
                            }
                            catch (Exception)
                            { }
                            try
                            {
                                DataTable dtHolidayEmp = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + ds3.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + OACtrlDate.ToString("yyyyMMdd") + "'");
                                if (dtHolidayEmp.Rows.Count > 0)
                                {
                                    // IsAdjustment is set to the opposite of the stored flag:
                                    // "True" gives 0 and anything else gives 1.
                                    if (dtHolidayEmp.Rows[0]["IsAdjustment"].ToString() == "True")
                                    {
                                        IsAdjustment = 0;
                                    }
                                    else
                                    {
                                        IsAdjustment = 1;
                                    }
                                    string[] EmpIds = null;
                                    EmpIds = dtHolidayEmp.Rows[0]["empid"].ToString().Split(',', StringSplitOptions.None);
                                    string stringToFind = ds3.Rows[0]["Empid"].ToString();
                                    string FoundEmpId = Array.Find(EmpIds, element => element == stringToFind);
                                    if (dtHoliday.Rows.Count > 0 && ds3.Rows[0]["Empid"].ToString().Trim() == FoundEmpId)
                                    {
                                        isMannualEditAddEvent = true;
                                    }
                                    else
                                    {
                                        isMannualEditAddEvent = false;
                                    }
                                }
                            }
                            catch (Exception)
                            { }
                        }
                        else
                        {
                            isMannualEditAddEvent = false;
                        }
                        // A holiday without a punch becomes HLD. With an in punch it becomes POH
                        // and counts as present. The worked span is recomputed only when an out
                        // exists, and a parse error leaves HoursWorked as it was.
                        if (isMannualEditAddEvent)
                        {
                            Holiday_Value = 1;
                            abasetvalue1 = 0;
                            Status = "HLD";
                            Remark = "Holiday";
                            if (intime != "null")
                            {
                                Holiday_Value = 1;
                                Presentvalues = 1;
                                Status = "POH";
                                Remark = "POH";
                                if (Out2 != "null")
                                {
                                    try
                                    {
                                        HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(intime), DateTime.Parse(Out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    catch (Exception)
                                    { }
                                    if (In2 != "null")
                                    {
                                        Break2 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outtime), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        HoursWorked = HoursWorked - Break2;
                                        if (ds3.Rows[m]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            OsDuration = HoursWorked;
                                        }
                                        if (ds3.Rows[m]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                        {
                                            OtDuration = HoursWorked;
                                            OtAmount = Double.Parse(OtDuration.ToString()) * (Double.Parse(ds3.Rows[m]["otrate"].ToString()) / 60);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    DateTime mdate1 = DateTime.Parse(ds1.Rows[k]["DateOffice"].ToString());
                    // Approved leave covering this day is picked up, including leave that crosses
                    // a year end.
                    DataTable ds4 = Database.ExecuteTextDataTable(con, "select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + OACtrlDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + OACtrlDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + mdate1.Year.ToString() + "  and  year(Todate)>=" + mdate1.Year.ToString() + "  ANd Empid=" + ds3.Rows[0]["empid"].ToString());
                    // Leave overrides the day. A holiday or week-off flag survives only if the
                    // leave type's Holiday or Weekoff setting is True. The four duration tests are
                    // independent, and a later match overwrites an earlier one. Each match writes
                    // LeaveCode to the row at once; the final UPDATE writes the leave values but
                    // not LeaveCode.
                    if (ds4.Rows.Count > 0)
                    {
                        if (ds4.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                        {
                            Holiday_Value = 1;
                        }
                        else
                        {
                            Holiday_Value = 0;
                        }
                        if (ds4.Rows[0]["iswo"].ToString() == "True" && Wo_Value == 1)
                        {
                            Wo_Value = 1;
                        }
                        else
                        {
                            Wo_Value = 0;
                        }
                        // Full Day leave sets leave 1 with nothing present or absent, and uses the
                        // leave type's code as both status and remark.
                        if (ds4.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                        {
                            Leavevalue = 1;
                            abasetvalue1 = 0;
                            Presentvalues = 0;
                            Remark = ds4.Rows[0]["LTypeCode"].ToString();
                            Status = ds4.Rows[0]["LTypeCode"].ToString();
                            ExecuteWithParams(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= @LTypeCode where RowID=" + ds1.Rows[k]["RowId"].ToString(), new SqlParameter("@LTypeCode", ds4.Rows[0]["LTypeCode"].ToString()));
                        }
                        // Half Day leave sets leave 0.5. The other half is absent without an in
                        // punch, giving status A- plus the code, and present with one, giving P-
                        // plus the code.
                        if (ds4.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                        {
                            Leavevalue = 0.5;
                            if (intime == "null")
                            {
                                abasetvalue1 = 0.5;
                                Presentvalues = 0;
                                Remark = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                abasetvalue1 = 0;
                                Presentvalues = 0.5;
                                Remark = "P-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "P-" + ds4.Rows[0]["LTypeCode"].ToString();

                            }
                            ExecuteWithParams(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= @LTypeCode where RowID=" + ds1.Rows[k]["RowId"].ToString(), new SqlParameter("@LTypeCode", ds4.Rows[0]["LTypeCode"].ToString()));
                        }
                        // Quarter leave sets leave 0.25. The remaining 0.75 is absent without an
                        // in punch and present with one.
                        if (ds4.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                        {
                            if (intime == "null")
                            {
                                Leavevalue = 0.25;
                                abasetvalue1 = 0.75;
                                Presentvalues = 0;
                                Remark = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                Leavevalue = 0.25;
                                abasetvalue1 = 0;
                                Presentvalues = 0.75;
                                Remark = "P-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "P-" + ds4.Rows[0]["LTypeCode"].ToString();
                            }

                            ExecuteWithParams(con, "Update Tran_attendance set LeaveValue=" + Leavevalue.ToString() + ", leaveamount=" + Leavevalue.ToString() + ",LeaveCode= @LTypeCode where RowID=" + ds1.Rows[k]["RowId"].ToString(), new SqlParameter("@LTypeCode", ds4.Rows[0]["LTypeCode"].ToString()));
                        }
                        // Three Fourth leave sets leave 0.75. The remaining 0.25 is absent without
                        // an in punch and present with one.
                        if (ds4.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                        {
                            if (intime == "null")
                            {
                                Leavevalue = 0.75;
                                abasetvalue1 = 0.25;
                                Presentvalues = 0;
                                Remark = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "A-" + ds4.Rows[0]["LTypeCode"].ToString();
                            }
                            else
                            {
                                Leavevalue = 0.75;
                                abasetvalue1 = 0;
                                Presentvalues = 0.25;
                                Remark = "P-" + ds4.Rows[0]["LTypeCode"].ToString();
                                Status = "P-" + ds4.Rows[0]["LTypeCode"].ToString();
                            }
                            ExecuteWithParams(con, "Update Tran_attendance set LeaveValue=" + Leavevalue.ToString() + ",leaveamount=" + Leavevalue.ToString() + ",LeaveCode= @LTypeCode where RowID=" + ds1.Rows[k]["RowId"].ToString(), new SqlParameter("@LTypeCode", ds4.Rows[0]["LTypeCode"].ToString()));
                        }
                        // Unpaid leave zeroes the leave value, marks the day fully absent and
                        // keeps the type code as status. The LeaveValue already written above is
                        // replaced by the final UPDATE, while LeaveCode stays.
                        if (ds4.Rows[0]["Paid"].ToString() == "False")
                        {
                            Leavevalue = 0;
                            abasetvalue1 = 1;
                            Presentvalues = 0;
                            Status = ds4.Rows[0]["LTypeCode"].ToString();
                            Remark = ds4.Rows[0]["LTypeCode"].ToString();
                        }
                    }

                    // A week off has to be earned. The PresentValue stored for the seven days
                    // ending on this date is summed and compared with MinPresentForWO. With a
                    // minimum of 3, a sum of 4 keeps WO (POW with a punch) and a sum of 2 makes
                    // the day absent. Except for the first row, dates already handled in this call
                    // are still batched, so the sum reads their values from before this call,
                    // including this day's own old value.
                    if (Shift.Trim() == "OFF")
                    {
                        decimal MinPresentForWO = decimal.Parse(ds3.Rows[m]["MinPresentForWO"].ToString().Trim());
                        int MINB = Convert.ToInt32(MinPresentForWO);
                        DateTime DD1 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));

                        DateTime DD22 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));
                        // DD22 goes back six days, so the range from DD22 to DD1 covers seven
                        // dates including this one.
                        DD22 = DD22.AddDays(-6);
                        DataTable db6 = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + DD22.ToString("yyyyMMdd") + "' and  '" + DD1.ToString("yyyyMMdd") + "'  and Empid=" + ds3.Rows[m]["Empid"].ToString());
                        if (db6.Rows.Count > 0)
                        {
                            try
                            {
                                string ax1 = db6.Rows[0]["total"].ToString();
                            }
                            catch (Exception)
                            {
                                db6.Rows[0]["total"] = 0.ToString();
                            }
                            if (Decimal.Parse(db6.Rows[0]["total"].ToString()) >= MinPresentForWO)
                            {
                                Remark = "";
                                abasetvalue1 = 0;
                                Presentvalues = 0;
                                Wo_Value = 1;
                                Status = "WO";
                                if (intime != "null")
                                {
                                    Status = "POW";
                                }
                            }
                            else
                            {
                                Remark = "Due to Max Absent in this Week";
                                abasetvalue1 = 1;
                                Presentvalues = 0;
                                Wo_Value = 0;
                                Status = "A";
                            }
                        }
                        // With AWAasAAA, a week off with no punch at all from the start of the
                        // previous day to 23:59 of the next day becomes absent. Otherwise it stays
                        // WO, or becomes POW when OtDuration is positive.
                        if (ds3.Rows[m]["AWAasAAA"].ToString() == "True")
                        {
                            String w2 = OACtrlDate.ToString("dddd");
                            if (Shift == "OFF")
                            {
                                DateTime td1 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));
                                td1 = td1.AddDays(-1);
                                DateTime td2 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));
                                td2 = td2.AddDays(1);
                                // td1 is parsed from a date-only text, so it sits at midnight, and
                                // formatting it with HH:mm gives 00:00. td2's format writes 23:59
                                // as fixed text.
                                DataTable dtdt1 = QueryWithParams(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno =@CardNo  and  punchdatetime  Between  '" + td1.ToString("MMM dd yyyy HH:mm") + "' and '" + td2.ToString("MMM dd yyyy 23:59") + "' ", new SqlParameter("@CardNo", ds3.Rows[m]["CardNo"].ToString()));
                                if (dtdt1.Rows.Count > 0)
                                {
                                    if (dtdt1.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        Remark = "Due to Absent Before and after WO";
                                        abasetvalue1 = 1;
                                        Presentvalues = 0;
                                        Wo_Value = 0;
                                        Status = "A";
                                    }
                                    else
                                    {
                                        Remark = "";
                                        abasetvalue1 = 0;
                                        Presentvalues = 0;
                                        Wo_Value = 1;
                                        Status = "WO";
                                        if (OtDuration > 0)
                                        {
                                            Status = "POW";
                                        }
                                    }
                                }
                                else
                                {
                                    Remark = "Due to Absent Before and after WO";
                                    abasetvalue1 = 1;
                                    Presentvalues = 0;
                                    Wo_Value = 0;
                                    Status = "A";
                                }


                            }
                        }

                    }


                    // The leave-type flags are applied again because the week-off rules above can
                    // set Wo_Value back to 1 on a leave day.
                    if (ds4 != null && ds4.Rows.Count > 0)
                    {
                        if (ds4.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                        {
                            Holiday_Value = 1;
                        }
                        else
                        {
                            Holiday_Value = 0;
                        }
                        if (ds4.Rows[0]["iswo"].ToString() == "True" && Wo_Value == 1)
                        {
                            Wo_Value = 1;
                        }
                        else
                        {
                            Wo_Value = 0;
                        }
                    }

                    // HLAasAAA applies the same neighbouring-day punch test to a confirmed
                    // holiday. The holiday becomes absent when there are no punches from the
                    // previous day through the next.
                    if (ds3.Rows[m]["HLAasAAA"].ToString() == "True")
                    {

                        if (isMannualEditAddEvent)
                        {

                            String w2 = OACtrlDate.ToString("dddd");
                            DateTime td1 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));
                            td1 = td1.AddDays(-1);
                            DateTime td2 = DateTime.Parse(OACtrlDate.ToString("MM/dd/yyyy"));
                            td2 = td2.AddDays(1);
                            DataTable dtdt1 = QueryWithParams(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno =@CardNo and  punchdatetime  Between  '" + td1.ToString("MMM dd yyyy HH:mm") + "' and '" + td2.ToString("MMM dd yyyy 23:59") + "' ", new SqlParameter("@CardNo", ds3.Rows[m]["CardNo"].ToString()));

                            if (dtdt1.Rows.Count > 0)
                            {
                                if (dtdt1.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    Remark = "Due to Absent Before and after Holiday";
                                    abasetvalue1 = 1;
                                    Presentvalues = 0;
                                    Holiday_Value = 0;
                                    Status = "A";
                                }
                                else
                                {
                                    Remark = "";
                                    abasetvalue1 = 0;
                                    Presentvalues = 0;
                                    Status = "HLD";
                                    Holiday_Value = 1;
                                    if (OtDuration > 0)
                                    {
                                        Status = "POH";
                                    }
                                }
                            }
                            else
                            {
                                Remark = "Due to Absent Before and after Holiday";
                                Presentvalues = 0;
                                abasetvalue1 = 1;
                                Holiday_Value = 0;
                                Status = "A";
                            }

                        }

                    }
                    // On ordinary days, overtime at or below IgnoreOTSetting is dropped together
                    // with overstay. A setting of 00:30, for example, clears 25 minutes of
                    // overtime but keeps 45. A value TimeSpan cannot parse leaves overtime as it
                    // is.
                    if (HoursWorked > 0 && Wo_Value == 0 && Holiday_Value == 0)
                    {
                        try
                        {
                            TimeSpan ts22 = TimeSpan.Parse(ds3.Rows[0]["IgnoreOTSetting"].ToString());
                            int ValueDMin = ts22.Hours * 60 + ts22.Minutes;
                            if (OtDuration <= ValueDMin)
                            {
                                OtDuration = 0;
                                OsDuration = 0;
                            }
                        }
                        catch (Exception)
                        { }
                    }
                    // On a worked holiday, every worked minute counts as overtime and overstay.
                    if (Status == "POH" && HoursWorked > 0)
                    {
                        OtDuration = HoursWorked;
                        OsDuration = HoursWorked;
                    }

                    // Notices run only when process is 1. The Active value in Sms_Api picks the
                    // channel: "1" sends SMS through the S_Api template plus Telegram, "2" sends
                    // email and "3" sends a Firebase push. The templates' placeholders are
                    // replaced in turn: SID, UID and PWD with the account, MSG with the message,
                    // MNO with the phone number, and Name#, Date#, Time# and Image# inside the
                    // message. All failures here are ignored.
                    if (process == 1)
                    {
                        byte[] bytes = null;
                        string wm = "";
                        String BaseImage = "";
                        try
                        {
                            // The profile picture, when present, is read as bytes and handed to
                            // CreateThumbnail as base64. Any failure leaves BaseImage empty.
                            if (!string.IsNullOrEmpty(ds3.Rows[0]["profilePic"].ToString()))
                            {
                                bytes = (byte[])ds3.Rows[0]["profilePic"];
                                wm = Convert.ToBase64String(bytes, 0, bytes.Length);
                                BaseImage = CommonFunctions.CreateThumbnail(wm, 25, 25);
                            }
                            else
                            {
                                BaseImage = "";
                            }
                        }
                        catch
                        { BaseImage = ""; }

                        try
                        {

                            Sms1 = ds1.Rows[k]["Sms1"].ToString();
                            Sms2 = ds1.Rows[k]["Sms2"].ToString();
                            try
                            {
                                if (DtSMS != null && DtSMS.Rows.Count > 0)
                                {
                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1" || DtSMS.Rows[0]["Active"].ToString().Trim() == "2" || DtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                    {
                                        String path22 = "";
                                        try
                                        {

                                            if (intime != "null")
                                            {
                                                // A late notice is sent once per row, only while
                                                // latesms1 is "0", late notices are enabled,
                                                // LateArrival is positive and Sms3 is "0". In SMS
                                                // mode, the in-memory latesms1 is set to "1" after
                                                // sending. The other modes store the flag in the
                                                // table instead.
                                                if (ds1.Rows[k]["latesms1"].ToString() == "0" && DtSMS.Rows[0]["LateStat"].ToString() == "1" && LateArrival > 0 && ds1.Rows[k]["Sms3"].ToString() == "0")
                                                {
                                                    string server = "1";
                                                    string UnicodeAstring = DtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                    UnicodeAstring = UnicodeAstring.Replace("SID", DtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                    UnicodeAstring = UnicodeAstring.Replace("UID", DtSMS.Rows[0]["uname"].ToString().Trim());
                                                    UnicodeAstring = UnicodeAstring.Replace("PWD", DtSMS.Rows[0]["pwd"].ToString().Trim());
                                                    string str1 = DtSMS.Rows[0]["Latesms"].ToString().Trim();
                                                    string path222 = "";

                                                    try
                                                    {
                                                        if (DtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (Text2.Length > 1)
                                                            {
                                                                str1 = str1.Replace("Name#", " " + ds3.Rows[m]["Empname"].ToString());
                                                                str1 = str1.Replace("BodyTemp#", Text2 ?? "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            str1 = str1.Replace("Name#", " " + ds3.Rows[m]["Empname"].ToString());

                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[m]["Empname"].ToString());
                                                    }

                                                    // Date# and Time# take characters 1 to 10 and 12 to
                                                    // 16 of the quoted in time, that is, the date as
                                                    // yyyy-MM-dd and the time as HH:mm.
                                                    str1 = str1.Replace("Date#", " " + intime.Substring(1, 10));
                                                    str1 = str1.Replace("Time#", " " + intime.Substring(12, 5));
                                                    UnicodeAstring = UnicodeAstring.Replace("MSG", str1);
                                                    UnicodeAstring = UnicodeAstring.Replace("MNO", ds3.Rows[m]["PhoneNo"].ToString());

                                                    try
                                                    {
                                                        // Image# becomes a link built from
                                                        // Database.domainName, the folder AttendancePhoto,
                                                        // the database name from the connection string, and
                                                        // the first punch's id with .jpg. path222 holds the
                                                        // matching path under RealtimeAttendancepath, which
                                                        // is passed to Telegram.
                                                        if (UnicodeAstring.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                            String uid12 = cs.InitialCatalog;
                                                            String sPortNo9 = Database.domainName;
                                                            String FilePath = sPortNo9 + "/AttendancePhoto/" + uid12 + "/" + inimage1 + ".jpg";
                                                            path222 = Database.RealtimeAttendancepath + "/" + uid12 + "/" + inimage1 + ".jpg";
                                                            UnicodeAstring = UnicodeAstring.Replace("Image#", " " + FilePath);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {

                                                        // The SMS is sent only for a phone number longer
                                                        // than nine characters. After it, each branch admin
                                                        // with a usable Telegram token and chat id gets the
                                                        // message, followed by the employee's own Telegram
                                                        // when set.
                                                        if (ds3.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Late_Sms(UnicodeAstring, "", ds1.Rows[k]["RowId"].ToString(), con, str1);
                                                            ds1.Rows[k]["latesms1"] = "1";
                                                        }

                                                        try
                                                        {
                                                            // Admins are users whose Branch_per list, split by
                                                            // SplitString, includes the employee's BranchId,
                                                            // with a TeleGramapi longer than 10 characters and a
                                                            // chatid longer than 2. DISTINCT keeps one row per
                                                            // login and token pair.
                                                            DataTable dtdt2 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (dtdt2.Rows.Count > 0)
                                                            {
                                                                for (int nt1 = 0; nt1 <= dtdt2.Rows.Count - 1; nt1++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(ds1.Rows[k]["RowId"].ToString(), con, dtdt2.Rows[nt1]["TeleGramapi"].ToString(), dtdt2.Rows[nt1]["chatid"].ToString(), str1, path222, ds3.Rows[0]["empname"].ToString());
                                                                }
                                                            }


                                                        }
                                                        catch (Exception)
                                                        {
                                                        }

                                                        try
                                                        {
                                                            if (ds3.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageLate(ds1.Rows[k]["RowId"].ToString(), con, ds3.Rows[0]["TeleGramapi"].ToString(), ds3.Rows[0]["chatid"].ToString(), str1, path222, ds3.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }

                                                    }
                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        // Email mode marks the row as notified before
                                                        // sending. If sending throws, the SMTP columns are
                                                        // added to SMS_API; that statement itself throws and
                                                        // is ignored once the columns exist.
                                                        if (ds3.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            WebApplication1.Models.SendEmail ss1 = new WebApplication1.Models.SendEmail();
                                                            try
                                                            {
                                                                ss1.sendmail_new(ds3.Rows[0]["EmailAddress"].ToString().Trim(), str1, "In Attendance Of : " + ds3.Rows[0]["Empname"].ToString(), con);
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
                                                        }
                                                    }
                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Push mode fills the placeholders again and pushes
                                                        // to the employee's own device when
                                                        // adminnotification is "1" and type is 1 or 2. It
                                                        // then pushes to the first user row whose branch
                                                        // list includes the employee's branch, marking the
                                                        // row each time a push is sent.
                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                        str1 = str1.Replace("Date#", " " + intime.Substring(1, 10));
                                                        str1 = str1.Replace("Time#", " " + intime.Substring(12, 5));
                                                        if (ds3.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (ds3.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            }
                                                            if (ds3.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            }
                                                        }

                                                        DataTable dtext = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString());

                                                        if (dtext.Rows.Count > 0)
                                                        {
                                                            if (dtext.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtext.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                                }
                                                                if (dtext.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Because && binds tighter than ||, an empty Sms1
                                                // alone is enough to trigger the in notice.
                                                // Otherwise Sms1 must be "0", in notices must be
                                                // enabled and Sms3 must be "0". The same template
                                                // steps as the late notice follow, using the InSms
                                                // text.
                                                if (ds1.Rows[k]["Sms1"].ToString() == "" || ds1.Rows[k]["Sms1"].ToString() == "0" && DtSMS.Rows[0]["inStat"].ToString() == "1" && ds1.Rows[k]["Sms3"].ToString() == "0")
                                                {
                                                    string path222 = "";
                                                    Sms1 = "1";
                                                    string sUnicodeString = DtSMS.Rows[0]["S_Api"].ToString().Trim();

                                                    sUnicodeString = sUnicodeString.Replace("SID", DtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                    sUnicodeString = sUnicodeString.Replace("UID", DtSMS.Rows[0]["uname"].ToString().Trim());
                                                    sUnicodeString = sUnicodeString.Replace("PWD", DtSMS.Rows[0]["pwd"].ToString().Trim());

                                                    string str1 = DtSMS.Rows[0]["InSms"].ToString().Trim();

                                                    try
                                                    {
                                                        if (DtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (Text2.Length > 1)
                                                            {
                                                                str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                str1 = str1.Replace("BodyTemp#", Text2 ?? "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());

                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                    }



                                                    str1 = str1.Replace("Date#", " " + intime.Substring(1, 10));
                                                    str1 = str1.Replace("Time#", " " + intime.Substring(12, 5));
                                                    sUnicodeString = sUnicodeString.Replace("MSG", str1);
                                                    sUnicodeString = sUnicodeString.Replace("MNO", ds3.Rows[0]["PhoneNo"].ToString());

                                                    try
                                                    {

                                                        if (sUnicodeString.Contains("Image#"))
                                                        {
                                                            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                            string uid12 = cs.InitialCatalog;
                                                            string sPortNo9 = Database.domainName;
                                                            string FilePath = sPortNo9 + "/AttendancePhoto/" + uid12 + "/" + inimage1 + ".jpg";
                                                            path222 = Database.RealtimeAttendancepath + "/" + uid12 + "/" + inimage1 + ".jpg";
                                                            sUnicodeString = sUnicodeString.Replace("Image#", " " + FilePath);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }


                                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        String Visitingpic4 = "";
                                                        try
                                                        {

                                                            if (sUnicodeString.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                                string uid12 = cs.InitialCatalog;
                                                                string sPortNo9 = Database.domainName;
                                                                Visitingpic4 = sPortNo9 + "/AttendancePhoto/" + uid12 + "/" + inimage1 + ".jpg";
                                                                path222 = Database.RealtimeAttendancepath + "/" + uid12 + "/" + inimage1 + ".jpg";
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        try
                                                        {
                                                            // As with the late notice, the in message goes to
                                                            // every qualifying branch admin on Telegram, and
                                                            // then to the employee's own Telegram when it is
                                                            // set.
                                                            DataTable dtdt1 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (dtdt1.Rows.Count > 0)
                                                            {
                                                                for (int nt1 = 0; nt1 <= dtdt1.Rows.Count - 1; nt1++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(ds1.Rows[k]["RowId"].ToString(), con, dtdt1.Rows[nt1]["TeleGramapi"].ToString(), dtdt1.Rows[nt1]["chatid"].ToString(), str1, path222, ds3.Rows[0]["empname"].ToString());
                                                                }
                                                            }


                                                        }
                                                        catch (Exception)
                                                        {
                                                        }


                                                        try
                                                        {
                                                            if (ds3.Rows[m]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageinSms(ds1.Rows[k]["RowId"].ToString(), con, ds3.Rows[0]["TeleGramapi"].ToString(), ds3.Rows[0]["chatid"].ToString(), str1, path222, ds3.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                    }



                                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // The plain in SMS is skipped when latesms1 is not
                                                        // "0". That covers a late SMS sent for this row
                                                        // earlier in this pass, or one recorded by an
                                                        // earlier run.
                                                        if (ds3.Rows[m]["PhoneNo"].ToString().Length > 9 && ds1.Rows[k]["latesms1"].ToString() == "0")
                                                        {

                                                            SendSms.Present_inSms(sUnicodeString, "", ds1.Rows[k]["RowId"].ToString(), con, str1);

                                                        }

                                                    }
                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {

                                                        if (ds3.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            // Email and push in notices set Sms1 in the table,
                                                            // so later runs do not notify this row again.
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            WebApplication1.Models.SendEmail ss = new WebApplication1.Models.SendEmail();
                                                            try
                                                            {
                                                                ss.sendmail_new(ds3.Rows[0]["EmailAddress"].ToString().Trim(), str1, "In Attendance Of : " + ds3.Rows[0]["Empname"].ToString(), con);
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

                                                        }

                                                    }
                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                        str1 = str1.Replace("Date#", " " + intime.Substring(1, 10));
                                                        str1 = str1.Replace("Time#", " " + intime.Substring(12, 5));
                                                        if (ds3.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (ds3.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            }
                                                            if (ds3.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            }

                                                        }

                                                        DataTable dtext = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString());
                                                        if (dtext.Rows.Count > 0)
                                                        {
                                                            if (dtext.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtext.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                                }
                                                                if (dtext.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception)
                                        { }
                                        path22 = "";
                                        try
                                        {
                                            // The out notice needs a final out time. Its date and
                                            // time come from the quoted Out2 at the same positions
                                            // as the in time.
                                            if (Out2 != "null")
                                            {
                                                string sUnicodeString = "";
                                                string str1 = "";
                                                // Because of the || operator, an empty Sms2 alone is
                                                // enough to send the out message.
                                                if (ds1.Rows[k]["Sms2"].ToString() == "" || (ds1.Rows[k]["Sms2"].ToString() == "0" && DtSMS.Rows[0]["OutStat"].ToString() == "1" && ds1.Rows[k]["Sms3"].ToString() == "0"))
                                                {
                                                    Sms2 = "1";
                                                    // With andriodstate "1", the message depends on the
                                                    // day's punch count. An even count sends the OutSms
                                                    // text, and an odd one sends the InSms text with the
                                                    // out time, so three punches read as an in. The
                                                    // photo is the latest punch, since that list is
                                                    // sorted newest first. Otherwise the OutSms text is
                                                    // used and the photo is the last punch inside the
                                                    // shift window.
                                                    if (DtSMS.Rows[0]["andriodstate"].ToString() == "1")
                                                    {
                                                        Sms2 = "1";
                                                        // This count covers every punch on the row's
                                                        // calendar date, not just the shift window or the
                                                        // punches after Step1.
                                                        DataTable dtexit = QueryWithParams(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno=@CardNo and convert(char(10),punchdatetime,112)= '" + OACtrlDate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ", new SqlParameter("@CardNo", ds3.Rows[0]["cardno"].ToString()));

                                                        if (dtexit.Rows.Count > 0)
                                                        {
                                                            if (dtexit.Rows.Count % 2 == 0)
                                                            {
                                                                sUnicodeString = DtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                                str1 = DtSMS.Rows[0]["OutSms"].ToString().Trim();

                                                                sUnicodeString = sUnicodeString.Replace("SID", DtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                                sUnicodeString = sUnicodeString.Replace("UID", DtSMS.Rows[0]["uname"].ToString().Trim());
                                                                sUnicodeString = sUnicodeString.Replace("PWD", DtSMS.Rows[0]["pwd"].ToString().Trim());

                                                                try
                                                                {
                                                                    if (DtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                        str1 = str1.Replace("BodyTemp#", Text2 ?? "");
                                                                    }
                                                                    else
                                                                    {
                                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());

                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                }

                                                                str1 = str1.Replace("Date#", " " + Out2.Substring(1, 10));
                                                                str1 = str1.Replace("Time#", " " + Out2.Substring(12, 5));
                                                                try
                                                                {
                                                                    if (sUnicodeString.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                                        string uid12 = cs.InitialCatalog;
                                                                        string sPortNo9 = Database.domainName;
                                                                        string FilePath = sPortNo9 + "/AttendancePhoto/" + uid12 + "/" + dtexit.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        path22 = Database.RealtimeAttendancepath + "/" + uid12 + "/" + dtexit.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        sUnicodeString = sUnicodeString.Replace("Image#", FilePath);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                }
                                                            }
                                                            else
                                                            {
                                                                str1 = DtSMS.Rows[0]["InSms"].ToString().Trim();

                                                                sUnicodeString = DtSMS.Rows[0]["S_Api"].ToString().Trim();

                                                                sUnicodeString = sUnicodeString.Replace("SID", DtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                                sUnicodeString = sUnicodeString.Replace("UID", DtSMS.Rows[0]["uname"].ToString().Trim());
                                                                sUnicodeString = sUnicodeString.Replace("PWD", DtSMS.Rows[0]["pwd"].ToString().Trim());

                                                                try
                                                                {
                                                                    if (DtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                        str1 = str1.Replace("BodyTemp#", Text3 ?? "");
                                                                    }
                                                                    else
                                                                    {
                                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());

                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                }
                                                                str1 = str1.Replace("Date#", " " + Out2.Substring(1, 10));
                                                                str1 = str1.Replace("Time#", " " + Out2.Substring(12, 5));
                                                                try
                                                                {
                                                                    if (sUnicodeString.Contains("Image#"))
                                                                    {
                                                                        SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                                        string uid12 = cs.InitialCatalog;
                                                                        string sPortNo9 = Database.domainName;
                                                                        string FilePath = sPortNo9 + "/AttendancePhoto/" + uid12 + "/" + dtexit.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        path22 = Database.RealtimeAttendancepath + "/" + uid12 + "/" + dtexit.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        sUnicodeString = sUnicodeString.Replace("Image#", FilePath);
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
                                                        sUnicodeString = DtSMS.Rows[0]["S_Api"].ToString().Trim();

                                                        sUnicodeString = sUnicodeString.Replace("SID", DtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                        sUnicodeString = sUnicodeString.Replace("UID", DtSMS.Rows[0]["uname"].ToString().Trim());
                                                        sUnicodeString = sUnicodeString.Replace("PWD", DtSMS.Rows[0]["pwd"].ToString().Trim());

                                                        str1 = DtSMS.Rows[0]["OutSms"].ToString().Trim();
                                                        try
                                                        {
                                                            if (DtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());
                                                                str1 = str1.Replace("BodyTemp#", Text3 ?? "");
                                                            }
                                                            else
                                                            {
                                                                str1 = str1.Replace("Name#", " " + ds3.Rows[0]["Empname"].ToString());

                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            str1 = str1.Replace("Name#", " " + ds3.Rows[m]["Empname"].ToString());
                                                        }
                                                        try
                                                        {
                                                            if (sUnicodeString.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(con);
                                                                string uid12 = cs.InitialCatalog;
                                                                string FilePath = Database.RealtimeAttendancepath + "/" + uid12 + "/" + outimage2 + ".jpg";

                                                                sUnicodeString = sUnicodeString.Replace("Image#", " " + FilePath);
                                                                path22 = FilePath;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        str1 = str1.Replace("Date#", " " + Out2.Substring(1, 10));
                                                        str1 = str1.Replace("Time#", " " + Out2.Substring(12, 5));
                                                    }

                                                    // MSG and MNO are filled only after the message text
                                                    // is final, so the SMS template carries the same
                                                    // wording as the Telegram and email copies.
                                                    sUnicodeString = sUnicodeString.Replace("MSG", str1);
                                                    sUnicodeString = sUnicodeString.Replace("MNO", ds3.Rows[m]["PhoneNo"].ToString());
                                                    // In SMS mode the Telegram messages go out before
                                                    // the SMS. Email marks Sms2 in the table before
                                                    // sending, while the out push sends without changing
                                                    // Sms2.
                                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable dtdt11 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (dtdt11.Rows.Count > 0)
                                                            {
                                                                for (int nt1 = 0; nt1 <= dtdt11.Rows.Count - 1; nt1++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(ds1.Rows[k]["RowId"].ToString(), con, dtdt11.Rows[nt1]["TeleGramapi"].ToString(), dtdt11.Rows[nt1]["chatid"].ToString(), str1, path22, ds3.Rows[m]["empname"].ToString());
                                                                }
                                                            }

                                                        }
                                                        catch (Exception)
                                                        {
                                                        }

                                                        try
                                                        {
                                                            if (ds3.Rows[m]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageOutSms(ds1.Rows[k]["RowId"].ToString(), con, ds3.Rows[m]["TeleGramapi"].ToString(), ds3.Rows[m]["chatid"].ToString(), str1, path22, ds3.Rows[m]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                    }
                                                    if (DtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (ds3.Rows[m]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Present_OutSms(sUnicodeString, "", ds1.Rows[k]["RowId"].ToString(), con, str1);

                                                        }

                                                    }

                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        if (ds3.Rows[m]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms2=1 WHere RowId=" + ds1.Rows[k]["RowId"].ToString());
                                                            WebApplication1.Models.SendEmail ss = new WebApplication1.Models.SendEmail();
                                                            try
                                                            {
                                                                ss.sendmail_new(ds3.Rows[m]["EmailAddress"].ToString().Trim(), str1, "Out Attendance Of : " + ds3.Rows[m]["Empname"].ToString(), con);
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

                                                        }

                                                    }
                                                    else if (DtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {

                                                        str1 = str1.Replace("Name#", " " + ds3.Rows[m]["Empname"].ToString());
                                                        str1 = str1.Replace("Date#", " " + Out2.Substring(1, 10));
                                                        str1 = str1.Replace("Time#", " " + Out2.Substring(12, 5));
                                                        if (ds3.Rows[m]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (ds3.Rows[m]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[m]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");


                                                            }
                                                            if (ds3.Rows[m]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions cs = new CommonFunctions();
                                                                cs.SendNotificationFromFirebaseCloud(str1, ds3.Rows[m]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }


                                                        }

                                                        DataTable dtext = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + ds3.Rows[0]["BranchId"].ToString());
                                                        if (dtext.Rows.Count > 0)
                                                        {
                                                            if (dtext.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtext.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                }
                                                                if (dtext.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions cs = new CommonFunctions();
                                                                    cs.SendNotificationFromFirebaseCloud(str1, dtext.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                }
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
                            catch (Exception)
                            { }
                        }
                        catch
                        {
                        }

                    }

                    // These hold the present fraction left after late and after early deductions.
                    // They are combined further down when both are set.
                    Double LateDeductonTotal = 0;

                    Double EaryDeductonTotal = 0;

                    try
                    {

                        Double value1 = 0;
                        Double value2 = 0;



                        // ictive and icti2 are the policy's switches for late and early deductions
                        // on OFF days. A missing dtpol or an unreadable value gives 0.
                        int ictive = 0;
                        try
                        {
                            ictive = int.Parse(dtpol.Rows[0]["chkativelate"].ToString());

                        }
                        catch (Exception)
                        {
                            ictive = 0;
                        }
                        int icti2 = 0;
                        try
                        {
                            icti2 = int.Parse(dtpol.Rows[0]["chkActiveEralygoing"].ToString());
                        }
                        catch (Exception)
                        {
                            icti2 = 0;
                        }

                        // A late day on a working shift always enters the late tiers; an OFF day
                        // enters them only when chkativelate is 1. The early tiers below are gated
                        // on value2 alone, so an OFF day whose present value is exactly 1 still
                        // enters them even when chkActiveEralygoing is 0.
                        int SaveLate = 0;
                        if (LateArrival > 0 && Shift != "OFF")
                        {
                            SaveLate = 1;
                            value1 = 1;
                        }
                        else
                        {
                            if (ictive == 1 && Shift == "OFF")
                            {
                                SaveLate = 1;
                                value1 = 1;
                            }
                            else
                            {
                                SaveLate = 0;
                                value1 = Presentvalues;
                            }
                        }

                        int SaveEearly = 0;
                        if (EarlyDeparture > 0 && Shift != "OFF")
                        {
                            SaveEearly = 1;
                            value2 = 1;
                        }
                        else
                        {
                            if (icti2 == 1 && Shift == "OFF")
                            {
                                SaveEearly = 1;
                                value2 = 1;
                            }
                            else
                            {
                                SaveEearly = 0;
                                value2 = Presentvalues;
                            }
                        }

                        // The four late tiers are tried in order, each with a minute threshold and
                        // a percentage cut. Every matching tier overwrites the one before, so the
                        // highest threshold passed decides; the fourth also requires a working
                        // shift. The present value is read back as "." followed by 100 minus the
                        // cut: a cut of 25 gives .75 (P-LT), 50 gives .5 (P/2-LT) and 100 gives .0
                        // (A-LT). A confirmed holiday skips all tiers.
                        if (LateArrival > 0 && ds3.Rows.Count > 0 && SaveLate == 1)
                        {
                            try
                            {
                                long gg = 0;
                                long gg1 = 0;
                                long gg2 = 0;
                                long gg3 = 0;

                                TimeSpan ts11 = TimeSpan.Parse(dtpol.Rows[0]["txtLate1"].ToString());
                                TimeSpan ts2 = TimeSpan.Parse(dtpol.Rows[0]["txtLate2"].ToString());
                                TimeSpan ts3 = TimeSpan.Parse(dtpol.Rows[0]["txtLate3"].ToString());
                                TimeSpan ts4 = TimeSpan.Parse(dtpol.Rows[0]["txtLate4"].ToString());
                                gg = ts11.Hours * 60 + ts11.Minutes;
                                gg1 = ts2.Hours * 60 + ts2.Minutes;
                                gg2 = ts3.Hours * 60 + ts3.Minutes;
                                gg3 = ts4.Hours * 60 + ts4.Minutes;

                                if (LateArrival > gg && value1 == 1 && int.Parse(dtpol.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int glp = 100;
                                    glp = glp - int.Parse(dtpol.Rows[0]["cboLateded1"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + glp.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/LT";
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-LT";
                                        }
                                        else
                                        {
                                            Status = "A-LT";
                                        }
                                    }
                                    Remark = "Due to late Arrival";
                                }

                                if (LateArrival > gg1 && value1 == 1 && int.Parse(dtpol.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int glp = 100;
                                    glp = glp - int.Parse(dtpol.Rows[0]["cboLateded2"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + glp.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/LT";
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-LT";
                                        }
                                        else
                                        {
                                            Status = "A-LT";
                                        }
                                    }
                                    Remark = "Due to late Arrival";
                                }
                                if (LateArrival > gg2 && value1 == 1 && int.Parse(dtpol.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int glp = 100;
                                    glp = glp - int.Parse(dtpol.Rows[0]["cboLateded3"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + glp.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/LT";
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-LT";
                                        }
                                        else
                                        {
                                            Status = "A-LT";
                                        }
                                    }
                                    Remark = "Due to late Arrival";
                                }
                                if (LateArrival > gg3 && value1 == 1 && int.Parse(dtpol.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && Shift != "OFF" && isMannualEditAddEvent == false)
                                {
                                    int glp = 100;
                                    glp = glp - int.Parse(dtpol.Rows[0]["cboLateded4"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + glp.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/LT";
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-LT";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-LT";
                                        }
                                        else
                                        {
                                            Status = "A-LT";
                                        }
                                    }
                                    Remark = "Due to late Arrival";
                                }
                            }
                            catch (Exception)
                            { }

                            // LateDeductonTotal takes the present value after the tiers. When no
                            // tier matched, this is the unchanged earlier value, often 1.
                            LateDeductonTotal = Presentvalues;
                        }

                        // The early tiers work like the late ones, with P-EG, P/2-EG and A-EG
                        // statuses. EaryDeductonTotal is set only when a tier actually matches.
                        if (EarlyDeparture > 0 && ds3.Rows.Count > 0 && value2 == 1)
                        {
                            try
                            {

                                long gg = 0;
                                long gg1 = 0;
                                long gg2 = 0;
                                long gg3 = 0;

                                TimeSpan ts11 = TimeSpan.Parse(dtpol.Rows[0]["txtEalry1"].ToString());
                                TimeSpan ts2 = TimeSpan.Parse(dtpol.Rows[0]["txtEalry2"].ToString());
                                TimeSpan ts3 = TimeSpan.Parse(dtpol.Rows[0]["txtEalry3"].ToString());
                                TimeSpan ts4 = TimeSpan.Parse(dtpol.Rows[0]["txtEalry4"].ToString());
                                gg = ts11.Hours * 60 + ts11.Minutes;
                                gg1 = ts2.Hours * 60 + ts2.Minutes;
                                gg2 = ts3.Hours * 60 + ts3.Minutes;
                                gg3 = ts4.Hours * 60 + ts4.Minutes;

                                if (EarlyDeparture > gg && value2 == 1 && int.Parse(dtpol.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int gg1x = 100;
                                    gg1x = gg1x - int.Parse(dtpol.Rows[0]["cboEarlyded1"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + gg1x.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/EG";
                                    EaryDeductonTotal = Presentvalues;
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-EG";
                                        }
                                        else
                                        {
                                            Status = "A-EG";
                                        }
                                    }
                                    Remark = "Due to Early Going";
                                }
                                if (EarlyDeparture > gg1 && value2 == 1 && int.Parse(dtpol.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int gg1x = 100;
                                    gg1x = gg1x - int.Parse(dtpol.Rows[0]["cboEarlyded2"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + gg1x.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/EG";
                                    EaryDeductonTotal = Presentvalues;
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-EG";
                                        }
                                        else
                                        {
                                            Status = "A-EG";
                                        }
                                    }
                                    Remark = "Due to Early Going";
                                }

                                if (EarlyDeparture > gg2 && value2 == 1 && int.Parse(dtpol.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int gg1x = 100;
                                    gg1x = gg1x - int.Parse(dtpol.Rows[0]["cboEarlyded3"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + gg1x.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/EG";
                                    EaryDeductonTotal = Presentvalues;
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-EG";
                                        }
                                        else
                                        {
                                            Status = "A-EG";
                                        }
                                    }
                                    Remark = "Due to Early Going";
                                }

                                if (EarlyDeparture > gg3 && value2 == 1 && int.Parse(dtpol.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && isMannualEditAddEvent == false)
                                {
                                    int gg1x = 100;
                                    gg1x = gg1x - int.Parse(dtpol.Rows[0]["cboEarlyded4"].ToString().Trim());
                                    Presentvalues = Double.Parse("." + gg1x.ToString());
                                    abasetvalue1 = 1 - Presentvalues;
                                    Status = "P/EG";
                                    EaryDeductonTotal = Presentvalues;
                                    if (Presentvalues > 0.5)
                                    {
                                        Status = "P-EG";
                                    }
                                    else
                                    {
                                        if (Presentvalues <= 0.5 && Presentvalues > 0)
                                        {
                                            Status = "P/2-EG";
                                        }
                                        else
                                        {
                                            Status = "A-EG";
                                        }
                                    }
                                    Remark = "Due to Early Going";
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    catch (Exception)
                    { }



                    try
                    {
                        // When both late and early deductions produced fractions, the larger is
                        // kept and the other's absent share is removed. Late .75 and early .5 give
                        // .75 - .5 = .25. Equal values of .5 give 0, which makes the day fully
                        // absent. If the late tiers matched nothing, the late value is the prior
                        // present value: 1 with early .75 gives .75.
                        if (EaryDeductonTotal > 0 && LateDeductonTotal > 0)
                        {
                            if (LateDeductonTotal > EaryDeductonTotal)
                            {
                                LateDeductonTotal = LateDeductonTotal - (1 - EaryDeductonTotal);
                            }
                            else
                            {

                                LateDeductonTotal = EaryDeductonTotal - (1 - LateDeductonTotal);
                            }
                            Presentvalues = LateDeductonTotal;
                            if (Presentvalues > 0)
                            {
                                abasetvalue1 = 1 - Presentvalues;
                            }
                            else
                            {
                                Presentvalues = 0;
                                abasetvalue1 = 1;
                            }

                        }
                    }
                    catch (Exception)
                    { }

                    // A week off never also counts as present.
                    if (Presentvalues > 0 && Wo_Value > 0)
                    {
                        Presentvalues = 0;
                    }

                    // The final UPDATE writes every computed figure for the row. Numbers and times
                    // are spliced in as text. Only Status, Shift and Remark go as parameters, and
                    // their names carry the loop index so they stay unique inside the batch.
                    string Sel_Sqlxx = "   Update Tran_Attendance Set in_temp ='" + Text2 + "',out_temp ='" + Text3 + "', ShiftStartTime=" + timein + ", ShiftEndTime=" + timeout + ",LunchStartTime=" + timelbin + ", LunchEndTime=" + timelbout + ", HoursWorked=" + (HoursWorked) + ",ExcLunchHours=" + (ExcLunchHours) + ",OtDuration=" + (OtDuration) + ", OsDuration=" + (OsDuration) + ",OtAmount=" + (OtAmount) + ", EarlyArrival=" + (EarlyArrival) + ",EarlyDeparture=" + (EarlyDeparture) + ",LateArrival=" + (LateArrival) + ", LunchEarlyDeparture=" + (LunchEarlyDeparture) + ", LunchLateArrival=" + (LunchLateArrival) + ",TotalLossHrs=" + (TotalLossHrs) + ",Status=@Status" + k + ",ShiftAttended=@Shift" + k + ",In1=" + tttimmm + ",In2=" + In2 + ",out1=" + outtime + ",Out2=" + tttimmm2 + ",In1Mannual='" + IsMannual + "',In2Mannual='" + IsMannual1 + "',Out1Mannual='" + IsMannual12 + "',Out2Mannual='" + IsMannual2 + "', leaveamount=" + Leavevalue + ", LeaveValue=" + Leavevalue + ",PresentValue=" + Presentvalues + ",AbsentValue=" + abasetvalue1 + ",Holiday_Value=" + Holiday_Value + ",Wo_Value=" + Wo_Value + ",OutWorkDuration=" + OutWorkDuration + ",Remark=@Remark" + k + ", allpunchs='" + allpunchs + "' where RowId=" + ds1.Rows[k]["RowId"]?.ToString();
                    SqlParameter[] RowParams = new SqlParameter[]
                    {
                        new SqlParameter("@Status" + k, Status),
                        new SqlParameter("@Shift" + k, Shift),
                        new SqlParameter("@Remark" + k, Remark)
                    };
                    ShiftDete = "";
                    // DtPlus goes back to the employee's regular shift table, so an auto-shift
                    // narrowing made for this date does not carry into the next.
                    DtPlus = DtPlusNext;
                    // The first row's update runs at once. Later rows are appended to BatchSql
                    // with their parameters and sent together after the loop in one round trip.
                    // Each row adds three parameters, and SQL Server accepts at most 2100 in one
                    // command, so one batch fits about 700 rows.
                    if (k == 0)
                    {
                        ExecuteWithParams(con, Sel_Sqlxx, RowParams);
                    }
                    else if (Sel_Sqlxx.Length > 0)
                    {
                        BatchSql = BatchSql + "  " + Sel_Sqlxx;
                        BatchParams.AddRange(RowParams);
                    }
                    allpunchs = "";
                    // Step1 is cleared so the next date's punch queries run unfiltered until that
                    // date's own previous-out lookup sets it again.
                    Step1 = "";
                    Sel_Sqlxx = "";
                    timein = "";
                    timeout = "";
                    timelbin = "";
                    timelbout = "";
                    tttimmm = "";
                    tttimmm2 = "";
                    IsInPunch = false;
                    Text2 = "";
                    Text3 = "";
                    IsAdjustment = 0;

                }
                // BatchSql stays empty when the range has a single row, so this length test skips
                // the call.
                if (BatchSql.Length > 10)
                {
                    ExecuteWithParams(con, BatchSql, BatchParams.ToArray());
                }
            }
        }
        catch (Exception)
        {
        }
        // "1" is returned whether the rows were processed or an error stopped the loop, so the
        // result does not report success.
        return "1";
    }

    /// <summary>
    /// Opens a new connection for each call. SqlDataAdapter.Fill opens and closes a closed
    /// connection by itself, and the using blocks dispose the connection, command and adapter.
    /// Parameters are attached before filling; the SQL text runs as written, so values spliced into
    /// it are not parameters.
    /// </summary>
    private static DataTable QueryWithParams(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection cn = new SqlConnection(con))
        using (SqlCommand cmd = new SqlCommand(sql, cn))
        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
        {
            cmd.Parameters.AddRange(parameters);
            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }
    }

    /// <summary>
    /// The connection is opened explicitly because ExecuteNonQuery, unlike Fill, needs an open
    /// connection. The affected-row count is discarded, and exceptions go to the caller.
    /// </summary>
    private static void ExecuteWithParams(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection cn = new SqlConnection(con))
        using (SqlCommand cmd = new SqlCommand(sql, cn))
        {
            cmd.Parameters.AddRange(parameters);
            cn.Open();
            cmd.ExecuteNonQuery();
        }
    }

}
