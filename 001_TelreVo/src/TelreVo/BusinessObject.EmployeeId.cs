/*
 * Looks up rows from the Select_EmployeeId procedure for one code, sent as the only parameter
 * @empcode. The connection string comes from session under "con", and a SqlException reaches
 * callers as DatabaseException.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable Select_EmployeeId(string cardno)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_EmployeeId");
            // The array is built and stored under the procedure name only when none is cached yet;
            // later calls skip this and only set the value.
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
					{
						Database.MakeInParameter("@empcode",SqlDbType.NVarChar,10),
					};
                Database.CacheParameters("Select_EmployeeId", paramcol);
            }
            paramcol[0].Value = cardno;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_EmployeeId", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_EmployeeId ", ex);
            }
        }
    }
}
