/*
 * Wraps SQL Server stored procedures for attendance, punch, overtime, leave and yearly reports and
 * for machine type and machine setup records, each as a static method on the partial
 * ERP_BusinessObject class. Nearly every parameterised wrapper runs the same sequence: look up a
 * SqlParameter array in Database's cache by name, build and cache it on a miss, write the call's
 * arguments into it by position, then run the procedure on the connection string held in the
 * session's "con" entry. DataTable methods return the procedure's result set, while the insert and
 * delete methods run a non-query and return the integer from their @STATUS output parameter.
 * Except in Select_GetQuery, a SqlException is rethrown as a DatabaseException carrying the
 * procedure's name, and any other exception passes through unchanged.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace TelreVo
{
    public partial class ERP_BusinessObject
    {
        /// <summary>
        /// Returns the rows of Select_DailyAbsetismReport for one date. The cache key equals the
        /// procedure name and the array has a single slot, so a change to the parameter list must
        /// keep key and layout in step: once an array is cached under a key, the build branch never
        /// runs again for that key, and an array of the old shape would be returned.
        /// </summary>
        public static DataTable Select_DailyAbsetismReportPrint(string reportdate)
        {
            // A null result means nothing is cached under this key yet; the branch below builds
            // the array once and stores it for later calls.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyAbsetismReport");
            if (parameters == null)
            {
                // Size 4 matches SQL Server's 4-byte smalldatetime, which keeps minutes but no
                // seconds, so a time part is rounded to the nearest minute, e.g. 08:15:40 is
                // stored as 08:16.
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_DailyAbsetismReport", parameters);
            }

            // The string is assigned as is and converted to smalldatetime only when the command
            // runs, so it must be text the SQL client can read as a date. It is written after the
            // cache step on every call, so a reused array carries this call's date and not the
            // previous one.
            parameters[0].Value = reportdate;

            try
            {
                // Needs a live HTTP request whose session holds "con"; if HttpContext.Current or
                // that entry is null, a NullReferenceException is raised here and, not being a
                // SqlException, leaves the method without being wrapped.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyAbsetismReport", parameters);
            }
            catch (SqlException dbException)
            {
                // The procedure name in the message tells the caller which report failed, and the
                // original SqlException is handed to DatabaseException with it.
                throw new DatabaseException("Error in Select_DailyAbsetismReport ", dbException);
            }
        }

        /// <summary>
        /// Same one-date pattern as the method above, but it targets Select_DailyAbsetismReport1
        /// under its own cache key, so the two reports never receive each other's array.
        /// </summary>
        public static DataTable Select_DailyAbsetismReportPrint1(string reportdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyAbsetismReport1");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_DailyAbsetismReport1", parameters);
            }

            parameters[0].Value = reportdate;

            try
            {
                // Runs the "1" procedure and not the one above; the key, the procedure name and
                // the error text must all change together if this procedure is renamed.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyAbsetismReport1", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyAbsetismReport1 ", dbException);
            }
        }


        public static DataTable Select_DailyOverTimeReportPrint(string reportdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyOTSummary");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_DailyOTSummary", parameters);
            }

            // Any text that does not convert to smalldatetime fails at execution time and not
            // here.
            parameters[0].Value = reportdate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyOTSummary", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyOTSummary ", dbException);
            }
        }

        /// <summary>
        /// Single-date call to Select_DailyDeptSummaryReport, following the same cache, assign and
        /// run sequence.
        /// </summary>
        public static DataTable Select_DailyDeptwiseReportPrint(string reportdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyDeptSummaryReport");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_DailyDeptSummaryReport", parameters);
            }

            parameters[0].Value = reportdate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyDeptSummaryReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyDeptSummaryReport ", dbException);
            }
        }

        public static DataTable Select_DailyManualPunchReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_ManualPunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_ManualPunch", parameters);
            }

            // The writes are by index, so they rely on the order in which the array was built;
            // swapping the two MakeInParameter entries would send each date to the other
            // parameter.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ManualPunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_ManualPunch ", dbException);
            }
        }

        public static DataTable Select_MonthlyMissPunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyMissPunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyMissPunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyMissPunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyMissPunch ", dbException);
            }
        }

        public static DataTable Select_DailyMissPunch(string fromdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyMissPunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_DailyMissPunch", parameters);
            }

            parameters[0].Value = fromdate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyMissPunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyMissPunch ", dbException);
            }
        }


        /// <summary>
        /// Two-date call to Select_MachinerawData; the method name and the procedure name differ,
        /// so look up the procedure by the string used here.
        /// </summary>
        public static DataTable Select_DailyRawDataReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MachinerawData");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MachinerawData", parameters);
            }

            // Both dates are replaced on every call before the procedure runs.
            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MachinerawData", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MachinerawData ", dbException);
            }
        }

        /// <summary>
        /// Runs Select_MonthlyPerformanceReport over the given range; the method name speaks of
        /// attendance, but the procedure it runs is the performance report.
        /// </summary>
        public static DataTable Select_monthlyAttendenceReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyPerformanceReport");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyPerformanceReport", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPerformanceReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyPerformanceReport ", dbException);
            }
        }

        /// <summary>
        /// Same range form as the method above, for Select_MonthlySubPerformanceReport.
        /// </summary>
        public static DataTable Select_monthlysubAttendenceReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlySubPerformanceReport");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlySubPerformanceReport", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport ", dbException);
            }
        }

        /// <summary>
        /// Variant of the sub-performance report that runs
        /// Select_MonthlySubPerformanceReport_Smartime; its longer key keeps its cached array apart
        /// from the plain one.
        /// </summary>
        public static DataTable Select_monthlysubAttendenceReportPrintSmartime(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_Smartime");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlySubPerformanceReport_Smartime", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_Smartime", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_Smartime ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_MonthlyEarlydeparture.
        /// </summary>
        public static DataTable Select_MonthlyEarlydeparture(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyEarlydeparture");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyEarlydeparture", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyEarlydeparture", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyEarlydeparture ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_latearrival. The lower-case procedure name is used as it stands
        /// in the key, the call and the message.
        /// </summary>
        public static DataTable Select_latearrival(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_latearrival");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_latearrival", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_latearrival", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_latearrival ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_MonthlyAbsentReport.
        /// </summary>
        public static DataTable Select_MonthlyAbsentReport(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyAbsentReport");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyAbsentReport", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyAbsentReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyAbsentReport ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_MonthlyPersentReport. The spelling "Persent" must match the
        /// procedure name exactly, since it is both the cache key and the procedure called.
        /// </summary>
        public static DataTable Select_MonthlyPersentReport(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyPersentReport");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyPersentReport", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPersentReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyPersentReport ", dbException);
            }
        }


        /// <summary>
        /// Runs Select_MonthlyOTSummary, the range counterpart of the daily Select_DailyOTSummary
        /// above.
        /// </summary>
        public static DataTable Select_monthlysubovertimesummaryReportPrint(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyOTSummary");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyOTSummary", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyOTSummary", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyOTSummary ", dbException);
            }
        }

        /// <summary>
        /// Unlike the other report wrappers, the method name has no Select_ prefix, but the
        /// procedure and cache key still do.
        /// </summary>
        public static DataTable MonthlyDeptSummaryReport(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyDeptSummaryReport");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyDeptSummaryReport", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyDeptSummaryReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyDeptSummaryReport ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_DailyMachinePunch. Despite "Daily" in the name, it takes a from
        /// and a to date like the monthly reports.
        /// </summary>
        public static DataTable Select_DailyMachinePunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyMachinePunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_DailyMachinePunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyMachinePunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyMachinePunch ", dbException);
            }
        }

        /// <summary>
        /// Runs Select_Monthly_MAchinePunch, whose key differs from the Select_MonthlyMachinePunch
        /// used two methods below only by underscore and case. The two are separate procedures with
        /// separate cached arrays.
        /// </summary>
        public static DataTable Select_Monthly_MAchinePunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Monthly_MAchinePunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_Monthly_MAchinePunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Monthly_MAchinePunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_Monthly_MAchinePunch ", dbException);
            }
        }

        /// <summary>
        /// The key "Select_DailyManuualPunch" appears four times, in the lookup, the store, the
        /// call and the message. They must stay identical, or lookups miss the stored array and the
        /// wrong procedure name is reported.
        /// </summary>
        public static DataTable Select_DailyManualPunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_DailyManuualPunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_DailyManuualPunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_DailyManuualPunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_DailyManuualPunch ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_MonthlyMachinePunch; see the note on Select_Monthly_MAchinePunch
        /// above.
        /// </summary>
        public static DataTable Select_MonthlyMachinePunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyMachinePunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyMachinePunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyMachinePunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyMachinePunch ", dbException);
            }
        }

        /// <summary>
        /// Two-date call to Select_MonthlyManualPunch.
        /// </summary>
        public static DataTable Select_MonthlyManualPunch(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_MonthlyManualPunch");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlyManualPunch", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyManualPunch", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_MonthlyManualPunch ", dbException);
            }
        }

        public static DataTable Select_LeaveDetail(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_LeaveDetail");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_LeaveDetail", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveDetail", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_LeaveDetail ", dbException);
            }
        }

        public static DataTable Select_All_Temp_Lunch_Report_Print(string fromdate, string todate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_All_Temp_Lunch_Report_Print");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime, 4),
                    Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_All_Temp_Lunch_Report_Print", parameters);
            }

            parameters[0].Value = fromdate;
            parameters[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_All_Temp_Lunch_Report_Print", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_All_Temp_Lunch_Report_Print ", dbException);
            }
        }

        public static DataTable Select_YearlyAbsentReport(string fromdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_YearlyAbsentReport");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@Year", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_YearlyAbsentReport", parameters);
            }

            // The argument is named fromdate, but it fills the single @Year slot.
            parameters[0].Value = fromdate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyAbsentReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_YearlyAbsentReport ", dbException);
            }
        }

        public static DataTable Select_YearlyPresentReport(string fromdate)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_YearlyPresentReport");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@Year", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_YearlyPresentReport", parameters);
            }

            parameters[0].Value = fromdate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyPresentReport", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_YearlyPresentReport ", dbException);
            }
        }

        public static DataTable Select_YearlyLeaveBal(int year)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_YearlyLeaveBal");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@Year", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_YearlyLeaveBal", parameters);
            }

            parameters[0].Value = year;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_YearlyLeaveBal", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_YearlyLeaveBal ", dbException);
            }
        }

        public static DataTable Select_GetQuery1(string qry)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_GetQuery");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@GetQry", SqlDbType.NVarChar, 1000) };
                Database.CacheParameters("Select_GetQuery", parameters);
            }

            parameters[0].Value = qry;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_GetQuery", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_GetQuery ", dbException);
            }
        }

        /// <summary>
        /// Unlike Select_GetQuery1, it passes qry straight to ExecuteTextDataTable as command text,
        /// with no parameter array, no cache and no catch, so whatever that call throws reaches the
        /// caller as is.
        /// </summary>
        public static DataTable Select_GetQuery(string qry)
        {
           return Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), qry);
        }

        public static DataTable InsertEmpId(string qry)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("InsertEmpId");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@KeywordList", SqlDbType.NVarChar, 5000) };
                Database.CacheParameters("InsertEmpId", parameters);
            }

            parameters[0].Value = qry;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "InsertEmpId", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in InsertEmpId ", dbException);
            }
        }

        /// <summary>
        /// Takes no arguments, so nothing is cached and null is passed where the other wrappers
        /// pass an array.
        /// </summary>
        public static DataTable SelectMst_MachineTypeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_MachineType_List", null);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in getting Select_Mst_MachineType_List ", dbException);
            }
        }
        /// <summary>
        /// Fetches one machine type by McTypeId through Select_Mst_MachineType, using a one-slot
        /// int array.
        /// </summary>
        public static DataTable SelectMst_MachineType(Int32 McTypeId)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_MachineType");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@McTypeId", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Mst_MachineType", parameters);
            }

            parameters[0].Value = McTypeId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_MachineType", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_Mst_MachineType ", dbException);
            }
        }
        public static Int32 InsertTran_MachineSetup(Int32 McTypeId, String TypeName, Int32 PortNo, Int32 MCNo, String IPAddress)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Tran_MachineSetup");

            if (parameters == null)
            {
                // @TypeName and @IPAddress are declared with sizes 50 and 20. @STATUS is made with
                // MakeOutParameter and gets no value here, because it is read back from the
                // procedure after execution.
                parameters = new SqlParameter[]   { Database.MakeInParameter("@McTypeId", SqlDbType.Int, 4),  Database.MakeInParameter("@TypeName", SqlDbType.NVarChar, 50),    Database.MakeInParameter("@PortNo", SqlDbType.Int, 4),  Database.MakeInParameter("@MCNo", SqlDbType.Int, 4),    Database.MakeInParameter("@IPAddress", SqlDbType.NVarChar, 20),   Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)   };
                Database.CacheParameters("Insert_Tran_MachineSetup", parameters);
            }

            // All five inputs are rewritten on each call before execution, so a cached array never
            // runs with an earlier caller's values.
            parameters[0].Value = McTypeId;
            parameters[1].Value = TypeName;
            parameters[2].Value = PortNo;
            parameters[3].Value = MCNo;
            parameters[4].Value = IPAddress;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Tran_MachineSetup", parameters);
                // The status is read only after ExecuteNonQuery returns, then turned into text and
                // parsed. If the text is not an integer, Int32.Parse throws a FormatException, and
                // a null value throws a NullReferenceException; neither is a SqlException, so
                // neither is wrapped.
                return Int32.Parse(parameters[5].Value.ToString());
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Insert_Tran_MachineSetup ", dbException);
            }
        }
        /// <summary>
        /// Lists every machine setup through Select_Tran_MachineSetup_All. Like
        /// SelectMst_MachineTypeList, it passes null as the parameter array and caches nothing.
        /// </summary>
        public static DataTable SelectTran_MachineSetupAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineSetup_All", null);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in getting Select_Tran_MachineSetup_All ", dbException);
            }
        }
        /// <summary>
        /// Fetches a single setup by MCSetupId, the same id that DeleteTran_MachineSetup takes.
        /// </summary>
        public static DataTable SelectTran_MachineSetup(Int32 MCSetupId)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Tran_MachineSetup");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@MCSetupId", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Tran_MachineSetup", parameters);
            }

            parameters[0].Value = MCSetupId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_MachineSetup", parameters);
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Select_Tran_MachineSetup ", dbException);
            }
        }
        public static Int32 DeleteTran_MachineSetup(Int32 MCSetupId)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Tran_MachineSetup");

            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@MCSetupId", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)  };
                Database.CacheParameters("Delete_Tran_MachineSetup", parameters);
            }

            parameters[0].Value = MCSetupId;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Tran_MachineSetup", parameters);
                // Reads the output the same way as InsertTran_MachineSetup, so a status that is
                // not an integer raises an unwrapped exception from Int32.Parse.
                return Int32.Parse(parameters[1].Value.ToString());
            }
            catch (SqlException dbException)
            {
                throw new DatabaseException("Error in Delete_Tran_MachineSetup ", dbException);
            }
        }
    }
}
