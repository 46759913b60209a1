/*
 * Runs the GetEmpAndCardNo procedure with no parameters against the connection string held in
 * session under "con", and rethrows any SqlException as DatabaseException.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable GetEmpAndCardNo()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "GetEmpAndCardNo", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting GetEmpAndCardNo ", ex);
            }
        }
    }
}
