/*
 * Sets a leave opening balance for one leave type and year by running Update_MstLeaveOpening with
 * four inputs and one output. It then returns the @STATUS value the procedure writes back, as an
 * int. The parameter array is cached under the procedure name after its first build, and
 * SqlException surfaces as DatabaseException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static Int32 Update_MstLeaveOpening(int LeaveTypeId, int YearNo, decimal Opening, string LtypeCode)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Update_MstLeaveOpening");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@LeaveTypeId",SqlDbType.Int, 4),
						Database.MakeInParameter("@YearNo",SqlDbType.Int, 4),
						Database.MakeInParameter("@Opening",SqlDbType.Decimal, 5),
						Database.MakeInParameter("@LtypeCode",SqlDbType.NVarChar, 10),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Update_MstLeaveOpening", paramcol);
            }
            // The four inputs are assigned by position and must match the build order above:
            // LeaveTypeId, YearNo, Opening, LtypeCode.
            paramcol[0].Value = LeaveTypeId;
            paramcol[1].Value = YearNo;
            paramcol[2].Value = Opening;
            paramcol[3].Value = LtypeCode;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_MstLeaveOpening", paramcol);
                // @STATUS is the fifth entry, index 4, because the four inputs come first. If it
                // does not parse as an int, the error escapes the SqlException handler.
                return int.Parse(paramcol[4].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Update_MstLeaveOpening ", ex);
            }
        }
    }
}
