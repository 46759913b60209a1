/*
 * Recomputes attendance for one employee over a date range. It loads the employee joined to their
 * shift and office-time policy, then walks the stored Tran_Attendance rows one day at a time. For
 * each day it settles the shift: the attended shift, the assigned shift, or for auto-shift staff
 * the configured shift that ClosestTo matches to the first punch. It then builds a punch window
 * around that shift, reads and de-duplicates the raw machine punches, derives the in and out times
 * and the worked minutes, and applies present, half-day, weekly-off, holiday, leave, late and
 * early rules in a fixed order. When process is 1 it also sends alerts by SMS, email, chat message
 * or push notification. Per-day variables are reset at the top of each pass and the assigned-shift
 * table is restored at its end. The first day's result is written at once; later days' results are
 * joined into one batch sent after the loop, while punch, leave, break and alert-flag updates run
 * immediately.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using WebApplication1.Models;

    public static partial class Process_DataAttendance
    {
        /// <summary>
        /// Recalculates every Tran_Attendance row of one active employee between mNDate and MxDate,
        /// one row per day, and saves the results. It returns "1", or "0" when a failure ends the
        /// work early (the later days' updates are then not saved). Most other failures are
        /// caught and dropped.
        /// </summary>
        public static string CalculateAttendanceFast_New(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int process, int RequiredGenrateshift, int smsapiactive, int isholiday = 1)
        {
            // When RequiredGenrateshift is 0, GenerateDutyRegisterforMonthFast is called with
            // mNDate as both date arguments, so only the first day of the range is passed to it.
            // Any exception it raises is swallowed, and the calculation continues with whatever
            // Tran_Attendance already holds.
            if (RequiredGenrateshift == 0)
            {
                try
                {
                    GenerateDutyRegisterforMonthFast(eEmpId, mNDate, mNDate, con, 0);
                }
                catch (Exception)
                {
                }
            }
            DataTable sAPiData1 = null;
            // The parameter is overwritten with 1 before the test, so the Sms_Api settings are
            // read on every call, whatever the caller passed. The table is only consulted later,
            // when process is 1.
            smsapiactive = 1;
            if (smsapiactive == 1)
            {
                // Only row 0 of Sms_Api is read below. Its Active column picks the alert channel:
                // 1 for SMS plus chat messages, 2 for email, 3 for push notification. Its
                // template, switch and credential columns feed the alert text.
                sAPiData1 = Database.ExecuteTextDataTable(con, "Select * from  Sms_Api");
            }
            // Every shift is loaded once, and each day filters this in-memory table with
            // DataTable.Select instead of querying mst_shift again. Only the auto-shift path
            // queries mst_shift afresh for each day.
            DataTable ShiftDetails = Database.ExecuteTextDataTable(con, "Select * from mst_shift order by shiftcode");
            // Collects the result UPDATE statements of the second and later days. They are sent
            // together after the loop, so none of them reaches the database if an exception leaves
            // the loop first.
            string PrepareDuty = "";
            // Set to 1 only when isholiday is 1. It turns on the Mst_Holiday lookup for every day
            // of the loop.
            int shiftHoliday = 0;
            // chktemp and outtemp are only ever given empty text in this method. As a result,
            // in_temp and out_temp are saved empty, and any BodyTemp# placeholder that gets
            // replaced is replaced with nothing.
            string chktemp = "", outtemp = "";
            DataTable dt3 = null;
            DataTable dtempmst2 = null;
            // These break times are not assigned anywhere in this method. They keep
            // default(DateTime) when the two-shifts-in-a-day queries and updates below format
            // them.
            DateTime break1From = new DateTime(); DateTime break1To = new DateTime(); DateTime break2From = new DateTime(); DateTime break2To = new DateTime();
            DateTime break1In = new DateTime(); DateTime break1Out = new DateTime(); DateTime break2In = new DateTime(); DateTime break2Out = new DateTime();
            DateTime edate = DateTime.Today;
            DateTime cs = new DateTime();
            DateTime ct = new DateTime();
            // Times are kept as text holding the literal word null for "no value", because they
            // are spliced straight into SQL, where null becomes the NULL keyword. A real value is
            // wrapped in quotes just before the final update.
            string in1 = "null"; string in2 = "null"; string out1 = "null"; string out2 = "null"; string Begun = "null"; string concludedat = "null"; string lhb = "null"; string lhbTo = "null";
            string In1Mannual = "N"; string In2Mannual = "N"; string Out1Mannual = "N"; string Out2Mannual = "N";
            // Status starts as A (absent) and is overwritten rule by rule. The last rule that
            // fires decides the code that is saved.
            string Status = "A";
            long HoursWorked = 0;
            long ExcLunchHours = 0;
            long OTDuration = 0;
            long OSDuration = 0;
            double OTamount = 0.0;
            long EarlyArrival = 0;
            long EarlyDep = 0;
            long LateArrival = 0;
            long LunchEarlyDeparture = 0;
            long LunchLateArrival = 0;
            long TotalLossHrs = 0;
            // presentval carries the leave fraction, which is written to LeaveValue and
            // leaveamount. PresentValue and AbsentValue hold the worked and unworked parts of the
            // day. Holiday_Value and WOvalue flag a holiday or a weekly off. All four feed the
            // full-absence fallback near the end of the loop.
            double presentval = 0;
            double PresentValue = 0;
            double AbsentValue = 0;
            double Holiday_Value = 0;
            int WOvalue = 0;
            int OutWorkDuration = 0;
            string shiftap = "";
            bool ishld = false;
            // HoursPresent is the planned shift length in minutes, used by overtime formula 2.
            // excpLunchHours is the minimum break deducted when a break punch pair exists.
            // tmprunbreak keeps the planned break length, because HoursWorkdur is later reused for
            // the break actually taken.
            long HoursPresent = 0;
            long excpLunchHours = 0;
            long HoursWorkdur = 0;
            long tmprunbreak = 0;
            string datasallpunchs = "";
            string CauseofShortfall = "";
            // Holds an extra SQL condition that excludes punches up to the previous day's last
            // out. It is appended to the window punch queries and cleared at the end of each day.
            string shiftfltr = "";
            edate = mNDate;
            DataRow[] ddt2 = null;
            // Joins the employee to their shift and office-time policy and keeps the employee only
            // if Active is 1. An inactive or unknown EmpId therefore returns no rows, and the
            // method returns 1 without touching any attendance. eEmpId is a double concatenated
            // with default formatting, so 1234 becomes 1234. HLAasAAA is selected as the literal
            // text False rather than read from a table.
            var CDetils = "select chatid,TeleGramapi,a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo,Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,b.SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing,s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and a.[Active]=1 and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId;
            DataTable dtleavecode = null;
            try
            {
                try
                {
                    // Every employee and policy setting below is read from Rows[0] of this table.
                    // Its DuplidatePunchMin cell is also overwritten each day, in memory, with the
                    // matched shift's value.
                    dtleavecode = Database.ExecuteTextDataTable(con, CDetils);
                }
                catch (Exception)
                {
                    // If the select fails, these statements add the chat columns to Mst_Employee
                    // and Mst_User. dtleavecode then stays null, the Rows access below throws, and
                    // the outer catch returns 0. So only a later call can read the new columns.
                    // All four statements share one try, so the first one that fails stops the
                    // rest.
                    try
                    {
                        Database.ExecuteText(con, " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");
                        Database.ExecuteText(con, " Alter Table Mst_employee Add chatid Nvarchar(50)");
                        Database.ExecuteText(con, " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");
                        Database.ExecuteText(con, " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");
                    }
                    catch (Exception)
                    {
                    }
                }
                // With no matching active employee, the method falls through to the end and
                // returns 1 having done nothing.
                if (dtleavecode.Rows.Count > 0)
                {
                    DataTable dt8 = null;
                    DataTable ddt1 = null;
                    DataTable dtforchk;
                    // Checks for approved leave on mNDate; edate still equals mNDate at this
                    // point. The yyyyMMdd text produced by CONVERT style 112 compares in date
                    // order, because both sides are fixed-width digit strings. Only the row count
                    // of this result is used, in the branch below.
                    dtforchk = Database.ExecuteTextDataTable(con, "select Paid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + edate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + edate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved'   and Empid=" + dtleavecode.Rows[0]["empid"].ToString() + "");
                    string qry = "";
                    // Both branches build the same query, so dt8 holds the same rows whether or
                    // not leave was found and whether or not isholiday is set.
                    if (dtforchk.Rows.Count > 0 || isholiday == 1)
                    {
                        // dt8 is the list of days to process: the stored Tran_Attendance rows of
                        // the range, oldest first. DISTINCT covers RowId too, so two stored rows
                        // for one date stay separate. A date with no stored row is skipped, not
                        // created.
                        qry = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dtleavecode.Rows[0]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                        dt8 = Database.ExecuteTextDataTable(con, qry);
                    }
                    else
                    {
                        qry = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dtleavecode.Rows[0]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                        dt8 = Database.ExecuteTextDataTable(con, qry);
                    }

                    if (dt8.Rows.Count > 0)
                    {
                        // Loads the four late-arrival and four early-going deduction tiers of the
                        // employee's office-time policy. ddt1 stays null when dt8 is empty, but
                        // then the day loop does not run at all.
                        ddt1 = Database.ExecuteTextDataTable(con, "Select chkativelate,chkActiveEralygoing,txtLate1,txtLate2,txtLate3,txtLate4,cboLateded1,cboLateded2,cboLateded3,cboLateded4,txtEalry1,txtEalry2,txtEalry3,txtEalry4,cboEarlyded1,cboEarlyded2,cboEarlyded3,cboEarlyded4 from Mst_EmpOfficeTime Where OTimePoliceId=" + dtleavecode.Rows[0]["OTimePoliceID"].ToString());
                    }
                    if (isholiday == 1)
                    {
                        shiftHoliday = 1;
                    }

                    DataTable dt2 = ShiftDetails;
                    // Restricts the shift table to the employee's assigned shift. CopyToDataTable
                    // throws InvalidOperationException when no row matches, which ends the call
                    // through the outer catch with 0.
                    dt2 = ShiftDetails.Select("ShiftId=" + dtleavecode.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();

                    // dt keeps the assigned-shift table, so dt2 can be restored to it at the end
                    // of each day after the auto-shift path replaces it.
                    DataTable dt = dt2;
                    for (int k = 0; k <= dt8.Rows.Count - 1; k++)
                    {
                        string inPunchId = "";
                        // Resets every per-day result so nothing carries over from the previous
                        // date. lhbTo is not in this list, but it is reassigned whenever dt2 has
                        // rows.
                        in1 = "null"; in2 = "null"; out1 = "null"; out2 = "null"; Begun = "null"; concludedat = "null"; lhb = "null";
                        In1Mannual = "N"; In2Mannual = "N"; Out1Mannual = "N"; Out2Mannual = "N";
                        Status = "A";
                        ExcLunchHours = 0; OTDuration = 0; OSDuration = 0; OTamount = 0.0;
                        EarlyArrival = 0; EarlyDep = 0; LateArrival = 0; LunchEarlyDeparture = 0; LunchLateArrival = 0; TotalLossHrs = 0;
                        presentval = 0; PresentValue = 0; AbsentValue = 0; Holiday_Value = 0; WOvalue = 0; OutWorkDuration = 0;
                        HoursPresent = 0; excpLunchHours = 0; HoursWorkdur = 0; tmprunbreak = 0;
                        HoursWorked = 0;
                        ishld = false;
                        CauseofShortfall = "";
                        if (dt8.Rows.Count > 0)
                        {
                            // A DBNull ShiftAttended gives empty text from ToString and skips the
                            // blank check below, so shiftap stays empty in that case. Only a
                            // non-null but blank value falls back to the Shift column.
                            shiftap = dt8.Rows[k]["ShiftAttended"].ToString(); // currentshift
                            if (dt8.Rows[k]["ShiftAttended"] != DBNull.Value)
                            {
                                if (dt8.Rows[k]["ShiftAttended"].ToString().Trim().Equals(""))
                                {
                                    // Normal case, shift attended is blank
                                    shiftap = dt8.Rows[k]["Shift"].ToString();
                                }
                            }
                            shiftap = shiftap.Trim();
                        }
                        // edate becomes the row's date. It drives every date filter, window and
                        // lookup of this day.
                        edate = DateTime.Parse(dt8.Rows[k]["DateOffice"].ToString());
                        // OFF, IGN and WO days still get a shift row, taken from the first row of
                        // the assigned shift, so the window, break and planned-length values below
                        // can be built for them.
                        if (shiftap == "OFF" || shiftap == "IGN" || shiftap == "WO")
                        {
                            if (dt2.Rows.Count > 0)
                            {
                                dt2 = ShiftDetails.Select("ShiftId=" + dtleavecode.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();
                                // Selecting by the first row's code can return more than one row
                                // if the assigned shift has duplicates. Only ddt2[0] is read
                                // below.
                                ddt2 = dt2.Select("Shiftcode='" + dt2.Rows[0]["Shiftcode"].ToString() + "'");             // take Standard shift
                            }
                        }
                        else
                        {
                            if (dt2.Rows.Count > 0)
                            {
                                try
                                {
                                    // If the attended code has no matching row, ddt2[0] throws,
                                    // the catch takes the assigned shift's row, and shiftap keeps
                                    // the code from the register.
                                    ddt2 = ShiftDetails.Select("Shiftcode='" + shiftap + "'");     // take current shift from monthly
                                    // Replaces shiftap with the code exactly as stored in
                                    // mst_shift, so that form is what gets saved as ShiftAttended.
                                    shiftap = ddt2[0]["Shiftcode"].ToString();
                                }
                                catch (Exception)
                                {
                                    ddt2 = dt2.Select("Shiftcode='" + dt2.Rows[0]["Shiftcode"].ToString() + "'");
                                }
                            }
                        }
                        int currentday = 0;
                        // Auto-shift employees get a shift chosen each day from the shift ids
                        // listed in Auto_Shifts, based on the first punch time, instead of the
                        // shift in the register.
                        if (dtleavecode.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                        {
                            // ShiftIdList turns Auto_Shifts into a plain numeric list. A
                            // non-numeric entry makes it throw outside any inner try, so the whole
                            // call returns 0.
                            dt2 = Database.ExecuteTextDataTable(con,
                            "select * from mst_shift where ShiftId  in(" + ShiftIdList(dtleavecode.Rows[0]["Auto_Shifts"].ToString()) + ")");
                            // The first auto shift is the default choice, and it stands if the
                            // matching below fails. An empty query result throws on Rows[0] here
                            // and ends the call with 0.
                            ddt2 = dt2.Select("Shiftcode='" + dt2.Rows[0]["Shiftcode"].ToString() + "'");
                            // 1)Prepare the ShiftSlots
                            int[] shiftslotin = new int[dt2.Rows.Count];  // how many shifts in this shiftpatten like  (AUTOSHIFT,ASH,ANS)
                            // shiftslotin[j] is the start of dt2 row j in minutes after midnight,
                            // so an index found in the array maps straight back to a dt2 row. A
                            // start of 08:00 gives 480; a start of 14:30 gives 870.
                            for (int j1 = 0; j1 <= dt2.Rows.Count - 1; j1++)
                            {
                                // The margins and slots read FmtTime's result with TimeSpan.Parse
                                // or fixed substrings, so it has to come back in HH:mm form.
                                string tempday = CommonFunctions.FmtTime(dt2.Rows[j1]["StartTime"].ToString());
                                shiftslotin[j1] = TimeSpan.Parse(tempday).Hours * 60 + TimeSpan.Parse(tempday).Minutes;   // eg (08:00  to mints)
                            }
                            // 2)Get previous Day out
                            DateTime lastdatets = new DateTime();
                            // The day before edate. It is only queried when this is the first row
                            // of the range.
                            lastdatets = edate;
                            lastdatets = lastdatets.AddDays(-1);
                            DataTable dtndt = null;
                            string lastdtdateti = "";
                            // For the first day, the previous out comes from the database. For
                            // later days, it comes from the previous dt8 row as loaded before the
                            // loop: dt8 is never refreshed, and the updates for those days are
                            // still waiting in PrepareDuty.
                            if (k == 0)
                            {
                                dtndt = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + lastdatets.ToString("yyyyMMdd") + "'  and  Empid=" + dtleavecode.Rows[0]["Empid"].ToString());
                                // Fixing the seconds at 59 moves the cut-off to the end of that
                                // minute, so an Out2 of 18:05 excludes every punch up to 18:05:59.
                                // min(Out2) is DBNull when that day has no row or no out.
                                if (dtndt.Rows[0]["Out2"] != DBNull.Value) lastdtdateti = DateTime.Parse(dtndt.Rows[0]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                            else
                            {
                                // Reads the previous row's Out2 as it was stored before this run
                                // started, not the value computed for it in this loop.
                                if (dt8.Rows[k - 1]["Out2"] != DBNull.Value) lastdtdateti = DateTime.Parse(dt8.Rows[k - 1]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                            DataTable dtff = null;
                            // A formatted cut-off is much longer than 10 characters, so this test
                            // only checks whether a previous out was found.
                            if (lastdtdateti.Length > 10)
                            {
                                try
                                {
                                    // shiftfltr is set before the query runs. It stays set even if
                                    // the query fails and the unfiltered fallback below is used.
                                    shiftfltr = "and  punchdatetime>  '" + lastdtdateti + "'";
                                    // Finds the earliest punch on edate after the previous day's
                                    // last out, as HH:mm text from CONVERT style 108. This keeps a
                                    // night shift's out punch from being taken as today's first
                                    // in.
                                    dtff = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and  convert(char(10),punchdatetime,112) ='" + edate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + lastdtdateti + "'");
                                }
                                catch (Exception)
                                {
                                    // The fallback query finds the earliest punch of the calendar
                                    // day without the cut-off.
                                    dtff = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + edate.Date.ToString("yyyyMMdd") + "'");
                                }
                            }
                            else
                            {
                                dtff = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and convert(char(10),punchdatetime,112) ='" + edate.Date.ToString("yyyyMMdd") + "'");
                            }

                            // get first in punch
                            if (dtff.Rows.Count > 0 && dtff.Rows[0]["intime"].ToString().Length > 1)
                            {
                                // currentday stays 0 when no punch is found, so ClosestTo is then
                                // asked about minute 0.
                                currentday = TimeSpan.Parse(dtff.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(dtff.Rows[0]["intime"].ToString()).Minutes;
                            }
                            try
                            {
                                // On an OFF day, shiftap stays OFF and only the shift row used for
                                // times changes, so the day is still handled as a weekly off
                                // below.
                                if (shiftap.Trim() == "OFF")
                                {
                                    // ClosestTo's result is mapped back with Array.IndexOf, which
                                    // returns the first slot holding that value. Two auto shifts
                                    // with the same start therefore resolve to the one read first.
                                    // A value not in the array gives -1; Rows[-1] then throws, and
                                    // the outer catch keeps the default choice.
                                    int closest2 = ClosestTo(shiftslotin, currentday);
                                    int ind2 = Array.IndexOf(shiftslotin, closest2);
                                    string offshift = dt2.Rows[ind2]["ShiftCode"].ToString();
                                    ddt2 = dt2.Select("Shiftcode='" + offshift + "'");
                                }
                                else
                                {
                                    try
                                    {
                                        // On a working day, the matched shift supplies the times
                                        // and replaces the saved ShiftAttended code. dt2 is
                                        // narrowed to that shift, so later reads of dt2.Rows[0]
                                        // use it.
                                        int closest = ClosestTo(shiftslotin, currentday);  // Present Shift
                                        int ind = Array.IndexOf(shiftslotin, closest);
                                        string matchingshift = dt2.Rows[ind]["ShiftCode"].ToString();
                                        dt2 = ShiftDetails.Select("Shiftcode='" + matchingshift + "'").CopyToDataTable();
                                        shiftap = matchingshift.Trim();
                                        ddt2 = dt2.Select("Shiftcode='" + matchingshift + "'");
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback uses the assigned shift and looks up the
                                        // register's code in it. If that code is not one of the
                                        // assigned shift's rows, ddt2 is empty and the read of
                                        // ddt2[0] below throws, ending the call with 0.
                                        dt2 = ShiftDetails.Select("ShiftId=" + dtleavecode.Rows[0]["ShiftId"].ToString().Trim()).CopyToDataTable();
                                        ddt2 = dt2.Select("Shiftcode='" + shiftap + "'");
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // no Auto Shift prepare
                            DateTime lastdatets = new DateTime();
                            // Non-auto employees only need the previous-out cut-off in shiftfltr.
                            // It is found the same way: from the database on the first day, from
                            // the prior dt8 row afterwards.
                            lastdatets = edate;
                            lastdatets = lastdatets.AddDays(-1);
                            DataTable dtndt = null;
                            string lastdtdateti = "";
                            if (k == 0)
                            {
                                dtndt = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + lastdatets.ToString("yyyyMMdd") + "'  and  Empid=" + dtleavecode.Rows[0]["Empid"].ToString());
                                if (dtndt.Rows[0]["Out2"] != DBNull.Value) lastdtdateti = DateTime.Parse(dtndt.Rows[0]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                            else
                            {
                                if (dt8.Rows[k - 1]["Out2"] != DBNull.Value) lastdtdateti = DateTime.Parse(dt8.Rows[k - 1]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                            if (lastdtdateti.Length > 10)
                            {
                                shiftfltr = "and  punchdatetime>  '" + lastdtdateti + "'";
                            }
                        }

                        if (dt2.Rows.Count > 0)
                        {
                            // Copies the chosen shift's duplicate-punch window into the employee
                            // row, so the de-duplication and single-out checks below use this
                            // day's shift. The change stays in memory.
                            dtleavecode.Rows[0]["DuplidatePunchMin"] = ddt2[0]["DuplidatePunchMin"].ToString();
                            // Substring(0,2) of FmtTime's margin text is read as hours and
                            // Substring(3,2) as minutes, for both the early-coming and late-going
                            // margins.
                            string temp = CommonFunctions.FmtTime(ddt2[0]["StartTime"].ToString());
                            string tempdate = edate.Date.ToString("yyyy-MM-dd") + " " + temp.ToString();
                            // cs opens the punch window at the shift start minus MaxEarlyComming.
                            // A 09:00 start with a 02:30 margin gives 06:30 on edate.
                            cs = DateTime.Parse(tempdate);
                            Begun = tempdate;

                            temp = CommonFunctions.FmtTime(ddt2[0]["MaxEarlyComming"].ToString());
                            // Hours and minutes are subtracted separately; with 02:30 the start
                            // moves back 2 hours and then 30 minutes.
                            cs = cs.AddHours(-double.Parse(temp.ToString().Trim().Substring(0, 2)));
                            cs = cs.AddMinutes(-double.Parse(temp.ToString().Trim().Substring(3, 2)));

                            temp = CommonFunctions.FmtTime(ddt2[0]["EndTime"].ToString());
                            tempdate = edate.Date.ToString("yyyy-MM-dd") + " " + temp.ToString();
                            // ct first holds the shift end on edate. Begun and concludedat keep
                            // the start and end without margins, for the status and overtime
                            // calculations.
                            ct = DateTime.Parse(tempdate);
                            // concluded ends on time next day (like, 6.00 AM after overnight shift)
                            if (decimal.Parse(ddt2[0]["EndTime"].ToString()) < decimal.Parse(ddt2[0]["StartTime"].ToString()))
                            {
                                // The raw start and end columns are compared as numbers. An end
                                // below the start means an overnight shift, so the end moves to
                                // the next day: a start of 22 and an end of 6 give concludedat at
                                // 06:00 the following morning.
                                ct = ct.AddDays(1);
                            }
                            concludedat = ct.ToString("yyyy-MM-dd HH:mm:ss");

                            // ct closes the window at the shift end plus MaxLateGoing: an 18:00
                            // end with a 03:00 margin gives 21:00.
                            temp = CommonFunctions.FmtTime(ddt2[0]["MaxLateGoing"].ToString());
                            ct = ct.AddHours(double.Parse(temp.ToString().Trim().Substring(0, 2)));
                            ct = ct.AddMinutes(double.Parse(temp.ToString().Trim().Substring(3, 2)));
                            // If ct ended up before cs, one more day is added so the window never
                            // runs backwards.
                            if (ct < cs)
                            {
                                ct = ct.AddDays(1);
                            }

                            // The first break's start and end on edate. An end earlier than the
                            // start is moved to the next day just below.
                            temp = CommonFunctions.FmtTime(ddt2[0]["Break1Begun"].ToString());
                            lhb = edate.Date.ToString("yyyy-MM-dd") + " " + temp.ToString();

                            temp = CommonFunctions.FmtTime(ddt2[0]["Break1End"].ToString());
                            lhbTo = edate.Date.ToString("yyyy-MM-dd") + " " + temp.ToString();

                            // A break from 23:30 to 00:30 has its end moved to the next day, so
                            // its length below comes out as 60 rather than negative.
                            if (decimal.Parse(ddt2[0]["Break1End"].ToString()) < decimal.Parse(ddt2[0]["Break1Begun"].ToString()))
                            {
                                DateTime breakEnd = DateTime.Parse(lhbTo);
                                breakEnd = breakEnd.AddDays(1);
                                lhbTo = breakEnd.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            // Planned break length in minutes: 13:00 to 13:45 gives 45.
                            // tmprunbreak keeps this value, because HoursWorkdur is later reused
                            // for the break actually taken.
                            HoursWorkdur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lhb), DateTime.Parse(lhbTo), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            tmprunbreak = HoursWorkdur;

                            // GetTotMin's minute counts of both break durations are added. This
                            // sum is the minimum break deducted when a taken break is shorter.
                            excpLunchHours = CommonFunctions.GetTotMin(ddt2[0]["Break1Duration"].ToString().Trim());
                            excpLunchHours += CommonFunctions.GetTotMin(ddt2[0]["Break2Duration"].ToString().Trim());

                            // Planned shift length: 09:00 to 18:00 gives 540, and 22:00 to 06:00
                            // the next day gives 480.
                            HoursPresent = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Begun), DateTime.Parse(concludedat), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        }

                        // prepare  Datetime filters (from-todate)
                        DataTable dtempmst1 = null;
                        // Both branches send the same query. An aggregate without GROUP BY always
                        // returns one row, so Rows[0] below exists, and its intime is NULL when
                        // the window holds no punch.
                        if (dtleavecode.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                        {
                            // Takes the min and max punch inside [cs, ct], after the previous-out
                            // cut-off. The lowest raw punch id of the window is also returned and
                            // kept for photo links in alerts.
                            dtempmst1 = Database.ExecuteTextDataTable(con, "select min(Tran_MachineRawPunchid) as Tran_MachineRawPunchin,max(Tran_MachineRawPunchid) as Tran_MachineRawPunchout,  min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime between '" + cs.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ct.ToString("MMM dd yyyy HH:mm:ss") + "'  " + shiftfltr + "");
                        }
                        else
                        {
                            dtempmst1 = Database.ExecuteTextDataTable(con, "select min(Tran_MachineRawPunchid) as Tran_MachineRawPunchin,max(Tran_MachineRawPunchid) as Tran_MachineRawPunchout,   min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + cs.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ct.ToString("MMM dd yyyy HH:mm:ss") + "'  " + shiftfltr + "");
                        }

                        // store all punches of the day
                        try
                        {
                            // Writing the literal NULL into each column clears it in SQL.
                            string tempmanin = "NULL";
                            datasallpunchs = "";
                            // Clears all 16 punch columns immediately for every day, outside the
                            // batch, so a day that no longer has punches shows none.
                            string st21 = "Update Tran_Attendance Set Punch1=" + tempmanin + ",Punch2=" + tempmanin + " ,Punch3=" + tempmanin + " ,Punch4=" + tempmanin + ",Punch5=" + tempmanin + " ,Punch6=" + tempmanin + ",Punch7=" + tempmanin + ",Punch8=" + tempmanin + "  ,Punch9=" + tempmanin + ",Punch10=" + tempmanin + " ,Punch11=" + tempmanin + " ,Punch12=" + tempmanin + " ,Punch13=" + tempmanin + ",Punch14=" + tempmanin + " ,Punch15=" + tempmanin + " ,Punch16=" + tempmanin + "        where RowId=" + dt8.Rows[k]["RowId"] + "";
                            Database.ExecuteText(con, st21);
                            // The punch columns are only refilled when the window holds at least
                            // one punch.
                            if (dtempmst1.Rows[0]["intime"] != DBNull.Value)
                            {
                                try
                                {
                                    // The lowest punch id of the window, used only in the alert
                                    // photo paths.
                                    inPunchId = dtempmst1.Rows[0]["Tran_MachineRawPunchin"].ToString();
                                }
                                catch (Exception)
                                {
                                }

                                // Lists the punches for the display columns, using the same window
                                // and cut-off as the min/max query, in time order.
                                DataTable dmin12 = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + cs.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ct.ToString("MMM dd yyyy HH:mm:ss") + "'  " + shiftfltr + " order by  punchdatetime");
                                string tempupdate1 = "";
                                // Removes each punch that comes less than DuplidatePunchMin after
                                // the kept punch before it. After a removal, jx steps back so the
                                // same kept punch is compared with its new neighbour, and the loop
                                // bound is re-read each pass. With a 5-minute window, 09:00,
                                // 09:02, 09:04 and 18:00 become 09:00 and 18:00. Gaps are computed
                                // on minutes of the day, so a pair across midnight gives a
                                // negative gap and is kept.
                                if (dmin12.Rows.Count > 0)
                                {
                                    //remove duplicate punches
                                    for (int jx = 0; jx < dmin12.Rows.Count - 1; jx++)
                                    {
                                        try
                                        {
                                            string sdmin4 = "";
                                            try
                                            {
                                                // The setting is stored with a dot, so 00.05 becomes
                                                // 00:05 for TimeSpan.Parse. The 00:01 default is
                                                // used only when reading the cell throws; an empty
                                                // cell makes TimeSpan.Parse throw instead, and that
                                                // pair is left as it is.
                                                sdmin4 = dtleavecode.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                sdmin4 = "00:01";
                                            }
                                            // Only the time of day of each punch is compared; its
                                            // date is dropped.
                                            TimeSpan tin4 = TimeSpan.Parse(DateTime.Parse(dmin12.Rows[jx]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan tin5 = TimeSpan.Parse(DateTime.Parse(dmin12.Rows[jx + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan tin6 = TimeSpan.Parse(sdmin4);
                                            int min2 = tin6.Hours * 60 + tin6.Minutes;
                                            int firstMinutes = tin4.Hours * 60 + tin4.Minutes;
                                            int nextMinutes = tin5.Hours * 60 + tin5.Minutes;
                                            // A gap of 0 counts as a duplicate; a negative gap
                                            // does not.
                                            if (nextMinutes - firstMinutes < min2 && nextMinutes - firstMinutes > -1)
                                            {
                                                DataRow tep4 = dmin12.Rows[jx + 1];
                                                dmin12.Rows.Remove(tep4);
                                                dmin12.AcceptChanges();
                                                jx = jx - 1;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    // copy all punches into the punch columns
                                    string st56 = " Update Tran_Attendance Set ";
                                    // datasallpunchs lists every kept punch as HH:mm separated by
                                    // spaces, including any beyond 16. The columns take at most
                                    // 16.
                                    for (int jx = 0; jx <= dmin12.Rows.Count - 1; jx++)
                                    {
                                        datasallpunchs = datasallpunchs + DateTime.Parse(dmin12.Rows[jx]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                        // With more than 16 punches, the first 15 fill punch1 to
                                        // punch15 and the last punch of the day goes to punch16.
                                        // So 20 punches store punches 1 to 15 and punch 20; the
                                        // middle ones appear only in allpunchs.
                                        if (dmin12.Rows.Count > 16)
                                        {
                                            if (jx < 15)
                                            {
                                                st56 = st56 + " punch" + (jx + 1) + "='" + DateTime.Parse(dmin12.Rows[jx]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                            }
                                            else if (jx == 15)
                                            {
                                                st56 = st56 + " punch" + (jx + 1) + "='" + DateTime.Parse(dmin12.Rows[dmin12.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                            }
                                        }
                                        else
                                        {
                                            // table has 16 punch columns
                                            if (jx < 16)
                                            {
                                                st56 = st56 + " punch" + (jx + 1) + "='" + DateTime.Parse(dmin12.Rows[jx]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                            }
                                        }
                                    }
                                    // Drops the trailing comma left by the loop before adding the
                                    // row filter.
                                    tempupdate1 = st56.Remove(st56.Length - 1, 1) + "  where RowId=" + dt8.Rows[k]["RowId"] + "  ";
                                    tempupdate1 += " ";
                                }
                                // Any failure here, including a bad date in a punch, is swallowed,
                                // and processing goes on with the in and out step.
                                Database.ExecuteText(con, tempupdate1);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // first IN arrange
                        if (dtempmst1.Rows[0]["intime"] != DBNull.Value)
                        {
                            // in1 is the earliest punch in the window, with seconds. A latest
                            // punch that differs from it becomes out1, unless it falls within the
                            // duplicate window.
                            in1 = DateTime.Parse(dtempmst1.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                            // Equal min and max means a single punch, which is marked Mis Punch
                            // with no out.
                            if (DateTime.Parse(dtempmst1.Rows[0]["intime"].ToString()) != DateTime.Parse(dtempmst1.Rows[0]["outtime"].ToString()))
                            {
                                out1 = DateTime.Parse(dtempmst1.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                                TimeSpan tsIn = TimeSpan.Parse(in1.Substring(11, 5));
                                TimeSpan tsOut = TimeSpan.Parse(out1.Substring(11, 5));
                                // The duplicate test only runs when the out's time of day is not
                                // earlier than the in's. With a 5-minute window, an in at 09:00
                                // and an out at 09:03 are 3 minutes apart, which is at most 5, so
                                // the out is dropped. An out past midnight skips the test and is
                                // kept.
                                if (tsOut >= tsIn)
                                {
                                    string tempmin3 = dtleavecode.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                    TimeSpan tin32 = TimeSpan.Parse(tempmin3);
                                    int min = tin32.Hours * 60 + tin32.Minutes;
                                    int total = tsIn.Hours * 60 + tsIn.Minutes;
                                    int total1 = tsOut.Hours * 60 + tsOut.Minutes;  // duplicate punch ? than remove
                                    if (total1 - total <= min)
                                    {
                                        out1 = "null";
                                        CauseofShortfall = "Mis Punch";
                                    }
                                }
                            }
                            else
                            {
                                out1 = "null";
                                CauseofShortfall = "Mis Punch";
                            }
                        }

                        // only in and first out, move it to final out
                        if (out2 == "null" && out1 != "null" && in2 == "null")
                        {
                            // in2 and out2 are still null here, so any out1 that survived becomes
                            // the final out2 and out1 is cleared.
                            out2 = out1;
                            out1 = "null";
                        }

                        ////////////Hours calculation /////////////////
                        int lnworkdur = 0;
                        // sht1 is the chosen shift's WorkHrCalc. 1 sums punch pairs, 2 takes in to
                        // out, and 3 takes in to out less the planned break. Any other value
                        // leaves HoursWorked at 0 unless an OFF or holiday rule recomputes it. All
                        // four branches read the same ddt2 column.
                        string sht1 = "";
                        if (dtleavecode.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                        {
                            if (shiftap.Trim() == "OFF")
                            {
                                if (dt2.Rows.Count > 0)
                                {
                                    sht1 = ddt2[0]["WorkHrCalc"].ToString();
                                }
                            }
                            else
                            {
                                if (dt2.Rows.Count > 0)
                                {
                                    sht1 = ddt2[0]["WorkHrCalc"].ToString();
                                }
                            }
                        }
                        else
                        {
                            if (shiftap.Trim() == "OFF")
                            {
                                if (dt2.Rows.Count > 0)
                                {
                                    sht1 = ddt2[0]["WorkHrCalc"].ToString();
                                }
                            }
                            else
                            {
                                if (dt2.Rows.Count > 0)
                                {
                                    sht1 = ddt2[0]["WorkHrCalc"].ToString();
                                }
                            }
                        }

                        // RequiredPunch 0 or 1 fills in absent punches from the shift. A day with
                        // no punch becomes a full shift from Begun to concludedat. A lone punch
                        // after the shift end becomes the out, with the shift start as the in; a
                        // lone punch before the end gets the shift end as its out. For a 09:00 to
                        // 18:00 shift, a single 19:30 punch gives in 09:00 and out 19:30.
                        if ((dtleavecode.Rows[0]["Requiredpunch"].ToString().Trim().Equals("0")) || (dtleavecode.Rows[0]["Requiredpunch"].ToString().Trim().Equals("1")))
                        {
                            if (in1 == "null") { in1 = Begun; out2 = concludedat; }
                            if (in1 != "null" && out2 == "null")
                            {
                                if (DateTime.Parse(in1) > DateTime.Parse(concludedat))
                                {
                                    out2 = in1;
                                    in1 = Begun;
                                }
                                else
                                {
                                    out2 = concludedat;
                                }
                            }
                        }
                        if (sht1 == "1")
                        {
                            // sum of every in/out pair
                            try
                            {
                                long spangye = 0;
                                // This list is read within [cs, ct] only, without the previous-out
                                // cut-off. The left(...,16) conversion truncates each punch to the
                                // minute.
                                DataTable dtpunches = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and punchdatetime between '" + cs.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + ct.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ");
                                if (dtpunches.Rows.Count > 0)
                                {
                                    // At least two punches are needed to form a pair; with one,
                                    // HoursWorked stays 0.
                                    if (dtpunches.Rows.Count >= 2)
                                    {
                                        //remove duplicate punches
                                        for (int jx = 0; jx < dtpunches.Rows.Count - 1; jx++)
                                        {
                                            try
                                            {
                                                string duplidatepunchdefine = "";
                                                try
                                                {
                                                    // This removal reads the window from dt2's first
                                                    // row. That is the chosen shift when dt2 was
                                                    // narrowed, and otherwise the first row of the
                                                    // assigned or auto-shift table.
                                                    duplidatepunchdefine = dt2.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                                }
                                                catch (Exception)
                                                {
                                                    duplidatepunchdefine = "00:01";
                                                }
                                                TimeSpan tin4 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[jx]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                                TimeSpan tin5 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[jx + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                                TimeSpan tin6 = TimeSpan.Parse(duplidatepunchdefine);
                                                int min2 = tin6.Hours * 60 + tin6.Minutes;
                                                int firstMinutes = tin4.Hours * 60 + tin4.Minutes;
                                                int nextMinutes = tin5.Hours * 60 + tin5.Minutes;
                                                if (nextMinutes - firstMinutes < min2 && nextMinutes - firstMinutes > -1)
                                                {
                                                    DataRow tep4 = dtpunches.Rows[jx + 1];
                                                    dtpunches.Rows.Remove(tep4);
                                                    dtpunches.AcceptChanges();
                                                    jx = jx - 1;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        // Pairs are taken in order as in and out: punches 1 and 2,
                                        // then 3 and 4, and so on. A trailing odd punch adds
                                        // nothing. Punches at 09:00, 13:00, 14:00 and 18:00 give
                                        // 240 plus 240, so 480 minutes. A pair closer than the
                                        // duplicate window still adds its minutes, but the loop
                                        // then skips one more punch, shifting every pairing after
                                        // it.
                                        for (int i1 = 0; i1 < dtpunches.Rows.Count - 1; i1 += 2)
                                        {
                                            string duplidatepunchdefine1 = "";
                                            try
                                            {
                                                duplidatepunchdefine1 = dt2.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                duplidatepunchdefine1 = "00:01";
                                            }
                                            TimeSpan sin1 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[i1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan sout1 = TimeSpan.Parse(DateTime.Parse(dtpunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan sdefinedmins = TimeSpan.Parse(duplidatepunchdefine1);
                                            int defmins = sdefinedmins.Hours * 60 + sdefinedmins.Minutes;
                                            int definmins = sin1.Hours * 60 + sin1.Minutes;
                                            int defoutmins = sout1.Hours * 60 + sout1.Minutes;
                                            if (defoutmins - definmins < defmins && defoutmins - definmins > 0)
                                            {
                                                spangye = spangye + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dtpunches.Rows[i1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dtpunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                                i1 = i1 + 1;
                                            }
                                            else
                                            {
                                                spangye = spangye + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dtpunches.Rows[i1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dtpunches.Rows[i1 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            }
                                        }
                                    }
                                }
                                // lnworkdur is still 0 at this point, so HoursWorked is just the
                                // summed pairs. A failure anywhere in this block leaves
                                // HoursWorked at 0.
                                HoursWorked = spangye;
                                HoursWorked += lnworkdur;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // In to out less the planned break. In 09:00 and out 18:00 with a 13:00 to
                        // 14:00 break give 540 minus 60, so 480. With no out, or an in that does
                        // not parse, HoursWorked stays 0.
                        if (sht1 == "3")
                        {
                            if (out2 != "null")
                            {
                                try
                                {
                                    HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // Only the HH:mm of the break is used. A break ending after midnight
                            // therefore gives a negative length, and the lnworkdur > 0 check then
                            // subtracts nothing. A break longer than the time worked is not
                            // subtracted either.
                            TimeSpan breakStart = TimeSpan.Parse(lhb.Substring(11, 5));
                            TimeSpan breakStop = TimeSpan.Parse(lhbTo.Substring(11, 5));
                            TimeSpan ts3 = breakStop.Subtract(breakStart);
                            lnworkdur = ts3.Hours * 60 + ts3.Minutes;
                            if (HoursWorked > lnworkdur && lnworkdur > 0)
                            {
                                HoursWorked = HoursWorked - lnworkdur;   // worked minus defined break
                            }
                        }
                        // Gross minutes from in to out, with no break deducted.
                        if (sht1 == "2")
                        {
                            if (out2 != "null")
                            {
                                try
                                {
                                    HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // An OFF day is a weekly off (WO), unless there is an in punch, which
                        // makes it POW. In that case the worked minutes are recomputed as gross in
                        // to out, whatever WorkHrCalc says.
                        if (shiftap == "OFF")
                        {
                            // Sunday OFF  Or Defined week shift
                            WOvalue = 1;
                            Status = "WO";
                            if (in1 != "null")
                            {
                                Status = "POW";
                                if (out2 != "null")
                                {
                                    HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    // When a break punch pair exists, the longer of the taken
                                    // break (out1 to in2) and the planned break minutes is
                                    // subtracted.
                                    if (in2 != "null")
                                    {
                                        HoursWorkdur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (HoursWorkdur < excpLunchHours)
                                        {
                                            HoursWorkdur = excpLunchHours;
                                        }
                                        HoursWorked -= HoursWorkdur;
                                    }
                                }
                            }
                        }
                        else if (in1 != "null")
                        {
                            // Not OFF (Present,absent,leaves)
                            if (in1 != "null" && out2 == "null")
                            {
                                // Missed punch
                                EarlyArrival = 0;
                                // A single-punch day starts as present, and the punch is measured
                                // against Begun. A positive gap means it came before the start: an
                                // 08:40 punch for a 09:00 start gives EarlyArrival 20. A 09:25
                                // punch gives -25, and 25 counts as LateArrival only if it is
                                // above the LateHour grace from GetTotMin.
                                Status = "P";
                                PresentValue = 1.0;
                                long lnExcLunchHours = 0;
                                if (shiftap != "IGN" && shiftap != "OFF")
                                {
                                    lnExcLunchHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(Begun), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                    // if punch before and after shift
                                    if (lnExcLunchHours > 0)
                                    {
                                        EarlyArrival = lnExcLunchHours;
                                    }
                                    else if (Math.Abs(lnExcLunchHours) > CommonFunctions.GetTotMin(dtleavecode.Rows[0]["LateHour"].ToString()))
                                    {
                                        LateArrival = Math.Abs(lnExcLunchHours);
                                    }
                                }
                            }
                            // Both in and out exist. EarlyArrival is the number of minutes the in
                            // came before Begun; lateness is settled further down.
                            if (out2 != "null" && in1 != "null")
                            {
                                long lnEarlyArrival = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(Begun), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (lnEarlyArrival > 0)
                                {
                                    EarlyArrival = lnEarlyArrival;
                                }
                                // Lunch
                                if (in2 != "null")
                                {
                                    // A break punch pair subtracts the longer of the taken and
                                    // planned break. Without it, HoursWorked stays as computed by
                                    // the WorkHrCalc step.
                                    HoursWorkdur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (HoursWorkdur < excpLunchHours)
                                    {
                                        HoursWorkdur = excpLunchHours;
                                    }
                                    HoursWorked -= HoursWorkdur;
                                }
                                else if (out2 != "null" && lhbTo != "null")
                                {
                                    if (DateTime.Parse(out2) < DateTime.Parse(lhbTo))
                                    {
                                        HoursWorked = HoursWorked;  // Early Going
                                    }
                                    else
                                    {
                                        HoursWorked = HoursWorked;  // Late Going
                                    }
                                }
                                else
                                {
                                    // Both in out are there
                                    HoursWorked = HoursWorked;
                                    HoursWorked = HoursWorked;
                                }
                            }
                            try
                            {
                                // The threshold settings are stored with a dot, so 08.00 becomes
                                // 08:00 before TimeSpan.Parse. The half-day figure is also read
                                // from HalfDayAbsentHour, so halfDayMinutes equals absentMinutes.
                                // A value that does not parse leaves Status as set above.
                                string presentDuration = dtleavecode.Rows[0]["PresentDuration"].ToString();
                                string halfDayWorkHour = dtleavecode.Rows[0]["HalfDayWorkHour"].ToString();
                                string halfDayAbsentHour = dtleavecode.Rows[0]["HalfDayAbsentHour"].ToString();
                                halfDayWorkHour = halfDayAbsentHour;
                                halfDayWorkHour = halfDayWorkHour.Replace(".", ":");
                                halfDayAbsentHour = halfDayAbsentHour.Replace(".", ":");
                                presentDuration = presentDuration.Replace(".", ":");
                                TimeSpan halfDaySpan = TimeSpan.Parse(halfDayWorkHour);
                                int absentMinutes = 0;
                                TimeSpan absentSpan = TimeSpan.Parse(halfDayAbsentHour);
                                absentMinutes = absentSpan.Hours * 60 + absentSpan.Minutes;
                                int halfDayMinutes = halfDaySpan.Hours * 60 + halfDaySpan.Minutes;
                                TimeSpan presentSpan = TimeSpan.Parse(presentDuration);
                                int presentMinutes = presentSpan.Hours * 60 + presentSpan.Minutes;
                                //////////Present Full Day worked
                                if (HoursWorked >= presentMinutes && shiftap != "OFF")
                                {
                                    // The three tests run in order and the last match wins. With
                                    // PresentDuration 08.00 (480 minutes) and HalfDayAbsentHour
                                    // 04.00 (240 minutes): 500 worked minutes stay P; 300 become
                                    // P/2; 200 become P/2 and then A.
                                    Status = "P";
                                    PresentValue = 1.0;
                                    AbsentValue = 0;
                                }
                                // Half Day worked
                                if (HoursWorked <= presentMinutes && presentMinutes >= halfDayMinutes && halfDayMinutes >= 0 && shiftap != "OFF")
                                {
                                    Status = "P/2";
                                    PresentValue = 0.5;
                                    AbsentValue = 0.5;
                                }
                                // Absent if Worked less than
                                if (HoursWorked < absentMinutes && shiftap != "OFF")
                                {
                                    Status = "A";
                                    PresentValue = 0;
                                    AbsentValue = 1;
                                }
                                if (Status == "A")
                                {
                                    // An absent day clears the cause, so no Mis Punch text from
                                    // the punch step remains.
                                    CauseofShortfall = "";
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // IN But no out - Mis Punch
                            if (in1 != "null" && out2 == "null")
                            {
                                // To Make Absent on single punch
                                if (dtleavecode.Rows[0]["absentonsinglePunch"].ToString() == "1")
                                {
                                    // A lone in punch is treated according to absentonsinglePunch:
                                    // 1 makes the day absent, 2 makes it a half day, and any other
                                    // value makes it a full present day marked MIS. These override
                                    // the duration thresholds above.
                                    PresentValue = 0;
                                    AbsentValue = 1;
                                    Status = "A";
                                    CauseofShortfall = "Due to Single Punch";
                                }
                                else if (dtleavecode.Rows[0]["absentonsinglePunch"].ToString() == "2")
                                {
                                    PresentValue = 0.5;
                                    AbsentValue = 0.5;
                                    Status = "P/2";
                                    CauseofShortfall = "Due to Single Punch";
                                }
                                else
                                {
                                    EarlyArrival = 0;
                                    Status = "P";
                                    CauseofShortfall = "MIS";
                                    AbsentValue = 0;
                                    PresentValue = 1;
                                }
                                // Repeats the early and late measure for the lone punch, except on
                                // IGN days. LateArrival needs more than the LateHour grace, and it
                                // is recomputed again by time of day near the end of the loop.
                                long lnSinglePunch = 0;
                                if (shiftap != "IGN")
                                {
                                    lnSinglePunch = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(Begun), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                    // if punch before and after shift
                                    if (lnSinglePunch > 0)
                                    {
                                        EarlyArrival = lnSinglePunch;
                                    }
                                    else if (Math.Abs(lnSinglePunch) > CommonFunctions.GetTotMin(dtleavecode.Rows[0]["LateHour"].ToString()))
                                    {
                                        LateArrival = Math.Abs(lnSinglePunch);
                                    }
                                }
                            }
                            // IN and OUT
                            else
                            {
                                // Both punches exist. A break punch pair sets the taken break,
                                // raised to at least the planned break minutes, for the lunch
                                // checks below; HoursWorked is not changed here.
                                if (out2 != "null" && in1 != "null")
                                {
                                    if (in2 != "null")
                                    {
                                        HoursWorkdur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (HoursWorkdur < excpLunchHours)
                                        {
                                            HoursWorkdur = excpLunchHours;
                                        }
                                    }
                                    else if (out2 != "null" && lhbTo != "null")
                                    {
                                        if (DateTime.Parse(out2) < DateTime.Parse(lhbTo))
                                        {
                                            HoursWorked = HoursWorked;  // Early Going
                                        }
                                        else
                                        {
                                            HoursWorked = HoursWorked;  // Late Going
                                        }
                                    }
                                    else
                                    {
                                        // Both in out are there
                                        HoursWorked = HoursWorked;
                                    }
                                }
                                // Present Full
                                if (shiftap != "IGN" && HoursWorked >= CommonFunctions.GetTotMin(dtleavecode.Rows[0]["PresentDuration"].ToString()))
                                {
                                    // Full present needs the worked minutes to reach
                                    // PresentDuration on a shift other than IGN. Days short of
                                    // that keep the status from the threshold step, and no lunch,
                                    // lateness, early going or overtime is computed for them here.
                                    // Lunch early and late use the break punches against lhb and
                                    // lhbTo; ExcLunchHours is the part of the taken break beyond
                                    // the planned one.
                                    if (in2 != "null" && out1 != "null" && lhb != "null")
                                    {
                                        long lunchEarly = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(lhb), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (lunchEarly > 0)
                                        {
                                            LunchEarlyDeparture = lunchEarly;
                                        }
                                        long lunchLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lhbTo), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        if (lunchLate > 0)
                                        {
                                            LunchLateArrival = lunchLate;
                                        }
                                        if (HoursWorkdur > tmprunbreak)
                                        {
                                            ExcLunchHours = HoursWorkdur - tmprunbreak;
                                        }
                                    }
                                    // A positive value means the in came before Begun. For a 09:00
                                    // start, an 08:50 in gives EarlyArrival 10, while a 09:20 in
                                    // gives -20, which becomes LateArrival 20 when the grace is
                                    // below 20.
                                    long lateDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(Begun), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lateDiff > 0)
                                    {
                                        EarlyArrival = lateDiff;
                                    }
                                    else if (Math.Abs(lateDiff) > CommonFunctions.GetTotMin(dtleavecode.Rows[0]["latehour"].ToString()))
                                    {
                                        LateArrival = Math.Abs(lateDiff);
                                    }
                                    // A negative value means the out came before concludedat. A
                                    // 17:30 out for an 18:00 end gives -30, which becomes EarlyDep
                                    // 30 if it is above the EarlyHour grace.
                                    long earlyDiff = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(concludedat), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (earlyDiff < 0 && Math.Abs(earlyDiff) > CommonFunctions.GetTotMin(dtleavecode.Rows[0]["EarlyHour"].ToString()))
                                    {
                                        EarlyDep = Math.Abs(earlyDiff);
                                    }
                                    Status = "P";
                                    PresentValue = 1;
                                    // amount11 is the shortfall: planned shift minutes less worked
                                    // minutes less the planned break. A shift of 540 minutes, a
                                    // break of 60 and 420 worked minutes give 60.
                                    long amount11 = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Begun), DateTime.Parse(concludedat), FirstDayOfWeek.System, FirstWeekOfYear.System) - HoursWorked;
                                    if (lhb != "null")
                                    {
                                        amount11 = amount11 - DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lhb), DateTime.Parse(lhbTo), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }

                                    //Half Day Calculation
                                    if (amount11 > 0 && dtleavecode.Rows[0]["HalfDay"].ToString().Trim().ToUpper().Equals("TRUE") && HoursWorked <= CommonFunctions.GetTotMin(dtleavecode.Rows[0]["HalfDayWorkHour"].ToString()) && amount11 > CommonFunctions.GetTotMin(dtleavecode.Rows[0]["HalfDayAbsentHour"].ToString()))
                                    {
                                        // A half day needs the HalfDay flag set to True, worked
                                        // minutes at most HalfDayWorkHour, and a shortfall above
                                        // HalfDayAbsentHour. It then clears early going and total
                                        // loss.
                                        Status = "HLF";
                                        PresentValue = 0.5;
                                        AbsentValue = 0.5;
                                        EarlyDep = 0;
                                        TotalLossHrs = 0;
                                    }
                                    //OverTime Calculation
                                    if (dtleavecode.Rows[0]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        // otFormula 1 counts minutes past the shift end. Formula 2
                                        // counts worked minutes beyond the planned shift length.
                                        // Formula 3 counts early arrival plus minutes past the
                                        // end, less the extra break. A negative result becomes 0,
                                        // and any other formula value leaves OTDuration at 0. With
                                        // formula 1, an 18:00 end and a 19:30 out give 90 minutes;
                                        // an otrate of 120 then gives OTamount 90 × 120 / 60 =
                                        // 180.
                                        if (dtleavecode.Rows[0]["otFormula"].ToString().Trim().Equals("1"))
                                        {
                                            OTDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(concludedat), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                        else if (dtleavecode.Rows[0]["otFormula"].ToString().Trim().Equals("2"))
                                        {
                                            OTDuration = HoursWorked - HoursPresent;
                                        }
                                        else if (dtleavecode.Rows[0]["otFormula"].ToString().Trim().Equals("3"))
                                        {
                                            OTDuration = EarlyArrival + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(concludedat), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System) - ExcLunchHours;
                                        }
                                        if (OTDuration < 0) OTDuration = 0;
                                        OTamount = double.Parse(OTDuration.ToString()) * (double.Parse(dtleavecode.Rows[0]["otrate"].ToString()) / 60);
                                    }
                                }
                            }
                        }
                        string cboshiftstartdate = "";
                        string chkenddate = "";
                        string temppermitfrom = "";
                        string temppermitTo = "";
                        // Shift and lunch times are turned from yyyy-MM-dd HH:mm layout into
                        // quoted MM/dd/yyyy HH:mm by fixed character positions. OFF days store
                        // NULL in all four columns.
                        if (shiftap.Trim() != "OFF")
                        {
                            cboshiftstartdate = Begun.Substring(5, 2) + "/" + Begun.Substring(8, 2) + "/" + Begun.Substring(0, 4) + " " + Begun.Substring(11, 5);
                            chkenddate = concludedat.Substring(5, 2) + "/" + concludedat.Substring(8, 2) + "/" + concludedat.Substring(0, 4) + " " + concludedat.Substring(11, 5);
                            temppermitfrom = lhb.Substring(5, 2) + "/" + lhb.Substring(8, 2) + "/" + lhb.Substring(0, 4) + " " + lhb.Substring(11, 5);
                            temppermitTo = lhbTo.Substring(5, 2) + "/" + lhbTo.Substring(8, 2) + "/" + lhbTo.Substring(0, 4) + " " + lhbTo.Substring(11, 5);
                            cboshiftstartdate = "'" + cboshiftstartdate + "'";
                            chkenddate = "'" + chkenddate + "'";
                            temppermitfrom = "'" + temppermitfrom + "'";
                            temppermitTo = "'" + temppermitTo + "'";
                        }
                        else
                        {
                            cboshiftstartdate = "null";
                            chkenddate = "null";
                            temppermitfrom = "null";
                            temppermitTo = "null";
                        }

                        try
                        {
                            // When twoShiftinaday is 1, the punches between break1From and
                            // break1To give a first and last time. gatePass is the minutes between
                            // them by time of day; a negative result across midnight becomes 0.
                            // These updates run immediately, outside the batch.
                            if (dtleavecode.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                            {
                                dt3 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and punchdatetime Between  '" + break1From.ToString() + "' and '" + break1To.ToString() + "'");
                                if (dt3 != null && dt3.Rows[0]["intime"] != DBNull.Value)
                                {
                                    TimeSpan breakInTime = TimeSpan.Parse(DateTime.Parse(dt3.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                    TimeSpan breakOutTime = TimeSpan.Parse(DateTime.Parse(dt3.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                    int breakInMinutes = breakInTime.Hours * 60 + breakInTime.Minutes;
                                    int breakOutMinutes = breakOutTime.Hours * 60 + breakOutTime.Minutes;
                                    // For example, punches at 13:05 and 13:50 give a gatePass of
                                    // 45.
                                    int gatePass = breakOutMinutes - breakInMinutes;
                                    if (gatePass < 0)
                                    {
                                        gatePass = 0;
                                    }
                                    // A single punch in the range fills only the in columns.
                                    // Otherwise the in and out columns are written by two separate
                                    // updates.
                                    if (dt3.Rows[0]["intime"].ToString() == dt3.Rows[0]["outtime"].ToString())
                                    {
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dt3.Rows[0]["intime"].ToString() + "' ,Break1in='" + break1In.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + gatePass + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                    }
                                    else
                                    {
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dt3.Rows[0]["intime"].ToString() + "',Break1in='" + break1In.ToString("MM/dd/yyyy HH:mm") + "' ,mGatePass='" + gatePass + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + dt3.Rows[0]["outtime"].ToString() + "',Break1Out='" + break1Out.ToString("MM/dd/yyyy HH:mm") + "' , mGatePass='" + gatePass + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                    }
                                }
                            }

                            // The second range works the same way but also applies the
                            // previous-out cut-off. A failure in either range is ignored.
                            if (dtleavecode.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
                            {
                                dtempmst2 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and punchdatetime Between  '" + break2From.ToString("MM/dd/yyyy HH:mm") + "' and '" + break2To.ToString("MM/dd/yyyy HH:mm") + "'  " + shiftfltr + "");
                                if (dtempmst2.Rows[0]["intime"] != DBNull.Value)
                                {
                                    if (dtempmst2.Rows[0]["intime"].ToString() == dtempmst2.Rows[0]["outtime"].ToString())
                                    {
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtempmst2.Rows[0]["intime"].ToString() + "' ,  Break2in='" + break2In.ToString() + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                    }
                                    else
                                    {
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtempmst2.Rows[0]["intime"].ToString() + "' ,  Break2in='" + break2In.ToString() + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                        Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + dtempmst2.Rows[0]["outtime"].ToString() + "' , Break2Out='" + break2Out.ToString() + "' where   RowId=" + dt8.Rows[k]["RowId"]);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        string tin1 = "";
                        string tout1 = "";
                        // in1 and out2 are rewritten as quoted MM/dd/yyyy HH:mm for the final
                        // update, dropping the seconds, or become the text null.
                        if (in1 != "null")
                        {
                            tin1 = in1.Substring(5, 2) + "/" + in1.Substring(8, 2) + "/" +
                                            in1.Substring(0, 4) + " " + in1.Substring(11, 5);
                            tin1 = "'" + tin1 + "'";
                        }
                        else
                        {
                            tin1 = "null";
                        }
                        if (out2 != "null")
                        {
                            tout1 = out2.Substring(5, 2) + "/" + out2.Substring(8, 2) + "/" +
                                            out2.Substring(0, 4) + " " + out2.Substring(11, 5);
                            tout1 = "'" + tout1 + "'";
                        }
                        else
                        {
                            tout1 = "null";
                        }

                        // A real out1 is longer than 5 characters and is quoted; the text null
                        // becomes the SQL NULL keyword.
                        if (out1.Length > 5)
                        {
                            out1 = "'" + out1 + "'";
                        }
                        else
                        {
                            out1 = "null";
                        }

                        // A day with no leave, presence, holiday or weekly-off value counts as a
                        // full absence.
                        if (presentval == 0 && PresentValue == 0 && Holiday_Value == 0 && WOvalue == 0)
                        {
                            AbsentValue = 1;
                        }
                        // TotalLossHrs is summed here, before the time-of-day lateness check
                        // below, so a later change to LateArrival is not reflected in it.
                        TotalLossHrs = LateArrival + EarlyDep + LunchLateArrival + LunchEarlyDeparture;

                        // After quoting, in1, out2, Begun and concludedat start with an
                        // apostrophe. That is why later code reads the date at Substring(1,10) and
                        // the HH:mm at Substring(12,5).
                        if (Begun != "null")
                        {
                            Begun = "'" + Begun + "'";
                        }
                        if (concludedat != "null")
                        {
                            concludedat = "'" + concludedat + "'";
                        }
                        if (lhb != "null")
                        {
                            lhb = "'" + lhb + "'";
                        }
                        if (lhbTo != "null")
                        {
                            lhbTo = "'" + lhbTo + "'";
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
                        // LateArrival is recomputed from the HH:mm of the in and of the shift
                        // start, ignoring dates. For a 09:00 start with LateHour 00.10: a 09:20 in
                        // gives 20, which is above the 10-minute grace, so 20 is kept; a 09:05 in
                        // gives 5 and is cleared to 0. An in at or before the start keeps its
                        // earlier value, which then faces the same grace test.
                        if (in1 != "null")
                        {
                            try
                            {
                                string shiftStart = Begun.Substring(12, 5);
                                string punchIn = in1.Substring(12, 5);
                                string LL = dtleavecode.Rows[0]["LateHour"].ToString().Replace(".", ":");
                                // Comparing times of day alone means an in just after midnight on
                                // a night shift reads as earlier than the start.
                                if (TimeSpan.Parse(punchIn) > TimeSpan.Parse(shiftStart))
                                {
                                    TimeSpan lateSpan = TimeSpan.Parse(punchIn).Subtract(TimeSpan.Parse(shiftStart));
                                    LateArrival = lateSpan.Hours * 60 + lateSpan.Minutes;
                                }
                                int latehours = Convert.ToInt32(LateArrival);
                                TimeSpan graceSpan = TimeSpan.Parse(LL);
                                // The grace in minutes, from LateHour with its dot replaced: 00.15
                                // gives 15.
                                int timeagrace = Convert.ToInt32(graceSpan.Minutes) + graceSpan.Hours * 60;
                                if (latehours > timeagrace)
                                {
                                    TimeSpan lateSpan2 = TimeSpan.Parse(punchIn).Subtract(TimeSpan.Parse(shiftStart));
                                    LateArrival = lateSpan2.Hours * 60 + lateSpan2.Minutes;
                                }
                                else
                                {
                                    LateArrival = 0;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // On OFF days, the late-deduction switch chkativelate decides the result.
                        // A value of 0, or an unreadable one, makes the day WO, with the worked
                        // minutes counted as overtime and overstay. A value of 1 only sets
                        // AbsentValue. Any punch still turns the status into POW.
                        if (shiftap.Trim() == "OFF")
                        {
                            int TempLate = 0;
                            try
                            {
                                try
                                {
                                    // ddt1 holds the policy's deduction settings. A missing row or
                                    // a non-integer value leaves TempLate at 0.
                                    TempLate = int.Parse(ddt1.Rows[0]["chkativelate"].ToString());
                                }
                                catch (Exception)
                                {
                                }
                            }
                            catch (Exception)
                            {
                            }
                            if (TempLate == 0)
                            {
                                LateArrival = 0;
                                EarlyDep = 0;
                                AbsentValue = 1;
                                PresentValue = 0;
                                WOvalue = 1;
                                OTDuration = HoursWorked;
                                OSDuration = HoursWorked;
                                Status = "WO";
                                CauseofShortfall = "Week OFF";
                            }
                            if (TempLate == 1)
                            {
                                AbsentValue = 1;
                            }
                            if (in1 != "null") Status = "POW";
                        }
                        // Runs only when isholiday was 1. dtempmst1 is reused here to hold the
                        // Mst_Holiday rows for this date.
                        if (shiftHoliday == 1)
                        {
                            // to make Mark Holiday update
                            dtempmst1 = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + edate.ToString("yyyyMMdd") + "'");
                            // No holiday row for the date means the day is not a holiday for
                            // anyone.
                            if (dtempmst1.Rows.Count > 0)
                            {
                                try
                                {
                                    // Drops a table named Tempid if it exists; any error, such as
                                    // the table not existing, is ignored.
                                    Database.ExecuteText(con, "Drop Table  Tempid");
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    // LIKE matches substrings, so id 12 also matches lists holding
                                    // 112 or 120; the split and exact comparison below keep only a
                                    // real match. Only the first matching holiday row is checked.
                                    DataTable dt4 = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + dtleavecode.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + edate.ToString("yyyyMMdd") + "'");
                                    if (dt4.Rows.Count > 0)
                                    {
                                        string[] strempgem2 = null;
                                        // Empid in Mst_Holiday is a comma-separated id list. Split
                                        // does not trim, so in a list written as 5, 12 the entry "
                                        // 12" does not equal 12.
                                        strempgem2 = dt4.Rows[0]["empid"].ToString().Split(',');
                                        string stringToFind = dtleavecode.Rows[0]["Empid"].ToString();
                                        // Array.Find returns null when no entry equals the id, so
                                        // the comparison below then fails.
                                        string val = Array.Find(strempgem2, element => element == stringToFind);
                                        // if employee id exist for particular holiday
                                        if (dtempmst1.Rows.Count > 0 && (dtleavecode.Rows[0]["Empid"].ToString().Trim() == val))
                                        {
                                            // ishld is cleared at the start of each day, so it
                                            // stays false when the lookup throws or finds no row.
                                            ishld = true;
                                        }
                                        else
                                        {
                                            ishld = false;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                ishld = false;
                            }

                            // A holiday without punches is HLD with holiday value 1. With an in
                            // punch it becomes POH, and later its worked minutes are counted as
                            // overtime and overstay.
                            if (ishld)
                            {
                                // HLD without punch
                                Holiday_Value = 1.0;
                                AbsentValue = 0;
                                Status = "HLD";
                                CauseofShortfall = "Holiday";
                                // Holiday with Punch
                                if (in1 != "null")
                                {
                                    Holiday_Value = 1.0;
                                    PresentValue = 1.0;
                                    Status = "POH";
                                    CauseofShortfall = "POH";
                                    if (out2 != "null")
                                    {
                                        try
                                        {
                                            HoursWorked = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        // Lunch
                                        if (in2 != "null")
                                        {
                                            HoursWorkdur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            HoursWorked = HoursWorked - HoursWorkdur;
                                            if (dtleavecode.Rows[0]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                            {
                                                OSDuration = HoursWorked;
                                            }
                                            if (dtleavecode.Rows[0]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                            {
                                                OTDuration = HoursWorked;
                                                OTamount = double.Parse(OTDuration.ToString()) * (double.Parse(dtleavecode.Rows[0]["otrate"].ToString()) / 60);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // once ot calc then calc leave
                        DataTable d11 = null;
                        // Same date as edate. Its year bounds the leave search below.
                        DateTime Onlypunchdate4 = DateTime.Parse(dt8.Rows[k]["DateOffice"].ToString());
                        // Only approved leave covering this date is found, including leave that
                        // crosses a year end. Row 0 decides when several overlap.
                        string strpay11 = "select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + edate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + edate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + Onlypunchdate4.Year + "  and  year(Todate)>=" + Onlypunchdate4.Year + "  ANd Empid=" + dtleavecode.Rows[0]["empid"].ToString();
                        d11 = Database.ExecuteTextDataTable(con, strpay11);
                        // Leave overrides the day. Holiday and weekly-off values survive only if
                        // the leave type counts them (Holiday or Weekoff set to True). The
                        // duration checks are separate ifs in the order Full Day, Half Day,
                        // Quarter, Three Fourth, so a later match overrides an earlier one, and
                        // unpaid leave finally forces a full absence. Each match writes LeaveValue
                        // and leaveamount immediately.
                        if (d11.Rows.Count > 0)
                        {
                            // Holiday_Value stays 1 only when the leave type counts holidays and
                            // the day was already found to be a holiday; in every other case it
                            // becomes 0.
                            if (d11.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                            {
                                Holiday_Value = 1;
                            }
                            else
                            {
                                Holiday_Value = 0;
                            }
                            if (d11.Rows[0]["iswo"].ToString() == "True" && WOvalue == 1)
                            {
                                WOvalue = 1;
                            }
                            else
                            {
                                WOvalue = 0;
                            }

                            // Full-day leave: the leave fraction is 1, the day has no present or
                            // absent part, and the status and cause take the leave type code.
                            if (d11.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                            {
                                presentval = 1;
                                AbsentValue = 0;
                                PresentValue = 0;
                                CauseofShortfall = d11.Rows[0]["LTypeCode"].ToString();
                                Status = d11.Rows[0]["LTypeCode"].ToString();
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + SqlText(d11.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dt8.Rows[k]["RowId"].ToString() + "");
                            }
                            // Half-day leave: 0.5 leave plus 0.5 absent when there is no in punch,
                            // or 0.5 present when there is one. The status gets an A- or P- prefix
                            // before the leave type code.
                            if (d11.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                            {
                                presentval = .5;
                                if (in1 == "null")
                                {
                                    AbsentValue = 0.5;
                                    PresentValue = 0;
                                    CauseofShortfall = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                else
                                {
                                    AbsentValue = 0;
                                    PresentValue = 0.5;
                                    CauseofShortfall = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + SqlText(d11.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dt8.Rows[k]["RowId"].ToString() + "");
                            }
                            // Quarter leave: 0.25 leave, with the remaining 0.75 absent or present
                            // depending on whether an in punch exists.
                            if (d11.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                            {
                                if (in1 == "null")
                                {
                                    presentval = 0.25;
                                    AbsentValue = 0.75;
                                    PresentValue = 0;
                                    CauseofShortfall = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                else
                                {
                                    presentval = 0.25;
                                    AbsentValue = 0;
                                    PresentValue = 0.75;
                                    CauseofShortfall = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + presentval + ", leaveamount=" + presentval + ",LeaveCode= '" + SqlText(d11.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dt8.Rows[k]["RowId"].ToString() + "");
                            }
                            // Three-quarter leave: 0.75 leave, with the remaining 0.25 absent or
                            // present.
                            if (d11.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                            {
                                if (in1 == "null")
                                {
                                    presentval = 0.75;
                                    AbsentValue = 0.25;
                                    PresentValue = 0;
                                    CauseofShortfall = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "A-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                else
                                {
                                    presentval = 0.75;
                                    AbsentValue = 0;
                                    PresentValue = 0.25;
                                    CauseofShortfall = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                    Status = "P-" + d11.Rows[0]["LTypeCode"].ToString();
                                }
                                Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + presentval + ",leaveamount=" + presentval + ",LeaveCode= '" + SqlText(d11.Rows[0]["LTypeCode"].ToString()) + "' where RowID=" + dt8.Rows[k]["RowId"].ToString() + "");
                            }
                            // Unpaid leave makes the day absent and zeroes the leave fraction.
                            // LeaveValue in the final update is therefore 0, even though the
                            // immediate update above stored a fraction.
                            if (d11.Rows[0]["Paid"].ToString() == "False")
                            {
                                AbsentValue = 1;
                                PresentValue = 0;
                                presentval = 0;
                                Status = d11.Rows[0]["LTypeCode"].ToString();
                                CauseofShortfall = d11.Rows[0]["LTypeCode"].ToString();
                            }
                        }

                        // A weekly off is kept only if the employee has enough present value in
                        // the seven days ending on edate. The sum reads values already stored in
                        // Tran_Attendance, so days of this run after the first, whose updates are
                        // still waiting in PrepareDuty, count with their old values.
                        if (shiftap.Trim() == "OFF")
                        {
                            // decimal.Parse throws on an empty MinPresentForWO. This line is
                            // outside any inner try, so that ends the call with 0.
                            decimal minPresentsforwo = decimal.Parse(dtleavecode.Rows[0]["MinPresentForWO"].ToString().Trim());
                            DateTime dtcmonth1 = DateTime.Parse(edate.ToString("MM/dd/yyyy"));
                            DateTime dtmonth = dtcmonth1.AddDays(-6);
                            // With MinPresentForWO 4, a stored sum of 4.5 keeps WO (or POW with a
                            // punch), while a sum of 3 makes the day absent.
                            DataTable dt10 = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + dtmonth.ToString("yyyyMMdd") + "' and  '" + dtcmonth1.ToString("yyyyMMdd") + "'  and Empid=" + dtleavecode.Rows[0]["Empid"].ToString());
                            if (dt10.Rows.Count > 0)
                            {
                                if (decimal.Parse(dt10.Rows[0]["total"].ToString()) >= minPresentsforwo)
                                {
                                    CauseofShortfall = "";
                                    AbsentValue = 0;
                                    PresentValue = 0;
                                    WOvalue = 1;
                                    Status = "WO";
                                    if (in1 != "null")
                                    {
                                        Status = "POW";
                                    }
                                }
                                else
                                {
                                    CauseofShortfall = "Due to Max Absent in this Week";
                                    AbsentValue = 1;
                                    PresentValue = 0;
                                    WOvalue = 0;
                                    Status = "A";
                                }
                            }

                            // With AWAasAAA set to True, a weekly off with no punch at all from
                            // the start of the previous day to 23:59 of the next day is made
                            // absent. Any punch in that span keeps it as WO, or POW when overtime
                            // was recorded.
                            if (dtleavecode.Rows[0]["AWAasAAA"].ToString() == "True")
                            {
                                if (shiftap == "OFF")
                                {
                                    DateTime dtabsent = DateTime.Parse(edate.ToString("MM/dd/yyyy"));
                                    dtabsent = dtabsent.AddDays(-1);
                                    DateTime dtabsent2 = DateTime.Parse(edate.ToString("MM/dd/yyyy"));
                                    dtabsent2 = dtabsent2.AddDays(1);

                                    // The span covers three calendar days: 00:00 of the day before
                                    // edate through 23:59 of the day after.
                                    DataTable dt11 = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "'  and  punchdatetime  Between  '" + dtabsent.ToString("MMM dd yyyy HH:mm") + "' and '" + dtabsent2.ToString("MMM dd yyyy 23:59") + "' ");
                                    if (dt11.Rows.Count > 0)
                                    {
                                        if (dt11.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            CauseofShortfall = "Due to Absent Before and after WO";
                                            AbsentValue = 1;
                                            PresentValue = 0;
                                            WOvalue = 0;
                                            Status = "A";
                                        }
                                        else
                                        {
                                            CauseofShortfall = "";
                                            AbsentValue = 0;
                                            PresentValue = 0;
                                            WOvalue = 1;
                                            Status = "WO";
                                            if (OTDuration > 0)
                                            {
                                                Status = "POW";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CauseofShortfall = "Due to Absent Before and after WO";
                                        AbsentValue = 1;
                                        PresentValue = 0;
                                        WOvalue = 0;
                                        Status = "A";
                                    }
                                }
                            }
                        }

                        // Re-applies the leave filter after the weekly-off rules, since those can
                        // set WOvalue back to 1.
                        if (d11 != null && d11.Rows.Count > 0)
                        {
                            if (d11.Rows[0]["isholiday"].ToString() == "True" && Holiday_Value == 1)
                            {
                                Holiday_Value = 1;
                            }
                            else
                            {
                                Holiday_Value = 0;
                            }
                            if (d11.Rows[0]["iswo"].ToString() == "True" && WOvalue == 1)
                            {
                                WOvalue = 1;
                            }
                            else
                            {
                                WOvalue = 0;
                            }
                        }
                        /////////////Absent before and after Holiday should not count Holiday
                        if (dtleavecode.Rows[0]["HLAasAAA"].ToString() == "True")
                        {
                            // When the flag reads True, a holiday with no punch from the previous
                            // day through the next day is made absent. Otherwise it stays HLD, or
                            // POH when overtime was recorded.
                            if (ishld)
                            {
                                DateTime Onlypunchdate1 = DateTime.Parse(edate.ToString("MM/dd/yyyy"));
                                Onlypunchdate1 = Onlypunchdate1.AddDays(-1);
                                DateTime Onlypunchdate2 = DateTime.Parse(edate.ToString("MM/dd/yyyy"));
                                Onlypunchdate2 = Onlypunchdate2.AddDays(1);
                                DataTable dtabsent = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + SqlText(dtleavecode.Rows[0]["CardNo"].ToString()) + "' and  punchdatetime  Between  '" + Onlypunchdate1.ToString("MMM dd yyyy HH:mm") + "' and '" + Onlypunchdate2.ToString("MMM dd yyyy 23:59") + "' ");
                                if (dtabsent.Rows.Count > 0)
                                {
                                    if (dtabsent.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        CauseofShortfall = "Due to Absent Before and after Holiday";
                                        AbsentValue = 1;
                                        PresentValue = 0;
                                        Holiday_Value = 0;
                                        Status = "A";
                                    }
                                    else
                                    {
                                        CauseofShortfall = "";
                                        AbsentValue = 0;
                                        PresentValue = 0;
                                        Status = "HLD";
                                        Holiday_Value = 1;
                                        if (OTDuration > 0)
                                        {
                                            Status = "POH";
                                        }
                                    }
                                }
                                else
                                {
                                    CauseofShortfall = "Due to Absent Before and after Holiday";
                                    PresentValue = 0;
                                    AbsentValue = 1;
                                    Holiday_Value = 0;
                                    Status = "A";
                                }
                            }
                        }
                        // On ordinary days, overtime at or below IgnoreOTSetting is dropped: with
                        // 00:30, 25 minutes become 0 and 40 minutes stay. An unparsable setting
                        // leaves overtime as it is.
                        if (HoursWorked > 0 && WOvalue == 0 && Holiday_Value == 0)
                        {
                            try
                            {
                                TimeSpan IgOT = TimeSpan.Parse(dtleavecode.Rows[0]["IgnoreOTSetting"].ToString());
                                int iotsetting = IgOT.Hours * 60 + IgOT.Minutes;
                                if (OTDuration <= iotsetting)
                                {
                                    OTDuration = 0;
                                    OSDuration = 0;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Work on a holiday counts entirely as overtime and overstay.
                        if (Status == "POH" && HoursWorked > 0)
                        {
                            OTDuration = HoursWorked;
                            OSDuration = HoursWorked;
                        }
                        // Alerts are sent only when process is 1, and only on the channel set in
                        // Sms_Api Active (1, 2 or 3). Failures at any level are swallowed, so the
                        // day's result is still saved.
                        if (process == 1)
                        {
                            byte[] imgData = null; string imgBase64Data = ""; string imgDataURL = "";
                            try
                            {
                                // profilePic is cast to a byte array, encoded as Base64 and turned
                                // into a 25 by 25 thumbnail. Any failure leaves imgDataURL empty.
                                if (!string.IsNullOrEmpty(dtleavecode.Rows[0]["profilePic"].ToString()))
                                {
                                    imgData = (Byte[])(dtleavecode.Rows[0]["profilePic"]);
                                    imgBase64Data = Convert.ToBase64String(imgData, 0, imgData.Length);
                                    imgDataURL = CommonFunctions.CreateThumbnail(imgBase64Data, 25, 25);
                                }
                                else
                                {
                                    imgDataURL = "";
                                }
                            }
                            catch
                            {
                                imgDataURL = "";
                            }
                            try
                            {
                                try
                                {
                                    if (sAPiData1 != null && sAPiData1.Rows.Count > 0)
                                    {
                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1" || sAPiData1.Rows[0]["Active"].ToString().Trim() == "2" || sAPiData1.Rows[0]["Active"].ToString().Trim() == "3")
                                        {
                                            try
                                            {
                                                if (in1 != "null")
                                                {
                                                    // A late alert needs all of the following: latesms1
                                                    // is 0 (no late alert sent for the day yet),
                                                    // LateStat is 1 (late alerts on), there is a late
                                                    // arrival, and Sms3 is 0.
                                                    if (dt8.Rows[k]["latesms1"].ToString() == "0" && sAPiData1.Rows[0]["LateStat"].ToString() == "1" && LateArrival > 0 && dt8.Rows[k]["Sms3"].ToString() == "0")
                                                    {
                                                        string tempapi34 = sAPiData1.Rows[0]["S_Api"].ToString().Trim();

                                                        // Placeholders are filled with string.Replace, which
                                                        // changes every occurrence, so SID, UID, PWD, MSG
                                                        // and MNO are replaced wherever they appear in the
                                                        // S_Api template.
                                                        tempapi34 = tempapi34.Replace("SID", sAPiData1.Rows[0]["SenderID"].ToString().Trim());
                                                        tempapi34 = tempapi34.Replace("UID", sAPiData1.Rows[0]["uname"].ToString().Trim());
                                                        tempapi34 = tempapi34.Replace("PWD", sAPiData1.Rows[0]["pwd"].ToString().Trim());

                                                        string smsbody34 = sAPiData1.Rows[0]["Latesms"].ToString().Trim();
                                                        try
                                                        {
                                                            // With chtemp set to 1, Name# and BodyTemp# are
                                                            // filled only when chktemp has more than one
                                                            // character; otherwise both placeholders stay in the
                                                            // text.
                                                            if (sAPiData1.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                if (chktemp.Length > 1)
                                                                {
                                                                    smsbody34 = smsbody34.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                    smsbody34 = smsbody34.Replace("BodyTemp#", chktemp ?? "");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                smsbody34 = smsbody34.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            smsbody34 = smsbody34.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                        }
                                                        // in1 is quoted at this point, so Substring(1,10) is
                                                        // its yyyy-MM-dd date and Substring(12,5) is its
                                                        // HH:mm.
                                                        smsbody34 = smsbody34.Replace("Date#", " " + in1.Substring(1, 10));
                                                        smsbody34 = smsbody34.Replace("Time#", " " + in1.Substring(12, 5));
                                                        tempapi34 = tempapi34.Replace("MSG", smsbody34);
                                                        tempapi34 = tempapi34.Replace("MNO", dtleavecode.Rows[0]["PhoneNo"].ToString());

                                                        string sImagepath = "";
                                                        try
                                                        {
                                                            // Image# becomes a photo URL built from
                                                            // Database.domainName, the database name from the
                                                            // connection string's Initial Catalog, and the
                                                            // lowest punch id of the window. sImagepath is the
                                                            // matching path under
                                                            // Database.RealtimeAttendancepath, passed with the
                                                            // chat messages.
                                                            if (tempapi34.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                var dbName = connectionStringBuilder.InitialCatalog;
                                                                var domainname = Database.domainName;
                                                                string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                sImagepath = Database.RealtimeAttendancepath + "/" + dbName + "/" + inPunchId + ".jpg";
                                                                tempapi34 = tempapi34.Replace("Image#", " " + AttendImagepath);
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1") //sms
                                                        {
                                                            // An SMS is sent only when the phone number has more
                                                            // than 9 characters. Setting latesms1 in dt8 keeps
                                                            // the in SMS below from also going out for this day
                                                            // in this run.
                                                            if (dtleavecode.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                            {
                                                                SendSms.Late_Sms(tempapi34, "", dt8.Rows[k]["RowId"].ToString(), con, smsbody34);
                                                                dt8.Rows[k]["latesms1"] = "1";
                                                            }
                                                            try
                                                            {
                                                                // Branch admins are users whose Branch_per list,
                                                                // split by dbo.SplitString, contains the employee's
                                                                // BranchId and whose chat key and chat id pass the
                                                                // length checks. Each of them gets the message.
                                                                DataTable telenotadmin23 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                                if (telenotadmin23.Rows.Count > 0)
                                                                {
                                                                    for (int m1 = 0; m1 <= telenotadmin23.Rows.Count - 1; m1++)
                                                                    {
                                                                        SendSms.TelegramSendMessagetoAdmin(dt8.Rows[k]["RowId"].ToString(), con, telenotadmin23.Rows[m1]["TeleGramapi"].ToString(), telenotadmin23.Rows[m1]["chatid"].ToString(), smsbody34, sImagepath, dtleavecode.Rows[0]["empname"].ToString());
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            try
                                                            {
                                                                if (dtleavecode.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                                {
                                                                    SendSms.TelegramSendMessageLate(dt8.Rows[k]["RowId"].ToString(), con, dtleavecode.Rows[0]["TeleGramapi"].ToString(), dtleavecode.Rows[0]["chatid"].ToString(), smsbody34, sImagepath, dtleavecode.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "2") // email
                                                        {
                                                            if (dtleavecode.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                            {
                                                                // The email path marks latesms1 before sending. If
                                                                // sending throws, SMTP columns are added to SMS_API
                                                                // and the flag stays set.
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                SendEmail ss11 = new SendEmail();
                                                                try
                                                                {
                                                                    ss11.sendmail_new(dtleavecode.Rows[0]["EmailAddress"].ToString().Trim(), smsbody34, "In Attendance Of : " + dtleavecode.Rows[0]["Empname"].ToString(), con);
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
                                                        else if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "3") // Admin Panel notification
                                                        {
                                                            // Push path: the employee gets a notification when
                                                            // adminnotification is 1 and type is 1 or 2; both
                                                            // types make the same call. Then every branch user
                                                            // with a device token and adminnotification 1 gets
                                                            // one too. Each send marks latesms1.
                                                            smsbody34 = smsbody34.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            smsbody34 = smsbody34.Replace("Date#", " " + in1.Substring(1, 10));
                                                            smsbody34 = smsbody34.Replace("Time#", " " + in1.Substring(12, 5));
                                                            if (dtleavecode.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody34, dtleavecode.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                }
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody34, dtleavecode.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                }
                                                            }
                                                            DataTable dtbranchuser = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(DeviceToken)>10");
                                                            if (dtbranchuser.Rows.Count > 0)
                                                            {
                                                                for (int temp2 = 0; temp2 <= dtbranchuser.Rows.Count - 1; temp2++)
                                                                {
                                                                    if (dtbranchuser.Rows[temp2]["adminnotification"].ToString() == "1")
                                                                    {
                                                                        if (dtbranchuser.Rows[temp2]["type"].ToString() == "1")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody34, dtbranchuser.Rows[temp2]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                        }
                                                                        if (dtbranchuser.Rows[temp2]["type"].ToString() == "2")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody34, dtbranchuser.Rows[temp2]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // The in alert goes out when Sms1 is empty, or when
                                                    // Sms1 is 0 with inStat 1 (in alerts on) and Sms3 0.
                                                    if (dt8.Rows[k]["Sms1"].ToString() == "" || (dt8.Rows[k]["Sms1"].ToString() == "0" && sAPiData1.Rows[0]["inStat"].ToString() == "1" && dt8.Rows[k]["Sms3"].ToString() == "0"))
                                                    {
                                                        string tempuserdname = "";

                                                        string tempapi = sAPiData1.Rows[0]["S_Api"].ToString().Trim();

                                                        tempapi = tempapi.Replace("SID", sAPiData1.Rows[0]["SenderID"].ToString().Trim());
                                                        tempapi = tempapi.Replace("UID", sAPiData1.Rows[0]["uname"].ToString().Trim());
                                                        tempapi = tempapi.Replace("PWD", sAPiData1.Rows[0]["pwd"].ToString().Trim());

                                                        string smsbody = sAPiData1.Rows[0]["InSms"].ToString().Trim();
                                                        try
                                                        {
                                                            if (sAPiData1.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                if (chktemp.Length > 1)
                                                                {
                                                                    smsbody = smsbody.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                    smsbody = smsbody.Replace("BodyTemp#", chktemp ?? "");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                smsbody = smsbody.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            smsbody = smsbody.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                        }
                                                        // Like the late alert, the date and time come from
                                                        // the quoted in1, at character positions 1 and 12.
                                                        smsbody = smsbody.Replace("Date#", " " + in1.Substring(1, 10));
                                                        smsbody = smsbody.Replace("Time#", " " + in1.Substring(12, 5));
                                                        tempapi = tempapi.Replace("MSG", smsbody);
                                                        tempapi = tempapi.Replace("MNO", dtleavecode.Rows[0]["PhoneNo"].ToString());
                                                        try
                                                        {
                                                            if (tempapi.Contains("Image#"))
                                                            {
                                                                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                var dbName = connectionStringBuilder.InitialCatalog;
                                                                var domainname = Database.domainName;
                                                                string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                tempapi = tempapi.Replace("Image#", " " + AttendImagepath);
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1")
                                                        {
                                                            try
                                                            {
                                                                if (tempapi.Contains("Image#"))
                                                                {
                                                                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                    var dbName = connectionStringBuilder.InitialCatalog;
                                                                    var domainname = Database.domainName;
                                                                    string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                    tempapi = tempapi.Replace("Image#", " " + AttendImagepath);
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }

                                                            try
                                                            {
                                                                DataTable telenotadmin23 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                                if (telenotadmin23.Rows.Count > 0)
                                                                {
                                                                    for (int m1 = 0; m1 <= telenotadmin23.Rows.Count - 1; m1++)
                                                                    {
                                                                        SendSms.TelegramSendMessagetoAdmin(dt8.Rows[k]["RowId"].ToString(), con, telenotadmin23.Rows[m1]["TeleGramapi"].ToString(), telenotadmin23.Rows[m1]["chatid"].ToString(), smsbody, tempuserdname, dtleavecode.Rows[0]["empname"].ToString());
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            try
                                                            {
                                                                if (dtleavecode.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                                {
                                                                    SendSms.TelegramSendMessageinSms(dt8.Rows[k]["RowId"].ToString(), con, dtleavecode.Rows[0]["TeleGramapi"].ToString(), dtleavecode.Rows[0]["chatid"].ToString(), smsbody, tempuserdname, dtleavecode.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }

                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1") //sms
                                                        {
                                                            // The in SMS is skipped when latesms1 is not 0, so a
                                                            // late alert sent earlier, in this run or a previous
                                                            // one, takes the in SMS's place.
                                                            if (dtleavecode.Rows[0]["PhoneNo"].ToString().Length > 9 && dt8.Rows[k]["latesms1"].ToString() == "0")
                                                            {
                                                                SendSms.Present_inSms(tempapi, "", dt8.Rows[k]["RowId"].ToString(), con, smsbody);
                                                            }
                                                        }
                                                        else if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "2") // email
                                                        {
                                                            if (dtleavecode.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                            {
                                                                // Sms1 is marked before the email is sent, so the
                                                                // condition above no longer passes for this day on
                                                                // later runs, even if the send failed.
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                SendEmail ss1 = new SendEmail();
                                                                try
                                                                {
                                                                    ss1.sendmail_new(dtleavecode.Rows[0]["EmailAddress"].ToString().Trim(), smsbody, "In Attendance Of : " + dtleavecode.Rows[0]["Empname"].ToString(), con);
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
                                                        else if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "3") // Admin Panel notification
                                                        {
                                                            smsbody = smsbody.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            smsbody = smsbody.Replace("Date#", " " + in1.Substring(1, 10));
                                                            smsbody = smsbody.Replace("Time#", " " + in1.Substring(12, 5));
                                                            if (dtleavecode.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody, dtleavecode.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                }
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody, dtleavecode.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                    Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                }
                                                            }
                                                            DataTable dtbranchuser1 = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(DeviceToken)>10");
                                                            if (dtbranchuser1.Rows.Count > 0)
                                                            {
                                                                for (int temp3 = 0; temp3 <= dtbranchuser1.Rows.Count - 1; temp3++)
                                                                {
                                                                    if (dtbranchuser1.Rows[temp3]["adminnotification"].ToString() == "1")
                                                                    {
                                                                        if (dtbranchuser1.Rows[temp3]["type"].ToString() == "1")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody, dtbranchuser1.Rows[temp3]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                        }
                                                                        if (dtbranchuser1.Rows[temp3]["type"].ToString() == "2")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody, dtbranchuser1.Rows[temp3]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            string tempuserdname11 = "";

                                            try
                                            {
                                                // Out alerts need an out punch. They sit inside the
                                                // Active check, so they go out on the same channel
                                                // as the in alert.
                                                if (out2 != "null")
                                                {
                                                    string tempapi11 = "";
                                                    string smsbody11 = "";
                                                    // The out alert is sent when Sms2 is empty, or when
                                                    // Sms2 is "0" with OutStat on and Sms3 "0".
                                                    if (dt8.Rows[k]["Sms2"].ToString() == "" || (dt8.Rows[k]["Sms2"].ToString() == "0" && sAPiData1.Rows[0]["OutStat"].ToString() == "1" && dt8.Rows[k]["Sms3"].ToString() == "0"))
                                                    {
                                                        // With andriodstate 1, the template depends on the
                                                        // number of raw punches on edate's calendar date: an
                                                        // even count, say 4, sends OutSms; an odd count, say
                                                        // 3, sends InSms.
                                                        if (sAPiData1.Rows[0]["andriodstate"].ToString() == "1")
                                                        {
                                                            DataTable dt55 = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + SqlText(dtleavecode.Rows[0]["cardno"].ToString()) + "' and convert(char(10),punchdatetime,112)= '" + edate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");
                                                            if (dt55.Rows.Count > 0)
                                                            {
                                                                // The count covers the whole calendar day, not the
                                                                // shift window, so punches of an overnight shift's
                                                                // next morning fall on the following date.
                                                                if (dt55.Rows.Count % 2 == 0)
                                                                {
                                                                    tempapi11 = sAPiData1.Rows[0]["S_Api"].ToString().Trim();
                                                                    smsbody11 = sAPiData1.Rows[0]["OutSms"].ToString().Trim();

                                                                    tempapi11 = tempapi11.Replace("SID", sAPiData1.Rows[0]["SenderID"].ToString().Trim());
                                                                    tempapi11 = tempapi11.Replace("UID", sAPiData1.Rows[0]["uname"].ToString().Trim());
                                                                    tempapi11 = tempapi11.Replace("PWD", sAPiData1.Rows[0]["pwd"].ToString().Trim());

                                                                    try
                                                                    {
                                                                        if (sAPiData1.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                        {
                                                                            smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                            smsbody11 = smsbody11.Replace("BodyTemp#", chktemp ?? "");
                                                                        }
                                                                        else
                                                                        {
                                                                            smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                    }
                                                                    smsbody11 = smsbody11.Replace("Date#", " " + out2.Substring(1, 10));
                                                                    smsbody11 = smsbody11.Replace("Time#", " " + out2.Substring(12, 5));

                                                                    try
                                                                    {
                                                                        if (tempapi11.Contains("Image#"))
                                                                        {
                                                                            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                            var dbName = connectionStringBuilder.InitialCatalog;
                                                                            var domainname = Database.domainName;
                                                                            string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                            tempapi11 = tempapi11.Replace("Image#", " " + AttendImagepath);
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    smsbody11 = sAPiData1.Rows[0]["InSms"].ToString().Trim();

                                                                    tempapi11 = sAPiData1.Rows[0]["S_Api"].ToString().Trim();

                                                                    tempapi11 = tempapi11.Replace("SID", sAPiData1.Rows[0]["SenderID"].ToString().Trim());
                                                                    tempapi11 = tempapi11.Replace("UID", sAPiData1.Rows[0]["uname"].ToString().Trim());
                                                                    tempapi11 = tempapi11.Replace("PWD", sAPiData1.Rows[0]["pwd"].ToString().Trim());

                                                                    try
                                                                    {
                                                                        if (sAPiData1.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                        {
                                                                            smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                            smsbody11 = smsbody11.Replace("BodyTemp#", outtemp ?? "");
                                                                        }
                                                                        else
                                                                        {
                                                                            smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                        }
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                    }
                                                                    smsbody11 = smsbody11.Replace("Date#", " " + out2.Substring(1, 10));
                                                                    smsbody11 = smsbody11.Replace("Time#", " " + out2.Substring(12, 5));

                                                                    try
                                                                    {
                                                                        if (tempapi11.Contains("Image#"))
                                                                        {
                                                                            SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                            var dbName = connectionStringBuilder.InitialCatalog;
                                                                            var domainname = Database.domainName;
                                                                            string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                            tempapi11 = tempapi11.Replace("Image#", " " + AttendImagepath);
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
                                                            // Without andriodstate set to 1, the OutSms template
                                                            // is always used.
                                                            tempapi11 = sAPiData1.Rows[0]["S_Api"].ToString().Trim();
                                                            tempapi11 = tempapi11.Replace("SID", sAPiData1.Rows[0]["SenderID"].ToString().Trim());
                                                            tempapi11 = tempapi11.Replace("UID", sAPiData1.Rows[0]["uname"].ToString().Trim());
                                                            tempapi11 = tempapi11.Replace("PWD", sAPiData1.Rows[0]["pwd"].ToString().Trim());

                                                            smsbody11 = sAPiData1.Rows[0]["OutSms"].ToString().Trim();

                                                            try
                                                            {
                                                                if (sAPiData1.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                {
                                                                    smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                    smsbody11 = smsbody11.Replace("BodyTemp#", outtemp ?? "");
                                                                }
                                                                else
                                                                {
                                                                    smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            }
                                                            try
                                                            {
                                                                if (tempapi11.Contains("Image#"))
                                                                {
                                                                    SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(con);
                                                                    var dbName = connectionStringBuilder.InitialCatalog;
                                                                    var domainname = Database.domainName;
                                                                    string AttendImagepath = domainname + "/AttendancePhoto/" + dbName + "/" + inPunchId + ".jpg";
                                                                    tempapi11 = tempapi11.Replace("Image#", " " + AttendImagepath);
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            smsbody11 = smsbody11.Replace("Date#", " " + out2.Substring(1, 10));
                                                            smsbody11 = smsbody11.Replace("Time#", " " + out2.Substring(12, 5));
                                                        }

                                                        // MNO is filled last, after the body has been placed
                                                        // into the template at MSG.
                                                        tempapi11 = tempapi11.Replace("MSG", smsbody11);
                                                        tempapi11 = tempapi11.Replace("MNO", dtleavecode.Rows[0]["PhoneNo"].ToString());

                                                        // Channel 1 sends chat messages to the branch admins
                                                        // and the employee, then sends the SMS when the
                                                        // phone number is long enough.
                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1")
                                                        {
                                                            try
                                                            {
                                                                DataTable telenotadmin23 = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                                if (telenotadmin23.Rows.Count > 0)
                                                                {
                                                                    for (int m1 = 0; m1 <= telenotadmin23.Rows.Count - 1; m1++)
                                                                    {
                                                                        SendSms.TelegramSendMessagetoAdmin(dt8.Rows[k]["RowId"].ToString(), con, telenotadmin23.Rows[m1]["TeleGramapi"].ToString(), telenotadmin23.Rows[m1]["chatid"].ToString(), smsbody11, tempuserdname11, dtleavecode.Rows[0]["empname"].ToString());
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (dtleavecode.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                                {
                                                                    SendSms.TelegramSendMessageOutSms(dt8.Rows[k]["RowId"].ToString(), con, dtleavecode.Rows[0]["TeleGramapi"].ToString(), dtleavecode.Rows[0]["chatid"].ToString(), smsbody11, tempuserdname11, dtleavecode.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "1") //sms
                                                        {
                                                            if (dtleavecode.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                            {
                                                                SendSms.Present_OutSms(tempapi11, "", dt8.Rows[k]["RowId"].ToString(), con, smsbody11);
                                                            }
                                                        }
                                                        else if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "2") // email
                                                        {
                                                            if (dtleavecode.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                            {
                                                                // Sms2 is marked before the email goes out. If
                                                                // sending fails, the SMTP columns are added to
                                                                // SMS_API.
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms2=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                                SendEmail ss12 = new SendEmail();
                                                                try
                                                                {
                                                                    ss12.sendmail_new(dtleavecode.Rows[0]["EmailAddress"].ToString().Trim(), smsbody11, "Out Attendance Of : " + dtleavecode.Rows[0]["Empname"].ToString(), con);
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
                                                        else if (sAPiData1.Rows[0]["Active"].ToString().Trim() == "3") // Admin Panel notification
                                                        {
                                                            // The push path for the out alert marks Sms2 first,
                                                            // then notifies the employee and the branch users as
                                                            // for the in alert.
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms2=1 WHere RowId=" + dt8.Rows[k]["RowId"].ToString() + "");
                                                            smsbody11 = smsbody11.Replace("Name#", " " + dtleavecode.Rows[0]["Empname"].ToString());
                                                            smsbody11 = smsbody11.Replace("Date#", " " + out2.Substring(1, 10));
                                                            smsbody11 = smsbody11.Replace("Time#", " " + out2.Substring(12, 5));
                                                            if (dtleavecode.Rows[0]["adminnotification"].ToString() == "1")
                                                            {
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "1")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody11, dtleavecode.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                }
                                                                if (dtleavecode.Rows[0]["type"].ToString() == "2")
                                                                {
                                                                    CommonFunctions common = new CommonFunctions();
                                                                    common.SendNotificationFromFirebaseCloud(smsbody11, dtleavecode.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                }
                                                            }
                                                            DataTable dtbranchusernotification = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dtleavecode.Rows[0]["BranchId"].ToString() + " and len(DeviceToken)>10");
                                                            if (dtbranchusernotification.Rows.Count > 0)
                                                            {
                                                                for (int temp4 = 0; temp4 <= dtbranchusernotification.Rows.Count - 1; temp4++)
                                                                {
                                                                    if (dtbranchusernotification.Rows[temp4]["adminnotification"].ToString() == "1")
                                                                    {
                                                                        if (dtbranchusernotification.Rows[temp4]["type"].ToString() == "1")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody11, dtbranchusernotification.Rows[temp4]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                        }
                                                                        if (dtbranchusernotification.Rows[temp4]["type"].ToString() == "2")
                                                                        {
                                                                            CommonFunctions common = new CommonFunctions();
                                                                            common.SendNotificationFromFirebaseCloud(smsbody11, dtbranchusernotification.Rows[temp4]["DeviceToken"].ToString(), "Biometric Attendance", 1, "");
                                                                        }
                                                                    }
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

                        // Late arrival and early going deductions
                        double Hductionval = 0;
                        // Hductionval and hductionval1 keep the present value left after the late
                        // and the early tiers, so the two can be combined below.
                        double hductionval1 = 0;
                        try
                        {
                            double score1 = 0;
                            double score2 = 0;
                            int chkgracediin = 0;
                            try
                            {
                                // A missing ddt1 row or a non-integer switch value counts as 0,
                                // that is, off.
                                chkgracediin = int.Parse(ddt1.Rows[0]["chkativelate"].ToString());
                            }
                            catch (Exception)
                            {
                                chkgracediin = 0;
                            }
                            int chkgraceoutout = 0;
                            try
                            {
                                chkgraceoutout = int.Parse(ddt1.Rows[0]["chkActiveEralygoing"].ToString());
                            }
                            catch (Exception)
                            {
                                chkgraceoutout = 0;
                            }
                            // lijin and score1 are 1 for a late arrival on a working day, or when
                            // the late switch chkativelate is on for an OFF day. Otherwise lijin
                            // is 0 and the late tiers are skipped.
                            int lijin = 0;
                            if (LateArrival > 0 && shiftap != "OFF")
                            {
                                lijin = 1;
                                score1 = 1;
                            }
                            else if (chkgracediin == 1 && shiftap == "OFF")
                            {
                                lijin = 1;
                                score1 = 1;
                            }
                            else
                            {
                                lijin = 0;
                                score1 = PresentValue;
                            }

                            // score2 is 1 for early going on a working day, or when the early
                            // switch is on for an OFF day. Otherwise it takes PresentValue, so an
                            // OFF day with early going and PresentValue 1 still passes the
                            // early-tier gate.
                            if (EarlyDep > 0 && shiftap != "OFF")
                            {
                                score2 = 1;
                            }
                            else if (chkgraceoutout == 1 && shiftap == "OFF")
                            {
                                score2 = 1;
                            }
                            else
                            {
                                score2 = PresentValue;
                            }

                            // The four late tiers are tested in order, and each one that passes
                            // overwrites the result. So the last tier whose threshold is exceeded
                            // and whose deduction is above 0 decides. A deduction of 25 gives
                            // ".75", which is 0.75 present and P-LT; 50 gives 0.5 and P/2-LT; 100
                            // gives 0 and A-LT. Holidays are exempt, and tier 4 also skips OFF
                            // days. A threshold that does not parse stops the remaining tiers.
                            if (LateArrival > 0 && dtleavecode.Rows.Count > 0 && lijin == 1)
                            {
                                try
                                {
                                    long mins1 = 0;
                                    long mins2 = 0;
                                    long mins3 = 0;
                                    long mins4 = 0;

                                    TimeSpan late1 = TimeSpan.Parse(ddt1.Rows[0]["txtLate1"].ToString());
                                    TimeSpan late2 = TimeSpan.Parse(ddt1.Rows[0]["txtLate2"].ToString());
                                    TimeSpan late3 = TimeSpan.Parse(ddt1.Rows[0]["txtLate3"].ToString());
                                    TimeSpan late4 = TimeSpan.Parse(ddt1.Rows[0]["txtLate4"].ToString());

                                    mins1 = late1.Hours * 60 + late1.Minutes;
                                    mins2 = late2.Hours * 60 + late2.Minutes;
                                    mins3 = late3.Hours * 60 + late3.Minutes;
                                    mins4 = late4.Hours * 60 + late4.Minutes;

                                    if (LateArrival > mins1 && score1 == 1 && int.Parse(ddt1.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboLateded1"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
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
                                        CauseofShortfall = "Due to late Arrival";
                                    }
                                    if (LateArrival > mins2 && score1 == 1 && int.Parse(ddt1.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboLateded2"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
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
                                        CauseofShortfall = "Due to late Arrival";
                                    }
                                    if (LateArrival > mins3 && score1 == 1 && int.Parse(ddt1.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboLateded3"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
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
                                        CauseofShortfall = "Due to late Arrival";
                                    }
                                    if (LateArrival > mins4 && score1 == 1 && int.Parse(ddt1.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftap != "OFF" && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboLateded4"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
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
                                        CauseofShortfall = "Due to late Arrival";
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                // Hductionval keeps the present value after the late tiers, even
                                // when no tier fired, for combining with early going below.
                                Hductionval = PresentValue;
                            }
                            // The early tiers work like the late ones, using the txtEalry and
                            // cboEarlyded settings and EG status codes. hductionval1 is set only
                            // when a tier fires.
                            if (EarlyDep > 0 && dtleavecode.Rows.Count > 0 && score2 == 1)
                            {
                                try
                                {
                                    long mins1 = 0;
                                    long mins2 = 0;
                                    long mins3 = 0;
                                    long mins4 = 0;

                                    TimeSpan early1 = TimeSpan.Parse(ddt1.Rows[0]["txtEalry1"].ToString());
                                    TimeSpan early2 = TimeSpan.Parse(ddt1.Rows[0]["txtEalry2"].ToString());
                                    TimeSpan early3 = TimeSpan.Parse(ddt1.Rows[0]["txtEalry3"].ToString());
                                    TimeSpan early4 = TimeSpan.Parse(ddt1.Rows[0]["txtEalry4"].ToString());

                                    mins1 = early1.Hours * 60 + early1.Minutes;
                                    mins2 = early2.Hours * 60 + early2.Minutes;
                                    mins3 = early3.Hours * 60 + early3.Minutes;
                                    mins4 = early4.Hours * 60 + early4.Minutes;

                                    if (EarlyDep > mins1 && score2 == 1 && int.Parse(ddt1.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboEarlyded1"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
                                        AbsentValue = 1 - PresentValue;
                                        Status = "P/EG";
                                        hductionval1 = PresentValue;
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
                                        CauseofShortfall = "Due to Early Going";
                                    }
                                    if (EarlyDep > mins2 && score2 == 1 && int.Parse(ddt1.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboEarlyded2"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
                                        AbsentValue = 1 - PresentValue;
                                        Status = "P/EG";
                                        hductionval1 = PresentValue;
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
                                        CauseofShortfall = "Due to Early Going";
                                    }
                                    if (EarlyDep > mins3 && score2 == 1 && int.Parse(ddt1.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboEarlyded3"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
                                        AbsentValue = 1 - PresentValue;
                                        Status = "P/EG";
                                        hductionval1 = PresentValue;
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
                                        CauseofShortfall = "Due to Early Going";
                                    }
                                    if (EarlyDep > mins4 && score2 == 1 && int.Parse(ddt1.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && ishld == false)
                                    {
                                        int present = 100;
                                        present -= int.Parse(ddt1.Rows[0]["cboEarlyded4"].ToString().Trim());
                                        PresentValue = double.Parse("." + present);
                                        AbsentValue = 1 - PresentValue;
                                        Status = "P/EG";
                                        hductionval1 = PresentValue;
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
                                        CauseofShortfall = "Due to Early Going";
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
                            // When both late and early deductions apply, they are combined, and
                            // both branches give late plus early minus 1. With 0.75 and 0.5 the
                            // result is 0.25 present and 0.75 absent. A result at or below 0
                            // becomes a full absence.
                            if (hductionval1 > 0 && Hductionval > 0)
                            {
                                if (Hductionval > hductionval1)
                                {
                                    Hductionval -= (1 - hductionval1);
                                }
                                else
                                {
                                    Hductionval = hductionval1 - (1 - Hductionval);
                                }
                                PresentValue = Hductionval;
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

                        // A weekly-off day never keeps a present value.
                        if (PresentValue > 0 && WOvalue > 0)
                        {
                            PresentValue = 0;
                        }
                        // A cause of only a colon is treated as empty.
                        if (CauseofShortfall.Trim() == ":")
                        {
                            CauseofShortfall = "";
                        }
                        // An otherwise blank cause on a late day becomes the status with -LT
                        // added.
                        if (CauseofShortfall.Trim() == "")
                        {
                            if (LateArrival > 0)
                            {
                                CauseofShortfall = Status + "-LT";
                            }
                        }
                        // A plain P status becomes P-LT when any late arrival remains after the
                        // grace check.
                        if (Status.Trim() == "P")
                        {
                            if (LateArrival > 0)
                            {
                                Status = Status + "-LT";
                            }
                        }

                        // tout1 is the four-letter text null and tin1 is a quoted time, so this
                        // marks an in without an out.
                        if (tout1.Length < 8 && tin1.Length > 8)
                        {
                            CauseofShortfall = CauseofShortfall + " Miss Punch";
                        }

                        // Both punches exist and the employee left early, so -EG is added to the
                        // cause.
                        if (tout1.Length > 8 && tin1.Length > 8 && EarlyDep > 0)
                        {
                            CauseofShortfall = CauseofShortfall + "-EG";
                        }

                        // One UPDATE writes the whole day's result. Numbers are concatenated with
                        // the current culture's formatting, and text fields pass through SqlText.
                        // leaveamount and LeaveValue take presentval, overwriting the leave update
                        // made earlier for this day.
                        string Sqlqry = "   Update Tran_Attendance Set in_temp ='" + SqlText(chktemp) + "',out_temp ='" + SqlText(outtemp) + "', ShiftStartTime=" + cboshiftstartdate + ", ShiftEndTime=" + chkenddate +
                                 ",LunchStartTime=" + temppermitfrom + ", LunchEndTime=" + temppermitTo + ", HoursWorked=" + HoursWorked + ",ExcLunchHours=" + ExcLunchHours + ",OtDuration=" + OTDuration +
                                 ", OsDuration=" + OSDuration + ",OtAmount=" + OTamount + ", EarlyArrival=" + EarlyArrival + ",EarlyDeparture=" + EarlyDep + ",LateArrival=" + LateArrival + ", LunchEarlyDeparture=" + LunchEarlyDeparture +
                                 ", LunchLateArrival=" + LunchLateArrival + ",TotalLossHrs=" + TotalLossHrs + ",Status='" + SqlText(Status) + "',ShiftAttended='" + SqlText(shiftap) + "',In1=" + tin1 + ",In2=" + in2 +
                                 ",out1=" + out1 + ",Out2=" + tout1 + ",In1Mannual='" + In1Mannual + "',In2Mannual='" + In2Mannual + "',Out1Mannual='" + Out1Mannual + "',Out2Mannual='" + Out2Mannual +
                                 "', leaveamount=" + presentval + ", LeaveValue=" + presentval + ",PresentValue=" + PresentValue + ",AbsentValue=" + AbsentValue + ",Holiday_Value=" + Holiday_Value + ",Wo_Value=" + WOvalue +
                                 ",OutWorkDuration=" + OutWorkDuration + ",Remark='" + SqlText(CauseofShortfall) + "', allpunchs='" + SqlText(datasallpunchs) + "' where RowId=" + dt8.Rows[k]["RowId"];

                        // Restores the assigned-shift table for the next day.
                        dt2 = dt;
                        // The first day is written immediately, so the next days' weekly-off sums
                        // and other reads can see it. Later days are only appended to PrepareDuty,
                        // separated by two spaces.
                        if (k == 0)
                        {
                            Database.ExecuteText(con, Sqlqry);
                        }
                        else
                        {
                            if (Sqlqry.Length > 0)
                            {
                                PrepareDuty = PrepareDuty + "  " + Sqlqry;
                            }
                        }
                        // Clears the display punches, the cut-off and the temperature texts, so
                        // the next day starts without them.
                        datasallpunchs = "";
                        shiftfltr = "";
                        chktemp = ""; outtemp = "";
                    }
                    // The batch holds every later day's update and is sent in one ExecuteText
                    // call. An exception earlier in the loop reaches the outer catch before this
                    // line, so none of those updates is saved then.
                    if (PrepareDuty.Length > 10)
                    {
                        Database.ExecuteText(con, PrepareDuty);
                    }
                }
            }
            catch (Exception)
            {
                // Any unhandled failure, such as an absent employee column, an empty shift
                // selection or an unparsable value outside an inner try, returns 0. Updates
                // already executed stay in place.
                return "0";
            }
            return "1";
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each apostrophe. Null gives
        /// empty text, and it's becomes it''s.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Parses each comma-separated entry as a long and writes it back with the invariant
        /// culture, so " 3, 7,12" becomes "3,7,12". An empty or non-numeric entry throws
        /// FormatException, and a number out of range throws OverflowException.
        /// </summary>
        private static string ShiftIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim()).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
    }
