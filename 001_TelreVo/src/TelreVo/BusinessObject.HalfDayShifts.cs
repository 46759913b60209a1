/*
 * Returns the Select_Mst_Shift_List_forHDay result as a DataTable, taking no parameters; the
 * connection string comes from session key "con" and any SqlException reaches callers as
 * DatabaseException.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable SelectMst_ShiftListforEmpHalfday()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_List_forHDay", null);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List_forHDay ", ex);
            }
        }
    }
}
