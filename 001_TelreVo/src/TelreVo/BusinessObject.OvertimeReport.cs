/*
 * Fetches the Select_MonthlySubPerformanceReport result for a date range given as two strings. The
 * strings are sent as @fordate and @todate, both SmallDateTime, through a parameter array cached
 * under the procedure name.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
	public partial class BusinessObject
	{
		public static DataTable Select_monthlyovertimeReportPrint(string fromdate,string todate)
		{
			SqlParameter[] paramcol = Database.GetCacheParameter("Select_MonthlySubPerformanceReport");
			if (paramcol == null)
			{
				paramcol = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate",SqlDbType.SmallDateTime, 4),
					Database.MakeInParameter("@todate",SqlDbType.SmallDateTime, 4),
				};
				Database.CacheParameters("Select_MonthlySubPerformanceReport", paramcol);
			}
            // Both strings are converted to SmallDateTime when the command runs. That type covers
            // 1900 to 2079 with minute precision, so a date outside that range cannot be sent.
            paramcol[0].Value = fromdate;
            paramcol[1].Value = todate;
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport", paramcol);
			}
			catch(SqlException ex)
			{
				throw new DatabaseException("Error in Select_MonthlySubPerformanceReport ", ex);
			}
		}
	}
}
