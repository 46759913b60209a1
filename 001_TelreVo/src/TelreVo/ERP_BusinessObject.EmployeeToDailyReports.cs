/*
 * Runs named SQL Server stored procedures for employee records, corporate and office-time
 * policies, printable master lists and daily attendance reports, and hands the results back to
 * callers. Readers call Database.ExecuteDataTable and return the rows as a DataTable. Writers call
 * Database.ExecuteNonQuery, and all but the photo update return the procedure's @STATUS output as
 * an int. Parameterised methods look up a parameter array by procedure name, build and store it
 * when none is found, then fill it by index. Every call takes its connection string from the
 * ASP.NET session entry "con", so it must run inside a request whose session holds that entry.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace TelreVo
{
    /// <summary>
    /// Business Object to access "ERP" Data.
    /// </summary>
    public partial class ERP_BusinessObject
    {
        #region "Update_mst_employee"
        /// <summary>
        /// Updates the Mst_employees
        /// </summary>
        public static int Updatemst_employee(
        string EmpName, string FatherName, string EmpCode, string pwd, string CardNo, int CompanyId, int DeptId, int DesigId, int BranchId, int OTimePoliceId, string DateofJoin, int ShiftId, string ShiftType, string ShiftPatternId, int SuperiourName, bool IsAutoShift, string Auto_Shifts, string FirstOffDay, string SecondOffDayType, string SecondOffDay, int HalfDayShiftId, string SecondWeekOffDays, int ShiftRemaindays, int CDays, string ShiftStartDate, string ShiftCode, string HalfDayShiftCode, string ImagePath, int Empid, string emailAddess, string BSalary)
        {
            // Only the exact string "0" is replaced, with an empty string, so the procedure never
            // receives "0" as an address; every other value, null included, is bound unchanged.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }
            // The lookup key is the procedure name; GetCacheParameter and CacheParameters must use
            // the identical string, or the stored array is never found and is rebuilt on each
            // call.
            SqlParameter[] parms = Database.GetCacheParameter("Update_mst_employee");
            // A null result means no array has been stored under this key yet, so one is built and
            // stored before any value is assigned.
            if (parms == null)
            {
                // Built in the exact order the values are assigned below: 30 inputs at indexes 0
                // to 29, then the @STATUS output at index 30. Adding or removing a parameter here
                // shifts every later index, so the assignments and the parms[30] read must move
                // with it. The declared types and sizes (for example @EmpCode as NVarChar 10,
                // @ShiftCode as Char 3) describe what the procedure is given.
                parms = new SqlParameter[]{
					Database.MakeInParameter("@EmpName", SqlDbType.NVarChar, 50),Database.MakeInParameter("@FatherName", SqlDbType.NVarChar, 50),Database.MakeInParameter("@EmpCode", SqlDbType.NVarChar, 10),Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25),Database.MakeInParameter("@CardNo", SqlDbType.NVarChar, 25),Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),Database.MakeInParameter("@DeptId", SqlDbType.Int, 4),Database.MakeInParameter("@DesigId", SqlDbType.Int, 4),Database.MakeInParameter("@BranchId", SqlDbType.Int, 4),Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4),Database.MakeInParameter("@DateofJoin", SqlDbType.SmallDateTime, 4),Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4),Database.MakeInParameter("@ShiftType", SqlDbType.NVarChar, 10),Database.MakeInParameter("@ShiftPatternId", SqlDbType.NVarChar, 50),Database.MakeInParameter("@SuperiourName", SqlDbType.Int, 4),Database.MakeInParameter("@IsAutoShift", SqlDbType.Bit, 1),Database.MakeInParameter("@Auto_Shifts", SqlDbType.NVarChar, 50),Database.MakeInParameter("@FirstOffDay", SqlDbType.Char, 15),Database.MakeInParameter("@SecondOffDayType", SqlDbType.NVarChar, 15),Database.MakeInParameter("@SecondOffDay", SqlDbType.Char, 15),Database.MakeInParameter("@HalfDayShiftId", SqlDbType.Int, 4),Database.MakeInParameter("@SecondWeekOffDays", SqlDbType.NVarChar, 20),Database.MakeInParameter("@ShiftRemaindays", SqlDbType.Int, 4),Database.MakeInParameter("@CDays", SqlDbType.Int, 4),Database.MakeInParameter("@ShiftStartDate", SqlDbType.SmallDateTime, 4),Database.MakeInParameter("@ShiftCode", SqlDbType.Char, 3),Database.MakeInParameter("@HalfDayShiftCode", SqlDbType.Char, 3),Database.MakeInParameter("@EmpId", SqlDbType.Int, 4),Database.MakeInParameter("@EmailAddress", SqlDbType.NVarChar, 150),Database.MakeInParameter("@BSalary", SqlDbType.NVarChar, 50),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                // Stores the newly built array under the same key, so a later call's
                // GetCacheParameter returns it instead of null.
                Database.CacheParameters("Update_mst_employee", parms);
            }
            // Values are assigned by position, not by name, so each index must match the parameter
            // created at that position; index 27 carries the employee id and index 28 the email
            // after the "0" check.
            parms[0].Value = EmpName;
            parms[1].Value = FatherName;
            parms[2].Value = EmpCode;
            parms[3].Value = pwd;
            parms[4].Value = CardNo;
            parms[5].Value = CompanyId;
            parms[6].Value = DeptId;
            parms[7].Value = DesigId;
            parms[8].Value = BranchId;
            parms[9].Value = OTimePoliceId;
            // DateofJoin is a string bound to a SmallDateTime parameter and is not parsed here, as
            // is ShiftStartDate at index 24; a string that cannot be converted fails only when the
            // command runs.
            parms[10].Value = DateofJoin;
            parms[11].Value = ShiftId;
            parms[12].Value = ShiftType;
            parms[13].Value = ShiftPatternId;
            parms[14].Value = SuperiourName;
            // A C# bool goes into the Bit parameter, so the procedure sees 1 for true and 0 for
            // false.
            parms[15].Value = IsAutoShift;
            parms[16].Value = Auto_Shifts;
            parms[17].Value = FirstOffDay;
            parms[18].Value = SecondOffDayType;
            parms[19].Value = SecondOffDay;
            parms[20].Value = HalfDayShiftId;
            parms[21].Value = SecondWeekOffDays;
            parms[22].Value = ShiftRemaindays;
            parms[23].Value = CDays;
            parms[24].Value = ShiftStartDate;
            parms[25].Value = ShiftCode;
            parms[26].Value = HalfDayShiftCode;
            parms[27].Value = Empid;
            parms[28].Value = emailAddess;
            parms[29].Value = "0";
            try
            {
                // The connection string is read from the session on each call; if
                // HttpContext.Current is null or the "con" entry is missing, the ToString call
                // throws NullReferenceException before the procedure runs, and the catch below
                // does not handle it.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_mst_employee", parms);
                // @STATUS is read only after ExecuteNonQuery returns, because output values are
                // filled in when the command completes. If the procedure leaves it unset, its
                // value is DBNull, ToString yields an empty string and Int32.Parse throws
                // FormatException, which also escapes the SqlException handler. What each status
                // number means is decided by the procedure.
                return Int32.Parse(parms[30].Value.ToString());

            }
            catch (SqlException e)
            {
                // Only SqlException is caught; it is passed to DatabaseException together with a
                // message naming the procedure, so callers see one exception type for
                // database-side failures.
                throw new DatabaseException("Error in Update_mst_employee ", e);
            }
        }
        #endregion
        #region "Selectmst_employeeAll"
        /// <summary>
        /// No values are bound, so null is passed in place of a parameter array and no cache lookup
        /// is needed.
        /// </summary>
        public static DataTable Selectmst_employeeAll()
        {
            try
            {
                // Whatever rows Select_mst_employee_All returns come back as a DataTable; an empty
                // result gives a table with no rows rather than null, assuming ExecuteDataTable
                // fills a new table.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_All", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_mst_employee_All ", e);
            }
        }
        #endregion
        #region "Update_Emp_Photo"
        public static void Update_Emp_Photo(int empid, string imgpath)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Emp_Photo");

            if (parms == null)
            {
                // Two inputs: the id at index 0 and the path, declared as NVarChar 200, at index
                // 1.
                parms = new SqlParameter[]{ Database.MakeInParameter("@Empid", SqlDbType.Int, 4), Database.MakeInParameter("@imgpath", SqlDbType.NVarChar, 200)
                };

                Database.CacheParameters("Update_Emp_Photo", parms);
            }

            parms[0].Value = empid;
            parms[1].Value = imgpath;

            try
            {

                // The procedure's result is not read; success here means only that ExecuteNonQuery
                // returned without throwing.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Emp_Photo", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Emp_Photo ", e);
            }
        }
        #endregion

        #region "Select_mst_employee_All_Search"
        public static DataTable Select_mst_employee_All_Search(string empname, string desc)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_mst_employee_All_Search");
            if (parms == null)
            {
                // @empname sits at index 0 and @deptname at index 1; the two assignments below
                // depend on that order.
                parms = new SqlParameter[]{
					Database.MakeInParameter("@empname", SqlDbType.NVarChar, 50),Database.MakeInParameter("@deptname", SqlDbType.NVarChar, 50)
};
                Database.CacheParameters("Select_mst_employee_All_Search", parms);
            }
            parms[0].Value = empname;
            parms[1].Value = desc;
            try
            {
                // The filtered rows come back as a DataTable; how empty or null filters are
                // treated is decided inside Select_mst_employee_All_Search.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_All_Search", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_mst_employee_All_Search ", e);
            }
        }
        #endregion
        #region "Selectmst_employeeList"
        /// <summary>
        /// Same parameterless pattern as Selectmst_employeeAll, but it runs
        /// Select_mst_employee_List; which rows and columns differ between the two is up to the
        /// procedures.
        /// </summary>
        public static DataTable Selectmst_employeeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_List", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_mst_employee_List ", e);
            }
        }
        #endregion
        #region "Selectmst_employee"
        public static DataTable Selectmst_employee(int EmpId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_mst_employee");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@EmpId", SqlDbType.Int, 4)
};
                Database.CacheParameters("Select_mst_employee", parms);
            }
            parms[0].Value = EmpId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_mst_employee ", e);
            }
        }
        #endregion
        #region "Deletemst_employee"
        /// <summary>
        /// Deletes the Mst_employees
        /// </summary>
        public static int Deletemst_employee(decimal EmpId)
        {
            // The id here is a decimal bound as SqlDbType.Decimal, whereas Selectmst_employee
            // binds it as Int; an int argument converts implicitly to decimal at the call. @STATUS
            // sits at index 1.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_mst_employee");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                Database.CacheParameters("Delete_mst_employee", parms);
            }
            parms[0].Value = EmpId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_mst_employee", parms);
                // Same status parse as in the update: a DBNull @STATUS makes Int32.Parse throw
                // FormatException instead of returning a value.
                return Int32.Parse(parms[1].Value.ToString());

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_mst_employee ", e);
            }
        }
        #endregion
        #region "UpdateMst_CorpPolicy"
        /// <summary>
        /// Updates the Mst_CorpPolicies
        /// </summary>
        public static int UpdateMst_CorpPolicy(decimal DuplidatePunchMin, decimal MaxEarlyComming, decimal MaxLateGoing, decimal MinPresentForWO, bool AWAasAAA, int OTFormula, int WorkHrCalc, bool Showpay, bool chkpunch, bool SalCalMode)
        {
            // Ten inputs at indexes 0 to 9 and @STATUS at index 10. Two arguments reach
            // differently named parameters: Showpay feeds @ShowPayroll at index 7 and chkpunch
            // feeds @absentonsinglePunch at index 8.
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_CorpPolicy");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@DuplidatePunchMin", SqlDbType.Decimal, 5),Database.MakeInParameter("@MaxEarlyComming", SqlDbType.Decimal, 5),Database.MakeInParameter("@MaxLateGoing", SqlDbType.Decimal, 5),Database.MakeInParameter("@MinPresentForWO", SqlDbType.Decimal, 5),Database.MakeInParameter("@AWAasAAA", SqlDbType.Bit, 1),Database.MakeInParameter("@OTFormula", SqlDbType.Int, 4),Database.MakeInParameter("@WorkHrCalc", SqlDbType.Int, 4),Database.MakeInParameter("@ShowPayroll", SqlDbType.Bit, 1),Database.MakeInParameter("@absentonsinglePunch", SqlDbType.Bit, 1),Database.MakeInParameter("@SalCalMode", SqlDbType.Bit, 1),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                Database.CacheParameters("Update_Mst_CorpPolicy", parms);
            }
            // No id is bound, so which policy rows the update touches is decided entirely by
            // Update_Mst_CorpPolicy.
            parms[0].Value = DuplidatePunchMin;
            parms[1].Value = MaxEarlyComming;
            parms[2].Value = MaxLateGoing;
            parms[3].Value = MinPresentForWO;
            parms[4].Value = AWAasAAA;
            parms[5].Value = OTFormula;
            parms[6].Value = WorkHrCalc;
            parms[7].Value = Showpay;
            parms[8].Value = chkpunch;
            parms[9].Value = SalCalMode;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_CorpPolicy", parms);
                // The int returned is the procedure's @STATUS from index 10, read after execution
                // completes.
                return Int32.Parse(parms[10].Value.ToString());

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_CorpPolicy ", e);
            }
        }
        #endregion

        #region "SelectMst_CorpPolicyAll"
        public static DataTable SelectMst_CorpPolicyAll()
        {
            try
            {
                // Returns the corporate policy rows with no filter; null is passed because the
                // procedure takes no parameters.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_CorpPolicy_All", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_CorpPolicy_All ", e);
            }
        }
        #endregion
        #region "InsertMst_EmpOfficeTime"
        /// <summary>
        /// Inserts the Mst_EmpOfficeTimes into Mst_EmpOfficeTime
        /// </summary>
        public static int InsertMst_EmpOfficeTime(
           string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal DayMaxworkHour, decimal PresentDuration,
          decimal HalfDayWorkHour, decimal HalfDayAbsentHour, bool RoundClock, bool TimeLoss, bool HalfDay,
          bool ShortLeave, bool OverStay, bool OverTime, decimal OTRate, int RequiredPunch, decimal SinglePunchValue, int By_User
          )
        {
            // Seventeen inputs at indexes 0 to 16 and @STATUS at index 17. UpdateMst_EmpOfficeTime
            // builds the same first 17 parameters and adds @OTimePoliceId, so a change to this
            // list normally needs the same change there.
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_EmpOfficeTime");
            if (parms == null)
            {
                // RequiredPunch is an int argument, but its parameter is SmallInt, so a value
                // outside -32768 to 32767 cannot be sent and fails when the command runs.
                parms = new SqlParameter[]{
					Database.MakeInParameter("@OfficeTimePolicyName", SqlDbType.NVarChar, 40),Database.MakeInParameter("@LateHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@EarlyHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@DayMaxworkHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@PresentDuration", SqlDbType.Decimal, 5),Database.MakeInParameter("@HalfDayWorkHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@HalfDayAbsentHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@RoundClock", SqlDbType.Bit, 1),Database.MakeInParameter("@TimeLoss", SqlDbType.Bit, 1),Database.MakeInParameter("@HalfDay", SqlDbType.Bit, 1),Database.MakeInParameter("@ShortLeave", SqlDbType.Bit, 1),Database.MakeInParameter("@OverStay", SqlDbType.Bit, 1),Database.MakeInParameter("@OverTime", SqlDbType.Bit, 1),Database.MakeInParameter("@OTRate", SqlDbType.Decimal, 5),Database.MakeInParameter("@RequiredPunch", SqlDbType.SmallInt, 2),Database.MakeInParameter("@SinglePunchValue", SqlDbType.Decimal, 5),Database.MakeInParameter("@By_User", SqlDbType.Int, 4),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                Database.CacheParameters("Insert_Mst_EmpOfficeTime", parms);
            }
            parms[0].Value = OfficeTimePolicyName;
            parms[1].Value = LateHour;
            parms[2].Value = EarlyHour;
            parms[3].Value = DayMaxworkHour;
            parms[4].Value = PresentDuration;
            parms[5].Value = HalfDayWorkHour;
            parms[6].Value = HalfDayAbsentHour;
            parms[7].Value = RoundClock;
            parms[8].Value = TimeLoss;
            parms[9].Value = HalfDay;
            parms[10].Value = ShortLeave;
            parms[11].Value = OverStay;
            parms[12].Value = OverTime;
            parms[13].Value = OTRate;
            parms[14].Value = RequiredPunch;
            parms[15].Value = SinglePunchValue;
            parms[16].Value = By_User;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_EmpOfficeTime", parms);
                // The status is read from index 17, the slot right after the last input; if an
                // input is added, this index must grow with it.
                return Int32.Parse(parms[17].Value.ToString());

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_EmpOfficeTime ", e);
            }
        }
        #endregion
        #region "UpdateMst_EmpOfficeTime"
        /// <summary>
        /// Updates the Mst_EmpOfficeTimes into Mst_EmpOfficeTime
        /// </summary>
        public static int UpdateMst_EmpOfficeTime(
           string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal DayMaxworkHour, decimal PresentDuration,
          decimal HalfDayWorkHour, decimal HalfDayAbsentHour, bool RoundClock, bool TimeLoss, bool HalfDay,
          bool ShortLeave, bool OverStay, bool OverTime, decimal OTRate, int RequiredPunch, decimal SinglePunchValue, int By_User, int OTimePoliceId
          )
        {
            // Uses the insert's parameter list with @OTimePoliceId added at index 17, which pushes
            // @STATUS to index 18. The insert and the update use separate cache keys, so their
            // arrays are never confused even though they share most parameters.
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_EmpOfficeTime");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@OfficeTimePolicyName", SqlDbType.NVarChar, 40),Database.MakeInParameter("@LateHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@EarlyHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@DayMaxworkHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@PresentDuration", SqlDbType.Decimal, 5),Database.MakeInParameter("@HalfDayWorkHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@HalfDayAbsentHour", SqlDbType.Decimal, 5),Database.MakeInParameter("@RoundClock", SqlDbType.Bit, 1),Database.MakeInParameter("@TimeLoss", SqlDbType.Bit, 1),Database.MakeInParameter("@HalfDay", SqlDbType.Bit, 1),Database.MakeInParameter("@ShortLeave", SqlDbType.Bit, 1),Database.MakeInParameter("@OverStay", SqlDbType.Bit, 1),Database.MakeInParameter("@OverTime", SqlDbType.Bit, 1),Database.MakeInParameter("@OTRate", SqlDbType.Decimal, 5),Database.MakeInParameter("@RequiredPunch", SqlDbType.SmallInt, 2),Database.MakeInParameter("@SinglePunchValue", SqlDbType.Decimal, 5),Database.MakeInParameter("@By_User", SqlDbType.Int, 4),Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                Database.CacheParameters("Update_Mst_EmpOfficeTime", parms);
            }
            parms[0].Value = OfficeTimePolicyName;
            parms[1].Value = LateHour;
            parms[2].Value = EarlyHour;
            parms[3].Value = DayMaxworkHour;
            parms[4].Value = PresentDuration;
            parms[5].Value = HalfDayWorkHour;
            parms[6].Value = HalfDayAbsentHour;
            parms[7].Value = RoundClock;
            parms[8].Value = TimeLoss;
            parms[9].Value = HalfDay;
            parms[10].Value = ShortLeave;
            parms[11].Value = OverStay;
            parms[12].Value = OverTime;
            parms[13].Value = OTRate;
            parms[14].Value = RequiredPunch;
            parms[15].Value = SinglePunchValue;
            parms[16].Value = By_User;
            // The policy id is the last input and the only value this call sends that the insert
            // call does not.
            parms[17].Value = OTimePoliceId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_EmpOfficeTime", parms);
                // Index 18 is read here, not 17 as in the insert, because of the extra
                // @OTimePoliceId input.
                return Int32.Parse(parms[18].Value.ToString());

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_EmpOfficeTime ", e);
            }
        }
        #endregion
        #region "SelectMst_EmpOfficeTime"
        /// <summary>
        /// Reads one office-time policy by its Int id, using the same build, store and bind steps
        /// as the other single-id readers.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTime(int OTimePoliceId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_EmpOfficeTime");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4)
};
                Database.CacheParameters("Select_Mst_EmpOfficeTime", parms);
            }
            parms[0].Value = OTimePoliceId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_EmpOfficeTime ", e);
            }
        }
        #endregion
        #region "DeleteMst_EmpOfficeTime"
        /// <summary>
        /// Deletes the Mst_EmpOfficeTimes from Mst_EmpOfficeTime
        /// </summary>
        public static int DeleteMst_EmpOfficeTime(int OTimePoliceId)
        {
            // Deletes one office-time policy by id and returns the procedure's @STATUS, taken from
            // index 1.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_EmpOfficeTime");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};
                Database.CacheParameters("Delete_Mst_EmpOfficeTime", parms);
            }
            parms[0].Value = OTimePoliceId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_EmpOfficeTime", parms);
                return Int32.Parse(parms[1].Value.ToString());

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_EmpOfficeTime ", e);
            }
        }
        #endregion
        #region "SelectMst_EmpOfficeTimeAll"
        /// <summary>
        /// Parameterless reader for Select_Mst_EmpOfficeTime_All; SelectMst_EmpOfficeTimeList below
        /// runs the separate _List procedure.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTimeAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_All", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_All ", e);
            }
        }
        #endregion
        #region "SelectMst_EmpOfficeTimeList"
        /// <summary>
        /// Differs from SelectMst_EmpOfficeTimeAll only in the procedure name, so any difference in
        /// the rows comes from the procedures.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTimeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_List", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_List ", e);
            }
        }
        #endregion

        #region "SelectMst_BankPrint"
        /// <summary>
        /// Starts a run of parameterless print readers; each runs one fixed procedure with null
        /// parameters and returns its table, and they share nothing but the session connection
        /// string.
        /// </summary>
        public static DataTable SelectMst_BankPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Bank_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_BranchPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Branch_Print.
        /// </summary>
        public static DataTable SelectMst_BranchPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Branch_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_CompanyPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Company_Print.
        /// </summary>
        public static DataTable SelectMst_CompanyPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Company_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_DepartmentPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Department_Print.
        /// </summary>
        public static DataTable SelectMst_DepartmentPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Department_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_DesignationPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Designation_Print.
        /// </summary>
        public static DataTable SelectMst_DesignationPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Designation_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_EmploymentTypePrint"
        /// <summary>
        /// Same pattern, for Select_Mst_EmploymentType_Print.
        /// </summary>
        public static DataTable SelectMst_EmploymentTypePrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmploymentType_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_GradePrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Grade_Print.
        /// </summary>
        public static DataTable SelectMst_GradePrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Grade_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Grade_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_HolidayPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Holiday_Print.
        /// </summary>
        public static DataTable SelectMst_HolidayPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Holiday_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Holiday_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_LeaveTypePrint"
        /// <summary>
        /// Same pattern, for Select_Mst_LeaveType_Print.
        /// </summary>
        public static DataTable SelectMst_LeaveTypePrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_LeaveType_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_LeaveType_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_SectionPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Section_Print.
        /// </summary>
        public static DataTable SelectMst_SectionPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Section_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Section_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_ShiftPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_Shift_Print.
        /// </summary>
        public static DataTable SelectMst_ShiftPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_Print ", e);
            }
        }
        #endregion
        #region "SelectMst_UserPrint"
        /// <summary>
        /// Same pattern, for Select_Mst_User_Print.
        /// </summary>
        public static DataTable SelectMst_UserPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_User_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_Print ", e);
            }
        }
        #endregion
        #region "Selectmst_employeePrint"
        public static DataTable Selectmst_employeePrint()
        {
            try
            {
                // The brackets make SQL Server read Select_dbo.mst_employee_Print as one
                // identifier with the dot inside it; without them it would be taken as procedure
                // mst_employee_Print in schema Select_dbo. The error message below spells the name
                // differently from the procedure actually run.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "[Select_dbo.mst_employee_Print]", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_mst_employee_Print ", e);
            }
        }
        #endregion
        #region "Selectmst_employeeTimePolicyPrint"
        /// <summary>
        /// Despite the employee prefix in its name, this runs Select_Mst_EmpOfficeTime_Print, the
        /// office-time print procedure.
        /// </summary>
        public static DataTable Selectmst_employeeTimePolicyPrint()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_Print", null);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_Print ", e);
            }
        }
        #endregion


        #region "Select_DailyPerformanceReportPrint"
        public static DataTable Select_DailyPerformanceReportPrint(string reportdate)
        {
            // Select_DailyAttendenceReportPrint uses this same cache key and procedure, so both
            // methods work with one stored parameter array and any change to its shape must suit
            // both.
            SqlParameter[] parms = Database.GetCacheParameter("Select_DailyPerformanceReport");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4)
};
                Database.CacheParameters("Select_DailyPerformanceReport", parms);
            }
            parms[0].Value = reportdate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyPerformanceReport", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyPerformanceReport ", e);
            }
        }

        #endregion
        #region "Select_DailyLateArrival"
        public static DataTable Select_DailyLateArrival(string reportdate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_DailyLateArrival");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4)
};
                Database.CacheParameters("Select_DailyLateArrival", parms);
            }
            parms[0].Value = reportdate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyLateArrival", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyLateArrival ", e);
            }
        }
        #endregion
        #region "Select_DailyEarlyDeparture"
        /// <summary>
        /// Early-departure report, built exactly like Select_DailyLateArrival but with its own
        /// procedure and cache key.
        /// </summary>
        public static DataTable Select_DailyEarlyDeparture(string reportdate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_DailyEarlyDeparture");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4)
};
                Database.CacheParameters("Select_DailyEarlyDeparture", parms);
            }
            parms[0].Value = reportdate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyEarlyDeparture", parms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyEarlyDeparture ", e);
            }
        }
        #endregion

        #region "Select_DailyAttendenceReportPrint"
        /// <summary>
        /// Runs Select_DailyPerformanceReport under the same key as
        /// Select_DailyPerformanceReportPrint, so for the same date both methods return what that
        /// one procedure returns.
        /// </summary>
        public static DataTable Select_DailyAttendenceReportPrint(string reportdate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_DailyPerformanceReport");
            if (parms == null)
            {
                parms = new SqlParameter[]{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4)
};
                Database.CacheParameters("Select_DailyPerformanceReport", parms);
            }
            parms[0].Value = reportdate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyPerformanceReport", parms);

            }
            catch (SqlException e)
            {
                // The message names the performance procedure because that is the procedure this
                // method executes.
                throw new DatabaseException("Error in Select_DailyPerformanceReport ", e);
            }
        }
        #endregion
    }
}
