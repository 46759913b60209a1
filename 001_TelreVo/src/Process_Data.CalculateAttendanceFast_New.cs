/*
 * Recomputes every stored Tran_Attendance day of one employee between two dates from that
 * employee's raw machine punches, and writes the results back to the same rows. The employee,
 * policy and notification settings come from Process_Data_1. Then each attendance row gets a
 * shift, the punches inside that shift's window, worked minutes, a status, lateness and overtime.
 * Week-off, holiday, leave and deduction rules follow, notices go out when process is 1, and one
 * UPDATE ends the row. Per-day values live in method-level variables reset every iteration.
 * QueryWithParameters and ExecuteWithParameters run the parameterized SQL, each on its own
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Microsoft.VisualBasic;

public static partial class Process_Data
{

    /// <summary>
    /// Handles the Tran_Attendance rows of employee eEmpId whose DateOffice lies from mNDate to
    /// MxDate inclusive; only rows returned by the attendance query are recomputed. con is a
    /// connection string, and every query opens its own connection from it. process equal to 1 also
    /// sends in, out and late notices. Most failures inside one day are swallowed. An exception
    /// that escapes to the outer catch ends the run for all remaining days.
    /// </summary>
    public static void CalculateAttendanceFast_New(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int process)
    {
        #region Variable Initalization
        string sqlStr = "";
        string in_temp = "";
        string out_temp = "";
        // dtPunchTime and dtPunchTime2 hold one-row min/max punch results. Both are reused for
        // several windows during the same day: the shift window, the 'In'/'Out' machine split and
        // the two break windows.
        System.Data.DataTable dtPunchTime = null;
        System.Data.DataTable dtPunchTime2 = null;
        // The widened first and second break windows. They feed the two-shifts-a-day punch
        // lookups, and the first pair also supplies the HH:mm lunch times used by the
        // lunch-deduction modes.
        DateTime lunchWindowStart = default(DateTime);
        DateTime lunchWindowEnd = default(DateTime);
        DateTime break2WindowStart = default(DateTime);
        DateTime break2WindowEnd = default(DateTime);
        // Break punch times found inside the break windows; they are written to the
        // Break1in/Break1Out and Break2in/Break2Out columns when two shifts a day are on.
        DateTime break1In = default(DateTime);
        DateTime break1Out = default(DateTime);
        DateTime break2In = default(DateTime);
        DateTime break2Out = default(DateTime);
        DateTime.Parse(mNDate.ToString("MM/01/yyyy"));
        DataTable employeeData = null;
        TimeSpan dateSpan;
        DateTime dDate = DateTime.Today;
        DataTable dtShift = null;
        // Bounds of the day's punch window: the scheduled start minus MaxEarlyComming, up to the
        // scheduled end plus MaxLateGoing, with a day added for shifts that cross midnight.
        DateTime sShiftStartDate = default(DateTime), sShiftEndDate = default(DateTime);
        System.Collections.Generic.List<string> dateAndTimeList = new System.Collections.Generic.List<string>();
        // Punch and schedule times are kept as strings, and the text "null" marks an unset value.
        // Because these strings are later concatenated into SQL unquoted when unset, the same word
        // becomes SQL NULL in the final UPDATE.
        string in1 = "null";
        string out2 = "null";
        string out1 = "null";
        string in2 = "null";
        // inTime and outTime hold the scheduled shift start and end of the current day as
        // date-time text. Lateness, early going, overtime and the ShiftStartTime/ShiftEndTime
        // columns are measured from them.
        string inTime = "null";
        string outTime = "null";
        string sLunchBegin = "null";
        string sLunchEnd = "null";
        string in1Manual = "N";
        string in2Manual = "N";
        string out1Manual = "N";
        string out2Manual = "N";
        // Each day starts as absent ("A") and only the rules below raise it to present, half day,
        // week-off, holiday or a leave code.
        string status = "A";
        // Worked minutes of the day, written as HoursWorked. Depending on the WorkHrCalc mode it
        // is the sum of punch pairs or first-to-last punch less lunch. Week-off and holiday rules
        // may then replace it.
        Int64 totalDurationMinuts = 0;
        // threshold holds lunch minutes taken beyond plan; it is stored as ExcLunchHours and
        // subtracted from overtime under otFormula 3.
        Int64 threshold = 0;
        Int64 otDuration = 0;
        // osDuration is overstay minutes, set on week-off and holiday days; otAmount is overtime
        // pay derived from otDuration and the policy's otrate.
        Int64 osDuration = 0; double otAmount = 0;
        Int64 earlyArrivals = 0;
        Int64 earlyDepartures = 0;
        Int64 lateArrival = 0;
        Int64 lunchEarlyDeparture = 0;
        Int64 lunchLateArrival = 0;
        Int64 totLossHrss = 0;
        // The day's fractional tallies (leave, present, absent, holiday) are written as
        // LeaveValue, PresentValue, AbsentValue and Holiday_Value. woVal marks a week-off with 1.
        double leaveVal = 0; double presentVal = 0; double absentVal = 0; double holidayVal = 0; int woVal = 0;
        int nOutWorkDuration = 0;
        string shiftId = "";
        // Set to 1 when the matching holiday row has IsAdjustment set; with 0, a holiday on a
        // week-off day clears the week-off value before the final update.
        int isHolidayAdjustment = 0;
        bool isHoliday = false;
        Int64 totWorkHours = 0;
        Int64 earlyDeparture = 0;
        Int64 lateDeparture = 0;
        Int64 lunchlate = 0;
        Int64 lunchEarl = 0;
        Int64 otWorkDuration = 0;
        // Sum of the two break durations from the shift row in minutes, used as the least loss
        // when a loss is deducted between out1 and out2.
        long mWorkingHours = 0;
        Int64 totLossHrs = 0;
        // manualpunch accumulates the day's kept punches as "HH:mm " text for the allpunchs
        // column, while manualpunch2 builds the remark written to Remark.
        string manualpunch = "";
        long lunchDuration = 0;
        bool isAlreadyPresent = false;
        string timeStr = "";
        string manualpunch2 = "";
        string leaveRemark = "";
        // Lower bound clause for punch queries of the current day, holding "and punchdatetime >
        // 'previous out punch'"; it stays empty outside auto-shift mode.
        string minpunchDate = "";
        // gIncr stays 0 throughout, so employeeData.Rows[gIncr] and employeeData.Rows[0] address
        // the same single employee row.
        int gIncr = 0;
        dateSpan = MxDate - mNDate;
        int calcCount = dateSpan.Days;
        dDate = mNDate;
        string shiftStartSql = "";
        string shiftEndSql = "";
        string lunchStartSql = "";
        string lunchEndSql = "";
        string in1time = "";
        string in2time = "";
        // foundRows holds the mst_shift row chosen for the current day. Most schedule settings are
        // read from foundRows[0], so each day must leave it holding at least one row before the
        // shift block runs.
        DataRow[] foundRows = null;
        #endregion Variable Initalization
        // This ad-hoc query mirrors the first result set of Process_Data_1. It is only run to
        // reload employeeData after a missing mst_shift column has been added in the catch below.
        sqlStr = "select a.profilePic, a.adminnotification,a.BranchId, a.EmailAddress,a.DeviceToken,a.type,a.empid,a.empname,b.LateSettingEnable,twoshiftinaday,s1.absentonsinglePunch,a.EmpCode,a.CardNo," +
              "Empname,a.phoneno, s1.shifttype as checkshift,a.OTimePoliceId, b.maxotsetting,b.Maxotintmonth,IgnoreOTSetting,WorkHrCalc, Maxotintmonth,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift," +
              "a.Auto_Shifts,a.FirstOffDay,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.cl as ShortLeave,b.OverStay,b.OverTime," +
              "b.OTRate,b.RequiredPunch,b.AbsentonSinglePunch as SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing, s1.MaxEarlyComming2,s1.MaxLateGoing2,s1.LunchDeductAccordingtopunch,s1.LunchDeduct_lunchbreakexceeds ," +
              "s1.MinPresentForWO,AWAasAAA,'False'as HLAasAAA,otformula,b.OfficeTimePolicyName from Mst_Employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and   " +
              "(case when   len(ReginDate)>8 then  DATEADD(DAY , 0, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >= cast('" + MxDate.ToString("yyyy-MM-dd") + "' as date) and a.shiftid=s1.shiftid and a.EmpId =" + eEmpId;
        // The outer try covers the whole run. Its catch repairs a few missing schema objects and
        // records the message. A run that hits one of those errors therefore processes no further
        // days, and the next call is the one that benefits from the repair.
        try
        {
            #region Common Check
            employeeData = null;
            DataTable dtSMS = null;
            using (SqlConnection conn = new SqlConnection(con))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Process_Data_1 returns two result sets. Table 0 is read as the employee
                    // joined to the office-time policy and shift settings, and table 1 as the
                    // notification configuration. When the procedure is created by the outer
                    // catch, its second set is all of Sms_Api.
                    cmd.CommandText = "Process_Data_1";
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // All five parameters are sent as NVarChar text. Dates go as yyyy-MM-dd
                    // strings and the id as the double's default string form, so an id of 42 is
                    // sent as "42".
                    cmd.Parameters.Add("@Empid", SqlDbType.NVarChar).Value = eEmpId.ToString();
                    cmd.Parameters.Add("@FromDate", SqlDbType.NVarChar).Value = mNDate.ToString("yyyy-MM-dd");
                    cmd.Parameters.Add("@Todate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
                    cmd.Parameters.Add("@temp", SqlDbType.NVarChar).Value = "";
                    cmd.Parameters.Add("@temp1", SqlDbType.NVarChar).Value = "";
                    conn.Open();
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    employeeData = ds.Tables[0];
                    dtSMS = ds.Tables[1];
                    conn.Close();
                }
            }
            // Nothing at all is computed when table 0 has no row; the method then returns without
            // touching any attendance row.
            if (employeeData.Rows.Count > 0)
            {
                bool chkShortleave = false;
                try
                {
                    // chkShortleave turns on In/Out machine separation. With a ShortLeave value of
                    // "1", first punches come only from machines listed as 'In' in
                    // mst_machineType1 and last punches may come from 'Out' machines. In both
                    // employee queries shown, ShortLeave is the policy column cl; a missing column
                    // leaves the switch off.
                    chkShortleave = (employeeData.Rows[0]["ShortLeave"].ToString() == "1") ? true : false;
                }
                catch (Exception) { }
                #endregion Common Check

                #region Temp Shift Check
                DataTable dtAttendance = null;
                // Reads the existing attendance rows of the range, oldest first. The ascending
                // order matters: in auto-shift mode each day's first-punch search starts after the
                // previous row's Out2, which this loop refreshes in memory as it goes.
                string attendanceQuery = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance " +
                    "     where empid =" + employeeData.Rows[gIncr]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  " +
                    "'" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
                dtAttendance = Database.ExecuteTextDataTable(con, attendanceQuery);
                #endregion Temp Shift Check
                #region Employee Shift Policy
                try
                {
                    // In auto-shift mode only the shifts whose ShiftIds appear in the
                    // comma-separated Auto_Shifts value are candidates. Otherwise every shift is
                    // loaded, so a day's ShiftAttended code can be matched against any of them.
                    if (employeeData.Rows[0]["IsAutoShift"].ToString() == "True")//Auto
                    {
                        dtShift = QueryWithParameters(con, "select * from mst_shift where ShiftId " +
                            " in(select item from [dbo].[SplitString](@AutoShifts,','))", new SqlParameter("@AutoShifts", employeeData.Rows[0]["Auto_Shifts"].ToString()));
                    }
                    else//Manual
                    {
                        dtShift = Database.ExecuteTextDataTable(con, "Select * from mst_shift  ");
                    }
                }
                catch (Exception ex)
                {
                    // When a query fails on one of the two newer mst_shift columns, the columns
                    // are added, every row gets 0 (or '00:00'), and employeeData is reloaded with
                    // the ad-hoc query built above.
                    if (ex.Message.ToString().Contains("Invalid column name 'LunchDeductAccordingtopunch'"))
                    {
                        try
                        {
                            Database.ExecuteText(con, "alter table   mst_shift Add  LunchDeductAccordingtopunch int ,LunchDeduct_lunchbreakexceeds int");
                            Database.ExecuteText(con, "update    mst_shift set  LunchDeductAccordingtopunch =0 ,LunchDeduct_lunchbreakexceeds =0");
                        }
                        catch (Exception) { }
                        employeeData = Database.ExecuteTextDataTable(con, sqlStr);
                    }
                    if (ex.Message.ToString().Contains("Invalid column name 'MaxEarlyComming2'"))
                    {
                        try
                        {
                            Database.ExecuteText(con, "alter table   mst_shift Add MaxEarlyComming2 Nvarchar(10),MaxLateGoing2 Nvarchar(10)");
                            Database.ExecuteText(con, "update    mst_shift set  MaxEarlyComming2='00:00' ,MaxLateGoing2 ='00:00' ");
                        }
                        catch (Exception) { }
                        employeeData = Database.ExecuteTextDataTable(con, sqlStr);
                    }

                }
                #endregion Employee Shift Policy
                // One iteration per attendance row. Each iteration resets its per-day values,
                // picks a shift, reads punches, computes the day, may send notices and ends with
                // one UPDATE of that RowId.
                for (int dIncr = 0; dIncr <= dtAttendance.Rows.Count - 1; dIncr++)
                {
                    #region Variable Initalization 2

                    // Notification flags already stored on the row are read first. A notice sent
                    // in an earlier run keeps its flag when the final update rewrites Sms1, Sms2
                    // and latesms1, and the flags are only raised when a notice is sent now.
                    int Insmsint = dtAttendance.Rows[dIncr]["Sms1"].ToString() == "1" ? 1 : 0;
                    int Outsmsint = dtAttendance.Rows[dIncr]["Sms2"].ToString() == "1" ? 1 : 0;
                    int latesms = dtAttendance.Rows[dIncr]["latesms1"].ToString() == "1" ? 1 : 0;
                    int gateinout = 0;
                    string punchPhotoId = "";
                    string rawPunchPhotoId = "";
                    string remark1 = "";

                    // The per-day variables are declared once for the whole method, so they are
                    // reset here; without this a punch, total or status of the previous day would
                    // leak into the current one.
                    in1 = "null";
                    out2 = "null";
                    out1 = "null";
                    in2 = "null";
                    inTime = "null";
                    outTime = "null";
                    sLunchBegin = "null";
                    in1Manual = "N";
                    in2Manual = "N";
                    out1Manual = "N";
                    out2Manual = "N";
                    status = "A";
                    threshold = 0;
                    otDuration = 0;
                    osDuration = 0;
                    otAmount = 0;
                    earlyArrivals = 0;
                    earlyDepartures = 0;
                    lateArrival = 0;
                    lunchEarlyDeparture = 0;
                    lunchLateArrival = 0;
                    totLossHrss = 0;
                    leaveVal = 0;
                    presentVal = 0;
                    absentVal = 0;
                    holidayVal = 0;
                    woVal = 0;
                    nOutWorkDuration = 0;
                    totWorkHours = 0;
                    earlyDeparture = 0;
                    lateDeparture = 0;
                    lunchlate = 0;
                    lunchEarl = 0;
                    otWorkDuration = 0;
                    mWorkingHours = 0;
                    totLossHrs = 0;
                    lunchDuration = 0;
                    totalDurationMinuts = 0;
                    timeStr = "";
                    manualpunch2 = "";
                    #endregion Variable Initalization 2
                    if (dtAttendance.Rows.Count > 0)
                    {
                        // The day's shift code comes from ShiftAttended, with the Shift column
                        // used when it is blank. The special codes OFF, IGN and WO are handled
                        // first, and anything else is looked up as a Shiftcode in dtShift.
                        shiftId = dtAttendance.Rows[dIncr]["ShiftAttended"].ToString();
                        // A blank ShiftAttended falls back to a "Shift" column. That column is
                        // read by the attendance query above.
                        if ((dtAttendance.Rows[dIncr]["ShiftAttended"] != DBNull.Value))
                        {
                            if (dtAttendance.Rows[dIncr]["ShiftAttended"].ToString().Trim().Equals(""))
                            {
                                shiftId = dtAttendance.Rows[dIncr]["Shift"].ToString();
                            }
                        }
                        shiftId = shiftId.Trim();
                    }
                    dDate = DateTime.Parse(dtAttendance.Rows[dIncr]["DateOffice"].ToString());
                    // On an OFF, IGN or WO day, shiftId keeps that code so the day stays special,
                    // but a time window is still needed, so the employee's default shift row is
                    // fetched by ShiftId.
                    if (shiftId == "OFF" || shiftId == "IGN" || shiftId == "WO")
                    {
                        foundRows = dtShift.Select("ShiftId='" + employeeData.Rows[0]["ShiftId"].ToString().Trim() + "'");
                    }
                    else if (dtShift.Rows.Count > 0)
                    {
                        try
                        {
                            // A known code is replaced by the Shiftcode text as stored in
                            // mst_shift. When no row matches, foundRows[0] throws, and the catch
                            // falls back to the employee's default ShiftId while shiftId keeps the
                            // unmatched code.
                            foundRows = dtShift.Select("Shiftcode='" + shiftId + "'");
                            if (shiftId.Trim() == "OFF")
                            {
                                foundRows = dtShift.Select("ShiftId='" + employeeData.Rows[0]["ShiftId"].ToString().Trim() + "'");
                                foundRows[0]["ShiftCode"].ToString();
                            }
                            shiftId = foundRows[0]["Shiftcode"].ToString();
                        }
                        catch (Exception) { foundRows = dtShift.Select("ShiftId='" + employeeData.Rows[0]["ShiftId"].ToString().Trim() + "'"); }

                    }
                    #region Premium Reduce
                    string machineFilter = "";
                    int firstPunchMinutes = 0;
                    // Auto-shift mode re-picks the shift every day from the first punch. The start
                    // times of all candidate shifts become minutes after midnight. The first punch
                    // after the previous day's last out punch is then found, and the candidate
                    // chosen from those minutes supplies the day's times.
                    if (employeeData.Rows[0]["IsAutoShift"].ToString().Trim() == "True")//Auto
                    {
                        // foundRows is set here from the employee's ShiftId compared against
                        // Shiftcode, and is normally replaced below by the shift picked from the
                        // first punch.
                        foundRows = dtShift.Select("Shiftcode='" + employeeData.Rows[0]["ShiftId"].ToString().Trim() + "'");
                        int[] startMinutes = new int[dtShift.Rows.Count];
                        int[] shiftArr1 = new int[dtShift.Rows.Count];
                        for (int k = 0; k <= dtShift.Rows.Count - 1; k++)
                        {
                            string starts = CommonFunctions.FmtTime(dtShift.Rows[k]["StartTime"].ToString());
                            // Start time in minutes after midnight; 09:30 gives 570 and 21:00
                            // gives 1260. Index k of startMinutes matches row k of dtShift, which
                            // the pick below relies on to find the shift code.
                            startMinutes[k] = TimeSpan.Parse(starts).Hours * 60 + TimeSpan.Parse(starts).Minutes;
                            shiftArr1[k] = TimeSpan.Parse(starts).Hours * 60 + TimeSpan.Parse(starts).Minutes;
                        }
                        DateTime prevDay = dDate;
                        prevDay = prevDay.AddDays(-1);
                        DataTable dateP = null;
                        string inpunch = "";
                        // For the first row, the previous day's Out2 comes from the database. For
                        // later rows it comes from the previous dtAttendance row, which this loop
                        // updates in memory at the end of each day with the newly computed last
                        // punch.
                        if (dIncr == 0)
                        {
                            dateP = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance " +
                                " where  convert(char(10),Dateoffice,112)='" + prevDay.ToString("yyyyMMdd") + "'" +
                                "  and  Empid=" + employeeData.Rows[0]["Empid"].ToString() + "");
                            if (dateP.Rows[0]["Out2"] != DBNull.Value)
                            {
                                // Seconds are forced to 59 so that the later 'punchdatetime >'
                                // bound also skips punches in the same minute as the previous out
                                // punch. An Out2 at 18:05 becomes 18:05:59, so a punch at 18:05:40
                                // is not taken as today's first punch.
                                inpunch = DateTime.Parse(dateP.Rows[0]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        else
                        {
                            if (dtAttendance.Rows[dIncr - 1]["Out2"] != DBNull.Value)
                            {
                                inpunch = DateTime.Parse(dtAttendance.Rows[dIncr - 1]["Out2"].ToString()).ToString("MMM dd yyyy HH:mm:59");
                            }
                        }
                        DataTable firstPunch = null;
                        if (chkShortleave)
                        {
                            // With machine separation on, only 'In' machines are searched for the
                            // first punch; the filter is cleared again after punch reading.
                            machineFilter = "  and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in('In') )";
                        }
                        #region InTime Mins
                        // An unset inpunch is the empty string, so the length test tells a real
                        // previous-day bound from none.
                        if (inpunch.Length > 10)
                        {
                            try
                            {
                                // minpunchDate keeps the same lower bound for later punch queries
                                // of this day. It is only set here and is cleared after the row is
                                // written, so outside auto-shift mode the punch queries have no
                                // lower bound.
                                minpunchDate = "and  punchdatetime>  '" + inpunch + "'";
                                // Returns the earliest punch of the office date as HH:mm, style
                                // 108 cut to five characters. Only the date part of the punch is
                                // compared, so punches after midnight of the next date are not
                                // seen by this search.
                                firstPunch = QueryWithParameters(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo " +
                                "and  convert(char(10),punchdatetime,112) ='" + dDate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + inpunch + "'" + machineFilter + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            }
                            catch (Exception)
                            {
                                // If the bounded query fails, the same search runs again without
                                // the previous-day bound.
                                firstPunch = QueryWithParameters(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo " +
                               "and convert(char(10),punchdatetime,112) ='" + dDate.Date.ToString("yyyyMMdd") + "' " + machineFilter + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            }
                        }
                        else
                        {
                            firstPunch = QueryWithParameters(con, "select min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno =@CardNo " +
                              "and convert(char(10),punchdatetime,112) ='" + dDate.Date.ToString("yyyyMMdd") + "'" + machineFilter + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                        }
                        // With no punch, min() returns NULL and its text is empty.
                        // firstPunchMinutes then stays 0, so the shift is picked for minute 0.
                        if (firstPunch.Rows.Count > 0 && firstPunch.Rows[0]["intime"].ToString().Length > 1)
                        {
                            firstPunchMinutes = TimeSpan.Parse(firstPunch.Rows[0]["intime"].ToString()).Hours * 60 +
                            TimeSpan.Parse(firstPunch.Rows[0]["intime"].ToString()).Minutes;
                        }
                        #endregion InTime Mins
                        in1 = "null";
                        out1 = "null";
                        try
                        {
                            // On an OFF day shiftId keeps OFF, so the day still counts as a
                            // week-off, but its window and lunch times come from the picked shift.
                            if (shiftId.Trim() == "OFF")
                            {
                                // The value returned by ClosestTo is looked up with Array.IndexOf,
                                // which gives the first index holding it. If two candidates share
                                // a start time, the earlier row of dtShift supplies the shift
                                // code.
                                int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                string closestShiftCode = dtShift.Rows[closestIndex]["ShiftCode"].ToString();
                                foundRows = dtShift.Select("Shiftcode='" + closestShiftCode + "'");
                            }
                            else
                            {
                                try
                                {
                                    int closestStart = ClosestTo(startMinutes, firstPunchMinutes);
                                    int closestIndex = Array.IndexOf(startMinutes, closestStart);
                                    string closestShiftCode = dtShift.Rows[closestIndex]["ShiftCode"].ToString();
                                    // On a working day the picked shift code also becomes shiftId,
                                    // which is written back as ShiftAttended by the final update.
                                    shiftId = closestShiftCode.Trim();
                                    foundRows = dtShift.Select("Shiftcode='" + closestShiftCode + "'");
                                }
                                catch (Exception)
                                {
                                    // If picking fails, the day's own shift code is looked up
                                    // instead.
                                    foundRows = dtShift.Select("Shiftcode='" + shiftId + "'");
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                    #endregion Premium Reduce
                    // Break_1Dur and Break_2Dur end up holding the formatted Break2Begun and
                    // Break2End clock times, not durations. The lunch-deduction modes read them as
                    // minute offsets around their lunch search window.
                    string Break_1Dur = "00:00";
                    string Break_2Dur = "00:00";

                    if (dtShift.Rows.Count > 0)
                    {
                        // The chosen shift's lunch and duplicate-punch settings are copied onto
                        // the employee row. Later code reads them from employeeData for this day.
                        employeeData.Rows[0]["LunchDeduct_lunchbreakexceeds"] = foundRows[0]["LunchDeduct_lunchbreakexceeds"].ToString();
                        employeeData.Rows[0]["LunchDeductAccordingtopunch"] = foundRows[0]["LunchDeductAccordingtopunch"].ToString();
                        foundRows[0]["ShiftCode"].ToString();
                        employeeData.Rows[0]["DuplidatePunchMin"] = foundRows[0]["DuplidatePunchMin"].ToString();
                        // inTime is the scheduled start on the office date in the form FmtTime
                        // returns, placed after yyyy-MM-dd. sShiftStartDate starts from the same
                        // value and then moves earlier by MaxEarlyComming to open the punch
                        // window.
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["StartTime"].ToString());
                        string shiftStartText = dDate.Date.ToString("yyyy-MM-dd") + " " + timeStr.ToString();
                        sShiftStartDate = DateTime.Parse(shiftStartText);
                        inTime = shiftStartText;
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxEarlyComming"].ToString());
                        // FmtTime's result is read by position: characters 0–1 are hours and 3–4
                        // minutes. A start of 09:00 with MaxEarlyComming 02:30 therefore opens the
                        // window at 06:30.
                        sShiftStartDate = sShiftStartDate.AddHours(-double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        sShiftStartDate = sShiftStartDate.AddMinutes(-double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["EndTime"].ToString());
                        sShiftEndDate = DateTime.Parse(dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString());
                        // Start and end are compared as decimal numbers of the raw column values.
                        // An end below the start means the shift crosses midnight, so the end
                        // moves to the next day; for values such as 22.00 and 06.00, the end
                        // becomes 06:00 on the next date.
                        if (decimal.Parse(foundRows[0]["EndTime"].ToString()) < decimal.Parse(foundRows[0]["StartTime"].ToString()))
                        {
                            sShiftEndDate = sShiftEndDate.AddDays(1);
                        }
                        // outTime keeps the scheduled end, before MaxLateGoing is added, in
                        // yyyy-MM-dd HH:mm:ss form. Later substring offsets rely on that layout.
                        outTime = sShiftEndDate.ToString("yyyy-MM-dd HH:mm:ss");
                        // The punch window closes MaxLateGoing after the scheduled end; an end of
                        // 18:00 with 03:00 closes it at 21:00.
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxLateGoing"].ToString());
                        sShiftEndDate = sShiftEndDate.AddHours(double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        sShiftEndDate = sShiftEndDate.AddMinutes(double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        // One more day is added when the widened end still falls before the
                        // widened start.
                        if (sShiftEndDate < sShiftStartDate)
                        {
                            sShiftEndDate = sShiftEndDate.AddDays(1);
                        }
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break1Begun"].ToString());
                        sLunchBegin = dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString();
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break1End"].ToString());
                        sLunchEnd = dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString();
                        // A lunch that ends before it begins crosses midnight, so its end moves to
                        // the next day before the length is taken.
                        if (decimal.Parse(foundRows[0]["Break1End"].ToString()) < decimal.Parse(foundRows[0]["Break1Begun"].ToString()))
                        {
                            DateTime lunchEndDate = DateTime.Parse(sLunchEnd);
                            lunchEndDate = lunchEndDate.AddDays(1);
                            sLunchEnd = lunchEndDate.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        // Planned lunch length in minutes; 13:00 to 13:45 gives 45. lunchDuration
                        // keeps this value for measuring lunch time taken beyond plan.
                        totLossHrs = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(sLunchBegin), DateTime.Parse(sLunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        lunchDuration = totLossHrs;
                        // mWorkingHours is the sum of what GetTotMin returns for the two break
                        // durations of the chosen shift.
                        mWorkingHours = CommonFunctions.GetTotMin(foundRows[0]["Break1Duration"].ToString().Trim());
                        mWorkingHours += CommonFunctions.GetTotMin(foundRows[0]["Break2Duration"].ToString().Trim());
                        // totWorkHours is the scheduled shift length in minutes, 09:00 to 18:00
                        // giving 540; otFormula 2 measures overtime against it.
                        totWorkHours = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(inTime), DateTime.Parse(outTime), FirstDayOfWeek.System, FirstWeekOfYear.System);
                        #region cal
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break1Begun"].ToString());
                        sLunchBegin = dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString();
                        // The lunch punch window opens MaxEarlyComming2 before Break1Begun. Colons
                        // in the stored value are replaced by dots before it is passed to FmtTime,
                        // and the result is read by position as for the shift window.
                        lunchWindowStart = DateTime.Parse(sLunchBegin);
                        try
                        {
                            timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            // If the value cannot be formatted, it is set to 0.00 in memory,
                            // MaxEarlyComming2 and MaxLateGoing2 become 0 in every Mst_Shift row,
                            // and a zero offset is used for this day.
                            foundRows[0]["MaxEarlyComming2"] = "0.00";
                            Database.ExecuteText(con, "update  Mst_Shift  set  MaxEarlyComming2=0.0 ,MaxLateGoing2=0.0 ");
                            timeStr = CommonFunctions.FmtTime("0.00");
                        }
                        lunchWindowStart = lunchWindowStart.AddHours(-double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        lunchWindowStart = lunchWindowStart.AddMinutes(-double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break1End"].ToString());
                        sLunchEnd = dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString();
                        // The lunch punch window closes MaxLateGoing2 after Break1End; 14:00 with
                        // 00:15 closes it at 14:15.
                        lunchWindowEnd = DateTime.Parse(sLunchEnd);
                        try
                        {
                            timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeStr = CommonFunctions.FmtTime("0.00");
                        }
                        lunchWindowEnd = lunchWindowEnd.AddHours(double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        lunchWindowEnd = lunchWindowEnd.AddMinutes(double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        // sLunchBegin is briefly reused here for the second break start and is
                        // overwritten a few steps below.
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break2Begun"].ToString());
                        Break_1Dur = timeStr;
                        sLunchBegin = dDate.Date.ToString("yyyy-MM-dd") + ""
                            + " " + timeStr.ToString();
                        break2WindowStart = DateTime.Parse(sLunchBegin);
                        try
                        {
                            timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeStr = CommonFunctions.FmtTime("0.00");
                        }
                        // From here sLunchBegin and sLunchEnd hold only the HH:mm of the widened
                        // lunch window, not full date-times; Break1Begun 13:00 with 00:10 early
                        // gives 12:50. The lunch-deduction modes put a date in front when they
                        // need one, and the same text feeds LunchStartTime and LunchEndTime.
                        sLunchBegin = lunchWindowStart.ToString("HH:mm");
                        sLunchEnd = lunchWindowEnd.ToString("HH:mm");
                        // The second break window opens MaxEarlyComming2 before Break2Begun and
                        // closes MaxLateGoing2 after Break2End, both on the office date.
                        break2WindowStart = break2WindowStart.AddHours(-double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        break2WindowStart = break2WindowStart.AddMinutes(-double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        timeStr = CommonFunctions.FmtTime(foundRows[0]["Break2End"].ToString());
                        Break_2Dur = timeStr;
                        try
                        {
                            timeStr = CommonFunctions.FmtTime(foundRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
                        }
                        catch (Exception)
                        {
                            timeStr = CommonFunctions.FmtTime("0.00");
                            foundRows[0]["MaxLateGoing2"] = "0.00";
                        }
                        break2WindowEnd = DateTime.Parse(dDate.Date.ToString("yyyy-MM-dd") + " " + Break_2Dur);
                        break2WindowEnd = break2WindowEnd.AddHours(double.Parse(timeStr.ToString().Trim().Substring(0, 2)));
                        break2WindowEnd = break2WindowEnd.AddMinutes(double.Parse(timeStr.ToString().Trim().Substring(3, 2)));
                        #endregion cal
                    }

                    #region Get Punch In Out
                    #region Origianl
                    dtPunchTime = null;
                    // With machine separation, first and last times come from two queries: 'In'
                    // machines give the earliest punch and 'Out' machines the latest. Each
                    // aggregate query without GROUP BY returns exactly one row, with NULLs when no
                    // punch matches. Rows[0] therefore exists, and DBNull marks a missing punch.
                    if (chkShortleave)
                    {
                        dtPunchTime = QueryWithParameters(con, "select min(punchdatetime) as intime,max(punchdatetime) as outtime, max(IsManual) as IsManual," +
                                   "isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo and  " +
                                   "punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "'  " + minpunchDate + "   and MachineNo in(select  Distinct " +
                                   " MachineNo  from  mst_machineType1 where in_Out in('In') )", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));

                        dtPunchTime2 = QueryWithParameters(con, "select min(punchdatetime) as intime,  max(punchdatetime) as outtime,max(IsManual) as " +
                                  "IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo " +
                                  "and punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "' " +
                                  " " + minpunchDate + "  and MachineNo in (select  Distinct  MachineNo  from mst_machineType1 where in_Out in ('Out'))", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                        // The 'Out' machine maximum replaces the out time when it is later than
                        // the 'In' machine minimum, or when there is no in punch at all. Otherwise
                        // the latest 'In' machine punch remains the out time.
                        if (dtPunchTime.Rows[0]["intime"] != DBNull.Value && dtPunchTime2.Rows[0]["outtime"] != DBNull.Value)
                        {
                            if (DateTime.Parse(dtPunchTime.Rows[0]["intime"].ToString()) < DateTime.Parse(dtPunchTime2.Rows[0]["outtime"].ToString()))
                            {
                                dtPunchTime.Rows[0]["outtime"] = dtPunchTime2.Rows[0]["outtime"];
                            }
                        }
                        if (dtPunchTime.Rows[0]["intime"] == DBNull.Value && dtPunchTime2.Rows[0]["outtime"] != DBNull.Value)
                        {
                            dtPunchTime.Rows[0]["outtime"] = dtPunchTime2.Rows[0]["outtime"];
                        }
                    }
                    #endregion Origianl
                    else if (employeeData.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        dtPunchTime = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual," +
                            "isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo"
                            + " and  punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "'  " + minpunchDate + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                    }
                    else
                    {
                        dtPunchTime = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual," +
                            "isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo" +
                            " and punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "'  " + minpunchDate + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                    }
                    #endregion Get Punch In Out
                    #region Filter Gate Pass Punch
                    #region RunAlgo
                    try
                    {
                        string sqlStrupd = "NULL";
                        manualpunch = "";
                        // All sixteen punch columns are cleared first, so a day that now has fewer
                        // punches keeps none from an earlier run. They are refilled below only
                        // when the window holds punches, and any failure in this block leaves them
                        // cleared.
                        Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + sqlStrupd + ",Punch2=" + sqlStrupd + " ," +
                            "Punch3=" + sqlStrupd + " ,Punch4=" + sqlStrupd + ",Punch5=" + sqlStrupd + " ,Punch6=" + sqlStrupd + ",Punch7=" + sqlStrupd + ",Punch8=" +
                            sqlStrupd + "  ,Punch9=" + sqlStrupd + ",Punch10=" + sqlStrupd + " ,Punch11=" + sqlStrupd + " ,Punch12=" + sqlStrupd + " ,Punch13=" + sqlStrupd + ",Punch14=" +
                            sqlStrupd + " ,Punch15=" + sqlStrupd + " ,Punch16=" + sqlStrupd + "        where RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                        if (dtPunchTime.Rows[0]["intime"] != DBNull.Value)
                        {

                            // Every distinct punch in the window, in time order, feeds both the
                            // punch columns and the allpunchs text.
                            DataTable dtalltemp = QueryWithParameters(con, "select  Distinct" +
                                "   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno =@CardNo " +
                                "and punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "'  "
                                + minpunchDate + " order by  punchdatetime", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            string punchUpdateSql = "";
                            if (dtalltemp.Rows.Count > 0)
                            {
                                // Near-duplicates are dropped: when the next punch comes 0 to one
                                // minute less than the DuplidatePunchMin window after the current
                                // one, it is removed and i steps back. The current punch is then
                                // compared with its new neighbour. With a 5-minute window, 09:00,
                                // 09:02, 09:04, 09:30 leaves 09:00 and 09:30. Only clock times are
                                // compared, so a pair across midnight gives a negative gap and
                                // both stay.
                                for (int i = 0; i < dtalltemp.Rows.Count - 1; i++)
                                {
                                    try
                                    {
                                        string duplicatpunch = "";
                                        try
                                        {
                                            // DuplidatePunchMin is stored with a dot, so 0.05
                                            // becomes 0:05, which TimeSpan reads as five minutes;
                                            // hours and minutes are then folded into
                                            // windowMinutes.
                                            duplicatpunch = employeeData.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicatpunch = "00:01";
                                        }
                                        TimeSpan punchtime = TimeSpan.Parse(DateTime.Parse(dtalltemp.Rows[i]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(dtalltemp.Rows[i + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan duplicatemin = TimeSpan.Parse(duplicatpunch);
                                        int windowMinutes = duplicatemin.Hours * 60 + duplicatemin.Minutes;
                                        int punchMinutes = punchtime.Hours * 60 + punchtime.Minutes;
                                        int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                        if ((nextPunchMinutes - punchMinutes) < windowMinutes && (nextPunchMinutes - punchMinutes) > -1)
                                        {
                                            DataRow dupRow = dtalltemp.Rows[i + 1];
                                            dtalltemp.Rows.Remove(dupRow);
                                            dtalltemp.AcceptChanges();
                                            i--;
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }


                                string sqlupdatetemp = " Update Tran_Attendance Set ";
                                // manualpunch collects every kept punch as "HH:mm " for allpunchs.
                                // With more than sixteen punches, the first fifteen fill punch1 to
                                // punch15 and punch16 receives the last one, so the final punch is
                                // stored. With 20 punches, punches 1–15 go to punch1–punch15 and
                                // punch 20 goes to punch16.
                                for (int i = 0; i <= dtalltemp.Rows.Count - 1; i++)
                                {
                                    manualpunch = manualpunch + DateTime.Parse(dtalltemp.Rows[i]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
                                    if (dtalltemp.Rows.Count > 16)
                                    {
                                        if (i < 15)
                                        {
                                            sqlupdatetemp = sqlupdatetemp + " punch" + (i + 1) + "='" + DateTime.Parse(dtalltemp.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                        else if (i == 15)
                                        {
                                            sqlupdatetemp = sqlupdatetemp + " punch" + (i + 1) + "='" + DateTime.Parse(dtalltemp.Rows[dtalltemp.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                    else
                                    {
                                        if (i < 16)
                                        {
                                            sqlupdatetemp = sqlupdatetemp + " punch" + (i + 1) + "='" + DateTime.Parse(dtalltemp.Rows[i]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
                                        }
                                    }
                                }
                                // The trailing comma of the SET list is removed before the WHERE
                                // clause for this row is appended.
                                punchUpdateSql = sqlupdatetemp.Remove(sqlupdatetemp.Length - 1, 1) + "  where RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "  ";
                                punchUpdateSql = punchUpdateSql + " ";
                            }
                            Database.ExecuteText(con, punchUpdateSql);

                        }
                    }
                    catch (Exception)
                    {

                    }
                    #endregion RunAlgo
                    #endregion Filter Gate Pass Punch
                    // machineFilter is emptied because only the first-punch search of this day
                    // used it.
                    machineFilter = "";
                    if (dtPunchTime.Rows[0]["intime"] != DBNull.Value)
                    {
                        remark1 = dtPunchTime.Rows[0]["remark1"].ToString();
                        if (remark1.Length > 45)
                        {
                            remark1 = remark1.Substring(0, 40);
                        }
                        // in1 is the first punch cut to the minute; isAlreadyPresent records that
                        // the window held a punch.
                        isAlreadyPresent = true;
                        in1 = DateTime.Parse(dtPunchTime.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                        // A second, distinct punch becomes out1, unless its clock time falls
                        // within the duplicate window after the first. Then the day has a single
                        // punch and the remark becomes Mis Punch; in 09:00 and out 09:03 with a
                        // 5-minute window leave out1 unset. When the out clock time is earlier, as
                        // on a night shift, out1 is kept.
                        if (DateTime.Parse(dtPunchTime.Rows[0]["intime"].ToString()) != DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()))
                        {
                            out1 = DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                            TimeSpan intimediff = TimeSpan.Parse(in1.Substring(11, 5));
                            TimeSpan outtimediff = TimeSpan.Parse(out1.Substring(11, 5));
                            if (outtimediff >= intimediff)
                            {
                                TimeSpan duplicatemin = TimeSpan.Parse(employeeData.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":"));
                                int windowMinutes = duplicatemin.Hours * 60 + duplicatemin.Minutes;
                                int inMinutes = intimediff.Hours * 60 + intimediff.Minutes;
                                int outMinutes = outtimediff.Hours * 60 + outtimediff.Minutes;
                                if ((outMinutes - inMinutes) <= windowMinutes)
                                {
                                    out1 = "null";
                                    manualpunch2 = "Mis Punch";
                                }
                            }
                        }
                        else
                        {
                            // Equal first and last punch means only one punch was made, so the out
                            // value stays unset.
                            out1 = "null";
                            manualpunch2 = "Mis Punch";
                        }
                    }



                    // With machine separation, a day whose only punch came from an 'Out' machine
                    // takes it as out1, leaves in1 unset and is marked Mis Punch.
                    if (chkShortleave && dtPunchTime.Rows[0]["intime"] == DBNull.Value && dtPunchTime.Rows[0]["outtime"] != DBNull.Value)
                    {
                        remark1 = dtPunchTime.Rows[0]["remark1"].ToString();
                        if (remark1.Length > 45)
                        {
                            remark1 = remark1.Substring(0, 40);
                        }
                        isAlreadyPresent = true;
                        out1 = DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                        if (DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()) != DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()))
                        {
                            out1 = DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");
                            TimeSpan intimediff = TimeSpan.Parse(in1.Substring(11, 5));
                            TimeSpan outtimediff = TimeSpan.Parse(out1.Substring(11, 5));
                            if (outtimediff >= intimediff)
                            {
                                TimeSpan duplicatemin = TimeSpan.Parse(employeeData.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":"));
                                int windowMinutes = duplicatemin.Hours * 60 + duplicatemin.Minutes;
                                int inMinutes = intimediff.Hours * 60 + intimediff.Minutes;
                                int outMinutes = outtimediff.Hours * 60 + outtimediff.Minutes;
                                if ((outMinutes - inMinutes) <= windowMinutes)
                                {
                                    in1 = "null";
                                    manualpunch2 = "Mis Punch";
                                }
                            }
                            in1 = "null";
                            manualpunch2 = "Mis Punch";

                        }
                        in1 = "null";
                        manualpunch2 = "Mis Punch";
                    }

                    #region RunAlgo
                    // The single out value moves to in2, so from here in1 is the first punch and
                    // in2 the last. The final update writes in2 to the Out2 column.
                    if (in2 == "null" && out1 != "null" && out2 == "null")
                    {
                        in2 = out1;
                        out1 = "null";
                    }
                    #endregion RunAlgo

                    #region Get OT Duration
                    #region SetWorking Time
                    #region Manual
                    int moutWorkDuration = 0;
                    string workdurationcalc = "";
                    // Whichever branch runs, workdurationcalc is the WorkHrCalc value of the
                    // chosen shift row. Value 1 sums punch pairs, 3 takes first to last punch and
                    // deducts lunch, and 2 takes first to last punch and deducts only lunch beyond
                    // plan. Any other value, or no shift rows, leaves worked minutes at 0 unless
                    // the week-off or holiday rules recompute them.
                    if (employeeData.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
                    {
                        if (shiftId.Trim() == "OFF")
                        {
                            if (dtShift.Rows.Count > 0)
                            {
                                workdurationcalc = foundRows[0]["WorkHrCalc"].ToString();
                                foundRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {
                            if (dtShift.Rows.Count > 0)
                            {
                                workdurationcalc = foundRows[0]["WorkHrCalc"].ToString();
                                foundRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                    }
                    else
                    {
                        if (shiftId.Trim() == "OFF")
                        {
                            if (dtShift.Rows.Count > 0)
                            {
                                workdurationcalc = foundRows[0]["WorkHrCalc"].ToString();
                                foundRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                        else
                        {
                            if (dtShift.Rows.Count > 0)
                            {
                                workdurationcalc = foundRows[0]["WorkHrCalc"].ToString();
                                foundRows[0]["DuplidatePunchMin"].ToString();
                            }
                        }
                    }
                    #endregion Manual
                    #endregion SetWorking Time

                    #region Present Criteria
                    #region Required
                    // With RequiredPunch 0 or 1, missing punches are filled from the schedule: no
                    // punch gives the whole shift, and a single punch is paired with the scheduled
                    // start or end. For a 09:00–18:00 shift, one punch at 09:10 gives 09:10–18:00
                    // and one at 19:00 gives 09:00–19:00.
                    if (employeeData.Rows[gIncr]["Requiredpunch"].ToString().Trim().Equals("0") || employeeData.Rows[gIncr]["Requiredpunch"].ToString().Trim().Equals("1"))
                    {
                        if (in1 == "null")
                        {
                            in1 = inTime;
                            in2 = outTime;
                        }
                        if (in1 != "null" && in2 == "null")
                        {
                            if (DateTime.Parse(in1) > DateTime.Parse(outTime))
                            {
                                in2 = in1;
                                in1 = inTime;
                            }
                            else
                            {
                                in2 = outTime;
                            }
                        }
                    }
                    #endregion Required
                    #region CalAlgo
                    if (workdurationcalc == "1")//First In Last out
                    {
                        try
                        {
                            // Mode 1 sums the time inside punch pairs. Punches are cut to the
                            // minute, ordered and cleaned of near-duplicates, then taken two at a
                            // time: first–second, third–fourth and so on. For 09:00, 13:00, 13:30,
                            // 18:00 that gives 240 + 270 = 510 minutes. This query has no
                            // previous-day bound.
                            Int64 machineWorkingMinresult = 0;
                            // Style 120 cut to 16 characters gives yyyy-MM-dd HH:mm, so two
                            // punches within the same minute count once.
                            DataTable inPunchTime = QueryWithParameters(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as " +
                            " punchdatetime   from Tran_MachineRawPunch where cardno =@CardNo " +
                            "and punchdatetime between '" + sShiftStartDate.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + sShiftEndDate.ToString("MMM dd yyyy HH:mm:ss") + "' Order by  punchdatetime ", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            if (inPunchTime.Rows.Count > 0)
                            {
                                if (inPunchTime.Rows.Count >= 2)
                                {
                                    for (int i = 0; i < inPunchTime.Rows.Count - 1; i++)
                                    {
                                        try
                                        {
                                            string duplicatpunch = "";
                                            try
                                            {
                                                duplicatpunch = foundRows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                            }
                                            catch (Exception)
                                            {
                                                // If the shift's DuplidatePunchMin cannot be read,
                                                // every Mst_Shift row and the in-memory row get
                                                // 0.02, and a one-minute window is used for this
                                                // pass.
                                                Database.ExecuteText(con, "update Mst_Shift  set DuplidatePunchMin =0.02");
                                                duplicatpunch = "00:01";
                                                foundRows[0]["DuplidatePunchMin"] = "0.02";
                                            }
                                            TimeSpan punchtime = TimeSpan.Parse(DateTime.Parse(inPunchTime.Rows[i]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(inPunchTime.Rows[i + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                            TimeSpan duplicatemin = TimeSpan.Parse(duplicatpunch);
                                            int windowMinutes = duplicatemin.Hours * 60 + duplicatemin.Minutes;
                                            int punchMinutes = punchtime.Hours * 60 + punchtime.Minutes;
                                            int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                            // The same near-duplicate removal as for the punch
                                            // columns, using the chosen shift's window.
                                            if ((nextPunchMinutes - punchMinutes) < windowMinutes && (nextPunchMinutes - punchMinutes) > -1)
                                            {
                                                DataRow dupRow = inPunchTime.Rows[i + 1];
                                                inPunchTime.Rows.Remove(dupRow);
                                                inPunchTime.AcceptChanges();
                                                i--;
                                            }
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }

                                    // Pairs start at even indexes, so with an odd number of
                                    // punches the last one adds nothing.
                                    for (int i = 0; i < inPunchTime.Rows.Count - 1; i += 2)
                                    {
                                        string duplicatpunch = "";
                                        try
                                        {
                                            duplicatpunch = foundRows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
                                        }
                                        catch (Exception)
                                        {
                                            duplicatpunch = "00:01";
                                        }
                                        TimeSpan punchtime = TimeSpan.Parse(DateTime.Parse(inPunchTime.Rows[i]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(inPunchTime.Rows[i + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
                                        TimeSpan duplicatemin = TimeSpan.Parse(duplicatpunch);
                                        int windowMinutes = duplicatemin.Hours * 60 + duplicatemin.Minutes;
                                        int punchMinutes = punchtime.Hours * 60 + punchtime.Minutes;
                                        int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
                                        if ((nextPunchMinutes - punchMinutes) < windowMinutes && (nextPunchMinutes - punchMinutes) > 0)
                                        {
                                            machineWorkingMinresult = machineWorkingMinresult + (Int64)DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(inPunchTime.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(inPunchTime.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                            i++;
                                        }
                                        else
                                        {
                                            machineWorkingMinresult = machineWorkingMinresult + (Int64)DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(inPunchTime.Rows[i]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(inPunchTime.Rows[i + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);


                                        }
                                    }

                                }
                            }
                            totalDurationMinuts = machineWorkingMinresult;
                            // moutWorkDuration is still 0 in this mode, so the total is the paired
                            // minutes alone.
                            totalDurationMinuts = totalDurationMinuts + moutWorkDuration;
                        }
                        catch (Exception)
                        { }
                    }
                    #endregion CalAlgo
                    #region OutPunch Calc Algo
                    // Mode 3 takes the minutes from first to last punch when both exist and then
                    // removes lunch time.
                    if (workdurationcalc == "3")//last in last out
                    {
                        if (in2 != "null" && in1 != "null")
                        {
                            try
                            {
                                totalDurationMinuts = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        try
                        {
                            // With LunchDeductAccordingtopunch 1, the planned lunch length is
                            // deducted unless punches show a longer lunch; then only the excess
                            // over plan is deducted. With a 60-minute plan, punches 75 minutes
                            // apart in the search window deduct 15, while punches 40 minutes
                            // apart, or none, deduct the planned 60.
                            if (employeeData.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
                            {
                                // Planned lunch length from the HH:mm values of the widened lunch
                                // window; 12:50 to 14:15 gives 85 minutes.
                                TimeSpan lunchStartTime = TimeSpan.Parse(sLunchBegin);
                                TimeSpan lunchEndTime = TimeSpan.Parse(sLunchEnd);
                                TimeSpan lunchSpan = lunchEndTime.Subtract(lunchStartTime);
                                moutWorkDuration = lunchSpan.Hours * 60 + lunchSpan.Minutes;
                                // The second-break clock times serve as minute offsets. A
                                // Break2Begun of 00:30 moves the search start 30 minutes earlier,
                                // and a Break2End of 00:30 moves its end 30 minutes later. With
                                // both at 00:00 the search equals the widened lunch window.
                                TimeSpan break2BeginTime = TimeSpan.Parse(Break_1Dur);
                                int break2BeginMinutes = break2BeginTime.Hours * 60 + break2BeginTime.Minutes;
                                TimeSpan break2EndTime = TimeSpan.Parse(Break_2Dur);
                                int break2EndMinutes = break2EndTime.Hours * 60 + break2EndTime.Minutes;
                                // The search start takes its date from inTime and the search end
                                // from outTime, so on a shift crossing midnight the end falls on
                                // the next date.
                                DateTime lunchStartAt = DateTime.Parse(inTime);
                                lunchStartAt = DateTime.Parse(lunchStartAt.ToString("yyyy-MM-dd") + ""
                                        + " " + sLunchBegin);
                                DateTime lunchSearchStart = lunchStartAt.AddMinutes(-break2BeginMinutes);
                                DateTime lunchEndAt = DateTime.Parse(outTime);
                                lunchEndAt = DateTime.Parse(lunchEndAt.ToString("yyyy-MM-dd") + ""
                                        + " " + sLunchEnd);
                                DateTime lunchSearchEnd = lunchEndAt.AddMinutes(break2EndMinutes);
                                DataTable lastpunch = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual," +
                                "isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo and  " +
                                "punchdatetime between '" + lunchSearchStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + lunchSearchEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                                if (lastpunch.Rows[0]["intime"] != DBNull.Value && DateTime.Parse(lastpunch.Rows[0]["intime"].ToString()) != DateTime.Parse(lastpunch.Rows[0]["outtime"].ToString()))
                                {
                                    // Lunch taken is the clock-time gap between the first and last
                                    // punch inside the search window.
                                    TimeSpan intimediff = TimeSpan.Parse(DateTime.Parse(lastpunch.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                    TimeSpan outtimediff = TimeSpan.Parse(DateTime.Parse(lastpunch.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                    TimeSpan lunchTakenSpan = outtimediff.Subtract(intimediff);
                                    int lunchTakenMinutes = lunchTakenSpan.Hours * 60 + lunchTakenSpan.Minutes;
                                    if (lunchTakenMinutes > moutWorkDuration)
                                    {
                                        moutWorkDuration = lunchTakenMinutes - moutWorkDuration;
                                    }
                                }
                                // The deduction is applied only when it is positive and smaller
                                // than the worked total, so this step cannot take the total to
                                // zero or below.
                                if (totalDurationMinuts > moutWorkDuration && moutWorkDuration > 0)
                                {
                                    totalDurationMinuts = totalDurationMinuts - moutWorkDuration;
                                }
                            }
                            else
                            {
                                // Without punch-based lunch, the planned lunch length is deducted
                                // outright; 540 worked minutes with a 60-minute lunch window
                                // become 480.
                                TimeSpan lunchStartTime = TimeSpan.Parse(sLunchBegin);
                                TimeSpan lunchEndTime = TimeSpan.Parse(sLunchEnd);
                                TimeSpan lunchSpan = lunchEndTime.Subtract(lunchStartTime);
                                moutWorkDuration = lunchSpan.Hours * 60 + lunchSpan.Minutes;
                                if (totalDurationMinuts > moutWorkDuration && moutWorkDuration > 0)
                                {
                                    totalDurationMinuts = totalDurationMinuts - moutWorkDuration;
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                    #endregion OutPunch Calc Algo

                    #region Begging End OutPunch Algo
                    // Mode 2 takes first to last punch and leaves lunch inside the worked time.
                    // Only with LunchDeduct_lunchbreakexceeds 1 are the minutes by which the
                    // punched lunch exceeds plan removed. With a 60-minute plan and a total of
                    // 540, lunch punches 80 minutes apart give 520, while a 50-minute lunch leaves
                    // 540.
                    if (workdurationcalc == "2")
                    {
                        if (in2 != "null" && in1 != "null")
                        {
                            try
                            {
                                totalDurationMinuts = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        try
                        {
                            if (employeeData.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
                            {//For Lunch Break exceeds
                                TimeSpan lunchStartTime = TimeSpan.Parse(sLunchBegin);
                                TimeSpan lunchEndTime = TimeSpan.Parse(sLunchEnd);
                                TimeSpan lunchSpan = lunchEndTime.Subtract(lunchStartTime);
                                moutWorkDuration = lunchSpan.Hours * 60 + lunchSpan.Minutes;
                                TimeSpan break2BeginTime = TimeSpan.Parse(Break_1Dur);
                                int break2BeginMinutes = break2BeginTime.Hours * 60 + break2BeginTime.Minutes;
                                TimeSpan break2EndTime = TimeSpan.Parse(Break_2Dur);
                                int break2EndMinutes = break2EndTime.Hours * 60 + break2EndTime.Minutes;
                                DateTime lunchStartAt = DateTime.Parse(inTime);
                                lunchStartAt = DateTime.Parse(lunchStartAt.ToString("yyyy-MM-dd") + ""
                                        + " " + sLunchBegin);
                                DateTime lunchSearchStart = lunchStartAt.AddMinutes(-break2BeginMinutes);
                                DateTime lunchEndAt = DateTime.Parse(outTime);
                                lunchEndAt = DateTime.Parse(lunchEndAt.ToString("yyyy-MM-dd") + ""
                                        + " " + sLunchEnd);
                                DateTime lunchSearchEnd = lunchEndAt.AddMinutes(break2EndMinutes);
                                DataTable lastpunch = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime)" +
                                    " as outtime,max(IsManual) as IsManual," +
                                "isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno =@CardNo and  " +
                                "punchdatetime between '" + lunchSearchStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + lunchSearchEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                                if (lastpunch.Rows[0]["intime"] != DBNull.Value)
                                {
                                    if (DateTime.Parse(lastpunch.Rows[0]["intime"].ToString()) != DateTime.Parse(lastpunch.Rows[0]["outtime"].ToString()))
                                    {
                                        TimeSpan intimediff = TimeSpan.Parse(DateTime.Parse(lastpunch.Rows[0]["intime"].ToString()).ToString("HH:mm"));
                                        TimeSpan outtimediff = TimeSpan.Parse(DateTime.Parse(lastpunch.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
                                        TimeSpan lunchTakenSpan = outtimediff.Subtract(intimediff);
                                        int lunchTakenMinutes = lunchTakenSpan.Hours * 60 + lunchTakenSpan.Minutes;
                                        if (lunchTakenMinutes > moutWorkDuration)
                                        {
                                            moutWorkDuration = lunchTakenMinutes - moutWorkDuration;
                                            if (totalDurationMinuts > moutWorkDuration && moutWorkDuration > 0)
                                            {
                                                totalDurationMinuts = totalDurationMinuts - moutWorkDuration;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        { }
                    }
                    #endregion Begging End OutPunch Algo
                    #region Absent & Week OFf
                    // A week-off (OFF) day is WO with no punch and POW with one. When both first
                    // and last punch exist, worked minutes are recomputed as first to last punch,
                    // replacing any mode result.
                    if (shiftId == "OFF")
                    {
                        woVal = 1;
                        status = "WO";
                        if (in1 != "null")
                        {
                            status = "POW";
                            if (in2 != "null")
                            {
                                totalDurationMinuts = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (out2 != "null")
                                {
                                    totLossHrs = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (totLossHrs < mWorkingHours)
                                    {
                                        totLossHrs = mWorkingHours;
                                    }
                                    totalDurationMinuts = totalDurationMinuts - totLossHrs;
                                }
                            }
                        }
                    }
                    else if (in1 != "null" || in2 != "null")
                    {
                        Int64 earlyArrival = 0;
                        // A first punch with no last punch counts as present here, and its offset
                        // from the scheduled start decides early or late arrival. With a 09:00
                        // start, a punch at 08:45 gives 15 early, while 09:20 gives −20. That
                        // counts as 20 late when the grace GetTotMin returns for LateHour is below
                        // 20.
                        if (in1 != "null" && in2 == "null")
                        {
                            earlyArrivals = 0;
                            status = "P";
                            presentVal = 1;
                            earlyArrival = 0;
                            if (shiftId != "IGN" || shiftId != "OFF")
                            {
                                earlyArrival = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(inTime), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (earlyArrival > 0)
                                {
                                    earlyArrivals = earlyArrival;
                                }
                                else
                                {
                                    if (Math.Abs(earlyArrival) > CommonFunctions.GetTotMin(employeeData.Rows[0]["LateHour"].ToString()))
                                    {
                                        lateArrival = Math.Abs(earlyArrival);
                                    }
                                }
                            }
                        }
                        // With both punches, minutes before the scheduled start are recorded as
                        // early arrival.
                        if (in2 != "null" && in1 != "null")//No Left Early Aplly Policy
                        {

                            earlyArrival = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(inTime), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                            if (earlyArrival > 0)
                            {
                                earlyArrivals = earlyArrival;
                            }
                            if (out2 != "null")
                            {
                                totLossHrs = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (totLossHrs < mWorkingHours)
                                {
                                    totLossHrs = mWorkingHours;
                                }
                                totalDurationMinuts = totalDurationMinuts - totLossHrs;
                            }
                            else if (in2 != "null" && sLunchEnd != "null")
                            {
                                if (DateTime.Parse(in2) < DateTime.Parse(sLunchEnd))
                                {
                                    totalDurationMinuts = totalDurationMinuts;
                                }
                                else
                                {
                                    totalDurationMinuts = totalDurationMinuts;
                                }
                            }
                            else
                            {
                                totalDurationMinuts = totalDurationMinuts;
                            }
                        }
                        try
                        {

                            // Policy times are stored with '.' as separator, so "08.30" is read as
                            // 08:30. halfDayHour is overwritten from HalfDayAbsentHour, so the half-day
                            // bound and the absent bound both come from that column.
                            string presentDuration = employeeData.Rows[0]["PresentDuration"].ToString();
                            string halfDayHour = employeeData.Rows[0]["HalfDayWorkHour"].ToString();
                            string halfDayAbsentHour = employeeData.Rows[0]["HalfDayAbsentHour"].ToString();
                            halfDayHour = halfDayAbsentHour.Replace(".", ":");
                            string halfAbsentText = halfDayAbsentHour.Replace(".", ":");
                            presentDuration = presentDuration.Replace(".", ":");
                            TimeSpan halfDayTime = TimeSpan.Parse(halfDayHour);
                            int halfAbsentMinutes = 0;
                            TimeSpan halfAbsentTime = TimeSpan.Parse(halfAbsentText);
                            halfAbsentMinutes = halfAbsentTime.Hours * 60 + halfAbsentTime.Minutes;
                            int hours = halfDayTime.Hours * 60 + halfDayTime.Minutes;
                            TimeSpan presentTime = TimeSpan.Parse(presentDuration);
                            int minutes = presentTime.Hours * 60 + presentTime.Minutes;
                            // The thresholds run in order, and each later match overwrites the
                            // status: at least PresentDuration gives P, less gives P/2, and below
                            // HalfDayAbsentHour gives A. With 08.00 and 04.00, 500 minutes give P,
                            // 300 give P/2 and 200 give A.
                            if (totalDurationMinuts >= minutes && shiftId != "OFF")
                            {
                                status = "P";
                                presentVal = 1;
                                absentVal = 0;
                                if (shiftId == "OFF")
                                {
                                    status = "POW";
                                    presentVal = 0;
                                    absentVal = 0;
                                    woVal = 1;
                                }

                            }

                            if (totalDurationMinuts < minutes && minutes >= hours && hours >= 0 && shiftId != "OFF")
                            {
                                status = "P/2";
                                presentVal = .5;
                                absentVal = .5;
                                if (shiftId == "OFF")
                                {
                                    status = "P/2OW";
                                }

                            }

                            if (totalDurationMinuts < halfAbsentMinutes && shiftId != "OFF")
                            {
                                status = "A";
                                presentVal = 0;
                                absentVal = 1;
                                if (shiftId == "OFF")
                                {
                                    status = "WO";
                                    manualpunch2 = "";
                                }

                            }
                            // An absent result drops the Mis Punch remark set while reading
                            // punches.
                            if (status == "A")
                            {
                                manualpunch2 = "";
                            }
                        }
                        catch (Exception)
                        { }

                        // A day with exactly one of first or last punch follows
                        // absentonsinglePunch: 1 makes it absent, 2 half present, and any other
                        // value present with remark MIS. Early or late arrival is then measured
                        // from in1 as on other days.
                        if (in1 != "null" && in2 == "null" || in1 == "null" && in2 != "null")
                        {
                            if (employeeData.Rows[0]["absentonsinglePunch"].ToString() == "1")
                            {
                                presentVal = 0;
                                absentVal = 1;
                                status = "A";
                                manualpunch2 = "Due to Single Punch";
                            }
                            else if (employeeData.Rows[0]["absentonsinglePunch"].ToString() == "2")
                            {
                                presentVal = .5;
                                absentVal = .5;
                                status = "P/2";
                                manualpunch2 = "Due to Single Punch";
                            }
                            else
                            {
                                earlyArrivals = 0;
                                status = "P";
                                manualpunch2 = "MIS";
                                absentVal = 0;
                                presentVal = 1;
                            }
                            earlyArrival = 0;
                            if (shiftId != "IGN")
                            {
                                earlyArrival = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(inTime), Microsoft.VisualBasic.FirstDayOfWeek.Monday, FirstWeekOfYear.System);
                                if (earlyArrival > 0)
                                {
                                    earlyArrivals = earlyArrival;
                                }
                                else
                                {
                                    if (Math.Abs(earlyArrival) > CommonFunctions.GetTotMin(employeeData.Rows[0]["LateHour"].ToString()))
                                    {
                                        lateArrival = Math.Abs(earlyArrival);
                                    }
                                }
                            }
                        }
                        else
                        {

                            if (in2 != "null" && in1 != "null")
                            {
                                if (out2 != "null")
                                {
                                    totLossHrs = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (totLossHrs < mWorkingHours)
                                    {
                                        totLossHrs = mWorkingHours;
                                    }
                                    totalDurationMinuts = totalDurationMinuts;
                                }
                                else if (in2 != "null" && sLunchEnd != "null")
                                {
                                    if (DateTime.Parse(in2) < DateTime.Parse(sLunchEnd))
                                    {
                                        totalDurationMinuts = totalDurationMinuts;
                                    }
                                    else
                                    {
                                        totalDurationMinuts = totalDurationMinuts;
                                    }
                                }
                                else
                                {
                                    totalDurationMinuts = totalDurationMinuts;
                                }
                            }
                            // Here both punches are set. A day reaching PresentDuration that is
                            // not IGN gets full presence, with arrival and departure measured
                            // against the schedule and overtime computed.
                            if (shiftId != "IGN" && totalDurationMinuts >= CommonFunctions.GetTotMin(employeeData.Rows[gIncr]["PresentDuration"].ToString()))
                            {
                                if (out2 != "null" && out1 != "null" && sLunchBegin != "null")
                                {
                                    lunchEarl = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(sLunchBegin), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchEarl > 0)
                                    {
                                        lunchEarlyDeparture = lunchEarl;
                                    }
                                    lunchlate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(sLunchEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    if (lunchlate > 0)
                                    {
                                        lunchLateArrival = lunchlate;
                                    }
                                    if (totLossHrs > lunchDuration)
                                    {
                                        threshold = totLossHrs - lunchDuration;
                                    }
                                }

                                // Minutes before the start count as early arrival; minutes after
                                // it count as late arrival only when they exceed the grace
                                // GetTotMin returns for LateHour.
                                lateDeparture = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(inTime), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (lateDeparture > 0)
                                {
                                    earlyArrivals = lateDeparture;
                                }
                                else
                                {
                                    if (Math.Abs(lateDeparture) > CommonFunctions.GetTotMin(employeeData.Rows[gIncr]["latehour"].ToString()))
                                    {
                                        lateArrival = Math.Abs(lateDeparture);
                                    }
                                }
                                // Leaving before the scheduled end by more than the EarlyHour
                                // grace counts as early departure; an 18:00 end, a last punch at
                                // 17:30 and a 15-minute grace give 30.
                                earlyDeparture = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outTime), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                if (earlyDeparture < 0)
                                {
                                    if (Math.Abs(earlyDeparture) > CommonFunctions.GetTotMin(employeeData.Rows[gIncr]["EarlyHour"].ToString()))
                                    {
                                        earlyDepartures = Math.Abs(earlyDeparture);
                                    }
                                }

                                status = "P";
                                presentVal = 1;
                                otWorkDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(inTime), DateTime.Parse(outTime), FirstDayOfWeek.System, FirstWeekOfYear.System) - totalDurationMinuts;
                                if (sLunchBegin != "null")
                                {
                                    otWorkDuration = otWorkDuration - DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(sLunchBegin), DateTime.Parse(sLunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                }
                                // With OverTime enabled, otFormula picks the overtime. 1 is
                                // minutes from the scheduled end to the last punch, 2 is worked
                                // minutes minus the scheduled length, and 3 is early arrival plus
                                // the time after the end, less extra lunch. Negative results
                                // become 0; an 18:00 end with a last punch at 19:30 gives 90 under
                                // formula 1.
                                if (employeeData.Rows[gIncr]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                {
                                    if (employeeData.Rows[gIncr]["otFormula"].ToString().Trim().Equals("1"))
                                    {
                                        otDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outTime), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    }
                                    else if (employeeData.Rows[gIncr]["otFormula"].ToString().Trim().Equals("2"))
                                    {
                                        otDuration = totalDurationMinuts - totWorkHours;
                                    }
                                    else if (employeeData.Rows[gIncr]["otFormula"].ToString().Trim().Equals("3"))
                                    {
                                        // For formula 3, 15 minutes early, a last punch 60 minutes
                                        // after the end and 10 minutes of extra lunch give 65.
                                        otDuration = earlyArrivals + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(outTime), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System) - threshold;
                                    }
                                    if (otDuration < 0)
                                    {
                                        otDuration = 0;
                                    }
                                    // Overtime pay is minutes times the hourly otrate divided by
                                    // 60; 90 minutes at a rate of 120 give 180.
                                    otAmount = Double.Parse(otDuration.ToString()) * (Double.Parse(employeeData.Rows[gIncr]["otrate"].ToString()) / 60);

                                }

                            }
                        }
                    }

                    #endregion Absent & Week OFf
                    #endregion Present Criteria
                    shiftStartSql = "";
                    shiftEndSql = "";
                    lunchStartSql = "";
                    lunchEndSql = "";
                    #region Set Date
                    try
                    {
                        // Schedule times are rewritten from yyyy-MM-dd HH:mm to MM/dd/yyyy HH:mm
                        // and quoted for direct use in the UPDATE. The lunch times take the date
                        // of outTime and the HH:mm lunch values. On a week-off day all four are
                        // written as NULL.
                        if (shiftId.Trim() != "OFF")
                        {
                            shiftStartSql = inTime.Substring(5, 2) + "/" + inTime.Substring(8, 2) + "/" + inTime.Substring(0, 4) + " " + inTime.Substring(11, 5);
                            shiftEndSql = outTime.Substring(5, 2) + "/" + outTime.Substring(8, 2) + "/" + outTime.Substring(0, 4) + " " + outTime.Substring(11, 5);
                            lunchStartSql = outTime.Substring(5, 2) + "/" + outTime.Substring(8, 2) + "/" + outTime.Substring(0, 4) + "  " + sLunchBegin;
                            lunchEndSql = outTime.Substring(5, 2) + "/" + outTime.Substring(8, 2) + "/" + outTime.Substring(0, 4) + "  " + sLunchEnd;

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
                    }
                    catch (Exception ex)
                    {
                        Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2266 ", ex.Message.ToString(), con);
                    }
                    #endregion Set Date
                    try
                    {
                        // With two shifts a day, the punches inside the widened first-break window
                        // are stored as Break1 times. mGatePass gets the clock minutes between the
                        // first and last of them, or 0 when negative. A single punch there stores
                        // only the Break1 in values.
                        if (employeeData.Rows[0]["twoShiftinaday"].ToString().Trim() == "1") //Two Shift in a day
                        {
                            dtPunchTime2 = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime Between  '" + lunchWindowStart.ToString() + "' and '" + lunchWindowEnd.ToString() + "'", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            if (dtPunchTime2 != null && dtPunchTime2.Rows[0]["intime"] != DBNull.Value)
                            {
                                break1In = DateTime.Parse(dtPunchTime2.Rows[0]["intime"].ToString());
                                break1Out = DateTime.Parse(dtPunchTime2.Rows[0]["outtime"].ToString());
                                TimeSpan breakInTime = TimeSpan.Parse(DateTime.Parse(dtPunchTime2.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan breakOutTime = TimeSpan.Parse(DateTime.Parse(dtPunchTime2.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int breakInMin = breakInTime.Hours * 60 + breakInTime.Minutes;
                                int gate = breakOutTime.Hours * 60 + breakOutTime.Minutes;
                                int gatetimeout = gate - breakInMin;
                                if (gatetimeout > 0)
                                {
                                    gatetimeout = gatetimeout;
                                }
                                else
                                {
                                    gatetimeout = 0;
                                }
                                if (dtPunchTime2.Rows[0]["intime"].ToString() == dtPunchTime2.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dtPunchTime2.Rows[0]["intime"].ToString() + "' ,Break1in='" + break1In.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatetimeout + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dtPunchTime2.Rows[0]["intime"].ToString() + "',Break1in='" + break1In.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatetimeout + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + dtPunchTime2.Rows[0]["outtime"].ToString() + "',Break1Out='" + break1Out.ToString("yyyy-MM-dd HH:mm") + "' , mGatePass='" + gatetimeout + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                }
                            }


                        }
                        if (employeeData.Rows[0]["twoShiftinaday"].ToString().Trim() == "1") //Two Shift in a day
                        {

                            // The second-break window is handled the same way and fills the Break2
                            // columns; unlike the first, this query also keeps the previous-day
                            // bound.
                            dtPunchTime = QueryWithParameters(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno =@CardNo and punchdatetime Between  '" + break2WindowStart.ToString("yyyy-MM-dd HH:mm") + "' and '" + break2WindowEnd.ToString("yyyy-MM-dd HH:mm") + "'  " + minpunchDate + "", new SqlParameter("@CardNo", employeeData.Rows[0]["CardNo"].ToString()));
                            if (dtPunchTime.Rows[0]["intime"] != DBNull.Value)
                            {
                                break2In = DateTime.Parse(dtPunchTime.Rows[0]["intime"].ToString());
                                break2Out = DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString());
                                TimeSpan breakInTime = TimeSpan.Parse(DateTime.Parse(dtPunchTime.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
                                TimeSpan breakOutTime = TimeSpan.Parse(DateTime.Parse(dtPunchTime.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
                                int breakInMin = breakInTime.Hours * 60 + breakInTime.Minutes;
                                int gate = breakOutTime.Hours * 60 + breakOutTime.Minutes;
                                int gatetimeout = gate - breakInMin;
                                if (gatetimeout > 0)
                                {
                                    gatetimeout = gatetimeout;
                                }
                                else
                                {
                                    gatetimeout = 0;
                                }
                                if (dtPunchTime.Rows[0]["intime"].ToString() == dtPunchTime.Rows[0]["outtime"].ToString())
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtPunchTime.Rows[0]["intime"].ToString() + "' ,  Break2in='" + break2In + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                }
                                else
                                {
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtPunchTime.Rows[0]["intime"].ToString() + "' ,  Break2in='" + break2In + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                    Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + dtPunchTime.Rows[0]["outtime"].ToString() + "' , Break2Out='" + break2Out + "' where   RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "");
                                }
                            }



                        }
                    }
                    catch { }


                    #endregion Get OT Duration



                    #region formatrecordres
                    in1time = "";
                    in2time = "";
                    // in1time and in2time keep quoted copies of the punches or the bare word null,
                    // so the final UPDATE can place them straight into its column list.
                    if (in1 != "null")
                    {
                        in1time = in1;
                        in1time = "'" + in1time + "'";
                    }
                    else
                    {
                        in1time = "null";
                    }

                    if (in2 != "null")
                    {
                        in2time = in2;
                        in2time = "'" + in2time + "'";
                    }
                    else
                    {
                        in2time = "null";
                    }

                    // The text "null" has four characters, so the length test sends an unset out1
                    // to SQL as NULL and quotes a real time.
                    if (out1.Length > 5)
                    {
                        out1 = "'" + out1 + "'";
                    }
                    else
                    {
                        out1 = "null";
                    }

                    // A day with no leave, presence, holiday or week-off value defaults to fully
                    // absent.
                    if (leaveVal == 0 && presentVal == 0 && holidayVal == 0 && woVal == 0)
                    {
                        absentVal = 1;
                    }

                    // Total loss is summed from the values so far, so the late-arrival rework just
                    // below changes lateArrival but not this sum.
                    totLossHrss = lateArrival + earlyDepartures + lunchLateArrival + lunchEarlyDeparture;
                    // From here the set values are quoted, so substrings shift by one. In a quoted
                    // 'yyyy-MM-dd HH:mm', Substring(1, 10) is the date and Substring(12, 5) the
                    // clock time, which the late-arrival step and the notices rely on.
                    if (inTime != "null")
                    {
                        inTime = "'" + inTime + "'";
                    }

                    if (outTime != "null")
                    {
                        outTime = "'" + outTime + "'";
                    }
                    if (sLunchBegin != "null")
                    {
                        sLunchBegin = "'" + sLunchBegin + "'";
                    }

                    if (sLunchEnd != "null")
                    {
                        sLunchEnd = "'" + sLunchEnd + "'";
                    }

                    if (in1 != "null")
                    {
                        in1 = "'" + in1 + "'";
                    }

                    if (out2 != "null")
                    {
                        out2 = "'" + out2 + "'";
                    }

                    if (in2 != "null")
                    {
                        in2 = "'" + in2 + "'";
                    }
                    #endregion formatrecordres

                    #region Late Arrival
                    // Late arrival is recomputed from the first punch. Lateness counts only when
                    // it exceeds the LateHour grace, and then the whole lateness is recorded. With
                    // a 09:00 start and a grace of 00.15, a punch at 09:25 records 25 minutes and
                    // one at 09:10 records 0.
                    if (in1 != "null")
                    {
                        try
                        {
                            string shiftStart = inTime.Substring(1, inTime.Length - 2);
                            string shiftStartClock = inTime.Substring(12, 5);
                            string in1Clock = in1.Substring(12, 5);
                            string in1Value = in1.Substring(1, in1.Length - 2);
                            string lateHour = employeeData.Rows[0]["LateHour"].ToString().Replace(".", ":");
                            string earlyHour = employeeData.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
                            int lateMinutes = (int)TimeSpan.Parse(lateHour).TotalMinutes;
                            int earlyMinutes = TimeSpan.Parse(earlyHour).Minutes;
                            if (in1Value.Length > 10)
                            {
                                TimeSpan lateBy = DateTime.Parse(in1Value).Subtract(DateTime.Parse(shiftStart));
                                int lateByMinutes = lateBy.Minutes;
                                int lateByHours = lateBy.Hours;
                                if (lateByHours > 0)
                                {
                                    lateByHours = lateByHours * 60;
                                }
                                lateArrival = lateByMinutes + lateByHours;
                                if (lateArrival < 0)
                                {
                                    lateArrival = 0;
                                }
                            }
                            // The whole LateHour in minutes is tested here. Only a grace of 00.00
                            // sets lateness to 0.
                            if (lateMinutes == 0)
                            {
                                lateArrival = 0;
                            }
                            int lateValue = Convert.ToInt32(lateArrival);
                            int lateLimit = Convert.ToInt32(TimeSpan.Parse(lateHour).Minutes);
                            if (lateValue > lateLimit + TimeSpan.Parse(lateHour).Hours * 60)
                            {
                                TimeSpan lateSpan = TimeSpan.Parse(in1Clock).Subtract(TimeSpan.Parse(shiftStartClock));
                                lateArrival = lateSpan.Hours * 60 + lateSpan.Minutes;
                            }
                            else
                            {
                                lateArrival = 0;
                            }
                            // When the minutes part of EarlyHour is 0, early departure is cleared.
                            if (earlyMinutes == 0)
                            {
                                earlyDepartures = 0;
                            }
                        }
                        catch (Exception ex)
                        {
                            Zaltezo._7.ERPtable.insert_Error("Process_Data line NO-2455 ", ex.Message.ToString(), con);
                        }
                    }
                    #endregion Late Arrival

                    #region Week Off
                    // On a week-off day, chkativelate decides whether lateness still matters. With
                    // 0, lateness and early going are cleared, the day is WO, and all worked
                    // minutes become overtime and overstay. With 1 only the absent value is set. A
                    // missing or unreadable value counts as 0, and any punch makes the status POW.
                    if (shiftId.Trim() == "OFF")
                    {
                        int chkLateOnOff = 0;
                        try
                        {
                            chkLateOnOff = int.Parse(employeeData.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        { }
                        if (chkLateOnOff == 0)
                        {
                            lateArrival = 0;
                            earlyDepartures = 0;
                            absentVal = 1;
                            presentVal = 0;
                            woVal = 1;
                            otDuration = totalDurationMinuts;
                            osDuration = totalDurationMinuts;
                            status = "WO";
                            manualpunch2 = "Week OFF";
                        }
                        if (chkLateOnOff == 1)
                        {
                            absentVal = 1;
                        }
                        if (in1 != "null")
                        {
                            status = "POW";
                        }
                    }
                    #endregion Week Off

                    #region HolidayPrint
                    // A holiday applies only if a Mst_Holiday row for this date lists the
                    // employee. The LIKE pre-filter matches the id anywhere in the Empid text, and
                    // the comma split then requires an exact entry; Empid '5,112' with employee 12
                    // passes the LIKE but fails the split. Only the first matching row is checked.
                    DataTable dtHoliday = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dDate.ToString("yyyyMMdd") + "'");
                    if (dtHoliday.Rows.Count > 0)
                    {
                        isHolidayAdjustment = 0;
                        try
                        {
                            DataTable dtt = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + employeeData.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + dDate.ToString("yyyyMMdd") + "'");
                            if (dtt.Rows.Count > 0)
                            {
                                // IsAdjustment of True or 1 keeps a week-off that falls on a
                                // holiday; without it the holiday clears the week-off value before
                                // the final update.
                                if (dtt.Rows[0]["IsAdjustment"].ToString() == "True" || dtt.Rows[0]["IsAdjustment"].ToString() == "1")
                                {
                                    isHolidayAdjustment = 1;
                                }
                                else
                                {
                                    isHolidayAdjustment = 0;
                                }
                                string[] Emp_ID = (dtt.Rows[0]["empid"].ToString()).Split(',');
                                string stringToFind = employeeData.Rows[0]["Empid"].ToString();
                                string stringFound = Array.Find(Emp_ID, element => element == stringToFind);
                                if (dtHoliday.Rows.Count > 0 && employeeData.Rows[0]["Empid"].ToString().Trim() == stringFound)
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
                        { }
                    }
                    else
                    {
                        isHoliday = false;
                    }
                    // A holiday becomes HLD, or POH when there is a first punch. With both
                    // punches, the first-to-last minutes become the day's overtime.
                    if (isHoliday == true)
                    {
                        holidayVal = 1;
                        absentVal = 0;
                        status = "HLD";
                        manualpunch2 = "Holiday";
                        if (in1 != "null")
                        {
                            holidayVal = 1;
                            presentVal = 0;
                            status = "POH";
                            manualpunch2 = "POH";
                            if (in2 != "null")
                            {
                                try
                                {
                                    totalDurationMinuts = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(in2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                }
                                catch (Exception)
                                {
                                }
                                if (out2 != "null")
                                {
                                    totLossHrs = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(out1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
                                    totalDurationMinuts = totalDurationMinuts - totLossHrs;
                                    if (employeeData.Rows[gIncr]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        osDuration = totalDurationMinuts;
                                    }
                                    if (employeeData.Rows[gIncr]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
                                    {
                                        otDuration = totalDurationMinuts;
                                        otAmount = Double.Parse(otDuration.ToString()) * (Double.Parse(employeeData.Rows[gIncr]["otrate"].ToString()) / 60);
                                    }
                                }
                                if (totalDurationMinuts > 0)
                                {
                                    otDuration = totalDurationMinuts;
                                }
                            }
                        }
                    }
                    #endregion HolidayPrint
                    int isweef = 0;
                    DataTable dtLeave = null;
                    DataTable dtblleave = null;
                    // Only approved leave covering this date is read, including leave that
                    // crosses a year end. Only the first row is used.
                    dtLeave = Database.ExecuteTextDataTable(con, "select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from " +
                          "  Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112)" +
                          " <='" + dDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and  " +
                          " year(Fromdate)<=" + DateTime.Parse(dtAttendance.Rows[dIncr]["DateOffice"].ToString()).Year + "  and  year(Todate)>=" + DateTime.Parse(dtAttendance.Rows[dIncr]["DateOffice"].ToString()).Year + "" +
                          "  ANd Empid=" + employeeData.Rows[0]["empid"].ToString() + "");
                    // A holiday stays a holiday only when the leave type has Holiday set, and a
                    // week-off stays only when it has Weekoff set. Otherwise isweef becomes 1, and
                    // the week-off rules below then give neither WO nor A.
                    if (dtLeave.Rows.Count > 0)
                    {
                        if (dtLeave.Rows[0]["isholiday"].ToString() == "True" && holidayVal == 1)
                        {
                            holidayVal = 1;
                        }
                        else
                        {
                            holidayVal = 0;
                        }
                        if (dtLeave.Rows[0]["iswo"].ToString() == "True" && woVal == 1)
                        {
                            woVal = 1;
                        }
                        else
                        {
                            isweef = 1;
                            woVal = 0;
                        }
                        // The duration columns are checked in turn, and a later match overwrites
                        // an earlier one. Each match also stores LeaveValue and LeaveCode at once,
                        // though the final UPDATE rewrites LeaveValue and leaveamount from
                        // leaveVal.
                        if (dtLeave.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
                        {
                            leaveVal = 1;
                            absentVal = 0;
                            presentVal = 0;
                            manualpunch2 = dtLeave.Rows[0]["LTypeCode"].ToString();
                            status = dtLeave.Rows[0]["LTypeCode"].ToString();
                            try
                            {
                                ExecuteWithParameters(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= @LeaveCode where RowID=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "", new SqlParameter("@LeaveCode", dtLeave.Rows[0]["LTypeCode"].ToString()));
                            }
                            catch (Exception)
                            { }
                        }
                        // Half-day leave splits the day with absence or presence, depending on
                        // whether there is a first punch. leaveRemark then makes this status win
                        // over the later remark rules.
                        if (dtLeave.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
                        {
                            leaveVal = 0.5;
                            if (in1 == "null")
                            {
                                absentVal = 0.5;
                                presentVal = 0;
                                manualpunch2 = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            else
                            {
                                absentVal = 0;
                                presentVal = 0.5;
                                manualpunch2 = "P/2-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P/2-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                                leaveRemark = status;
                            }
                            try
                            {
                                ExecuteWithParameters(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= @LeaveCode where RowID=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "", new SqlParameter("@LeaveCode", dtLeave.Rows[0]["LTypeCode"].ToString()));
                            }
                            catch (Exception)
                            { }
                        }
                        // Quarter leave gives 0.25 leave with 0.75 absent or present; Three Fourth
                        // is the mirror case with 0.75 leave and 0.25 absent or present.
                        if (dtLeave.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
                        {
                            if (in1 == "null")
                            {
                                leaveVal = 0.25;
                                absentVal = 0.75;
                                presentVal = 0;
                                manualpunch2 = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            else
                            {
                                leaveVal = 0.25;
                                absentVal = 0;
                                presentVal = 0.75;
                                manualpunch2 = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            try
                            {
                                ExecuteWithParameters(con, "Update Tran_attendance set LeaveValue=" + leaveVal + ", leaveamount=" + leaveVal + ",LeaveCode= @LeaveCode where RowID=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "", new SqlParameter("@LeaveCode", dtLeave.Rows[0]["LTypeCode"].ToString()));
                            }
                            catch (Exception)
                            { }
                        }
                        if (dtLeave.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
                        {
                            if (in1 == "null")
                            {
                                leaveVal = 0.75;
                                absentVal = 0.25;
                                presentVal = 0;
                                manualpunch2 = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "A-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            else
                            {
                                leaveVal = 0.75;
                                absentVal = 0;
                                presentVal = 0.25;
                                manualpunch2 = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                status = "P-" + dtLeave.Rows[0]["LTypeCode"].ToString();
                                leaveRemark = status;
                            }
                            try
                            {
                                ExecuteWithParameters(con, "Update Tran_attendance set LeaveValue=" + leaveVal + ",leaveamount=" + leaveVal + ",LeaveCode= @LeaveCode where RowID=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "", new SqlParameter("@LeaveCode", dtLeave.Rows[0]["LTypeCode"].ToString()));
                            }
                            catch (Exception)
                            { }
                        }
                        // Unpaid leave counts the day as fully absent with no leave value, while
                        // the status and remark still show the leave code.
                        if (dtLeave.Rows[0]["Paid"].ToString() == "False")
                        {
                            absentVal = 1;
                            presentVal = 0;
                            leaveVal = 0;
                            status = dtLeave.Rows[0]["LTypeCode"].ToString();
                            manualpunch2 = dtLeave.Rows[0]["LTypeCode"].ToString();
                        }
                    }
                    if (shiftId.Trim() == "OFF")
                    {
                        // A week-off is earned only with enough presence in the seven days ending
                        // on the office date. presentvalue is summed from six days before through
                        // that date and compared with MinPresentForWO. With MinPresentForWO 3, a
                        // sum of 4.5 keeps WO and a sum of 2 makes the day A. The sum holds this
                        // row's value from before the update.
                        decimal week = decimal.Parse(employeeData.Rows[gIncr]["MinPresentForWO"].ToString().Trim());
                        int numweek = Convert.ToInt32(week);
                        DateTime currentDate = DateTime.Parse(dDate.ToString("yyyy-MM-dd"));
                        DateTime startOfWeek = currentDate.AddDays(-6);
                        DataTable lastweek = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)"
                                + "   between  '" + startOfWeek.ToString("yyyyMMdd") + "' and  '" + currentDate.ToString("yyyyMMdd") + "'  and Empid=" + employeeData.Rows[gIncr]["Empid"].ToString() + "");
                        if (lastweek.Rows.Count > 0)
                        {
                            try
                            {
                                lastweek.Rows[0]["total"].ToString();
                            }
                            catch (Exception)
                            {
                                lastweek.Rows[0]["total"] = "0";
                            }
                            if (decimal.Parse(lastweek.Rows[0]["total"].ToString()) >= week)
                            {
                                manualpunch2 = "";
                                absentVal = 0;
                                presentVal = 0;
                                if (isweef == 0)
                                {
                                    woVal = 1;
                                    status = "WO";
                                }
                                if (in1 != "null")
                                {
                                    status = "POW";
                                }
                            }
                            else if (isweef == 0)
                            {
                                manualpunch2 = "Due to Max Absent in this Week";
                                absentVal = 1;
                                presentVal = 0;
                                woVal = 0;
                                status = "A";
                            }
                        }
                        // With AWAasAAA True, a week-off surrounded by absence becomes absent. It
                        // is kept with a punch from the previous day through the next day, any
                        // holiday on either neighbour day, or approved leave on either neighbour
                        // day. Each check runs only while the count so far is 0, and the last
                        // count read decides.
                        if (employeeData.Rows[gIncr]["AWAasAAA"].ToString() == "True")
                        {
                            if (shiftId == "OFF")
                            {
                                DateTime prevDay = DateTime.Parse(dDate.ToString("yyyy-MM-dd"));
                                prevDay = prevDay.AddDays(-1);
                                DateTime nextDay = DateTime.Parse(dDate.ToString("yyyy-MM-dd"));
                                nextDay = nextDay.AddDays(1);
                                dtblleave = QueryWithParameters(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno =@CardNo " +
                                    " and  punchdatetime  Between  '" + prevDay.ToString("MMM dd yyyy HH:mm") + "' and '" + nextDay.ToString("MMM dd yyyy 23:59") + "' ", new SqlParameter("@CardNo", employeeData.Rows[gIncr]["CardNo"].ToString()));
                                if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                {
                                    dtblleave = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + prevDay.ToString("yyyyMMdd") + "'");
                                    if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dtblleave = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + nextDay.ToString("yyyyMMdd") + "'");
                                    }
                                }
                                try
                                {
                                    if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dtblleave = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + prevDay.ToString("yyyyMMdd") + "'");
                                        if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            dtblleave = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + nextDay.ToString("yyyyMMdd") + "'");
                                        }
                                    }
                                    if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        dtblleave = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from " +
                                                        "  Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112)" +
                                                        " <='" + prevDay.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + prevDay.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and  " +
                                                        " year(Fromdate)<=" + prevDay.Year + "  and  year(Todate)>=" + prevDay.Year + "" +
                                                        "  ANd Empid=" + employeeData.Rows[0]["empid"].ToString() + "");
                                        if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                        {
                                            dtblleave = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from " +
                                                   "  Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112)" +
                                                   " <='" + nextDay.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + nextDay.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and  " +
                                                   " year(Fromdate)<=" + nextDay.Year + "  and  year(Todate)>=" + nextDay.Year + "" +
                                                   "  ANd Empid=" + employeeData.Rows[0]["empid"].ToString() + "");
                                        }
                                    }
                                }
                                catch (Exception)
                                { }
                                if (dtblleave.Rows.Count > 0)
                                {
                                    if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                                    {
                                        manualpunch2 = "Due to Absent Before and after WO";
                                        absentVal = 1;
                                        presentVal = 0;
                                        woVal = 0;
                                        status = "A";
                                    }
                                    else
                                    {
                                        manualpunch2 = "";
                                        absentVal = 0;
                                        presentVal = 0;
                                        woVal = 1;
                                        status = "WO";
                                        // On a kept week-off, otDuration above 0 marks worked time
                                        // and turns WO into POW.
                                        if (otDuration > 0)
                                        {
                                            status = "POW";
                                        }
                                    }
                                }
                                else
                                {
                                    manualpunch2 = "Due to Absent Before and after WO";
                                    absentVal = 1;
                                    presentVal = 0;
                                    woVal = 0;
                                    status = "A";
                                }

                            }

                        }
                    }

                    // The leave flags are applied again because the week-off rules above may have
                    // set woVal back to 1.
                    if (dtLeave != null && dtLeave.Rows.Count > 0)
                    {
                        if (dtLeave.Rows[0]["isholiday"].ToString() == "True" && holidayVal == 1)
                        {
                            holidayVal = 1;
                        }
                        else
                        {
                            holidayVal = 0;
                        }
                        if (dtLeave.Rows[0]["iswo"].ToString() == "True" && woVal == 1)
                        {
                            woVal = 1;
                        }
                        else
                        {
                            woVal = 0;
                        }
                    }
                    // Both employee queries shown select HLAasAAA as the literal 'False', so this
                    // block runs only when table 0 supplies another value. It applies the
                    // absent-around rule to holidays using punches alone.
                    if (employeeData.Rows[gIncr]["HLAasAAA"].ToString() == "True" & isHoliday == true)
                    {
                        DateTime prevDay = DateTime.Parse(dDate.ToString("yyyy-MM-dd"));
                        prevDay = prevDay.AddDays(-1);
                        DateTime nextDay = DateTime.Parse(dDate.ToString("yyyy-MM-dd"));
                        nextDay = nextDay.AddDays(1);
                        dtblleave = QueryWithParameters(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno =@CardNo " +
                                   "and  punchdatetime  Between  '" + prevDay.ToString("MMM dd yyyy HH:mm") + "' and '" + nextDay.ToString("MMM dd yyyy 23:59") + "' ", new SqlParameter("@CardNo", employeeData.Rows[gIncr]["CardNo"].ToString()));
                        if (dtblleave.Rows.Count > 0)
                        {
                            if (dtblleave.Rows[0]["empid"].ToString().Trim() == "0")
                            {
                                manualpunch2 = "Due to Absent Before and after Holiday";
                                absentVal = 1;
                                presentVal = 0;
                                holidayVal = 0;
                                status = "A";
                            }
                            else
                            {
                                manualpunch2 = "";
                                absentVal = 0;
                                presentVal = 0;
                                status = "HLD";
                                holidayVal = 1;
                                if (otDuration > 0)
                                {
                                    status = "POH";
                                }
                            }
                        }
                        else
                        {
                            manualpunch2 = "Due to Absent Before and after Holiday";
                            presentVal = 0;
                            absentVal = 1;
                            holidayVal = 0;
                            status = "A";
                        }

                    }


                    // On normal days, overtime at or under IgnoreOTSetting is discarded. The value
                    // is parsed as a TimeSpan as stored, so 01:00 means 60 minutes; 45 overtime
                    // minutes are then dropped and 75 are kept.
                    if (totalDurationMinuts > 0 && woVal == 0 && holidayVal == 0)
                    {
                        try
                        {
                            TimeSpan ignoreOtTime = TimeSpan.Parse(employeeData.Rows[0]["IgnoreOTSetting"].ToString());
                            int IgnoreOTSetting = ignoreOtTime.Hours * 60 + ignoreOtTime.Minutes;
                            if (otDuration <= IgnoreOTSetting)
                            {
                                otDuration = 0;
                                osDuration = 0;
                            }

                        }
                        catch (Exception)
                        { }
                    }

                    // A holiday with work counts all worked minutes as both overtime and overstay.
                    if (status == "POH" && totalDurationMinuts > 0)
                    {
                        otDuration = totalDurationMinuts;
                        osDuration = totalDurationMinuts;
                    }
                    // Notices are sent only when process is 1. Every step sits inside try blocks,
                    // so a failed send does not stop the day's final update.
                    if (process == 1)
                    {
                        byte[] img = null;
                        string profileThumbnail = "";
                        try
                        {
                            // A stored profile picture is converted to Base64 and passed to
                            // CreateThumbnail with 25 and 25; a missing picture or any failure
                            // leaves the thumbnail empty.
                            if (!string.IsNullOrEmpty(employeeData.Rows[0]["profilePic"].ToString()))
                            {
                                img = (byte[])(employeeData.Rows[0]["profilePic"]);
                                profileThumbnail = CommonFunctions.CreateThumbnail(Convert.ToBase64String(img, 0, img.Length), 25, 25);

                            }
                            else
                            {
                                profileThumbnail = "";
                            }
                        }
                        catch
                        {
                            profileThumbnail = "";
                        }
                        try
                        {
                            string sms1 = dtAttendance.Rows[dIncr]["Sms1"].ToString();
                            string sms2 = dtAttendance.Rows[dIncr]["Sms2"].ToString();
                            try
                            {
                                if (dtSMS != null)
                                {
                                    // Active selects the channel: 1 uses the S_Api text template
                                    // plus the Telegram helpers, 2 uses email, and 3 uses
                                    // SendNotificationFromFirebaseCloud. Any other value, or no
                                    // row in table 1, sends nothing.
                                    if (dtSMS.Rows.Count > 0 && (dtSMS.Rows[0]["Active"].ToString().Trim() == "1" || dtSMS.Rows[0]["Active"].ToString().Trim() == "2" || dtSMS.Rows[0]["Active"].ToString().Trim() == "3"))
                                    {
                                        string outImage;
                                        try
                                        {
                                            if (in1 != "null")
                                            {
                                                // A late notice goes out only while latesms1 is 0,
                                                // late notices are on (LateStat 1), the day has
                                                // lateness and Sms3 is 0.
                                                if (dtAttendance.Rows[dIncr]["latesms1"].ToString() == "0" &&
                                                dtSMS.Rows[0]["LateStat"].ToString() == "1" && lateArrival > 0 && dtAttendance.Rows[dIncr]["Sms3"].ToString() == "0")
                                                {
                                                    // S_Api is a text template. SID, UID and PWD are
                                                    // filled from the configuration before the message
                                                    // goes in at MSG, so those words inside the message
                                                    // text are left as they are. The phone number then
                                                    // goes in at MNO.
                                                    string sms = dtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                    sms = sms.Replace("SID", dtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                    sms = sms.Replace("UID", dtSMS.Rows[0]["uname"].ToString().Trim());
                                                    sms = sms.Replace("PWD", dtSMS.Rows[0]["pwd"].ToString().Trim());
                                                    string lateMessage = dtSMS.Rows[0]["Latesms"].ToString().Trim();
                                                    try
                                                    {
                                                        // With chtemp 1, Name# and BodyTemp# are filled only
                                                        // when in_temp holds more than one character; with
                                                        // any other chtemp only Name# is filled.
                                                        if (dtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (in_temp.Length > 1)
                                                            {
                                                                lateMessage = lateMessage.Replace("Name#", " " + employeeData.Rows[gIncr]["Empname"].ToString());
                                                                lateMessage = lateMessage.Replace("BodyTemp#", in_temp + "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            lateMessage = lateMessage.Replace("Name#", " " + employeeData.Rows[gIncr]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        lateMessage = lateMessage.Replace("Name#", " " + employeeData.Rows[gIncr]["Empname"].ToString());
                                                    }
                                                    // in1 is quoted by now, so characters 1–10 give the
                                                    // date and 12–16 the HH:mm time of the first punch.
                                                    lateMessage = lateMessage.Replace("Date#", " " + in1.Substring(1, 10) + "");
                                                    lateMessage = lateMessage.Replace("Time#", " " + in1.Substring(12, 5) + "");
                                                    sms = sms.Replace("MSG", lateMessage);
                                                    sms = sms.Replace("MNO", employeeData.Rows[gIncr]["PhoneNo"].ToString());
                                                    string photoUrl = "";
                                                    try
                                                    {
                                                        // Image# is replaced with a URL built from the
                                                        // domainName connection string, the database name
                                                        // taken from con, and the punch photo id.
                                                        if (sms.Contains("Image#"))
                                                        {
                                                            System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                            string dbname = stringBuilder.InitialCatalog;
                                                            string fileserverurl = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string imgurl = fileserverurl + "/AttendancePhoto/" + dbname + "/" + punchPhotoId + ".jpg";
                                                            photoUrl = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + dbname + "/" + punchPhotoId + ".jpg";
                                                            sms = sms.Replace("Image#", " " + imgurl + "");
                                                        }
                                                    }
                                                    catch (Exception)
                                                    { }
                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // SMS goes only to phone numbers longer than nine
                                                        // characters, and latesms1 is also set in memory.
                                                        // The in-punch SMS below checks that value, so a day
                                                        // that gets a late SMS gets no in-punch SMS in the
                                                        // same run.
                                                        if (employeeData.Rows[0]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            SendSms.Late_Sms(sms, "", dtAttendance.Rows[dIncr]["RowId"].ToString(), con, lateMessage);
                                                            dtAttendance.Rows[dIncr]["latesms1"] = "1";
                                                            latesms = 1;
                                                        }
                                                        try
                                                        {
                                                            // Every user of the employee's branch, found by
                                                            // splitting Branch_per on commas, whose Telegram key
                                                            // and chat id pass the length checks receives the
                                                            // message.
                                                            DataTable telegramapi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id TeleGramapi,chatid  " +
                                                                " from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeData.Rows[0]["BranchId"].ToString() + "" +
                                                                " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramapi.Rows.Count > 0)
                                                            {
                                                                for (int i = 0; i <= telegramapi.Rows.Count - 1; i++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, telegramapi.Rows[i]["TeleGramapi"].ToString(), telegramapi.Rows[i]["chatid"].ToString(), lateMessage, photoUrl, employeeData.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        // The employee's own TeleGramapi and chatid values
                                                        // are used when the key is longer than nine
                                                        // characters; any error here is ignored.
                                                        try
                                                        {
                                                            if (employeeData.Rows[0]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageLate(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, employeeData.Rows[0]["TeleGramapi"].ToString(), employeeData.Rows[0]["chatid"].ToString(), lateMessage, photoUrl, employeeData.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                    }
                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        // Email requires Database.ismultiusers to be 0 and
                                                        // an address longer than three characters. latesms1
                                                        // is set in the table before sending, so later runs
                                                        // do not send the late notice again. If sending
                                                        // throws, SMTP columns are added to SMS_API.
                                                        if (Database.ismultiusers == "0" && employeeData.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "");
                                                            latesms = 1;
                                                            SendEmail sendEmail = new SendEmail();
                                                            try
                                                            {
                                                                sendEmail.sendmailUser(employeeData.Rows[0]["EmailAddress"].ToString().Trim(), lateMessage, "In Attendance Of : " + employeeData.Rows[0]["Empname"].ToString(), con);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                try
                                                                {
                                                                    Database.ExecuteText(con, "alter table SMS_API Add Smtp_Name varchar(250) ,Smtp_port  varchar(10) ,Smtp_Email varchar(250) ,smtp_pwd  varchar(250)");
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                            sendEmail.Dispose();
                                                        }
                                                    }
                                                    else if (dtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Name#, Date# and Time# are filled again for push
                                                        // notices; type 1 devices also mark the late notice
                                                        // as sent, while type 2 devices only receive it.
                                                        lateMessage = lateMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                        lateMessage = lateMessage.Replace("Date#", " " + in1.Substring(1, 10) + "");
                                                        lateMessage = lateMessage.Replace("Time#", " " + in1.Substring(12, 5) + "");
                                                        if (employeeData.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (employeeData.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(lateMessage, employeeData.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                latesms = 1;
                                                            }
                                                            if (employeeData.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(lateMessage, employeeData.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
                                                            }
                                                        }
                                                        // Branch users whose DeviceToken is longer than ten
                                                        // characters and whose adminnotification is 1
                                                        // receive the notice with the profile thumbnail.
                                                        System.Data.DataTable push = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeData.Rows[0]["BranchId"].ToString() + "" +
                                                                   "  and len(DeviceToken)>10");
                                                        if (push.Rows.Count > 0)
                                                        {
                                                            for (int i = 0; i <= push.Rows.Count - 1; i++)
                                                            {
                                                                if (push.Rows[i]["adminnotification"].ToString() == "1")
                                                                {
                                                                    if (push.Rows[i]["type"].ToString() == "1")
                                                                    {
                                                                        CommonFunctions commonFunctions = new CommonFunctions();
                                                                        commonFunctions.SendNotificationFromFirebaseCloud(lateMessage, push.Rows[i]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
                                                                        Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                        latesms = 1;
                                                                    }
                                                                    if (push.Rows[i]["type"].ToString() == "2")
                                                                    {
                                                                        CommonFunctions commonFunctions = new CommonFunctions();
                                                                        commonFunctions.SendNotificationFromFirebaseCloud(lateMessage, push.Rows[i]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // An in-punch notice goes out when Sms1 is empty,
                                                // which is how a NULL column reads, or when Sms1 is
                                                // 0 with in notices on (inStat 1) and Sms3 0.
                                                if (dtAttendance.Rows[dIncr]["Sms1"].ToString() == "" ||
                                                    (dtAttendance.Rows[dIncr]["Sms1"].ToString() == "0" &&
                                                dtSMS.Rows[0]["inStat"].ToString() == "1" && dtAttendance.Rows[dIncr]["Sms3"].ToString() == "0"))
                                                {
                                                    string inpu = "";
                                                    string sms = dtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                    sms = sms.Replace("SID", dtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                    sms = sms.Replace("UID", dtSMS.Rows[0]["uname"].ToString().Trim());
                                                    sms = sms.Replace("PWD", dtSMS.Rows[0]["pwd"].ToString().Trim());
                                                    string inMessage = dtSMS.Rows[0]["InSms"].ToString().Trim();
                                                    try
                                                    {
                                                        if (dtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                        {
                                                            if (in_temp.Length > 1)
                                                            {
                                                                inMessage = inMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                inMessage = inMessage.Replace("BodyTemp#", in_temp + "");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            inMessage = inMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        inMessage = inMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                    }
                                                    inMessage = inMessage.Replace("Date#", " " + in1.Substring(1, 10) + "");
                                                    inMessage = inMessage.Replace("Time#", " " + in1.Substring(12, 5) + "");
                                                    sms = sms.Replace("MSG", inMessage);
                                                    sms = sms.Replace("MNO", employeeData.Rows[0]["PhoneNo"].ToString());
                                                    try
                                                    {
                                                        if (sms.Contains("Image#"))
                                                        {
                                                            System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                            string dbname = stringBuilder.InitialCatalog;
                                                            string fileserverurl = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                            string imgurl = fileserverurl + "/AttendancePhoto/" + dbname + "/" + punchPhotoId + ".jpg";
                                                            inpu = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + dbname + "/" + punchPhotoId + ".jpg";
                                                            sms = sms.Replace("Image#", " " + imgurl + "");
                                                        }
                                                    }
                                                    catch (Exception)
                                                    { }
                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            if (sms.Contains("Image#"))
                                                            {
                                                                System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                                string dbname = stringBuilder.InitialCatalog;
                                                                string fileserverurl = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                string imgurl = fileserverurl + "/AttendancePhoto/" + dbname + "/" + punchPhotoId + ".jpg";
                                                                inpu = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + dbname + "/" + punchPhotoId + ".jpg";
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                        try
                                                        {
                                                            DataTable telegramapi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeData.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramapi.Rows.Count > 0)
                                                            {
                                                                for (int i = 0; i <= telegramapi.Rows.Count - 1; i++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, telegramapi.Rows[i]["TeleGramapi"].ToString(), telegramapi.Rows[i]["chatid"].ToString(), inMessage, inpu, employeeData.Rows[0]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        try
                                                        {
                                                            if (employeeData.Rows[gIncr]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageinSms(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, employeeData.Rows[0]["TeleGramapi"].ToString(), employeeData.Rows[0]["chatid"].ToString(), inMessage, inpu, employeeData.Rows[0]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }

                                                    }
                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        // The in-punch SMS needs a phone number longer than
                                                        // nine characters and a latesms1 still at 0, as
                                                        // explained for the late notice.
                                                        if (employeeData.Rows[gIncr]["PhoneNo"].ToString().Length > 9 && dtAttendance.Rows[dIncr]["latesms1"].ToString() == "0")
                                                        {
                                                            SendSms.Present_inSms(sms, "", dtAttendance.Rows[dIncr]["RowId"].ToString(), con, inMessage);
                                                            Insmsint = 1;
                                                        }
                                                    }
                                                    else if (dtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        if (Database.ismultiusers == "0" && employeeData.Rows[0]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                            // Sms1 is marked in the table before the email is
                                                            // sent, and Insmsint carries the mark into the final
                                                            // update.
                                                            Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString() + "");
                                                            Insmsint = 1;
                                                            SendEmail sendEmail = new SendEmail();
                                                            try
                                                            {
                                                                sendEmail.sendmailUser(employeeData.Rows[0]["EmailAddress"].ToString().Trim(), inMessage, "In Attendance Of : " + employeeData.Rows[0]["Empname"].ToString(), con);
                                                            }
                                                            catch (Exception)
                                                            {
                                                                try
                                                                {
                                                                    Database.ExecuteText(con, "alter table SMS_API Add Smtp_Name varchar(250) ,Smtp_port  varchar(10) ,Smtp_Email varchar(250) ,smtp_pwd  varchar(250)");
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                            sendEmail.Dispose();
                                                        }
                                                    }
                                                    else if (dtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        inMessage = inMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                        inMessage = inMessage.Replace("Date#", " " + in1.Substring(1, 10) + "");
                                                        inMessage = inMessage.Replace("Time#", " " + in1.Substring(12, 5) + "");
                                                        if (employeeData.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (employeeData.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(inMessage, employeeData.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                Insmsint = 1;
                                                            }
                                                            if (employeeData.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(inMessage, employeeData.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                Insmsint = 1;
                                                            }
                                                        }
                                                        DataTable push = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeData.Rows[0]["BranchId"].ToString() + "");
                                                        // Here only the first branch user row returned is
                                                        // considered, unlike the loop over all users used
                                                        // for late notices.
                                                        if (push.Rows.Count > 0 && push.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (push.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(inMessage, push.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                Insmsint = 1;
                                                            }
                                                            if (push.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(inMessage, push.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
                                                                Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dtAttendance.Rows[dIncr]["RowId"].ToString());
                                                                Insmsint = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        { }
                                        outImage = "";
                                        try
                                        {
                                            if (in2 != "null")
                                            {
                                                string inpu = "";
                                                string outMessage = "";
                                                // An out notice needs a last punch and the same kind
                                                // of Sms2 condition, with OutStat in place of
                                                // inStat.
                                                if (dtAttendance.Rows[dIncr]["Sms2"].ToString() == ""
                                                    || (dtAttendance.Rows[dIncr]["Sms2"].ToString() == "0" &&
                                                    dtSMS.Rows[0]["OutStat"].ToString() == "1" && dtAttendance.Rows[dIncr]["Sms3"].ToString() == "0"))
                                                {
                                                    // With andriodstate 1, the day's punch count decides
                                                    // the text: an even count sends OutSms and an odd
                                                    // count InSms, so 4 punches send an out notice and 3
                                                    // an in notice. Rows come newest first, so Rows[0]
                                                    // is the latest punch and supplies the photo id.
                                                    if (dtSMS.Rows[0]["andriodstate"].ToString() == "1")
                                                    {
                                                        DataTable dttemp = QueryWithParameters(con, "Select " +
                                                            "Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno=@CardNo" +
                                                            " and convert(char(10),punchdatetime,112)= '" + dDate.ToString("yyyyMMdd") + "' " +
                                                            "Order by  punchdatetime Desc ", new SqlParameter("@CardNo", employeeData.Rows[0]["cardno"].ToString()));
                                                        if (dttemp.Rows.Count > 0)
                                                        {
                                                            if (dttemp.Rows.Count % 2 == 0)
                                                            {

                                                                inpu = dtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                                outMessage = dtSMS.Rows[0]["OutSms"].ToString().Trim();
                                                                inpu = inpu.Replace("SID", dtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                                inpu = inpu.Replace("UID", dtSMS.Rows[0]["uname"].ToString().Trim());
                                                                inpu = inpu.Replace("PWD", dtSMS.Rows[0]["pwd"].ToString().Trim());
                                                                try
                                                                {
                                                                    if (dtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                        outMessage = outMessage.Replace("BodyTemp#", in_temp + "");
                                                                    }
                                                                    else
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                }
                                                                outMessage = outMessage.Replace("Date#", " " + in2.Substring(1, 10) + "");
                                                                outMessage = outMessage.Replace("Time#", " " + in2.Substring(12, 5) + "");
                                                                try
                                                                {
                                                                    if (inpu.Contains("Image#"))
                                                                    {
                                                                        System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                                        string dbname = stringBuilder.InitialCatalog;
                                                                        string fileserverurl = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string imgurl = fileserverurl + "/AttendancePhoto/" + dbname + "/" + dttemp.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outImage = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + dbname + "/" + dttemp.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        inpu = inpu.Replace("Image#", imgurl);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                            else
                                                            {
                                                                outMessage = dtSMS.Rows[0]["InSms"].ToString().Trim();
                                                                inpu = dtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                                inpu = inpu.Replace("SID", dtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                                inpu = inpu.Replace("UID", dtSMS.Rows[0]["uname"].ToString().Trim());
                                                                inpu = inpu.Replace("PWD", dtSMS.Rows[0]["pwd"].ToString().Trim());
                                                                try
                                                                {
                                                                    if (dtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                        outMessage = outMessage.Replace("BodyTemp#", out_temp + "");
                                                                    }
                                                                    else
                                                                    {
                                                                        outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                }
                                                                outMessage = outMessage.Replace("Date#", " " + in2.Substring(1, 10) + "");
                                                                outMessage = outMessage.Replace("Time#", " " + in2.Substring(12, 5) + "");
                                                                try
                                                                {
                                                                    if (inpu.Contains("Image#"))
                                                                    {
                                                                        System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                                        string dbname = stringBuilder.InitialCatalog;
                                                                        string fileserverurl = ConfigurationManager.ConnectionStrings["domainName"].ConnectionString;
                                                                        string imgurl = fileserverurl + "/AttendancePhoto/" + dbname + "/" + dttemp.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        outImage = ConfigurationManager.ConnectionStrings["RealtimeAttendancepath"].ConnectionString + "/" + dbname + "/" + dttemp.Rows[0]["Tran_MachineRawPunchid"].ToString().Trim() + ".jpg";
                                                                        inpu = inpu.Replace("Image#", imgurl);
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                { }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        inpu = dtSMS.Rows[0]["S_Api"].ToString().Trim();
                                                        inpu = inpu.Replace("SID", dtSMS.Rows[0]["SenderID"].ToString().Trim());
                                                        inpu = inpu.Replace("UID", dtSMS.Rows[0]["uname"].ToString().Trim());
                                                        inpu = inpu.Replace("PWD", dtSMS.Rows[0]["pwd"].ToString().Trim());
                                                        outMessage = dtSMS.Rows[0]["OutSms"].ToString().Trim();
                                                        try
                                                        {
                                                            if (dtSMS.Rows[0]["chtemp"].ToString().Trim() == "1")
                                                            {
                                                                outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                                outMessage = outMessage.Replace("BodyTemp#", out_temp + "");
                                                            }
                                                            else
                                                            {
                                                                outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[0]["Empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[gIncr]["Empname"].ToString());
                                                        }
                                                        try
                                                        {
                                                            if (inpu.Contains("Image#"))
                                                            {
                                                                System.Data.SqlClient.SqlConnectionStringBuilder stringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(con);
                                                                string dbname = stringBuilder.InitialCatalog;
                                                                // Otherwise Image# becomes a server path mapped from
                                                                // ~/AttendancePhoto. This needs a current
                                                                // HttpContext; without one the catch leaves the
                                                                // template as it was.
                                                                string imgurl = System.Web.HttpContext.Current.Server.MapPath("~/AttendancePhoto/" + dbname + "/" + rawPunchPhotoId + ".jpg");
                                                                inpu = inpu.Replace("Image#", " " + imgurl + "");
                                                                outImage = imgurl;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                        outMessage = outMessage.Replace("Date#", " " + in2.Substring(1, 10) + "");
                                                        outMessage = outMessage.Replace("Time#", " " + in2.Substring(12, 5) + "");
                                                    }
                                                    // The message and phone number go into the template
                                                    // last, after any image replacement.
                                                    inpu = inpu.Replace("MSG", outMessage);
                                                    inpu = inpu.Replace("MNO", employeeData.Rows[gIncr]["PhoneNo"].ToString());
                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        try
                                                        {
                                                            DataTable telegramapi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid" +
                                                                "  from mst_user cross apply [dbo].[SplitString](Branch_per,',') " +
                                                                "where item=" + employeeData.Rows[0]["BranchId"].ToString() + "" +
                                                                " and len(TeleGramapi)>10 and len(chatid)>2");
                                                            if (telegramapi.Rows.Count > 0)
                                                            {
                                                                for (int i = 0; i <= telegramapi.Rows.Count - 1; i++)
                                                                {
                                                                    SendSms.TelegramSendMessagetoAdmin(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, telegramapi.Rows[i]["TeleGramapi"].ToString(), telegramapi.Rows[i]["chatid"].ToString(), outMessage, outImage, employeeData.Rows[gIncr]["empname"].ToString());
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        { }
                                                        try
                                                        {
                                                            if (employeeData.Rows[gIncr]["TeleGramapi"].ToString().Length > 9)
                                                            {
                                                                SendSms.TelegramSendMessageOutSms(dtAttendance.Rows[dIncr]["RowId"].ToString(), con, employeeData.Rows[gIncr]["TeleGramapi"].ToString(), employeeData.Rows[gIncr]["chatid"].ToString(), outMessage, outImage, employeeData.Rows[gIncr]["empname"].ToString());
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                    }

                                                    if (dtSMS.Rows[0]["Active"].ToString().Trim() == "1")
                                                    {
                                                        if (employeeData.Rows[gIncr]["PhoneNo"].ToString().Length > 9)
                                                        {
                                                            // The out SMS is sent only to phone numbers longer
                                                            // than nine characters, and Outsmsint then marks
                                                            // Sms2 in the final update.
                                                            SendSms.Present_OutSms(inpu, "", dtAttendance.Rows[dIncr]["RowId"].ToString(), con, outMessage);
                                                            Outsmsint = 1;
                                                        }
                                                    }
                                                    else if (dtSMS.Rows[0]["Active"].ToString().Trim() == "2")
                                                    {
                                                        if (employeeData.Rows[gIncr]["EmailAddress"].ToString().Trim().Length > 3)
                                                        {
                                                        }
                                                    }
                                                    else if (dtSMS.Rows[0]["Active"].ToString().Trim() == "3")
                                                    {
                                                        // Outsmsint is set before the pushes, so this
                                                        // channel marks the out notice as sent even when no
                                                        // device receives it.
                                                        Outsmsint = 1;
                                                        outMessage = outMessage.Replace("Name#", " " + employeeData.Rows[gIncr]["Empname"].ToString());
                                                        outMessage = outMessage.Replace("Date#", " " + in2.Substring(1, 10) + "");
                                                        outMessage = outMessage.Replace("Time#", " " + in2.Substring(12, 5) + "");
                                                        if (employeeData.Rows[gIncr]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (employeeData.Rows[gIncr]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(outMessage, employeeData.Rows[gIncr]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                            if (employeeData.Rows[gIncr]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(outMessage, employeeData.Rows[gIncr]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
                                                            }
                                                        }
                                                        DataTable push = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeData.Rows[0]["BranchId"].ToString() + "");
                                                        if (push.Rows.Count > 0 && push.Rows[0]["adminnotification"].ToString() == "1")
                                                        {
                                                            if (push.Rows[0]["type"].ToString() == "1")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(outMessage, push.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
                                                            }
                                                            if (push.Rows[0]["type"].ToString() == "2")
                                                            {
                                                                CommonFunctions commonFunctions = new CommonFunctions();
                                                                commonFunctions.SendNotificationFromFirebaseCloud(outMessage, push.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, profileThumbnail);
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
                        { }
                    }

                    // Unless the holiday is an adjustment, a holiday cancels the week-off value of
                    // the same day.
                    if (isHolidayAdjustment == 0 && holidayVal > 0 && woVal == 1)
                    {
                        woVal = 0;
                    }
                    double percentLate = 0.0;
                    double percentEarlyGoing = 0.0;
                    try
                    {
                        double percentofPunish = 0.0;
                        double percentofPunishearlygoing = 0.0;
                        int chkativelate = 0;
                        try
                        {
                            chkativelate = int.Parse(employeeData.Rows[0]["chkativelate"].ToString());
                        }
                        catch (Exception)
                        {
                            chkativelate = 0;
                        }
                        int chkActiveEralygoing = 0;
                        try
                        {
                            chkActiveEralygoing = int.Parse(employeeData.Rows[0]["chkActiveEralygoing"].ToString());
                        }
                        catch (Exception)
                        {
                            chkActiveEralygoing = 0;
                        }
                        int chkactivewo = 0;
                        // These choices decide whether the tiered deductions apply. A late or
                        // early day that is not OFF qualifies, and an OFF day qualifies only with
                        // chkativelate or chkActiveEralygoing set to 1. Otherwise the present
                        // value is used, so for early going a fully present day (1) still passes
                        // the test.
                        if (lateArrival > 0 && shiftId != "OFF")
                        {
                            chkactivewo = 1;
                            percentofPunish = 1;
                        }
                        else if (chkativelate == 1 && shiftId == "OFF")
                        {
                            chkactivewo = 1;
                            percentofPunish = 1;
                        }
                        else
                        {
                            chkactivewo = 0;
                            percentofPunish = presentVal;
                        }
                        if (earlyDepartures > 0 && shiftId != "OFF")
                        {
                            percentofPunishearlygoing = 1;
                        }
                        else if (chkActiveEralygoing == 1 && shiftId == "OFF")
                        {
                            percentofPunishearlygoing = 1;
                        }
                        else
                        {
                            percentofPunishearlygoing = presentVal;
                        }
                        if (lateArrival > 0 && employeeData.Rows.Count > 0 && chkactivewo == 1)
                        {
                            try
                            {
                                long lateLimit1 = 0;
                                long lateLimit2 = 0;
                                long lateLimit3 = 0;
                                long lateLimit4 = 0;
                                // Four lateness tiers, each with a TimeSpan limit and a deduction
                                // percentage. Every exceeded tier with a positive deduction
                                // overwrites the one before, so the highest exceeded tier wins.
                                // The present value is the remaining percent placed after a
                                // decimal point: 25% gives '.75', 0.75 present and P-LT; 50% gives
                                // 0.5 and P/2-LT; 100% gives '.0', 0 and A-LT.
                                TimeSpan late1 = TimeSpan.Parse(employeeData.Rows[0]["txtLate1"].ToString());
                                TimeSpan late2 = TimeSpan.Parse(employeeData.Rows[0]["txtLate2"].ToString());
                                TimeSpan late3 = TimeSpan.Parse(employeeData.Rows[0]["txtLate3"].ToString());
                                TimeSpan late4 = TimeSpan.Parse(employeeData.Rows[0]["txtLate4"].ToString());
                                lateLimit1 = late1.Hours * 60 + late1.Minutes;
                                lateLimit2 = late2.Hours * 60 + late2.Minutes;
                                lateLimit3 = late3.Hours * 60 + late3.Minutes;
                                lateLimit4 = late4.Hours * 60 + late4.Minutes;
                                if (lateArrival > lateLimit1 && percentofPunish == 1 && int.Parse(employeeData.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboLateded1"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/LT";
                                    if (presentVal > .5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    manualpunch2 = "Due to late Arrival";
                                }
                                if (lateArrival > lateLimit2 && percentofPunish == 1 && int.Parse(employeeData.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboLateded2"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/LT";
                                    if (presentVal > .5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    manualpunch2 = "Due to late Arrival";
                                }
                                if (lateArrival > lateLimit3 && percentofPunish == 1 && int.Parse(employeeData.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboLateded3"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/LT";
                                    if (presentVal > .5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    manualpunch2 = "Due to late Arrival";
                                }
                                // The fourth lateness tier also skips OFF days.
                                if (lateArrival > lateLimit4 && percentofPunish == 1 && int.Parse(employeeData.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftId != "OFF" && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboLateded4"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/LT";
                                    if (presentVal > .5)
                                    {
                                        status = "P-LT";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-LT";
                                    }
                                    else
                                    {
                                        status = "A-LT";
                                    }
                                    manualpunch2 = "Due to late Arrival";
                                }
                            }
                            catch (Exception)
                            { }
                            // percentLate records the present value after the lateness rules even
                            // when no tier applied, for combining with early going below.
                            percentLate = presentVal;
                        }
                        if (earlyDepartures > 0 && employeeData.Rows.Count > 0 && percentofPunishearlygoing == 1)
                        {
                            try
                            {
                                long earlyLimit1 = 0;
                                long earlyLimit2 = 0;
                                long earlyLimit3 = 0;
                                long earlyLimit4 = 0;
                                // Early-going tiers mirror the lateness tiers with the txtEalry
                                // and cboEarlyded columns, and every tier that applies records its
                                // result in percentEarlyGoing.
                                TimeSpan early1 = TimeSpan.Parse(employeeData.Rows[0]["txtEalry1"].ToString());
                                TimeSpan early2 = TimeSpan.Parse(employeeData.Rows[0]["txtEalry2"].ToString());
                                TimeSpan early3 = TimeSpan.Parse(employeeData.Rows[0]["txtEalry3"].ToString());
                                TimeSpan early4 = TimeSpan.Parse(employeeData.Rows[0]["txtEalry4"].ToString());
                                earlyLimit1 = early1.Hours * 60 + early1.Minutes;
                                earlyLimit2 = early2.Hours * 60 + early2.Minutes;
                                earlyLimit3 = early3.Hours * 60 + early3.Minutes;
                                earlyLimit4 = early4.Hours * 60 + early4.Minutes;
                                if (earlyDepartures > earlyLimit1 && percentofPunishearlygoing == 1 && int.Parse(employeeData.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboEarlyded1"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/EG";
                                    percentEarlyGoing = presentVal;
                                    if (presentVal > .5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    manualpunch2 = "Due to Early Going";
                                }
                                if (earlyDepartures > earlyLimit2 && percentofPunishearlygoing == 1 && int.Parse(employeeData.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboEarlyded2"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/EG";
                                    percentEarlyGoing = presentVal;
                                    if (presentVal > .5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    manualpunch2 = "Due to Early Going";
                                }
                                if (earlyDepartures > earlyLimit3 && percentofPunishearlygoing == 1 && int.Parse(employeeData.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboEarlyded3"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/EG";
                                    percentEarlyGoing = presentVal;
                                    if (presentVal > .5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    manualpunch2 = "Due to Early Going";
                                }
                                if (earlyDepartures > earlyLimit4 && percentofPunishearlygoing == 1 && int.Parse(employeeData.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && isHoliday == false)
                                {
                                    int remainingPercent = 100;
                                    remainingPercent = remainingPercent - int.Parse(employeeData.Rows[0]["cboEarlyded4"].ToString().Trim());
                                    presentVal = double.Parse("." + remainingPercent.ToString());
                                    absentVal = 1 - presentVal;
                                    status = "P/EG";
                                    percentEarlyGoing = presentVal;
                                    if (presentVal > .5)
                                    {
                                        status = "P-EG";
                                    }
                                    else if (presentVal <= .5 && presentVal > 0)
                                    {
                                        status = "P/2-EG";
                                    }
                                    else
                                    {
                                        status = "A-EG";
                                    }
                                    manualpunch2 = "Due to Early Going";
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
                        // When both late and early-going rules produced a value, both branches
                        // compute percentLate + percentEarlyGoing − 1. Values of 0.75 and 0.5 give
                        // 0.25 present and 0.75 absent. Values of 0.5 and 0.5 give 0, and the day
                        // becomes fully absent.
                        if (percentEarlyGoing > 0 && percentLate > 0)
                        {
                            if (percentLate > percentEarlyGoing)
                            {
                                percentLate = percentLate - (1 - percentEarlyGoing);
                            }
                            else
                            {
                                percentLate = percentEarlyGoing - (1 - percentLate);
                            }
                            presentVal = percentLate;
                            if (presentVal > 0)
                            {
                                absentVal = 1 - presentVal;
                            }
                            else
                            {
                                presentVal = 0;
                                absentVal = 1;
                            }
                        }
                    }
                    catch (Exception)
                    { }
                    // A week-off day keeps no present value.
                    if (presentVal > 0 && woVal > 0)
                    {
                        presentVal = 0;
                    }
                    // The machine remark is appended to the day's remark after a colon, or used
                    // alone when the day has no remark.
                    if (manualpunch2.Length > 0)
                    {
                        manualpunch2 = manualpunch2 + ":" + remark1;
                    }
                    else
                    {
                        manualpunch2 = remark1;
                    }
                    remark1 = "";
                    double OTime1 = 0.0;
                    double OTime2 = 0.0;
                    double OTime3 = 0.0;
                    // Overtime minutes are weighted by day type, and normal days multiply them by
                    // 1.5 into Ot1. Week-off and holiday days move all worked minutes into
                    // overtime, set HoursWorked to 0 and multiply by 3 into Ot2 or Ot3. 40 normal
                    // overtime minutes give Ot1 60, and 300 minutes on a week-off give Ot2 900.
                    if (holidayVal == 0 && woVal == 0 && otDuration > 0)
                    {
                        OTime1 = (int)otDuration;
                        OTime1 = OTime1 * 1.5;
                    }
                    if (woVal == 1)
                    {
                        otDuration = totalDurationMinuts;
                        totalDurationMinuts = 0;
                        if (otDuration > 0)
                        {
                            OTime2 = (int)otDuration;
                            OTime2 = OTime2 * 3;
                        }
                    }
                    if (holidayVal == 1)
                    {
                        otDuration = totalDurationMinuts;
                        totalDurationMinuts = 0;
                        if (otDuration > 0)
                        {
                            OTime3 = (int)otDuration;
                            OTime3 = OTime3 * 3;
                        }
                    }

                    // With RoundClock, overtime is taken out of worked minutes so the two do not
                    // overlap; 570 worked minutes with 90 overtime store 480.
                    if (Boolean.Parse(employeeData.Rows[0]["RoundClock"].ToString()) == true || employeeData.Rows[0]["RoundClock"].ToString() == "True")
                    {
                        if (otDuration > 0 && totalDurationMinuts > 0)
                        {
                            totalDurationMinuts = totalDurationMinuts - otDuration;
                        }
                    }
                    if (manualpunch2.Trim() == ":")
                    {
                        manualpunch2 = "";
                    }
                    // A partial-leave remark overrides status and remark, with -LT appended in
                    // both branches; lateness over one minute is then also cleared.
                    if (leaveRemark.Length > 1)
                    {
                        manualpunch2 = leaveRemark;
                        status = leaveRemark;
                        if (lateArrival > 1)
                        {
                            lateArrival = 0;
                            manualpunch2 = manualpunch2 + "-LT";
                        }
                        else
                        {
                            manualpunch2 = manualpunch2 + "-LT";
                        }
                    }
                    // Late days get -LT on the remark when it is empty, and on the status when it
                    // is a plain P.
                    if (manualpunch2.Trim() == "" && lateArrival > 0)
                    {
                        manualpunch2 = status + "-LT";
                    }
                    if (status.Trim() == "P" && lateArrival > 0)
                    {
                        status = status + "-LT";
                    }
                    // in2time is the bare word null when unset, so a short value together with a
                    // set first punch marks a missing out punch in the remark.
                    if (in2time.Length < 8 && in1time.Length > 8)
                    {
                        manualpunch2 = manualpunch2 + " Miss Punch";
                    }

                    if (in2time.Length > 8 && in1time.Length > 8 && earlyDepartures > 0)
                    {
                        manualpunch2 = manualpunch2 + "-EG";
                    }

                    // allpunchs is kept below 4000 characters, matching the nvarchar(4000) width
                    // the catch below sets on a truncation error.
                    if (manualpunch.Length > 4000)
                    {
                        manualpunch = manualpunch.Substring(0, 3999);
                    }
                    leaveRemark = "";
                    if (in2time.Length > 10)
                    {
                        try
                        {
                            // The new last punch is stored in memory as this row's Out2, so in
                            // auto-shift mode the next day's first-punch search starts after it.
                            dtAttendance.Rows[dIncr]["Out2"] = DateTime.Parse(in2time.Replace("'", ""));
                        }
                        catch (Exception)
                        {

                        }

                    }

                    // With machine separation, a day with an out punch and no in punch ends with
                    // the remark In Punch Miss.
                    if (chkShortleave == true && in2time.Length > 8 && in1time.Length < 8)
                    {
                        manualpunch2 = "In Punch Miss";
                    }

                    #region Update
                    // The final UPDATE writes every computed field of the row. Status,
                    // ShiftAttended and Remark go as parameters; the rest are placed in the text
                    // as numbers, quoted strings or NULL. Column mapping: In1 from in1time, In2
                    // from out2, out1 from out1, and Out2 from in2time, the day's last punch.
                    sqlStr = "   Update Tran_Attendance Set Ot1=" + OTime1 + ",Ot2=" + OTime2 + ",Ot3=" + OTime3 + ", in_temp ='" + in_temp + "',out_temp ='" + out_temp + "', ShiftStartTime=" + shiftStartSql +
                        ", ShiftEndTime=" + shiftEndSql + ",LunchStartTime=" + lunchStartSql + ", LunchEndTime=" + lunchEndSql + ", HoursWorked=" + totalDurationMinuts + ",ExcLunchHours=" + threshold +
                        ",OtDuration=" + otDuration + ", OsDuration=" + osDuration + ",OtAmount=" + otAmount + ", EarlyArrival=" + earlyArrivals + ",EarlyDeparture=" + earlyDepartures + ",LateArrival=" + lateArrival + ", LunchEarlyDeparture="
                       + lunchEarlyDeparture + ", LunchLateArrival=" + lunchLateArrival + ",TotalLossHrs=" + totLossHrss + ",Status=@Status" +
                        ",ShiftAttended=@ShiftAttended,In1=" + in1time + ",In2=" + out2 + ",out1=" + out1 + ",Out2=" + in2time + ",In1Mannual='" + in1Manual + "',In2Mannual='" + in2Manual + "',Out1Mannual='" + out1Manual + "',Out2Mannual='" + out2Manual + "'"
                       + ", leaveamount=" + leaveVal + ", LeaveValue=" + leaveVal + ",PresentValue=" + presentVal + ",AbsentValue=" + absentVal + ",Holiday_Value=" + holidayVal + ",Wo_Value=" + woVal + ", Sms1=" + Insmsint + ",Sms2=" + Outsmsint + ",latesms1=" + latesms + ", Sms3=" + gateinout + ", OutWorkDuration =" + nOutWorkDuration + ",Remark=@Remark, allpunchs='" + manualpunch + "' where RowId=" + dtAttendance.Rows[dIncr]["RowId"] + "";

                    // The flags are reset for the next row, which reads its own stored values
                    // again at the top of the loop.
                    Insmsint = 0;
                    Outsmsint = 0;
                    latesms = 0;
                    gateinout = 0;
                    try
                    {
                        ExecuteWithParameters(con, sqlStr, new SqlParameter("@Status", status), new SqlParameter("@ShiftAttended", shiftId), new SqlParameter("@Remark", manualpunch2));
                    }
                    catch (Exception ex)
                    {
                        Zaltezo._7.ERPtable.insert_Error("Process_Data Line no-4579", ex.Message.ToString(), con);
                        // On a truncation error allpunchs is widened, and on a missing Ot1 column
                        // the three OT columns are added. The row keeps its earlier values until a
                        // later run writes it.
                        if (ex.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
                        {
                            try
                            {
                                Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
                            }
                            catch (Exception)
                            { }
                        }
                        if (ex.Message.ToString().Contains("Invalid column name 'Ot1'"))
                        {
                            try
                            {
                                Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    // Values that the top of the loop does not reset are cleared here, including
                    // the previous-day bound minpunchDate and the holiday adjustment flag.
                    manualpunch = "";
                    minpunchDate = "";
                    sqlStr = "";
                    shiftStartSql = "";
                    shiftEndSql = "";
                    lunchStartSql = "";
                    lunchEndSql = "";
                    in1time = "";
                    in2time = "";
                    isAlreadyPresent = false;
                    in_temp = "";
                    out_temp = "";
                    isHolidayAdjustment = 0;
                    #endregion Update
                }
            }
        }
        catch (Exception ex)
        {
            // The outer catch handles two schema gaps: a missing cl column on Mst_EmpOfficeTime is
            // added, and a missing Process_Data_1 is created. Nothing is retried in this call; a
            // later call starts with the repaired schema.
            if (ex.Message.ToString() == "Invalid column name 'cl'.")
            {
                try
                {
                    Database.ExecuteText(con, "Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                }
                catch (Exception)
                { }
            }
            if (ex.Message.ToString() == "Could not find stored procedure 'Process_Data_1'.")
            {
                try
                {
                    // The created procedure returns the employee joined to their shift and
                    // office-time policy, including the late and early tier columns. It keeps only
                    // employees whose ReginDate, when longer than eight characters, is on or after
                    // @Todate; with a shorter ReginDate, @Todate must fall at most 45 days after
                    // today. All of Sms_Api follows as the second set.
                    Database.ExecuteText(con, "  " +
"Create    PROCEDURE [dbo].[Process_Data_1] @Empid  Nvarchar(25), "
+ " @FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(10), @temp1 Nvarchar(10) "
+ " as begin "
+ "select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2, txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3, txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4,"
+ " a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting,"
+ " b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId, a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour, b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate, b.RequiredPunch, "
+ " b.SinglePunchValue, s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds,"
+ " s1.MinPresentForWO, AWAasAAA, 'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and"
+ "(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date)"
+ " and a.shiftid = s1.shiftid and a.EmpId = @Empid"
+ "  Select * from Sms_Api end ");
                }
                catch (Exception procedureEx)
                {
                    if (procedureEx.Message.ToString() == "Invalid column name 'cl'.")
                    {
                        try
                        {
                            Database.ExecuteTextDataTable(con, " Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
            Zaltezo._7.ERPtable.insert_Error("Process_Data", ex.Message.ToString(), con);
        }
    }

    /// <summary>
    /// Runs one SELECT with the given parameters on a new connection and returns the filled table;
    /// SqlDataAdapter.Fill opens and closes the connection itself. The parameters are cleared
    /// afterwards because a SqlParameter can belong to only one collection at a time. Clearing lets
    /// the caller's objects be added to another command.
    /// </summary>
    private static DataTable QueryWithParameters(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(con))
        using (SqlCommand cmd = new SqlCommand(sql, connection))
        {
            cmd.Parameters.AddRange(parameters);
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            cmd.Parameters.Clear();
            return table;
        }
    }

    /// <summary>
    /// Runs one statement with parameters on a new connection. ExecuteNonQuery needs an open
    /// connection, so it is opened explicitly and closed by the using blocks. The affected-row
    /// count is not returned.
    /// </summary>
    private static void ExecuteWithParameters(string con, string sql, params SqlParameter[] parameters)
    {
        using (SqlConnection connection = new SqlConnection(con))
        using (SqlCommand cmd = new SqlCommand(sql, connection))
        {
            cmd.Parameters.AddRange(parameters);
            connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Parameters.Clear();
        }
    }
}
