/*
 * Manages machine setup records and machine type lookups through stored procedures. There are two
 * list reads with no parameters, two single-row reads by id, and an insert, update and delete that
 * each return an @STATUS output as an int. Each parameterised method takes its array from the
 * Database cache keyed by procedure name, creates and caches it on first use, and assigns values
 * by index before running against the session connection string under "con". Insert and update
 * keep the same five leading fields in the same order. SqlException is rethrown as
 * DatabaseException carrying the original.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable SelectMst_MachineTypeList()
        {
            try
            {
                // Passes null for the parameter array, so nothing is built or cached for this
                // call.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_MachineType_List", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting Select_Mst_MachineType_List ", ex);
            }
        }
        /// <summary>
        /// Reads one machine type by McTypeId through a one-entry cached array.
        /// </summary>
        public static DataTable SelectMst_MachineType(int McTypeId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Mst_MachineType");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@McTypeId",SqlDbType.Int, 4),
					};
                Database.CacheParameters("Select_Mst_MachineType", paramcol);
            }

            paramcol[0].Value = McTypeId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_MachineType", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Mst_MachineType ", ex);
            }


        }
        /// <summary>
        /// TypeName is sized at 50 characters and IPAddress at 20, so longer strings are cut to
        /// those lengths when sent. For example, a 39-character IPv6 address would arrive as its
        /// first 20 characters.
        /// </summary>
        public static Int32 InsertTran_MachineSetup(int McTypeId, string TypeName, int PortNo, int MCNo, string IPAddress)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Insert_Tran_MachineSetup");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@McTypeId",SqlDbType.Int, 4),
						Database.MakeInParameter("@TypeName",SqlDbType.NVarChar, 50),
						Database.MakeInParameter("@PortNo",SqlDbType.Int, 4),
						Database.MakeInParameter("@MCNo",SqlDbType.Int, 4),
						Database.MakeInParameter("@IPAddress",SqlDbType.NVarChar, 20),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Insert_Tran_MachineSetup", paramcol);
            }
            // Positions 0 to 4 must stay in step with the build order: McTypeId, TypeName, PortNo,
            // MCNo, IPAddress. Index 5 is left for the output.
            paramcol[0].Value = McTypeId;
            paramcol[1].Value = TypeName;
            paramcol[2].Value = PortNo;
            paramcol[3].Value = MCNo;
            paramcol[4].Value = IPAddress;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Tran_MachineSetup", paramcol);
                // Index 5 holds @STATUS after the call. Its meaning is set by the procedure, and a
                // value that does not parse as an int throws outside the SqlException handler.
                return int.Parse(paramcol[5].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Insert_Tran_MachineSetup ", ex);
            }

        }
        public static DataTable SelectTran_MachineSetupAll()
        {
            try
            {
                // Takes no parameters, like the machine type list, and returns every row the
                // procedure selects.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineSetup_All", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting Select_Tran_MachineSetup_All ", ex);
            }
        }
        /// <summary>
        /// Reads one setup row by MCSetupId, the same id that the delete and update methods take.
        /// </summary>
        public static DataTable SelectTran_MachineSetup(int MCSetupId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_Tran_MachineSetup");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@MCSetupId",SqlDbType.Int, 4),
					};
                Database.CacheParameters("Select_Tran_MachineSetup", paramcol);
            }

            paramcol[0].Value = MCSetupId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineSetup", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Tran_MachineSetup ", ex);
            }



        }
        public static Int32 DeleteTran_MachineSetup(int MCSetupId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Delete_Tran_MachineSetup");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@MCSetupId",SqlDbType.Int, 4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Delete_Tran_MachineSetup", paramcol);
            }

            paramcol[0].Value = MCSetupId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Tran_MachineSetup", paramcol);
                return int.Parse(paramcol[1].Value.ToString());
            }
            catch (SqlException ex)
            {

                throw new DatabaseException("Error in Delete_Tran_MachineSetup ", ex);
            }
        }
        /// <summary>
        /// Carries the same five fields as the insert, in the same positions, plus MCSetupId at
        /// index 5 to pick the row. The status therefore moves to index 6. The array is cached
        /// under its own key, so it never collides with the insert's six-entry array.
        /// </summary>
        public static Int32 UpdateTran_MachineSetup(int McTypeId, string TypeName, int PortNo, int MCNo, string IPAddress, int MCSetupId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Update_Tran_MachineSetup");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@McTypeId",SqlDbType.Int, 4),
						Database.MakeInParameter("@TypeName",SqlDbType.NVarChar, 50),
						Database.MakeInParameter("@PortNo",SqlDbType.Int, 4),
						Database.MakeInParameter("@MCNo",SqlDbType.Int, 4),
						Database.MakeInParameter("@IPAddress",SqlDbType.NVarChar, 20),
						Database.MakeInParameter("@MCSetupId",SqlDbType.Int, 4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Update_Tran_MachineSetup", paramcol);
            }
            paramcol[0].Value = McTypeId;
            paramcol[1].Value = TypeName;
            paramcol[2].Value = PortNo;
            paramcol[3].Value = MCNo;
            paramcol[4].Value = IPAddress;
            paramcol[5].Value = MCSetupId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Tran_MachineSetup", paramcol);
                // Reads index 6 because the six inputs come first; reading any lower index would
                // return an input instead of the status.
                return int.Parse(paramcol[6].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Update_Tran_MachineSetup ", ex);
            }
        }
    }
}
