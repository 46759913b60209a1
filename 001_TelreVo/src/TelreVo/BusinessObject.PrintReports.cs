/*
 * Fetches the data behind the printable lists and attendance reports. Each static method runs one
 * stored procedure and returns its result as a DataTable, using the connection string held in the
 * current web session under "con". The master-list methods send no arguments. The dated reports
 * first ask the Database helper for a parameter array cached under a key, build and cache that
 * array on the first call, and then write the caller's date strings into it by position before
 * running the procedure. A SqlException from any call is rethrown as a DatabaseException whose
 * message names the procedure. The shared inputs are the session entry and the helper's parameter
 * cache, so the session must hold "con" before any method here is called.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace TelreVo
{
    /// <summary>
    /// Contains the business methods for all applicaton specific logic.
    /// </summary>
    public partial class BusinessObject
    {
        /**********************/
        /*Select All Section Method*/
        public static DataTable SelectMst_BankPrint()
        {
            // The session lookup sits inside the try, but only SqlException is caught. If the
            // session has no "con" entry, calling ToString on null throws NullReferenceException,
            // which reaches the caller unwrapped instead of as a DatabaseException.
            try
            {
                // Passing null for the parameter array runs the procedure with no arguments. The
                // connection string is read from the session on every call, so each user's session
                // decides which database the bank list comes from.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_Print", null);
            }
            catch (SqlException e)
            {
                // The original SqlException is handed to DatabaseException with a message naming
                // the procedure, so callers can catch one exception type for every report and
                // still have the server's error attached. The trailing space is part of the
                // message text.
                throw new DatabaseException("Error in getting Select_Mst_Bank_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_BranchPrint()
        {
            // Same shape as the bank list. Only SqlException is translated, so a missing session
            // entry still surfaces as NullReferenceException.
            try
            {
                // No arguments are sent, so the procedure alone decides which branch rows and
                // columns come back.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_Print", null);
            }
            catch (SqlException e)
            {
                // Message text follows the same pattern for every method, so a logged error points
                // straight at the procedure that failed.
                throw new DatabaseException("Error in getting Select_Mst_Branch_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_CompanyPrint()
        {
            try
            {
                // Runs the company print procedure with no arguments, against whatever database
                // the session's connection string names.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Company_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_DepartmentPrint()
        {
            try
            {
                // Runs the department print procedure with no arguments. Filtering or ordering, if
                // any, happens inside the procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Department_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_DesignationPrint()
        {
            try
            {
                // Runs the designation print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Designation_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_EmploymentTypePrint()
        {
            try
            {
                // Runs the employment-type print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmploymentType_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_GradePrint()
        {
            try
            {
                // Runs the grade print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Grade_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Grade_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_HolidayPrint()
        {
            try
            {
                // No date is passed here, so any limit on which holidays appear has to come from
                // the procedure itself.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Holiday_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Holiday_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_LeaveTypePrint()
        {
            try
            {
                // Runs the leave-type print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_LeaveType_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_LeaveType_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_SectionPrint()
        {
            try
            {
                // Runs the section print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Section_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Section_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_ShiftPrint()
        {
            try
            {
                // Runs the shift print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_Print ", e);
            }
        }
        /**********************/

        public static DataTable SelectMst_UserPrint()
        {
            try
            {
                // Runs the user print procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_User_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_Print ", e);
            }
        }
        /**********************/

        public static DataTable Selectmst_employeePrint()
        {
            try
            {
                // The square brackets make the whole text one quoted SQL Server identifier, so the
                // dot is part of the procedure's name rather than a schema separator. Removing the
                // brackets would make SQL Server look for a procedure named Select_ in a schema
                // called dbo.mst_employee_Print.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "[Select_dbo.mst_employee_Print]", null);
            }
            catch (SqlException e)
            {
                // The message spells the procedure without brackets or the dbo part, so it does
                // not match the name actually executed above.
                throw new DatabaseException("Error in getting Select_mst_employee_Print ", e);
            }
        }
        /**********************/

        public static DataTable Selectmst_employeeTimePolicyPrint()
        {
            try
            {
                // Runs the employee office-time print procedure with no arguments, whatever the
                // method name suggests.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_Print", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_Print ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyPerformanceReportPrint(string reportdate)
        {
            // The parameter array is kept under the procedure's name so it is built only once. A
            // null result means nothing has been cached under this key yet.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyPerformanceReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // @fordate is declared as a 4-byte SmallDateTime, which is the storage size of SQL
                // Server's smalldatetime type. That type holds dates from 1900-01-01 to 2079-06-06
                // and keeps time only to the minute.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                // Once cached, these same SqlParameter objects are handed back to every later call
                // under this key. Any other method using the key must therefore expect exactly one
                // parameter at position 0.
                Database.CacheParameters("Select_DailyPerformanceReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            // reportdate stays a string; this method never parses it. Turning it into the date
            // type is left to the data layer when the command runs.
            try
            {
                // The date goes to the procedure as its only argument. The rows that come back,
                // including none, are returned as they are.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyPerformanceReport", parameters);
            }
            catch (SqlException e)
            {
                // The message names Select_DailyPerformanceReport, the procedure that was run.
                throw new DatabaseException("Error in Select_DailyPerformanceReport ", e);
            }
        }
        /**********************/


        public static DataTable Select_DailyLateArrival(string reportdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyLateArrival");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // A single @fordate slot of the same 4-byte SmallDateTime type as the other daily
                // reports. The string assigned below lands in position 0.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyEarlyDeparture", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs the daily late-arrival procedure with the cached array, whose only value is
                // the caller's report date.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyLateArrival", parameters);
            }
            catch (SqlException e)
            {
                // A failure is reported under the late-arrival procedure's name, with the
                // SqlException attached.
                throw new DatabaseException("Error in Select_DailyLateArrival ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyEarlyDeparture(string reportdate)
        {
            // The lookup is keyed by the early-departure procedure name. Whatever array is stored
            // under that key is reused, and only its first slot is overwritten below.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyEarlyDeparture");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Built only when the cache lookup found nothing, with the same one-date layout as
                // the other daily reports.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyEarlyDeparture", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs the daily early-departure procedure for the one date given.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyEarlyDeparture", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyEarlyDeparture ", e);
            }
        }
          /**********************/


        public static DataTable Select_DailyAttendenceReportPrint(string reportdate)
        {
            // Uses the same cache key, parameter layout and procedure as
            // Select_DailyPerformanceReportPrint, so both methods return the same table for the
            // same date. Whichever of the two runs first creates the cached array they then share.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyPerformanceReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyPerformanceReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs Select_DailyPerformanceReport, not a separate attendance procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyPerformanceReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyPerformanceReport ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyAbsetismReportPrint(string reportdate)
        {
            // Keyed by the absenteeism procedure name, spelled as it stands in the database.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyAbsetismReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyAbsetismReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs the daily absenteeism procedure with the single date in position 0.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_DailyAbsetismReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyAbsetismReport ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyAbsetismReportPrint1(string reportdate)
        {
            // This report uses its own key and procedure, ending in 1. Its cached array is
            // separate from the one above, even though both hold a single @fordate.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyAbsetismReport1");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyAbsetismReport1", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs the second absenteeism procedure. Its result columns are whatever that
                // procedure selects.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_DailyAbsetismReport1", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyAbsetismReport1 ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyOverTimeReportPrint(string reportdate)
        {
            // The cache key and procedure are the daily OT summary, so the array is shared with
            // nothing else shown here.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyOTSummary");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyOTSummary", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Sends the report date to the daily OT summary procedure and returns its table.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_DailyOTSummary", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyOTSummary ", e);
            }
        }
        /**********************/

        public static DataTable Select_DailyDeptwiseReportPrint(string reportdate)
        {
            // Keyed by the department-summary procedure, which takes the same single date as the
            // other daily reports.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyDeptSummaryReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyDeptSummaryReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = reportdate;

            try
            {
                // Runs the daily department-summary procedure for the given date.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyDeptSummaryReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyDeptSummaryReport ", e);
            }
        }
        public static DataTable Select_DailyManualPunchReportPrint(string fromdate, string todate)
        {
            // Keyed by Select_ManualPunch. This is a different procedure and key from the ones
            // used by Select_DailyManualPunch further down.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_ManualPunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Position 0 is @fordate and position 1 is @todate. Both are 4-byte smalldatetime
                // values, so a time with seconds is rounded to the nearest minute.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                // After this, every call under this key gets back the same two-slot array.
                Database.CacheParameters("Select_ManualPunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // The second slot must be set on every call because the array is reused. If this
            // assignment were skipped, the previous call's end date would be sent.
            parameters[1].Value = todate;

            try
            {
                // Both range ends are sent together. Which rows fall inside the range, including
                // whether the ends count, is decided by the procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_ManualPunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_ManualPunch ", e);
            }
        }

        /// <summary>
        /// Monthly missed-punch report over a caller-supplied range. Nothing here checks that the
        /// start comes before the end.
        /// </summary>
        public static DataTable Select_MonthlyMissPunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyMissPunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Same two-date layout as the other range reports, built only when the cache
                // lookup for this key found nothing.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyMissPunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Overwrites the end date left in the cached array by any earlier call.
            parameters[1].Value = todate;

            try
            {
                // Runs the monthly missed-punch procedure with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyMissPunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyMissPunch ", e);
            }
        }

        public static DataTable Select_DailyMissPunch(string fromdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyMissPunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // One slot only, unlike the monthly missed-punch array, which is why the two use
                // different cache keys.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyMissPunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;

            try
            {
                // Runs the daily missed-punch procedure for the single date.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyMissPunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyMissPunch ", e);
            }
        }

        /// <summary>
        /// Returns the raw machine punch data for a date range from the Select_MachinerawData
        /// procedure.
        /// </summary>
        public static DataTable Select_DailyRawDataReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MachinerawData");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Built only when nothing is cached under the raw-data key, in the usual
                // from-then-to order.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MachinerawData", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Sets the end of the range in position 1, after the start in position 0.
            parameters[1].Value = todate;

            try
            {
                // The raw-data procedure receives both dates. The size of the returned table grows
                // with the width of the range, since no row limit is applied here.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MachinerawData", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MachinerawData ", e);
            }
        }
        /// <summary>
        /// The monthly attendance print actually runs Select_MonthlyPerformanceReport over the
        /// given range.
        /// </summary>
        public static DataTable Select_monthlyAttendenceReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyPerformanceReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Two-slot array: start in position 0, end in position 1.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyPerformanceReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Executes the monthly performance procedure with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPerformanceReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyPerformanceReport ", e);
            }
        }

        /// <summary>
        /// A second monthly variant with its own procedure and cache key,
        /// Select_MonthlySubPerformanceReport.
        /// </summary>
        public static DataTable Select_monthlysubAttendenceReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlySubPerformanceReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Same from/to layout as the main monthly report, but cached separately under this
                // key.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlySubPerformanceReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs the sub-performance procedure with both range dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport ", e);
            }
        }

        /// <summary>
        /// A third monthly variant that calls the _Smartime procedure. It has its own key, so its
        /// cached array is never shared with the other two monthly variants.
        /// </summary>
        public static DataTable Select_monthlysubAttendenceReportPrintSmartime(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_Smartime");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Built only when the lookup for the _Smartime key found nothing.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlySubPerformanceReport_Smartime", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs the _Smartime sub-performance procedure over the given range.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_Smartime", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_Smartime ", e);
            }
        }

        /// <summary>
        /// Monthly early-departure report over a caller-supplied range.
        /// </summary>
        public static DataTable Select_MonthlyEarlydeparture(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyEarlydeparture");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // From and to dates in that order, matching the positions assigned below.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyEarlydeparture", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs Select_MonthlyEarlydeparture with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyEarlydeparture", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyEarlydeparture ", e);
            }
        }

        /// <summary>
        /// The range late-arrival report has its own key and procedure. It is not the one-date
        /// Select_DailyLateArrival above.
        /// </summary>
        public static DataTable Select_latearrival(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_latearrival");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Two-slot array, where the daily late-arrival method has a single slot.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_latearrival", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs Select_latearrival for the whole range.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_latearrival", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_latearrival ", e);
            }
        }


        /// <summary>
        /// Monthly absent report. Its range comes entirely from the two strings passed in.
        /// </summary>
        public static DataTable Select_MonthlyAbsentReport(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyAbsentReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Start and end slots built once, then reused under the Select_MonthlyAbsentReport
                // key.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyAbsentReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs the monthly absent procedure with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyAbsentReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyAbsentReport ", e);
            }
        }
        /****************/

        public static DataTable Select_MonthlyPersentReport(string fromdate, string todate)
        {
            // Keyed by the monthly present-report procedure, spelled as it stands in the database.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyPersentReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyPersentReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Sets the end of the range in the reused array.
            parameters[1].Value = todate;

            try
            {
                // Runs the monthly present-report procedure and returns its rows.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPersentReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyPersentReport ", e);
            }
        }
        /// <summary>
        /// Monthly overtime summary over a range. It calls Select_MonthlyOTSummary, the range
        /// counterpart of the daily OT summary.
        /// </summary>
        public static DataTable Select_monthlysubovertimesummaryReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyOTSummary");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Same @fordate and @todate pair as the other monthly reports.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyOTSummary", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Executes the monthly OT summary with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyOTSummary", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyOTSummary ", e);
            }
        }
        /// <summary>
        /// Unlike its neighbours, this method has no Select_ prefix, but it runs
        /// Select_MonthlyDeptSummaryReport over the range in the same way.
        /// </summary>
        public static DataTable MonthlyDeptSummaryReport(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyDeptSummaryReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Two-date array cached under the department-summary key.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyDeptSummaryReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Sends both dates to the monthly department-summary procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyDeptSummaryReport", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyDeptSummaryReport ", e);
            }
        }
        /// <summary>
        /// Although the name says daily, this method takes a full range, from and to.
        /// </summary>
        public static DataTable Select_DailyMachinePunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyMachinePunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Built once per key like the rest, with the start at position 0.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyMachinePunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs Select_DailyMachinePunch with both dates. Any day-by-day grouping is done
                // by the procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyMachinePunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyMachinePunch ", e);
            }
        }
        /****************/
        public static DataTable Select_Monthly_MAchinePunch(string fromdate, string todate)
        {
            // Keyed by Select_Monthly_MAchinePunch, spelled as it stands. That is a different key
            // and procedure from Select_MonthlyMachinePunch used two methods below.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Monthly_MAchinePunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_Monthly_MAchinePunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Sets the end date on the array shared by every call under this key.
            parameters[1].Value = todate;

            try
            {
                // Runs the Select_Monthly_MAchinePunch procedure over the range.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Monthly_MAchinePunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Monthly_MAchinePunch ", e);
            }
        }
        /****************/
        public static DataTable Select_DailyManualPunch(string fromdate, string todate)
        {
            // Keyed by Select_DailyManuualPunch, spelled as it stands, which is distinct from the
            // Select_ManualPunch key used by Select_DailyManualPunchReportPrint.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyManuualPunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_DailyManuualPunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Position 1 always receives the end of the range.
            parameters[1].Value = todate;

            try
            {
                // Runs the Select_DailyManuualPunch procedure with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyManuualPunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_DailyManuualPunch ", e);
            }
        }

        /****************/
        public static DataTable Select_MonthlyMachinePunch(string fromdate, string todate)
        {
            // Monthly machine-punch data under its own key, separate from the
            // Select_Monthly_MAchinePunch array.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyMachinePunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyMachinePunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // Overwrites the cached end date for this key.
            parameters[1].Value = todate;

            try
            {
                // Runs Select_MonthlyMachinePunch for the range.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyMachinePunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyMachinePunch ", e);
            }
        }
        /****************/
        public static DataTable Select_MonthlyManualPunch(string fromdate, string todate)
        {
            // Monthly manual-punch report with its own cached two-date array.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyManualPunch");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_MonthlyManualPunch", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs Select_MonthlyManualPunch with both dates.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyManualPunch", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyManualPunch ", e);
            }
        }
        /****************/

        public static DataTable Select_LeaveDetail(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_LeaveDetail");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // This procedure names its parameters @frdt and @trdt instead of @fordate and
                // @todate. SqlClient sends parameters by name, so these must be the names the
                // procedure declares, and this array cannot be reused under a key that expects the
                // other names.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_LeaveDetail", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            // The end date goes into @trdt by position.
            parameters[1].Value = todate;

            try
            {
                // Runs the leave-detail procedure over the range.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveDetail", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_LeaveDetail ", e);
            }
        }
        /****************/

        public static DataTable Select_All_Temp_Lunch_Report_Print(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_All_Temp_Lunch_Report_Print");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // Uses the same @frdt and @trdt names as the leave-detail report, in from-then-to
                // order.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_All_Temp_Lunch_Report_Print", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                // Runs the lunch print procedure for the range and returns its table.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_All_Temp_Lunch_Report_Print", parameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_All_Temp_Lunch_Report_Print ", e);
            }
        }

        /// <summary>
        /// The single string, though named fromdate, becomes the only argument to the yearly absent
        /// procedure.
        /// </summary>
        public static DataTable Select_YearlyAbsentReport(string fromdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_YearlyAbsentReport");
            //if cache is null create command object with all parameter.
            if (parameters == null)
            {
                // @Year is typed here as a 4-byte SmallDateTime, not as a number. Whatever the
                // caller passes must therefore be a value that the date type accepts.
                parameters = new SqlParameter[]
				{
					Database.MakeInParameter("@Year", SqlDbType.SmallDateTime,4)
				};
                Database.CacheParameters("Select_YearlyAbsentReport", parameters);
            }
            //Change internal value for sqlparameter.
            parameters[0].Value = fromdate;

            try
            {
                // Runs the yearly absent procedure with that one value.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyAbsentReport", parameters);
            }
            catch (SqlException e)
            {
                // Failures are reported under the yearly absent procedure's name, like every other
                // method here.
                throw new DatabaseException("Error in Select_YearlyAbsentReport ", e);
            }
        }
        /****************/
    }
}
