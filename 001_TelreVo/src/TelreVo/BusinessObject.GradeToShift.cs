/*
 * Runs named SQL Server stored procedures for grades, holidays, leave applications, leave types,
 * sections and shifts, either returning a DataTable or running a non-query. Each parameterised
 * call first asks Database.GetCacheParameter for a SqlParameter array under the procedure name. On
 * a miss it builds the array, registers it with CacheParameters, then writes this call's arguments
 * into it by index and executes. Most methods read the connection string from the ASP.NET session
 * entry "con", while those taking a constr or con argument use the string given. Calls that
 * declare @STATUS return it as an Int32 after execution, and a SqlException from any call is
 * rethrown as DatabaseException carrying the original as inner exception.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
namespace TelreVo
{
    public partial class BusinessObject
    {
        #region Mst_Grade

        /// <summary>
        /// Runs a procedure that takes no inputs, so null is passed in place of a parameter array.
        /// The connection string is read from session key "con" on every call, so this needs a live
        /// request whose session holds that key. If HttpContext.Current or the entry is null,
        /// ToString throws NullReferenceException, which the SqlException handler below does not
        /// catch.
        /// </summary>
        public static DataTable SelectMst_GradeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Grade_List", null);
            }
            catch (SqlException e)
            {
                // Only SqlException is translated here. The message names the procedure so a
                // caller can tell which call failed, and e is passed along so the server's error
                // details stay reachable as the inner exception.
                throw new DatabaseException("Error in getting Select_Mst_Grade_List ", e);
            }
        }
        /// <summary>
        /// Returns the rows the procedure yields for one id. It follows the cache-then-fill pattern
        /// used by every parameterised method in this class: look up, build on a miss, assign
        /// values, execute.
        /// </summary>
        public static DataTable SelectMst_Grade(Int32 GradeId)
        {

            // The procedure name doubles as the cache key. Whatever array is first registered
            // under a key is what later lookups under that key get back, so every method using a
            // key must build the same length and slot order.
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Grade");
            if (parms == null)
            {
                parms = new SqlParameter[1];
                parms[0] = Database.MakeInParameter("@GradeId", SqlDbType.Int, 4);
                Database.CacheParameters("Select_Mst_Grade", parms);
            }
            // Values are assigned on every call after the cache check, outside the if. A cached
            // array therefore carries this call's id rather than one left from an earlier call.
            parms[0].Value = GradeId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Grade", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_Grade ", e);
            }
        }
        public static Int32 DeleteMst_Grade(Int32 GradeId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Grade");
            if (parms == null)
            {
                parms = new SqlParameter[2];
                parms[0] = Database.MakeInParameter("@GradeId", SqlDbType.Int, 4);
                // @STATUS is the single output and sits at index 1. The read after execution must
                // use the same index, so adding an input ahead of it means moving both.
                parms[1] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Delete_Mst_Grade", parms);
            }
            parms[0].Value = GradeId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Grade", parms);
                // The output is read only after ExecuteNonQuery returns, once the provider has
                // filled it. If the procedure leaves @STATUS as DBNull, ToString yields an empty
                // string. int.Parse then throws FormatException, which escapes unwrapped because
                // the catch handles only SqlException.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_Grade ", e);
            }
        }

        #endregion

        #region Mst_Holiday
        public static Int32 InsertMst_Holiday(String HolidayName, String HolidayDate, Int32 CompId, String Description, Boolean IsAdjustment, String AdjustmentDate, Int32 By_User)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Holiday");
            if (parms == null)
            {
                // Eight slots: seven inputs in the same order as the method's arguments, then the
                // @STATUS output at index 7, which is the index read back after execution.
                parms = new SqlParameter[8];
                parms[0] = Database.MakeInParameter("@HolidayName", SqlDbType.NVarChar, 50);
                parms[1] = Database.MakeInParameter("@HolidayDate", SqlDbType.SmallDateTime, 4);
                parms[2] = Database.MakeInParameter("@CompId", SqlDbType.Int, 4);
                parms[3] = Database.MakeInParameter("@Description", SqlDbType.NVarChar, 100);
                parms[4] = Database.MakeInParameter("@IsAdjustment", SqlDbType.Bit, 1);
                parms[5] = Database.MakeInParameter("@AdjustmentDate", SqlDbType.SmallDateTime, 4);
                parms[6] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[7] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Insert_Mst_Holiday", parms);
            }
            // Each assignment index must match the slot built above for that name. For example,
            // CompId goes to index 2 because @CompId was created at index 2.
            parms[0].Value = HolidayName;
            parms[1].Value = HolidayDate;
            parms[2].Value = CompId;
            parms[3].Value = Description;
            parms[4].Value = IsAdjustment;
            parms[5].Value = AdjustmentDate;
            parms[6].Value = By_User;
            try
            {
                // The catch below covers only this call and the status parse. Parameter building
                // and cache lookup above run outside the try, so exceptions raised there reach the
                // caller unwrapped.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Holiday", parms);
                // Index 7 is the @STATUS slot in this eight-element array.
                return int.Parse(parms[7].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_Holiday ", e);
            }
        }
        public static Int32 UpdateMst_Holiday(String HolidayName, String HolidayDate, Int32 CompId, String Description, Boolean IsAdjustment, String AdjustmentDate, Int32 By_User, Int32 HolidayId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Holiday");
            if (parms == null)
            {
                parms = new SqlParameter[9];
                parms[0] = Database.MakeInParameter("@HolidayName", SqlDbType.NVarChar, 50);
                parms[1] = Database.MakeInParameter("@HolidayDate", SqlDbType.SmallDateTime, 4);
                parms[2] = Database.MakeInParameter("@CompId", SqlDbType.Int, 4);
                parms[3] = Database.MakeInParameter("@Description", SqlDbType.NVarChar, 100);
                parms[4] = Database.MakeInParameter("@IsAdjustment", SqlDbType.Bit, 1);
                parms[5] = Database.MakeInParameter("@AdjustmentDate", SqlDbType.SmallDateTime, 4);
                parms[6] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[7] = Database.MakeInParameter("@HolidayId", SqlDbType.Int, 4);
                parms[8] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Update_Mst_Holiday", parms);
            }
            parms[0].Value = HolidayName;
            parms[1].Value = HolidayDate;
            parms[2].Value = CompId;
            parms[3].Value = Description;
            parms[4].Value = IsAdjustment;
            parms[5].Value = AdjustmentDate;
            parms[6].Value = By_User;
            // HolidayId is the last input argument and fills index 7, just before the output slot.
            // Per the slot order below, it identifies the row to change, while the other inputs
            // carry the new values.
            parms[7].Value = HolidayId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Holiday", parms);
                // Reads index 8, the output slot in this layout. Reusing the insert's index 7 here
                // would return the HolidayId input instead of the status.
                return int.Parse(parms[8].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_Holiday ", e);
            }
        }
        /// <summary>
        /// Takes no filter and passes null for parameters. It returns whatever the procedure yields
        /// in a single DataTable, read from the session connection like the other selects.
        /// </summary>
        public static DataTable SelectMst_HolidayAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Holiday_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Holiday_All ", e);
            }
        }
        /// <summary>
        /// Single-id select. It has the same shape as SelectMst_Grade, with its own cache key, so
        /// the two one-slot arrays are kept apart.
        /// </summary>
        public static DataTable SelectMst_Holiday(Int32 HolidayId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Holiday");
            if (parms == null)
            {
                parms = new SqlParameter[1];
                parms[0] = Database.MakeInParameter("@HolidayId", SqlDbType.Int, 4);
                Database.CacheParameters("Select_Mst_Holiday", parms);
            }
            parms[0].Value = HolidayId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Holiday", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_Holiday ", e);
            }
        }
        public static Int32 DeleteMst_Holiday(Int32 HolidayId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Holiday");
            if (parms == null)
            {
                parms = new SqlParameter[2];
                parms[0] = Database.MakeInParameter("@HolidayId", SqlDbType.Int, 4);
                parms[1] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Delete_Mst_Holiday", parms);
            }
            parms[0].Value = HolidayId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Holiday", parms);
                // Parsed the same way as the other status reads: a missing or non-numeric output
                // makes int.Parse throw rather than returning a default.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_Holiday ", e);
            }
        }
        #endregion

        #region Mst_LeaveApplication

        /// <summary>
        /// Takes the connection string as constr instead of reading the session, so it can run
        /// where no HttpContext session exists. It shares the "Insert_Mst_LeaveApplication" cache
        /// key with the session-based overload below, so both must keep an identical twelve-slot
        /// layout. It declares no output and returns void, so success shows only as the absence of
        /// an exception.
        /// </summary>
        public static void Insert_Mst_LeaveApplication1(String EmpId, String Fromdat, String Todate, int Leaveid, String Reason, String Dur1, String Dur2, String Dur3, String Dur4, String ApprovedStatus, string ApprovedBy, string ApplicationDate, string constr)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_LeaveApplication");
            if (parms == null)
            {
                // Slot order differs from argument order. Leaveid is the fourth argument but goes
                // to index 4, after Reason at index 3, so the assignments below follow slot
                // indexes, not the argument list.
                parms = new SqlParameter[12];
                parms[0] = Database.MakeInParameter("@EmpId", SqlDbType.NVarChar, 10);
                // Fromdate and Todate are SmallDateTime like ApplicationDate at index 11. The
                // three date arguments are strings, converted only when the command executes.
                parms[1] = Database.MakeInParameter("@Fromdate", SqlDbType.SmallDateTime, 4);
                parms[2] = Database.MakeInParameter("@Todate", SqlDbType.SmallDateTime, 4);
                parms[3] = Database.MakeInParameter("@Reason", SqlDbType.NVarChar, 100);
                parms[4] = Database.MakeInParameter("@Leaveid", SqlDbType.Int, 10);
                parms[5] = Database.MakeInParameter("@Dur1", SqlDbType.NVarChar, 24);
                parms[6] = Database.MakeInParameter("@Dur2", SqlDbType.NVarChar, 20);
                parms[7] = Database.MakeInParameter("@Dur3", SqlDbType.NVarChar, 20);
                parms[8] = Database.MakeInParameter("@Dur4", SqlDbType.NVarChar, 20);
                parms[9] = Database.MakeInParameter("@ApprovedStatus", SqlDbType.NVarChar, 20);
                parms[10] = Database.MakeInParameter("@ApprovedBy", SqlDbType.NVarChar, 20);
                parms[11] = Database.MakeInParameter("@ApplicationDate", SqlDbType.SmallDateTime, 4);
                Database.CacheParameters("Insert_Mst_LeaveApplication", parms);
            }
            parms[0].Value = EmpId;
            // The argument Fromdat feeds the @Fromdate slot. The pairing rests on index 1, not on
            // the spelling of either name.
            parms[1].Value = Fromdat;
            parms[2].Value = Todate;
            parms[3].Value = Reason;
            // Leaveid lands at index 4, matching @Leaveid. Swapping it with Reason at index 3
            // would put a string into an Int slot and an int into an NVarChar slot.
            parms[4].Value = Leaveid;
            parms[5].Value = Dur1;
            parms[6].Value = Dur2;
            parms[7].Value = Dur3;
            parms[8].Value = Dur4;
            parms[9].Value = ApprovedStatus;
            parms[10].Value = ApprovedBy;
            parms[11].Value = ApplicationDate;
           
            try
            {
                // Uses the caller's constr rather than the session, which is the only difference
                // from the next method.
                Database.ExecuteNonQuery(constr, "Insert_Mst_LeaveApplication", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_LeaveApplication ", e);
            }
        }
        /// <summary>
        /// Session-based twin of Insert_Mst_LeaveApplication1, with the same argument list minus
        /// constr. It needs a request whose session holds "con".
        /// </summary>
        public static void Insert_Mst_LeaveApplication(String EmpId, String Fromdat, String Todate, int Leaveid, String Reason, String Dur1, String Dur2, String Dur3, String Dur4, String ApprovedStatus, string ApprovedBy, string ApplicationDate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_LeaveApplication");
            if (parms == null)
            {
                parms = new SqlParameter[12];
                parms[0] = Database.MakeInParameter("@EmpId", SqlDbType.NVarChar, 10);
                parms[1] = Database.MakeInParameter("@Fromdate", SqlDbType.SmallDateTime, 4);
                parms[2] = Database.MakeInParameter("@Todate", SqlDbType.SmallDateTime, 4);
                parms[3] = Database.MakeInParameter("@Reason", SqlDbType.NVarChar, 100);
                parms[4] = Database.MakeInParameter("@Leaveid", SqlDbType.Int, 10);
                parms[5] = Database.MakeInParameter("@Dur1", SqlDbType.NVarChar, 24);
                parms[6] = Database.MakeInParameter("@Dur2", SqlDbType.NVarChar, 20);
                parms[7] = Database.MakeInParameter("@Dur3", SqlDbType.NVarChar, 20);
                parms[8] = Database.MakeInParameter("@Dur4", SqlDbType.NVarChar, 20);
                parms[9] = Database.MakeInParameter("@ApprovedStatus", SqlDbType.NVarChar, 20);
                parms[10] = Database.MakeInParameter("@ApprovedBy", SqlDbType.NVarChar, 20);
                parms[11] = Database.MakeInParameter("@ApplicationDate", SqlDbType.SmallDateTime, 4);
      
                // Registers under the same key as the overload above. Whichever of the two runs
                // first builds the array the other then reuses, so any change to one layout must
                // be made to both.
                Database.CacheParameters("Insert_Mst_LeaveApplication", parms);
            }
            parms[0].Value = EmpId;
            parms[1].Value = Fromdat;
            parms[2].Value = Todate;
            parms[3].Value = Reason;
            parms[4].Value = Leaveid;
            parms[5].Value = Dur1;
            parms[6].Value = Dur2;
            parms[7].Value = Dur3;
            parms[8].Value = Dur4;
            parms[9].Value = ApprovedStatus;
            parms[10].Value = ApprovedBy;
            parms[11].Value = ApplicationDate;
            
            try
            {
                // Reads the connection from session key "con". A missing session or key fails with
                // NullReferenceException before the procedure is reached.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_LeaveApplication", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_LeaveApplication ", e);
            }
        }
        #endregion

        #region Mst_LeaveType
        public static Int32 InsertMst_LeaveType(String LTypeCode, String LTypeName, Boolean WeekOff, Boolean Holiday, Boolean IsAccrual, String AccrualType, Decimal Fixmin, Decimal Fixmax, Decimal CarryPresent, Decimal CarryLeave, Decimal MaxAccrual, Boolean Paid, Int32 By_User, string constr)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_LeaveType");
            if (parms == null)
            {
                // Fourteen slots: thirteen inputs in argument order, then @STATUS at index 13.
                // Unlike the leave-application insert, here the argument order and slot order
                // agree one to one.
                parms = new SqlParameter[14];
                parms[0] = Database.MakeInParameter("@LTypeCode", SqlDbType.NVarChar, 20);
                parms[1] = Database.MakeInParameter("@LTypeName", SqlDbType.NVarChar, 50);
                parms[2] = Database.MakeInParameter("@WeekOff", SqlDbType.Bit, 1);
                parms[3] = Database.MakeInParameter("@Holiday", SqlDbType.Bit, 1);
                parms[4] = Database.MakeInParameter("@IsAccrual", SqlDbType.Bit, 1);
                parms[5] = Database.MakeInParameter("@AccrualType", SqlDbType.NVarChar, 50);
                parms[6] = Database.MakeInParameter("@Fixmin", SqlDbType.Decimal, 5);
                parms[7] = Database.MakeInParameter("@Fixmax", SqlDbType.Decimal, 5);
                parms[8] = Database.MakeInParameter("@CarryPresent", SqlDbType.Decimal, 5);
                parms[9] = Database.MakeInParameter("@CarryLeave", SqlDbType.Decimal, 5);
                parms[10] = Database.MakeInParameter("@MaxAccrual", SqlDbType.Decimal, 5);
                parms[11] = Database.MakeInParameter("@Paid", SqlDbType.Bit, 1);
                parms[12] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[13] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Insert_Mst_LeaveType", parms);
            }
            // Assignments run index 0 to 12 in the same order as the arguments, so adding an input
            // means shifting @STATUS and the index read below together.
            parms[0].Value = LTypeCode;
            parms[1].Value = LTypeName;
            parms[2].Value = WeekOff;
            parms[3].Value = Holiday;
            parms[4].Value = IsAccrual;
            parms[5].Value = AccrualType;
            parms[6].Value = Fixmin;
            parms[7].Value = Fixmax;
            parms[8].Value = CarryPresent;
            parms[9].Value = CarryLeave;
            parms[10].Value = MaxAccrual;
            parms[11].Value = Paid;
            parms[12].Value = By_User;
            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_LeaveType", parms);
                // Index 13 is the output slot in this fourteen-element array.
                return int.Parse(parms[13].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_LeaveType ", e);
            }
        }

        /// <summary>
        /// Same body and the same "Insert_Mst_LeaveType" cache key as InsertMst_LeaveType, and it
        /// runs the same procedure. Both must keep identical fourteen-slot layouts, or the array
        /// cached by whichever runs first will not fit the other.
        /// </summary>
        public static Int32 InsertMst_LeaveTypeandroid(String LTypeCode, String LTypeName, Boolean WeekOff, Boolean Holiday, Boolean IsAccrual, String AccrualType, Decimal Fixmin, Decimal Fixmax, Decimal CarryPresent, Decimal CarryLeave, Decimal MaxAccrual, Boolean Paid, Int32 By_User, string constr)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_LeaveType");
            if (parms == null)
            {
                parms = new SqlParameter[14];
                parms[0] = Database.MakeInParameter("@LTypeCode", SqlDbType.NVarChar, 20);
                parms[1] = Database.MakeInParameter("@LTypeName", SqlDbType.NVarChar, 50);
                parms[2] = Database.MakeInParameter("@WeekOff", SqlDbType.Bit, 1);
                parms[3] = Database.MakeInParameter("@Holiday", SqlDbType.Bit, 1);
                parms[4] = Database.MakeInParameter("@IsAccrual", SqlDbType.Bit, 1);
                parms[5] = Database.MakeInParameter("@AccrualType", SqlDbType.NVarChar, 50);
                parms[6] = Database.MakeInParameter("@Fixmin", SqlDbType.Decimal, 5);
                parms[7] = Database.MakeInParameter("@Fixmax", SqlDbType.Decimal, 5);
                parms[8] = Database.MakeInParameter("@CarryPresent", SqlDbType.Decimal, 5);
                parms[9] = Database.MakeInParameter("@CarryLeave", SqlDbType.Decimal, 5);
                parms[10] = Database.MakeInParameter("@MaxAccrual", SqlDbType.Decimal, 5);
                parms[11] = Database.MakeInParameter("@Paid", SqlDbType.Bit, 1);
                parms[12] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[13] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Insert_Mst_LeaveType", parms);
            }
            parms[0].Value = LTypeCode;
            parms[1].Value = LTypeName;
            parms[2].Value = WeekOff;
            parms[3].Value = Holiday;
            parms[4].Value = IsAccrual;
            parms[5].Value = AccrualType;
            parms[6].Value = Fixmin;
            parms[7].Value = Fixmax;
            parms[8].Value = CarryPresent;
            parms[9].Value = CarryLeave;
            parms[10].Value = MaxAccrual;
            parms[11].Value = Paid;
            parms[12].Value = By_User;
            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_LeaveType", parms);
                // Same index-13 status read as the other leave-type insert, since both see the
                // same cached layout.
                return int.Parse(parms[13].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_LeaveType ", e);
            }
        }
        public static Int32 UpdateMst_LeaveType(String LTypeCode, String LTypeName, Boolean WeekOff, Boolean Holiday, Boolean IsAccrual, String AccrualType, Decimal Fixmin, Decimal Fixmax, Decimal CarryPresent, Decimal CarryLeave, Decimal MaxAccrual, Boolean Paid, Int32 By_User, Int32 LeaveTypeId, string constr)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_LeaveType");
            if (parms == null)
            {
                parms = new SqlParameter[15];
                parms[0] = Database.MakeInParameter("@LTypeCode", SqlDbType.NVarChar, 20);
                parms[1] = Database.MakeInParameter("@LTypeName", SqlDbType.NVarChar, 50);
                parms[2] = Database.MakeInParameter("@WeekOff", SqlDbType.Bit, 1);
                parms[3] = Database.MakeInParameter("@Holiday", SqlDbType.Bit, 1);
                parms[4] = Database.MakeInParameter("@IsAccrual", SqlDbType.Bit, 1);
                parms[5] = Database.MakeInParameter("@AccrualType", SqlDbType.NVarChar, 50);
                parms[6] = Database.MakeInParameter("@Fixmin", SqlDbType.Decimal, 5);
                parms[7] = Database.MakeInParameter("@Fixmax", SqlDbType.Decimal, 5);
                parms[8] = Database.MakeInParameter("@CarryPresent", SqlDbType.Decimal, 5);
                parms[9] = Database.MakeInParameter("@CarryLeave", SqlDbType.Decimal, 5);
                parms[10] = Database.MakeInParameter("@MaxAccrual", SqlDbType.Decimal, 5);
                parms[11] = Database.MakeInParameter("@Paid", SqlDbType.Bit, 1);
                parms[12] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                // LeaveTypeId is inserted before the output, so the output index here is one
                // higher than in the insert. The read below relies on that.
                parms[13] = Database.MakeInParameter("@LeaveTypeId", SqlDbType.Int, 4);
                parms[14] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Update_Mst_LeaveType", parms);
            }
            parms[0].Value = LTypeCode;
            parms[1].Value = LTypeName;
            parms[2].Value = WeekOff;
            parms[3].Value = Holiday;
            parms[4].Value = IsAccrual;
            parms[5].Value = AccrualType;
            parms[6].Value = Fixmin;
            parms[7].Value = Fixmax;
            parms[8].Value = CarryPresent;
            parms[9].Value = CarryLeave;
            parms[10].Value = MaxAccrual;
            parms[11].Value = Paid;
            parms[12].Value = By_User;
            parms[13].Value = LeaveTypeId;
            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_LeaveType", parms);
                // Reads index 14, the @STATUS slot in this fifteen-element array.
                return int.Parse(parms[14].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_LeaveType ", e);
            }
        }
        /// <summary>
        /// Unlike the insert, update and delete in this region, which take a connection string,
        /// this select reads it from the session. A caller working only with constr cannot use it
        /// outside a request.
        /// </summary>
        public static DataTable SelectMst_LeaveTypeAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_LeaveType_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_LeaveType_All ", e);
            }
        }
        /// <summary>
        /// A separate parameterless procedure from the one above, also read from the session
        /// connection and returned as a DataTable.
        /// </summary>
        public static DataTable SelectMst_LeaveTypeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_LeaveType_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_LeaveType_List ", e);
            }
        }
        /// <summary>
        /// Single-id select for leave types, on the session connection, with a one-slot array under
        /// its own key.
        /// </summary>
        public static DataTable SelectMst_LeaveType(Int32 LeaveTypeId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_LeaveType");
            if (parms == null)
            {
                parms = new SqlParameter[1];
                parms[0] = Database.MakeInParameter("@LeaveTypeId", SqlDbType.Int, 4);
                Database.CacheParameters("Select_Mst_LeaveType", parms);
            }
            parms[0].Value = LeaveTypeId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_LeaveType", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_LeaveType ", e);
            }
        }
        public static Int32 DeleteMst_LeaveType(Int32 LeaveTypeId, string constr)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_LeaveType");
            if (parms == null)
            {
                parms = new SqlParameter[2];
                parms[0] = Database.MakeInParameter("@LeaveTypeId", SqlDbType.Int, 4);
                parms[1] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Delete_Mst_LeaveType", parms);
            }
            parms[0].Value = LeaveTypeId;
            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_LeaveType", parms);
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_LeaveType ", e);
            }
        }
        #endregion

        #region Mst_Section
        public static Int32 InsertMst_Section(String Section_Name, String Section_Description, Int32 By_User)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Section");
            if (parms == null)
            {
                parms = new SqlParameter[4];
                parms[0] = Database.MakeInParameter("@Section_Name", SqlDbType.NVarChar, 50);
                parms[1] = Database.MakeInParameter("@Section_Description", SqlDbType.NVarChar, 100);
                parms[2] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[3] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Insert_Mst_Section", parms);
            }
            parms[0].Value = Section_Name;
            parms[1].Value = Section_Description;
            parms[2].Value = By_User;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Section", parms);
                // Index 3 is the output in this four-slot array.
                return int.Parse(parms[3].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_Section ", e);
            }
        }
        public static Int32 UpdateMst_Section(String Section_Name, String Section_Description, Int32 By_User, Int32 SectionId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Section");
            if (parms == null)
            {
                parms = new SqlParameter[5];
                parms[0] = Database.MakeInParameter("@Section_Name", SqlDbType.NVarChar, 50);
                parms[1] = Database.MakeInParameter("@Section_Description", SqlDbType.NVarChar, 100);
                parms[2] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[3] = Database.MakeInParameter("@SectionId", SqlDbType.Int, 4);
                parms[4] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Update_Mst_Section", parms);
            }
            parms[0].Value = Section_Name;
            parms[1].Value = Section_Description;
            parms[2].Value = By_User;
            parms[3].Value = SectionId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Section", parms);
                // Reads index 4, the output slot of the five-element update layout.
                return int.Parse(parms[4].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_Section ", e);
            }
        }
        /// <summary>
        /// Parameterless select over sections, on the session connection.
        /// </summary>
        public static DataTable SelectMst_SectionAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Section_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Section_All ", e);
            }
        }
        /// <summary>
        /// A second parameterless section procedure, run the same way as the one above.
        /// </summary>
        public static DataTable SelectMst_SectionList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Section_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Section_List ", e);
            }
        }
        /// <summary>
        /// Looks up one section by id through a one-slot cached array keyed "Select_Mst_Section".
        /// </summary>
        public static DataTable SelectMst_Section(Int32 SectionId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Section");
            if (parms == null)
            {
                parms = new SqlParameter[1];
                parms[0] = Database.MakeInParameter("@SectionId", SqlDbType.Int, 4);
                Database.CacheParameters("Select_Mst_Section", parms);
            }
            parms[0].Value = SectionId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Section", parms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_Section ", e);
            }
        }
        public static Int32 DeleteMst_Section(Int32 SectionId)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Section");
            if (parms == null)
            {
                parms = new SqlParameter[2];
                parms[0] = Database.MakeInParameter("@SectionId", SqlDbType.Int, 4);
                parms[1] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Delete_Mst_Section", parms);
            }
            parms[0].Value = SectionId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Section", parms);
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_Section ", e);
            }
        }
        #endregion

        #region Mst_Shift
        public static Int32 InsertMst_Shift1(String ShiftCode, String ShiftName, Decimal StartTime, Decimal EndTime, Decimal ShiftDuration, Decimal Break1Begun, Decimal Break1End, Decimal Break1Duration, Decimal Break2Begun, Decimal Break2End, Decimal Break2Duration, Int32 By_User, string con)
        {

            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Shift");
            if (parms == null)
            {
                // Thirteen slots: twelve inputs in argument order, then @STATUS at index 12. The
                // names and their order must stay in step with the assignments below.
                parms = new SqlParameter[13];
                parms[0] = Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10);
                parms[1] = Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25);
                parms[2] = Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5);
                parms[3] = Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5);
                parms[4] = Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5);
                parms[5] = Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5);
                parms[6] = Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5);
                parms[7] = Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5);
                parms[8] = Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5);
                parms[9] = Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5);
                parms[10] = Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5);
                parms[11] = Database.MakeInParameter("@By_User", SqlDbType.Int, 4);
                parms[12] = Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4);
                Database.CacheParameters("Insert_Mst_Shift", parms);
            }
            // Assignment order mirrors the slot order exactly, so index n here always fills the
            // parameter created at index n above.
            parms[0].Value = ShiftCode;
            parms[1].Value = ShiftName;
            parms[2].Value = StartTime;
            parms[3].Value = EndTime;
            parms[4].Value = ShiftDuration;
            parms[5].Value = Break1Begun;
            parms[6].Value = Break1End;
            parms[7].Value = Break1Duration;
            parms[8].Value = Break2Begun;
            parms[9].Value = Break2End;
            parms[10].Value = Break2Duration;
            parms[11].Value = By_User;
            try
            {
                Database.ExecuteNonQuery(con, "Insert_Mst_Shift", parms);
                // Index 12 is the output slot. The value is parsed only after the procedure has
                // run on con.
                return int.Parse(parms[12].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_Shift ", e);
            }
        }
        #endregion
    }
}
