/*
 * Serves yearly reports and free-form queries. The two report methods pass a year to their
 * procedures, one as a date string and one as an int. The two query methods take different routes:
 * one hands the text to the Select_GetQuery procedure as a parameter, and the other executes it
 * directly as command text. InsertEmpId sends a long list string to its procedure and returns any
 * rows it yields. Parameter arrays are cached by procedure name, and the connection string comes
 * from session under "con".
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
namespace TelreVo
{
    public partial class BusinessObject
    {
        public static DataTable Select_YearlyPresentReport(string fromdate)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_YearlyPresentReport");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
				{
					Database.MakeInParameter("@Year",SqlDbType.SmallDateTime, 4),
				};
                Database.CacheParameters("Select_YearlyPresentReport", paramcol);
            }
            paramcol[0].Value = fromdate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyPresentReport", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_YearlyPresentReport ", ex);
            }
        }
        public static DataTable Select_YearlyLeaveBal(int year)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_YearlyLeaveBal");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
				{
					Database.MakeInParameter("@Year",SqlDbType.Int, 4),
				};
                Database.CacheParameters("Select_YearlyLeaveBal", paramcol);
            }
            paramcol[0].Value = year;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyLeaveBal", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_YearlyLeaveBal ", ex);
            }
        }
        public static DataTable Select_GetQuery1(string qry)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("Select_GetQuery");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
                    {
                        Database.MakeInParameter("@GetQry",SqlDbType.NVarChar, 1000),
                    };
                Database.CacheParameters("Select_GetQuery", paramcol);
            }
            paramcol[0].Value = qry;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_GetQuery", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_GetQuery ", ex);
            }
        }

        /// <summary>
        /// Runs qry itself as the command text through ExecuteTextDataTable, with no parameters, no
        /// cache and no try block, so a SqlException reaches callers unwrapped.
        /// </summary>
        public static DataTable Select_GetQuery(string qry)
        {
            return Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);
        }

        public static DataTable InsertEmpId(string qry)
        {
            SqlParameter[] paramcol = Database.GetCacheParameter("InsertEmpId");
            if (paramcol == null)
            {
                paramcol = new SqlParameter[]
                    {
                        Database.MakeInParameter("@KeywordList", SqlDbType.NVarChar, 5000),
                    };
                Database.CacheParameters("InsertEmpId", paramcol);
            }
            paramcol[0].Value = qry;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "InsertEmpId", paramcol);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in InsertEmpId ", ex);
            }
        }

    }
}
