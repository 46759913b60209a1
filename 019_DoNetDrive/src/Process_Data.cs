/*
 * Builds and maintains employee attendance data in a SQL database through string-built queries
 * passed to Database.ExecuteTextDataTable and Database.ExecuteText, alongside small integer and
 * string helpers. insert_employee uses sReplicate1 to pad card numbers to eight characters, then
 * checks for the card and clones an employee row if it is missing.
 * GenerateDutyRegisterforMonthFast reads one employee's shift settings and walks the days of a
 * month, giving each day a shift code or a week-off. It queues one insert or update of
 * Tran_Attendance per day into a single SQL batch that runs at the end, and on the month's first
 * day it also writes monthly leave openings. ClosestTo and IndexOfMin are standalone sequence
 * helpers that the other methods here do not call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using Microsoft.VisualBasic;


public static partial class Process_Data
{

    /// <summary>
    /// Returns the element nearest to target. Ties keep the earlier element because the comparison
    /// is strict. Example: source {3, 8, 10} with target 7 gives differences 4, 1 and 3, so 8 is
    /// returned; for {5, 9} both differ by 2 and 5 wins. An empty source returns int.MaxValue.
    /// </summary>
    public static int ClosestTo(IEnumerable<int> source, int target)
    {
     
        int minValue = int.MaxValue;
        int minDifference = int.MaxValue;
        foreach (int item in source)
        {
            // Subtracting in long keeps item - target from overflowing when the two values are far
            // apart, for example int.MinValue and a positive target.
            long difference = Math.Abs((long)item - target);
            if (minDifference > difference)
            {
                minDifference = (int)difference;
                minValue = item;
            }
        }
        return minValue;
      
    }

    /// <summary>
    /// Left-pads sVal with '0' characters up to maxlength. Example: "123" with maxlength 8 gets 5
    /// zeros and becomes "00000123". When sVal is already at or over maxlength, the count is zero
    /// or negative, the loop does nothing, and the trimmed value comes back unpadded. A null sVal
    /// throws at ToString.
    /// </summary>
    public static string sReplicate1(string sVal, int maxlength)
    {
        int scount = 0;
        string zeros = "";
        string padded = "";
        scount = maxlength - sVal.ToString().Length;

        for (int i = 0; i < scount; i++)
        {
            zeros = zeros + ("0");
        }

        padded = zeros + sVal.ToString().Trim();

        return padded;
    }

    /// <summary>
    /// Adds an employee for a card number unless one already exists, cloning settings from a
    /// template row. A blank user_name falls back to the card number as the name. A null user_name
    /// throws before the try block.
    /// </summary>
    public static void insert_employee(string cardno, string constr, string user_name)
    {

        if (user_name.Trim() == "")
        {
            user_name = cardno;
        }


        // Failures of the lookup or the insert are caught below and discarded, so the caller gets
        // no signal either way.
        try
        {
            // The match is on the card number padded to eight characters, the same form the insert
            // below stores in CardNo. So a card entered as "123" and one entered as "00000123"
            // count as the same employee.
            DataTable existingRows = Database.ExecuteTextDataTable(constr, "select empid from mst_employee where  cardno='" + sReplicate1(cardno.Trim(), 8).Replace("'", "''") + "' ");

            if (existingRows.Rows.Count <= 0)
            {

                // INSERT ... SELECT copies every other column from the active employee with the
                // lowest empid, so a new card inherits that employee's company, department, shift
                // and policy settings. EmpName, FatherName (set empty), EmpCode and pwd (the
                // trimmed card number) and CardNo (the padded card number) are replaced. With no
                // active employee the SELECT yields no row and nothing is inserted.
                Database.ExecuteText(constr, " Insert  into  [Mst_Employee]([EmpName],FatherName  ,[EmpCode],[pwd] ,[CardNo] ,[CompanyId],[DeptId] ,[DesigId] ,[BranchId] ,[OTimePoliceId] ,[DateofJoin],[ReginDate] ,[SuperiourName] ,[ShiftId] ,[ShiftType] ,[ShiftPatternId] ,[IsAutoShift] ,[Auto_Shifts],[FirstOffDay] ,[SecondOffDayType] ,[SecondOffDay],[HalfDayShiftId] ,[SecondWeekOffDays] ,[ShiftRemaindays] ,[CDays],[ShiftStartDate] ,[ShiftCode] ,[HalfDayShiftCode] ,[ImagePath] ,[active] ,[On_Date] ,[By_User] ,[BSalary],[LeaveActive] ,[LaveBalance]  ,[CorpPolicyid],[DateofBirth],[GPSActive] ,[cardno1] ,[Validitystart] ,[Validityend] ,[WeekTimeZone] ,[WeekTimeZone2] ,[WeekTimeZone3] ,[WeekTimeZone4] ,[Branch_Names] ,[CompanyNames] ,[Dept_Names] ,[Desig_Names]) select   '" + user_name.Trim().Replace("'", "''") + "' ,'' ,'" + cardno.Trim().Replace("'", "''") + "','" + cardno.Trim().Replace("'", "''") + "' ,'" + sReplicate1(cardno.Trim(), 8).Replace("'", "''") + "' ,[CompanyId],[DeptId] ,[DesigId] ,[BranchId] ,[OTimePoliceId] ,[DateofJoin],[ReginDate] ,[SuperiourName] ,[ShiftId] ,[ShiftType] ,[ShiftPatternId] ,[IsAutoShift] ,[Auto_Shifts],[FirstOffDay] ,[SecondOffDayType] ,[SecondOffDay],[HalfDayShiftId] ,[SecondWeekOffDays] ,[ShiftRemaindays] ,[CDays],[ShiftStartDate] ,[ShiftCode] ,[HalfDayShiftCode] ,[ImagePath] ,[active] ,[On_Date] ,[By_User] ,[BSalary],[LeaveActive] ,[LaveBalance]  ,[CorpPolicyid],[DateofBirth],[GPSActive] ,[cardno1] ,[Validitystart] ,[Validityend] ,[WeekTimeZone] ,[WeekTimeZone2] ,[WeekTimeZone3] ,[WeekTimeZone4] ,[Branch_Names] ,[CompanyNames] ,[Dept_Names] ,[Desig_Names] from mst_employee  where empid =(select min(empid) from mst_employee where active=1)");


            }

        }
        catch (Exception ex)
        {



        }
    }

    /// <summary>
    /// Extension method that returns the position of the smallest value; because the test is &lt;=,
    /// ties resolve to the last occurrence. Example: {4, 2, 7, 2} returns 3. The first element
    /// always passes because minValue starts at Int32.MaxValue. A null source throws
    /// ArgumentNullException at once, and an empty sequence throws InvalidOperationException.
    /// </summary>
    public static int IndexOfMin(this IEnumerable<int> source)
    {
        if (source == null)
        {
            throw new ArgumentNullException("source");
        }

        int minValue = Int32.MaxValue;
        int minIndex = -1;
        int index = -1;

        foreach (var item in source)
        {
            index++;

            if (item <= minValue)
            {
                minValue = item;
                minIndex = index;
            }
        }

        // index stays -1 only when the loop saw no element, which detects an empty sequence
        // without enumerating it a second time.
        if (index == -1)
        {
            throw new InvalidOperationException("Sequence was empty");
        }

        return minIndex;
    }

    /// <summary>
    /// Writes one Tran_Attendance row per day for employee eEmpId, from the first of mNDate's month
    /// (or a later ShiftStartDate) to the end of that month. Each day is marked absent or week-off
    /// with its scheduled shift code. MxDate only feeds the resignation filter. A non-zero
    /// Gendateshift forces regeneration when rows for the month already exist.
    /// </summary>
    public static void GenerateDutyRegisterforMonthFast(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int Gendateshift = 0)
    {

        string strSql = null;

        // ------------ check data exist in tran Attendance or not
        DataTable existingAttendance = Database.ExecuteTextDataTable(con, "select empid from Tran_Attendance where year(dateoffice) =" + mNDate.Year.ToString() + " and empid=" + eEmpId.ToString() + " and month(dateoffice) =" + mNDate.Month.ToString());

        // With the default Gendateshift of 0, a month that already has any attendance row for the
        // employee is left untouched. The lookup above runs outside the try block, so its errors
        // reach the caller unwrapped.
        if (existingAttendance.Rows.Count > 0 && Gendateshift == 0)
        {
            return;
        }

        string @Status = "";
        int W_O = 0;
        int Abs = 0;
        int off = 0;
        DateTime CDate;
        string Updsql = "";

        DataTable Dts = new DataTable();
        DataTable dtPre;
        TimeSpan span;
        DateTime currentDate = DateTime.Today;
        int IMon;
        DateTime OMonthStartdate = DateTime.Today;
        DateTime OMonthenddate = DateTime.Today;
        int ShiftDays = 7;
        string shiftPattern = "";
        int ind = 0;
        string LtypeAnnual = "N";
        string Inc = "";
        string dayName = "";
        string DayShift = "";

        string shiftCode = "";

        span = MxDate - mNDate;
        IMon = span.Days;

        currentDate = mNDate;

        List<string> wofndays = new List<string>();



        // CDate is the month's first day. It fixes which month the day loops stay within, since
        // both loops stop once currentDate leaves CDate's month and year.
        CDate = Microsoft.VisualBasic.DateAndTime.DateSerial(mNDate.Year, mNDate.Month, 1);

       // Joins the employee with their shift and office-time policy. The employee is kept only if
       // a ReginDate longer than eight characters falls on or after MxDate. A shorter or empty
       // ReginDate is treated as 45 days after today, so the row is kept for any MxDate up to
       // then.
       strSql = "select a.empid,a.ShiftId,a.active,a.DateofJoin,null as DateofConfirm,null as DateofLeaving,a.EmpCode,a.CardNo,a.CompanyId,a.DeptId, a.DesigId,a.BranchId,a.OTimePoliceId,a.ShiftId,a.ShiftType,a.ShiftPatternId,a.IsAutoShift,a.Auto_Shifts,a.FirstOffDay,a.SecondOffDayType,a.SecondOffDay,a.HalfDayShiftId,a.SecondWeekOffDays,a.ShiftRemaindays,a.CDays,ShiftStartDate,b.LateHour,EarlyHour,b.DayMaxworkHour,b.PresentDuration,b.HalfDayWorkHour,b.HalfDayAbsentHour,b.RoundClock,b.TimeLoss,b.HalfDay,b.ShortLeave,b.OverStay,b.OverTime,b.OTRate,b.RequiredPunch,b.SinglePunchValue,s1.DuplidatePunchMin,s1.MaxEarlyComming,s1.MaxLateGoing,s1.MinPresentForWO,AWAasAAA,a.ShiftCode,a.HalfDayShiftCode from dbo.mst_employee a,mst_shift s1,Mst_EmpOfficeTime b where a.OTimePoliceId =b.OTimePoliceId and (case when   len(ReginDate)>8 then  DATEADD(DAY , 0, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >= cast('" + MxDate.ToString("yyyy-MM-dd") + "' as date)  and a.shiftid=s1.shiftid and a.Empid =" + eEmpId.ToString();

        try
        {

            // With no matching row, such as an unknown employee or a ReginDate before MxDate,
            // nothing is generated and no SQL runs.
            dtPre = Database.ExecuteTextDataTable(con, strSql);
            if (dtPre.Rows.Count > 0)
            {
                Dts.Columns.Add(new DataColumn("EmpId", typeof(int)));
                Dts.Columns.Add(new DataColumn("DateOffice", typeof(string)));
                Dts.Columns.Add(new DataColumn("Shift", typeof(string)));
                Dts.Columns.Add(new DataColumn("ShiftAttended", typeof(string)));
                Dts.Columns.Add(new DataColumn("Status", typeof(string)));
                Dts.Columns.Add(new DataColumn("WO_Value", typeof(int)));
                Dts.Columns.Add(new DataColumn("AbsentValue", typeof(int)));

                for (int i = 0, loopTo = dtPre.Rows.Count - 1; i <= loopTo; i++)
                {

                    // A ShiftStartDate later than CDate moves the first generated day forward, and
                    // earlier days are not touched. If ShiftStartDate lies in a later month, CDate
                    // moves there and that month is generated instead.
                    if(CDate <  DateTime.Parse( dtPre.Rows[i]["ShiftStartDate"].ToString() ))
                    {

                        CDate= DateTime.Parse(dtPre.Rows[i]["ShiftStartDate"].ToString() ) ;

                    }

                  

                    ShiftDays = 7;

                    shiftCode = dtPre.Rows[i]["ShiftCode"].ToString();


                    // shiftPattern is read as three-character codes separated by commas and
                    // stepped through with ind. For Fixed and unrecognised types the code is
                    // repeated three times, so every step lands on the same code and each block is
                    // 7 days. For Rotational the first block lasts ShiftRemaindays, the days left
                    // of the current code.
                    if(dtPre.Rows[i]["ShiftType"].ToString() =="Fixed")
                    {
                        ShiftDays = 7;
                        shiftPattern = shiftCode +"," +shiftCode+"," +shiftCode;
                    }
                    else if (dtPre.Rows[i]["ShiftType"].ToString() == "Rotational")
                    {

                        ShiftDays =int.Parse( dtPre.Rows[i]["ShiftRemaindays"].ToString());
                        shiftPattern = dtPre.Rows[i]["ShiftPatternId"].ToString();

                    }
                    else
                    {

                        ShiftDays = 7;
                        shiftPattern = shiftCode + "," + shiftCode + "," + shiftCode;
                    }

                    // InStr is 1-based and case-insensitive, so ind is the 1-based start of the
                    // employee's current code in the pattern; when the code is absent, rotation
                    // starts at the first code. Example: pattern "GEN,NGT,EVE" with code "NGT"
                    // gives ind 5.
                    ind = Strings.InStr(shiftPattern, shiftCode, CompareMethod.Text);


                    if(ind <= 0)
                    {
                        ind = 1;
                    }


                    currentDate = CDate;
                    Status = "";
                    W_O = 0;
                    Abs = 0;
                    off = 0;

                    while (currentDate.Date.Month == CDate.Month && currentDate.Date.Year == CDate.Year)
                    {
                        // Each pass handles one day. ShiftDays counts the working days left in the
                        // current block, and the loop also stops at month end.
                        while ((ShiftDays > 0) && currentDate.Date.Month == CDate.Month && currentDate.Date.Year == CDate.Year)
                        {
                            // On the month's first day, openings equal to CarryLeave are written
                            // for each monthly-accrual leave type whose CarryLeave is positive. An
                            // existing Mst_LeaveOpening row for the employee, year and month is
                            // updated; otherwise one is inserted. These writes run at once rather
                            // than in the final batch.
                            if (currentDate.Date.Day == 1)
                            {
                                try
                                {
                                    DataTable leaveTypes = Database.ExecuteTextDataTable(con, "\tSELECT [LeaveTypeId],[LTypeCode],[LTypeName],CarryLeave FROM [Mst_LeaveType]  where AccrualType='Monthly' Order by[LeaveTypeId]");

                                    if (leaveTypes.Rows.Count > 0)
                                    {
                                        for (int il = 0; il <= leaveTypes.Rows.Count - 1; il++)
                                        {
                                            if(decimal.Parse(leaveTypes.Rows[il]["CarryLeave"].ToString()) > 0)
                                            {

                                                DataTable openingRows = Database.ExecuteTextDataTable(con, " select empid from Mst_LeaveOpening where empid = " + eEmpId.ToString() + " and yearno = " + currentDate.Date.Year.ToString() + " and Month_No = " + currentDate.Date.Month.ToString() + "   and LtypeCode='"+ leaveTypes.Rows[il]["LTypeCode"].ToString().Replace("'", "''") + "'");
                                                 
                                                if (openingRows.Rows.Count > 0)
                                                {
                                                    try
                                                    {
                                                        Database.ExecuteText(con, "update Mst_LeaveOpening set  Opening=" + decimal.Parse(leaveTypes.Rows[il]["CarryLeave"].ToString()) + "  where empid = " + eEmpId.ToString() + " and yearno = " + currentDate.Date.Year.ToString() + " and Month_No = " + currentDate.Date.Month.ToString() + "   and LtypeCode='" + leaveTypes.Rows[il]["LTypeCode"].ToString().Replace("'", "''") + "'");
                                                    }
                                                    catch (Exception ex)
                                                    {


                                                    }


                                                }
                                                else
                                                {
                                                    Database.ExecuteText(con, "insert into  Mst_LeaveOpening(empid, LeaveTypeId, YearNo, Opening, LtypeCode, Month_No) Values("+ eEmpId.ToString()+"," + leaveTypes.Rows[il]["LeaveTypeId"].ToString() + ","+ currentDate.Date.Year.ToString() + ", "+ decimal.Parse(leaveTypes.Rows[il]["CarryLeave"].ToString() ) +",'"+leaveTypes.Rows[il]["LTypeCode"].ToString().Replace("'", "''") + "',"+ currentDate.Date.Month.ToString() + ")");


                                                }


                                            }


                                        }
                                    }

                                }
                                catch (Exception exx)
                                {
                                    // If anything in the leave step throws, this catch alters
                                    // Mst_LeaveOpening. It drops PK_Mst_LeaveOpening and adds
                                    // Month_No and Temp1, each in its own try so one failure does
                                    // not stop the other. The leave rows are not retried in this
                                    // call, and day generation continues.
                                    try
                                    {
                                        Database.ExecuteTextDataTable(con, "ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening");
                                    }
                                    catch (Exception exx1)
                                    {


                                    }
                                    try
                                    {
                                        Database.ExecuteTextDataTable(con, "Alter table  Mst_LeaveOpening Add  Month_No int, Temp1 Nvarchar(20)");
                                    }
                                    catch (Exception exx3)

                                    {


                                    }


                                }

                               
                            }




                            // off counts how many times SecondOffDay has occurred this month, so
                            // it restarts on day 1.
                            if (currentDate.Day == 1)
                            {
                                off = 0;
                            }


                            // "dddd" gives the full day name in the current culture, and that text
                            // must match what is stored in FirstOffDay and SecondOffDay.
                            dayName = currentDate.ToString("dddd");

                            if (dayName == dtPre.Rows[i]["FirstOffDay"].ToString().Trim())
                            {
                                DayShift = "OFF";
                                // LtypeAnnual stays "N" in this method, so this branch always
                                // runs. Adding one here cancels the decrement at the end of the
                                // day, so an off day does not use up a working day of the block.
                                // For example, a 7-day block that contains a Sunday off spans 8
                                // calendar days.
                                if (LtypeAnnual != "Y")
                                {
                                    ShiftDays  = ShiftDays + 1;
                                }
                            }

                            else if (dayName == dtPre.Rows[i]["SecondOffDay"].ToString().Trim())
                            {
                                off = off + 1;
                                // SecondWeekOffDays lists which occurrences are off, matched as a
                                // substring. Example: "2,4" with SecondOffDay "Saturday" makes the
                                // 2nd and 4th Saturdays off, or gives them the half-day shift when
                                // SecondOffDayType is "Half". The 1st, 3rd and 5th Saturdays take
                                // the pattern's code.
                                if (Strings.InStr(dtPre.Rows[i]["SecondWeekOffDays"].ToString().Trim(), off.ToString(), CompareMethod.Text) > 0)
                                {

                                    if (dtPre.Rows[i]["SecondOffDayType"].ToString().Trim() == "Half")
                                    {
                                        DayShift = dtPre.Rows[i]["HalfDayShiftCode"].ToString().Trim();
                                        Inc = "Half";
                                    }
                                    else
                                    {
                                        DayShift = "OFF";
                                    }

                                    if (LtypeAnnual != "Y")
                                    {
                                        ShiftDays = ShiftDays + 1;
                                    }
                                }
                                else
                                {

                                    try
                                    {
                                        if (dtPre.Rows[i]["SecondOffDayType"].ToString().Trim() == "Half")
                                        {

                                            if (Strings.InStr(dtPre.Rows[i]["SecondWeekOffDays"].ToString().Trim(), off.ToString(), CompareMethod.Text) > 0)
                                            {
                                                DayShift = dtPre.Rows[i]["HalfDayShiftCode"].ToString().Trim();
                                                Inc = "Half";
                                            }
                                            else
                                            {
                                                DayShift = shiftPattern.Substring(ind - 1, 3);
                                            }
                                        }
                                        else

                                        {

                                            // This branch slices at `ind - 1`, the same as the
                                            // usual day slice.
                                            DayShift = shiftPattern.Substring(ind - 1, 3);
                                        }


                                    }
                                    catch (Exception ex)
                                    {


                                    }


                                }
                            }
                            else
                            {
                                // Takes the three characters at ind; with the example pattern and
                                // ind 5 this yields "NGT".
                                DayShift = shiftPattern.Substring(ind-1 , 3);
                            }




                            // Every generated day starts with AbsentValue 1. Week-offs get Status
                            // "WO" and WO_Value 1; working days get Status "A" and WO_Value 0.
                            if(DayShift =="OFF")
                            {

                                Status = "WO";
                                Abs = 1;
                                W_O = 0;
                                W_O = 1;
                            }
                            else
                            {

                                Status = "A";
                                Abs = 1;
                                W_O = 0;
                            }

                            // A comma in the slice means the current code is shorter than three
                            // characters, for example "GN," taken from "GN,EVE". The last
                            // character is dropped, and the first Mst_Shift code ending in "GN" is
                            // used.
                            if(DayShift.Contains(","))
                            {
                                string trimmedCode = DayShift;
                                trimmedCode = trimmedCode.Remove(trimmedCode.Length - 1);
                                DataTable shiftMatches = Database.ExecuteTextDataTable(con, "Select ShiftCode from  Mst_Shift  Where ShiftCode  like '%" + trimmedCode.Trim().Replace("'", "''")+"'");

                                if (shiftMatches.Rows.Count >0)
                                {
                                    DayShift = shiftMatches.Rows[0]["ShiftCode"].ToString();

                                }
                            }


                            // Existing rows are matched on the calendar date only, since style 112
                            // formats as yyyyMMdd, so the time of day is ignored.
                            DataTable attendanceRows = Database.ExecuteTextDataTable(con, "Select Rowid from Tran_Attendance Where Empid=" + dtPre.Rows[i]["EmpId"].ToString() + "  And  convert(char(10), dateoffice,112)= '" + currentDate.ToString("yyyyMMdd") + "'");
                            if (attendanceRows.Rows.Count > 0)
                            {
                                // When more than one row exists for the day, one is deleted
                                // immediately by Rowid rather than through the batch.
                                if (attendanceRows.Rows.Count > 1)
                                {
                                    try
                                    {
                                        Database.ExecuteText(con, "Delete from Tran_Attendance where  Rowid=" + attendanceRows.Rows[0]["Rowid"].ToString() + " ");

                                    }
                                    catch (Exception ex)
                                    {
                                    }

                                }

                                string sDT = "NULL";
                                 // The update resets the day to a fresh state. Shift, status and
                                 // values are rewritten, punches and in/out times are cleared, and
                                 // hours, late, early, overtime and remark are zeroed or emptied.
                                 // The statement is only appended to Updsql here, not executed.
                                 strSql = "update  Tran_Attendance set EmpId=" + dtPre.Rows[i]["EmpId"].ToString() + ",DateOffice='" + currentDate.ToString("MMM dd yyyy") + "',Shift='" + DayShift.Replace("'", "''") + "',ShiftAttended='" + DayShift.Replace("'", "''") + "',Status='" + Status + "',WO_Value=" + W_O.ToString() + ",AbsentValue=" + Abs.ToString() + ", in1=null ,out2=null, allpunchs='',latesms1=0,sms1=2,sms2=0,sms3=0, HOURSWORKED=0,LATEARRIVAL=0,EARLYARRIVAL=0,EARLYDEPARTURE=0,OTDURATION=0,OSDURATION=0 ,Punch1=" + sDT + ",Punch2=" + sDT + " ,Punch3=" + sDT + " ,Punch4=" + sDT + ",Punch5=" + sDT + " ,Punch6=" + sDT + ",Punch7=" + sDT + ",Punch8=" + sDT + "  ,Punch9=" + sDT + ",Punch10=" + sDT + " ,Punch11=" + sDT + " ,Punch12=" + sDT + " ,Punch13=" + sDT + ",Punch14=" + sDT + " ,Punch15=" + sDT + " ,Punch16=" + sDT + ",Remark=''   where  Rowid=" + attendanceRows.Rows[0]["Rowid"].ToString() + "  ";
                                Updsql = Updsql + strSql;

                            }
                            else
                            {
                                // New rows carry only the employee, date, shift, status and
                                // values; other columns take their table defaults.
                                strSql = "Insert Into Tran_Attendance (EmpId,DateOffice,Shift,ShiftAttended,Status,WO_Value,AbsentValue) Values(" + dtPre.Rows[i]["EmpId"].ToString() + ",'" + currentDate.ToString("MMM dd yyyy") + "','" + DayShift.Replace("'", "''") + "','" + DayShift.Replace("'", "''") + " ','" + Status + "'," + W_O.ToString() + "," + Abs.ToString() + ")";
                                Updsql = Updsql + strSql;

                            }

                            Inc = "";
                            ShiftDays = ShiftDays - 1;
                            currentDate = currentDate.AddDays(1);
                        }

                        // After the first block, each later block lasts cdays days, with 7 used
                        // when cdays is zero or negative.
                        ShiftDays = int.Parse(dtPre.Rows[i]["cdays"].ToString());
                        if(ShiftDays <=0)
                        {
                            ShiftDays = 7;
                        }

                        // Adding 4 to ind skips a three-character code and its comma. Example:
                        // "GEN,NGT,EVE" with ind 5 moves to 9 ("EVE"), then to 13, which is past
                        // the length of 11 and wraps to 1 ("GEN").
                        ind = ind + 4;

                        if(ind > shiftPattern.Length)
                        {
                            ind = 1;
                        }

                        // Three spaces at ind also restart the pattern at its first code.
                        if(shiftPattern.ToString().Trim().Substring( ind - 1, 3) =="   ")
                        {
                            ind = 1;
                        }


                    }


                }


                // All per-day statements run as one batch only after every row and day has been
                // processed. An exception before this point leaves Tran_Attendance without these
                // inserts and updates, but leave openings and duplicate deletions that already ran
                // stay in place. The length check skips an empty batch.
                if(Updsql.Length > 20)
                {
                    Database.ExecuteText(con, Updsql);
                    Updsql = "";
                }

            }
            
        }


        catch (Exception ex)
        {

            // Errors inside the try, including failures to parse ShiftStartDate, ShiftRemaindays
            // or cdays, reach the caller as a DatabaseException that is given the original
            // exception.
            throw new DatabaseException("Error in Generate", ex);
        }


    }
}
