/*
 * Deletes salary detail for one employee by running Delete_Mst_SalaryDetail and returns the
 * @STATUS output as an int. The parameter array is cached under the procedure name after its first
 * build, and SqlException is rethrown as DatabaseException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static Int32 DeleteMst_SalaryDetail(decimal EmpId)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Delete_Mst_SalaryDetail");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@EmpId",SqlDbType.Decimal, 9),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int, 4)
					};
                Database.CacheParameters("Delete_Mst_SalaryDetail", paramcol);
            }

            // EmpId is a decimal here and is sent as a Decimal parameter, unlike the Int ids used
            // by the other deletes.
            paramcol[0].Value = EmpId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_SalaryDetail", paramcol);
                // @STATUS is read from index 1; a value that cannot be parsed escapes unwrapped.
                return int.Parse(paramcol[1].Value.ToString());
            }
            catch (SqlException ex)
            {

                throw new DatabaseException("Error in Delete_Mst_SalaryDetail ", ex);
            }
        }
    }
}
