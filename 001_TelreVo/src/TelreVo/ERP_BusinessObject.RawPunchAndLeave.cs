/*
 * Static data-access methods for raw punches, attendance, shifts, leave, machine setup and salary
 * detail, each running one named stored procedure through the Database helper. Parameterized
 * methods first ask Database.GetCacheParameter for an array under the procedure name. Only when
 * none comes back do they build one and register it with CacheParameters, and then they fill the
 * values by position before executing. Every call reads its connection string from the current
 * ASP.NET session's "con" entry, so it needs a live request whose session holds that entry. Writes
 * return the integer parsed from the @STATUS output parameter, or nothing; reads return a
 * DataTable; any SqlException is rethrown as a DatabaseException naming the procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TelreVo
{
    public partial class ERP_BusinessObject
    {

        public static Int32 UpdateTran_MachineSetup(Int32 McTypeId, string TypeName, Int32 PortNo, Int32 MCNo, string IPAddress, Int32 MCSetupId)
        {
            // A null result means nothing is cached under this procedure name yet, so an array is
            // built below; otherwise the returned array is filled in place.
            SqlParameter[] arParms = Database.GetCacheParameter("Update_Tran_MachineSetup");
            if (arParms == null)
            {
                // The order of creation fixes the indexes used below: the six inputs sit at 0 to 5
                // and @STATUS at 6. Adding or reordering a parameter means changing every index in
                // this method.
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@McTypeId", SqlDbType.Int, 4),
														Database.MakeInParameter("@TypeName", SqlDbType.NVarChar, 50),
														Database.MakeInParameter("@PortNo", SqlDbType.Int, 4),
														Database.MakeInParameter("@MCNo", SqlDbType.Int, 4),
														Database.MakeInParameter("@IPAddress", SqlDbType.NVarChar, 20),
														Database.MakeInParameter("@MCSetupId", SqlDbType.Int, 4),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // The key must match the GetCacheParameter key exactly, or later calls never find
                // the array and build a new one every time.
                Database.CacheParameters("Update_Tran_MachineSetup", arParms);
            }
            // Values are written after the cache check, so an array returned from the cache has
            // each slot overwritten for this call before execution.
            arParms[0].Value = McTypeId;
            arParms[1].Value = TypeName;
            arParms[2].Value = PortNo;
            arParms[3].Value = MCNo;
            arParms[4].Value = IPAddress;
            arParms[5].Value = MCSetupId;

            try
            {


                // If there is no current HttpContext, or Session["con"] is missing, the ToString
                // chain throws a NullReferenceException, which the SqlException handler does not
                // catch.
                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Update_Tran_MachineSetup", arParms);
                // The output value is turned into text and parsed, so a status of 1 comes back as
                // "1" and returns 1. If the procedure leaves @STATUS unset, the value is DBNull,
                // its text is empty, and Int32.Parse throws a FormatException that passes the
                // handler unwrapped.
                return Int32.Parse(arParms[6].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                // Only SqlException is caught; the original error is passed to DatabaseException
                // with a message naming the procedure.
                throw new DatabaseException("Error in Update_Tran_MachineSetup ", sqlError);
            }

        }

       
        public static Int32 Insert_Tran_MachineRawPunche(string Cardno, string pdate, char p_day, char ismanual, string paycode)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Insert_Tran_MachineRawPunch");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@CardNo", SqlDbType.NVarChar, 50),
														Database.MakeInParameter("@PunchDatetime", SqlDbType.SmallDateTime, 100),
														Database.MakeInParameter("@P_Day", SqlDbType.Char, 1),
														Database.MakeInParameter("@ISManual", SqlDbType.Char, 1),
														Database.MakeInParameter("@PayCode", SqlDbType.NVarChar, 50),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Insert_Tran_MachineRawPunch", arParms);
            }
            arParms[0].Value = Cardno;
            // pdate is text bound to a SmallDateTime parameter, so it is converted when the
            // command runs. Text that cannot be read as a date fails during that conversion rather
            // than as a SqlException, and the error leaves this method unwrapped.
            arParms[1].Value = pdate;
            // p_day and ismanual are single chars matching the Char(1) parameters, so each flag is
            // exactly one character.
            arParms[2].Value = p_day;
            arParms[3].Value = ismanual;
            arParms[4].Value = paycode;
            


            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Insert_Tran_MachineRawPunch", arParms);
                // @STATUS is the sixth entry, index 5, because the five inputs were created before
                // it.
                return Int32.Parse(arParms[5].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Insert_Tran_MachineRawPunch ", sqlError);
            }

        }


        /// <summary>
        /// Select_Mst_Employee_List takes no inputs, so no parameter array is cached and null is
        /// passed instead.
        /// </summary>
        public static DataTable SelectMst_EmployeeList()
        {
            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_Employee_List", null);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in getting Select_Mst_Employee_List ", sqlError);
            }
        }
        /// <summary>
        /// Returns the rows Select_mst_employee_manualPunch yields for one employee code, bound as
        /// NVarChar(50).
        /// </summary>
        public static DataTable Select_mst_employee_manualPunch(string Empcode)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_mst_employee_manualPunch");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Empcode", SqlDbType.NVarChar, 50)
														
														};
                Database.CacheParameters("Select_mst_employee_manualPunch", arParms);
            }
            // A cached array still holds the previous caller's Empcode until this assignment
            // replaces it, so this assignment must run before execution.
            arParms[0].Value = Empcode;
           

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_manualPunch", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_mst_employee_manualPunch ", sqlError);
            }
        }

        /// <summary>
        /// Returns the rows Select_Tran_MachineRawPunch yields for one punch id, using a single
        /// cached Int parameter.
        /// </summary>
        public static DataTable Select_Tran_MachineRawPunch(int Tran_MachineRawPunchId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_Tran_MachineRawPunch");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Tran_MachineRawPunchId", SqlDbType.Int,4)
														
														};
                Database.CacheParameters("Select_Tran_MachineRawPunch", arParms);
            }
            arParms[0].Value = Tran_MachineRawPunchId;

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunch", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Tran_MachineRawPunch ", sqlError);
            }
        }
        /// <summary>
        /// Returns every row Select_Tran_MachineRawPunch_All produces. With no inputs, it skips the
        /// parameter cache entirely.
        /// </summary>
        public static DataTable Select_Tran_MachineRawPunch_All()
        {
            

            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunch_All", null);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in getting Select_Tran_MachineRawPunch_All ", sqlError);
            }
        }
       


        public static int Update_Tran_MachineRawPunch(string Paycode, string PunchDatetime, char p_day, char IsManual, int Tran_MachineRawPunchId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Update_Tran_MachineRawPunch");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Paycode", SqlDbType.NVarChar, 40),
														Database.MakeInParameter("@PunchDatetime", SqlDbType.DateTime, 50),
														Database.MakeInParameter("@P_Day", SqlDbType.Char, 1),
														Database.MakeInParameter("@ISManual", SqlDbType.Char, 1),
														Database.MakeInParameter("@Tran_MachineRawPunchId", SqlDbType.Int, 6),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Update_Tran_MachineRawPunch", arParms);
            }
            arParms[0].Value = Paycode;
            // PunchDatetime is text converted to DateTime when the command runs. A string that
            // cannot be read as a date fails outside the SqlException handler.
            arParms[1].Value = PunchDatetime;
            arParms[2].Value = p_day;
            arParms[3].Value = IsManual;
            arParms[4].Value = Tran_MachineRawPunchId;

            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Update_Tran_MachineRawPunch", arParms);
                // As in the insert, @STATUS is at index 5 after the five inputs.
                return Int32.Parse(arParms[5].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Update_Tran_MachineRawPunch ", sqlError);
            }

        }
        /// <summary>
        /// Returns raw punches for one card on one date through Select_Tran_MachineRawPunchByDate.
        /// </summary>
        public static DataTable Select_Tran_MachineRawPunchByDate(string cardno,string Date)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_Tran_MachineRawPunchByDate");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Cardno", SqlDbType.NVarChar,50),
														Database.MakeInParameter("@ByDate", SqlDbType.SmallDateTime, 50)											
														};
                Database.CacheParameters("Select_Tran_MachineRawPunchByDate", arParms);
            }
            arParms[0].Value = cardno;
            // Date is bound as SmallDateTime, which holds whole minutes, so any seconds in the
            // text are rounded to a minute before reaching the procedure.
            arParms[1].Value = Date;
           

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunchByDate", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Tran_MachineRawPunchByDate ", sqlError);
            }
        }
        /// <summary>
        /// Returns the attendance rows Select_Tran_Attendance_ByDateAndEmpcode yields for an
        /// employee number and a date.
        /// </summary>
        public static DataTable Select_Tran_Attendance_ByDateAndEmpcode(int empno, string Date)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_Tran_Attendance_ByDateAndEmpcode");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@EmpId", SqlDbType.NVarChar,50),
														Database.MakeInParameter("@ByDate", SqlDbType.SmallDateTime, 50)											
														};
                Database.CacheParameters("Select_Tran_Attendance_ByDateAndEmpcode", arParms);
            }
            // empno is an int, but this parameter is declared NVarChar(50), so the number travels
            // as its text; for example, 42 is sent as "42".
            arParms[0].Value = empno;
            arParms[1].Value = Date;
            

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Tran_Attendance_ByDateAndEmpcode", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Tran_Attendance_ByDateAndEmpcode ", sqlError);
            }
        }

        /// <summary>
        /// Returns the rows GetTran_Attendance yields for one employee id, bound as Int.
        /// </summary>
        public static DataTable GetTran_Attendance(int empid)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("GetTran_Attendance");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Empid", SqlDbType.Int, 4)
														};
                Database.CacheParameters("GetTran_Attendance", arParms);
            }
            arParms[0].Value = empid;
            

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "GetTran_Attendance", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in GetTran_Attendance ", sqlError);
            }
        }
        /// <summary>
        /// Runs UpdateShiftDateRange with a date range, a shift code and KeywordList. There is no
        /// output parameter, so success shows only as the absence of an exception.
        /// </summary>
        public static void UpdateShiftDateRange(string fromdate, string todate, string shiftCode, string KeywordList)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("UpdateShiftDateRange");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@fromdate", SqlDbType.DateTime, 20),
														Database.MakeInParameter("@todate", SqlDbType.DateTime, 20),
														Database.MakeInParameter("@shiftCode", SqlDbType.Char, 10),
														Database.MakeInParameter("@KeywordList", SqlDbType.NVarChar, 1000)
														};
                Database.CacheParameters("UpdateShiftDateRange", arParms);
            }
            arParms[0].Value = fromdate;
            arParms[1].Value = todate;
            // shiftCode is bound as Char(10) and KeywordList as NVarChar(1000); text longer than a
            // parameter's Size is cut to that length before it is sent.
            arParms[2].Value = shiftCode;
            arParms[3].Value = KeywordList;
            try
            {


                // The result of ExecuteNonQuery is discarded, because this array has no @STATUS
                // slot to read back.
                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "UpdateShiftDateRange", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in UpdateShiftDateRange ", sqlError);
            }
        }


        /// <summary>
        /// Returns the rows Select_LeaveApplication yields for one employee id.
        /// </summary>
        public static DataTable Select_LeaveApplication(int empid)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_LeaveApplication");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Empid", SqlDbType.Int, 4)
														};
                Database.CacheParameters("Select_LeaveApplication", arParms);
            }
            arParms[0].Value = empid;
            

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_LeaveApplication", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_LeaveApplication ", sqlError);
            }
        }
        /// <summary>
        /// Returns the rows Select_LeaveByParentId yields for one parent id, using a single cached
        /// Int parameter.
        /// </summary>
        public static DataTable Select_LeaveByParentId(int Parentid)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_LeaveByParentId");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Parentid", SqlDbType.Int, 4)
														};
                Database.CacheParameters("Select_LeaveByParentId", arParms);
            }
            arParms[0].Value = Parentid;
            

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_LeaveByParentId", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_LeaveByParentId", sqlError);
            }
        }

        /// <summary>
        /// Sends the from and to dates, approval status, approver id and remark for leave row RwId
        /// to Update_Mst_LeaveApplication. The cache key is the procedure name, not this method's
        /// name, and nothing is returned.
        /// </summary>
        public static void updateLeaveApplication(string Fromdate, string Todate, string ApprovedStatus,
            int ApprovedBy, string Remark, int RwId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Update_Mst_LeaveApplication");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Fromdate", SqlDbType.DateTime, 20),														
														Database.MakeInParameter("@Todate", SqlDbType.DateTime, 28),
														Database.MakeInParameter("@ApprovedStatus", SqlDbType.NVarChar, 28),
														Database.MakeInParameter("@ApprovedBy", SqlDbType.Int, 6),
														Database.MakeInParameter("@Remark", SqlDbType.NVarChar, 150),
                                                        Database.MakeInParameter("@RwId", SqlDbType.Int, 5)};
                Database.CacheParameters("Update_Mst_LeaveApplication", arParms);
            }
            
            // Values go in by position, 0 to 5, in the order the parameters were created. Fromdate
            // and Todate are strings converted to DateTime when the command runs.
            arParms[0].Value = Fromdate;
            arParms[1].Value = Todate;
            arParms[2].Value = ApprovedStatus;
            arParms[3].Value = ApprovedBy;
            arParms[4].Value = Remark;
            arParms[5].Value = RwId;

            try
            {


               // Failure is reported only by a thrown exception, since there is no status value to
               // return.
               Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Update_Mst_LeaveApplication", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Update_Mst_LeaveApplication", sqlError);
            }
        }


        public static Int32 Delete_Mst_LeaveApplication(decimal RwId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Delete_Mst_LeaveApplication");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@RwId", SqlDbType.Int, 4),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Delete_Mst_LeaveApplication", arParms);
            }
            // RwId arrives as a decimal but the parameter is declared Int, so the value is
            // converted to Int32 when the command runs.
            arParms[0].Value = RwId;

            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete_Mst_LeaveApplication", arParms);
                // Parsing follows the same rule as the other status reads: an unset @STATUS gives
                // empty text and a FormatException.
                return Int32.Parse(arParms[1].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Delete_Mst_LeaveApplication ", sqlError);
            }

        }

        /// <summary>
        /// Returns the rows Select_Mst_SerchLeave_All yields for one employee code. The lookup and
        /// registration keys share that exact spelling and must stay identical.
        /// </summary>
        public static DataTable SelectMst_SearchLeaveAll(string Empcode)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_Mst_SerchLeave_All");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Empcode", SqlDbType.NVarChar, 10)
														};
                Database.CacheParameters("Select_Mst_SerchLeave_All", arParms);
            }
            // Empcode is bound as NVarChar(10) here, so codes longer than ten characters are cut
            // before they reach the procedure.
            arParms[0].Value = Empcode;

            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_SerchLeave_All", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Mst_SerchLeave_All ", sqlError);
            }
        }




        public static Int32 Delete_TranMachineRawPunch(int Tran_MachineRawPunchId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Delete_Tran_MachineRawPunch");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@Tran_MachineRawPunchId", SqlDbType.Int, 4),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Delete_Tran_MachineRawPunch", arParms);
            }
            arParms[0].Value = Tran_MachineRawPunchId;

            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete_Tran_MachineRawPunch", arParms);
                return Int32.Parse(arParms[1].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Delete_Tran_MachineRawPunch ", sqlError);
            }

        }
        /// <summary>
        /// Runs Select_MonthlySubPerformanceReport, not a procedure matching this method's name,
        /// for a date range. Both the cache key and the error message use the procedure name.
        /// </summary>
        public static DataTable Select_monthlyovertimeReportPrint(string fromdate,string todate)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_MonthlySubPerformanceReport");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
														Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)
														
														};
                Database.CacheParameters("Select_MonthlySubPerformanceReport", arParms);
            }
            // Both dates are text converted to SmallDateTime when the command runs; the first is
            // sent as @fordate.
            arParms[0].Value = fromdate;
            arParms[1].Value = todate;
           

            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport ", sqlError);
            }
        }
        public static DataTable Select_EmployeeId(string cardno)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Select_EmployeeId");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
														Database.MakeInParameter("@empcode", SqlDbType.NVarChar, 10),
														};
                Database.CacheParameters("Select_EmployeeId", arParms);
            }
            arParms[0].Value = cardno;


            try
            {


                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_EmployeeId", arParms);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_EmployeeId ", sqlError);
            }
        }
        /// <summary>
        /// Returns the rows Select_Mst_Shift_List_forHDay yields. It has no inputs, so null is
        /// passed and no cache entry is made.
        /// </summary>
        public static DataTable SelectMst_ShiftListforEmpHalfday()
        {
           
            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_List_forHDay", null);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List_forHDay ", sqlError);
            }
        }

        /// <summary>
        /// Returns the rows GetEmpAndCardNo yields. There are no inputs, so there is no parameter
        /// array and no caching.
        /// </summary>
        public static DataTable GetEmpAndCardNo()
        {

            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "GetEmpAndCardNo", null);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in getting GetEmpAndCardNo ", sqlError);
            }
        }

        public static Int32 Update_MstLeaveOpening(int LeaveTypeId, int YearNo, decimal Opening,string LtypeCode)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Update_MstLeaveOpening");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {
                    Database.MakeInParameter("@LeaveTypeId", SqlDbType.Int, 4),
                    Database.MakeInParameter("@YearNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@Opening",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@LtypeCode",SqlDbType.NVarChar,10),
                    Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Update_MstLeaveOpening", arParms);
            }
            arParms[0].Value = LeaveTypeId;
            arParms[1].Value = YearNo;
            // Opening stays a decimal and goes into a Decimal parameter, so no conversion to an
            // integer type happens on the way.
            arParms[2].Value = Opening;
            arParms[3].Value = LtypeCode;

            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Update_MstLeaveOpening", arParms);
                // @STATUS follows the four inputs, so it sits at index 4.
                return Int32.Parse(arParms[4].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Update_MstLeaveOpening ", sqlError);
            }

        }

        public static Int32 DeleteMst_SalaryDetail(decimal EmpId)
        {
            SqlParameter[] arParms = Database.GetCacheParameter("Delete_Mst_SalaryDetail");
            if (arParms == null)
            {
                arParms = new SqlParameter[] {Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
														Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Delete_Mst_SalaryDetail", arParms);
            }
            arParms[0].Value = EmpId;

            try
            {


                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete_Mst_SalaryDetail", arParms);
                // As in the other deletes, the status is read after ExecuteNonQuery returns, so it
                // reflects what the procedure set before finishing.
                return Int32.Parse(arParms[1].Value.ToString());
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Delete_Mst_SalaryDetail ", sqlError);
            }

        }
    }
}
