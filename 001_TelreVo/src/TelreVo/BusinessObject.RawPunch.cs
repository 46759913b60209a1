/*
 * Records and reads machine punches and attendance, and sets shifts over a date range, each by
 * calling one stored procedure. Parameterised methods take a cached SqlParameter array keyed by
 * procedure name, build and cache it on the first call, and then overwrite its values by position,
 * so the assignment indexes must follow the array order. Insert and update return the @STATUS
 * output parsed as an int, reads return a DataTable, and UpdateShiftDateRange returns nothing. All
 * commands use the connection string stored in session under "con", and a SqlException becomes a
 * DatabaseException with the original inside.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static Int32 Insert_Tran_MachineRawPunche(string Cardno, string pdate, char p_day, char ismanual, string paycode)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Insert_Tran_MachineRawPunch");
            if (paramcol == null)
            {
                // Cardno and paycode are both sent as NVarChar of 50, so longer values are
                // truncated. p_day and ismanual are single characters sent as Char(1).
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@CardNo",SqlDbType.NVarChar, 50),
						Database.MakeInParameter("@PunchDatetime",SqlDbType.SmallDateTime,100),
                         Database.MakeInParameter("@P_Day",SqlDbType.Char,1),
                         Database.MakeInParameter("@ISManual",SqlDbType.Char,1),
						 Database.MakeInParameter("@PayCode",SqlDbType.NVarChar, 50),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Insert_Tran_MachineRawPunch", paramcol);
            }

            paramcol[0].Value = Cardno;
            // pdate is a string placed in a SmallDateTime parameter and converted when the command
            // runs. A string that is not a readable date fails there, and the type has no seconds
            // part.
            paramcol[1].Value = pdate;
            paramcol[2].Value = p_day;
            paramcol[3].Value = ismanual;
            paramcol[4].Value = paycode;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Tran_MachineRawPunch", paramcol);
                // @STATUS sits at index 5, after the five inputs.
                return int.Parse(paramcol[5].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Insert_Tran_MachineRawPunch ", ex);
            }

        }
        /// <summary>
        /// Returns the full Select_Mst_Employee_List result, with no parameters and nothing cached.
        /// </summary>
        public static DataTable SelectMst_EmployeeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Employee_List", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting Select_Mst_Employee_List ", ex);
            }
        }
        /// <summary>
        /// Reads employee data for one Empcode through Select_mst_employee_manualPunch. The code is
        /// sized at 50 characters here, unlike the 10 used by the leave search.
        /// </summary>
        public static DataTable Select_mst_employee_manualPunch(string Empcode)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_mst_employee_manualPunch");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Empcode",SqlDbType.NVarChar, 50),
					};
                Database.CacheParameters("Select_mst_employee_manualPunch", paramcol);
            }

            paramcol[0].Value = Empcode;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_manualPunch", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_mst_employee_manualPunch ", ex);
            }

        }
        /// <summary>
        /// Fetches one raw punch row by id, the same id that Update_Tran_MachineRawPunch and
        /// Delete_TranMachineRawPunch take.
        /// </summary>
        public static DataTable Select_Tran_MachineRawPunch(int Tran_MachineRawPunchId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Tran_MachineRawPunch");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Tran_MachineRawPunchId",SqlDbType.Int, 4),
					};
                Database.CacheParameters("Select_Tran_MachineRawPunch", paramcol);
            }

            paramcol[0].Value = Tran_MachineRawPunchId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunch", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Tran_MachineRawPunch ", ex);
            }


        }
        public static DataTable Select_Tran_MachineRawPunch_All()
        {
            try
            {
                // Returns every raw punch row the procedure selects, without parameters.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunch_All", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting Select_Tran_MachineRawPunch_All ", ex);
            }
        }
        public static Int32 Update_Tran_MachineRawPunch(string Paycode, string PunchDatetime, char p_day, char IsManual, int Tran_MachineRawPunchId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Update_Tran_MachineRawPunch");
            if (paramcol == null)
            {
                // The punch time is declared DateTime here, while the insert declares
                // SmallDateTime, so the value sent on update can carry seconds that the insert's
                // parameter type cannot.
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Paycode",SqlDbType.NVarChar, 40),
						Database.MakeInParameter("@PunchDatetime",SqlDbType.DateTime, 50),
                        Database.MakeInParameter("@P_Day",SqlDbType.Char,1),
						Database.MakeInParameter("@ISManual",SqlDbType.Char, 1),
						Database.MakeInParameter("@Tran_MachineRawPunchId",SqlDbType.Int, 6),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Update_Tran_MachineRawPunch", paramcol);
            }
            paramcol[0].Value = Paycode;
            paramcol[1].Value = PunchDatetime;
            paramcol[2].Value = p_day;
            paramcol[3].Value = IsManual;
            paramcol[4].Value = Tran_MachineRawPunchId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Tran_MachineRawPunch", paramcol);
                // A non-numeric or missing status makes int.Parse throw, and that exception is not
                // wrapped.
                return int.Parse(paramcol[5].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Update_Tran_MachineRawPunch ", ex);
            }
        }

        /// <summary>
        /// Looks up punches for one card on one date. Date is sent as SmallDateTime, and any time
        /// part in the string is passed along rather than stripped here.
        /// </summary>
        public static DataTable Select_Tran_MachineRawPunchByDate(string cardno, string Date)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Tran_MachineRawPunchByDate");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Cardno",SqlDbType.NVarChar, 50),
                        Database.MakeInParameter("@ByDate",SqlDbType.SmallDateTime, 50),
					};
                Database.CacheParameters("Select_Tran_MachineRawPunchByDate", paramcol);
            }

            paramcol[0].Value = cardno;
            paramcol[1].Value = Date;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineRawPunchByDate", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Tran_MachineRawPunchByDate ", ex);
            }


        }

        public static DataTable Select_Tran_Attendance_ByDateAndEmpcode(int empno, string Date)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Tran_Attendance_ByDateAndEmpcode");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@EmpId",SqlDbType.NVarChar, 50),
                        Database.MakeInParameter("@ByDate",SqlDbType.SmallDateTime, 50),
					};
                Database.CacheParameters("Select_Tran_Attendance_ByDateAndEmpcode", paramcol);
            }

            paramcol[0].Value = empno;
            paramcol[1].Value = Date;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_Attendance_ByDateAndEmpcode", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Tran_Attendance_ByDateAndEmpcode ", ex);
            }
        }
        public static DataTable GetTran_Attendance(int empid)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("GetTran_Attendance");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Empid",SqlDbType.Int, 4),
					};
                Database.CacheParameters("GetTran_Attendance", paramcol);
            }

            paramcol[0].Value = empid;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "GetTran_Attendance", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in GetTran_Attendance ", ex);
            }
        }
        public static void UpdateShiftDateRange(string fromdate, string todate, string shiftCode, string KeywordList)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("UpdateShiftDateRange");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@fromdate",SqlDbType.DateTime, 20),
						Database.MakeInParameter("@todate",SqlDbType.DateTime, 20),
						Database.MakeInParameter("@shiftCode",SqlDbType.Char, 10),
						Database.MakeInParameter("@KeywordList",SqlDbType.NVarChar, 1000),
					};
                Database.CacheParameters("UpdateShiftDateRange", paramcol);
            }
            paramcol[0].Value = fromdate;
            paramcol[1].Value = todate;
            paramcol[2].Value = shiftCode;
            paramcol[3].Value = KeywordList;



            try
            {
                // Nothing is returned, so success is signalled only by the absence of an
                // exception.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "UpdateShiftDateRange", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in UpdateShiftDateRange ", ex);
            }


        }
    }
}
