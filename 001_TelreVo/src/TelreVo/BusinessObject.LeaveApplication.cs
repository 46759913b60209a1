/*
 * Reads, updates and deletes leave application rows, and deletes one raw punch row, each by
 * calling one stored procedure through the shared Database helper. Every method asks for a
 * parameter array cached under its procedure name, builds and caches it on first use, fills values
 * by index, and then runs the procedure against the connection string stored in session under
 * "con". The two deletes return the @STATUS output parsed as an int, and the update returns
 * nothing. Only SqlException is caught, and it is rethrown as DatabaseException with the original
 * as the inner exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable Select_LeaveApplication(int empid)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_LeaveApplication");
            // When no array is cached, a one-entry array is created and stored, so later calls
            // only assign @Empid.
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Empid",SqlDbType.Int, 4),
					};
                Database.CacheParameters("Select_LeaveApplication", paramcol);
            }

            paramcol[0].Value = empid;
            try
            {
                // This needs a current HTTP request whose session holds "con". Otherwise reading
                // the connection string throws before the procedure runs, and that exception is
                // not a SqlException, so it is not wrapped.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveApplication", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_LeaveApplication ", ex);
            }
        }
        public static DataTable Select_LeaveByParentId(int Parentid)
        {
            // Same lookup pattern as above, with @Parentid as the only entry under its own cache
            // key.
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_LeaveByParentId");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Parentid",SqlDbType.Int, 4),
					};
                Database.CacheParameters("Select_LeaveByParentId", paramcol);
            }

            paramcol[0].Value = Parentid;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveByParentId", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_LeaveByParentId", ex);
            }
        }
        /// <summary>
        /// Fromdate and Todate are strings placed in DateTime parameters, so they are converted
        /// only when the command runs. A string that cannot be read as a date raises a conversion
        /// error rather than a SqlException, and it escapes the catch.
        /// </summary>
        public static void updateLeaveApplication(string Fromdate, string Todate, string ApprovedStatus, int ApprovedBy, string Remark, int RwId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Update_Mst_LeaveApplication");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Fromdate",SqlDbType.DateTime, 20),
						Database.MakeInParameter("@Todate",SqlDbType.DateTime,28),
						Database.MakeInParameter("@ApprovedStatus",SqlDbType.NVarChar,28),
						Database.MakeInParameter("@ApprovedBy",SqlDbType.Int, 6),
                         Database.MakeInParameter("@Remark",SqlDbType.NVarChar,150),
						Database.MakeInParameter("@RwId",SqlDbType.Int,5)
					 
					};
                Database.CacheParameters("Update_Mst_LeaveApplication", paramcol);
            }
            // Values are assigned by position, so indexes 0 to 5 must follow the order the array
            // was built in: Fromdate, Todate, ApprovedStatus, ApprovedBy, Remark, RwId.
            paramcol[0].Value = Fromdate;
            paramcol[1].Value = Todate;
            paramcol[2].Value = ApprovedStatus;
            paramcol[3].Value = ApprovedBy;
            paramcol[4].Value = Remark;
            paramcol[5].Value = RwId;
            try
            {
                // No status is read back, so callers learn of a failure only through a thrown
                // exception.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_LeaveApplication", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Update_Mst_LeaveApplication", ex);
            }
        }
        public static Int32 Delete_Mst_LeaveApplication(decimal RwId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Delete_Mst_LeaveApplication");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@RwId",SqlDbType.Int, 4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Delete_Mst_LeaveApplication", paramcol);
            }

            // The decimal RwId goes into a parameter declared Int and is converted when the
            // command is sent.
            paramcol[0].Value = RwId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_LeaveApplication", paramcol);
                // @STATUS is read from index 1 after execution and parsed with int.Parse. A
                // missing or non-numeric status throws an exception that the SqlException handler
                // does not catch.
                return int.Parse(paramcol[1].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Delete_Mst_LeaveApplication ", ex);
            }
        }
        /// <summary>
        /// The cache key and the procedure name are the same string, Select_Mst_SerchLeave_All.
        /// </summary>
        public static DataTable SelectMst_SearchLeaveAll(string Empcode)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Mst_SerchLeave_All");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Empcode",SqlDbType.NVarChar,10),
					};
                Database.CacheParameters("Select_Mst_SerchLeave_All", paramcol);
            }
            // @Empcode is sized at 10 characters, so a longer code is cut when sent. For example,
            // an 11-character code arrives as its first 10 characters.
            paramcol[0].Value = Empcode;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_SerchLeave_All", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Mst_SerchLeave_All ", ex);
            }
        }
        public static Int32 Delete_TranMachineRawPunch(int Tran_MachineRawPunchId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Delete_Tran_MachineRawPunch");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@Tran_MachineRawPunchId",SqlDbType.Int, 4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Delete_Tran_MachineRawPunch", paramcol);
            }

            paramcol[0].Value = Tran_MachineRawPunchId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Tran_MachineRawPunch", paramcol);
                // Index 0 is input only; index 1 is the output @STATUS that the procedure fills.
                return int.Parse(paramcol[1].Value.ToString());
            }
            catch (SqlException ex)
            {

                throw new DatabaseException("Error in Delete_Tran_MachineRawPunch ", ex);
            }
        }
    }
}
