/*
 * Data-access helpers on the partial BusinessObject class that call SQL Server stored procedures
 * for company master records, email settings, leave transactions and monthly attendance reports,
 * and return either a status code or a DataTable. Each wrapper follows the same pattern: look up a
 * cached SqlParameter array by procedure name, build and register it on a miss, assign values by
 * array index, execute, and rethrow any SqlException as a DatabaseException. Every method except
 * the company insert takes its connection string from the session key "con", so they need a live
 * HTTP request with that session value set. The monthly summary and muster-book reports first send
 * DDL to (re)define a ConvertTime scalar function and the report procedure before running it, and
 * they ignore any failure of that DDL step.
 */
using System;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using Oracle.ManagedDataAccess.Client;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TelreVo
{
	public partial class BusinessObject
	{
		#region Company details Android
		public static int InsertMst_Company_Android(string constr, string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string Vat_No, string Pf_No, string Tan_No, string Reg_No, string Esi_No, string Pan_No, decimal PF, decimal FPF, decimal ESI, string Addition1, string Addition2, string Addition3, string Addition4, string Addition5, string Addition6, string Addition7, string Addition8, string Addition9, string Addition10, string Ded1, string Ded2, string Ded3, string Ded4, string Ded5, string FDed1, string FDed2, string FDed3, string FDed4, string FDed5, decimal PPF)
		{
            // The cached array is shared by every call for this procedure name, so values are
            // overwritten on each call rather than new parameters being created.
            SqlParameter[] commandParameters = Database.GetCacheParameter("Insert_Mst_Company");
            if (commandParameters == null)
			{
                // Thirty-five input parameters followed by the @STATUS output at index 35; any new
                // parameter must be added in the same position here, in the value assignments
                // below and in the index read after execution.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@CompanyName", SqlDbType.NVarChar,100), Database.MakeInParameter("@Description", SqlDbType.NVarChar,150), Database.MakeInParameter("@Address", SqlDbType.NVarChar,250), Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar,50), Database.MakeInParameter("@EmailId", SqlDbType.NVarChar,50), Database.MakeInParameter("@Vat_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@Pf_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@Tan_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@Reg_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@Esi_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@Pan_No", SqlDbType.NVarChar,20), Database.MakeInParameter("@PF", SqlDbType.Decimal,5), Database.MakeInParameter("@FPF", SqlDbType.Decimal,5), Database.MakeInParameter("@ESI", SqlDbType.Decimal,5), Database.MakeInParameter("@Addition1", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition2", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition3", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition4", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition5", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition6", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition7", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition8", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition9", SqlDbType.NVarChar,30), Database.MakeInParameter("@Addition10", SqlDbType.NVarChar,30), Database.MakeInParameter("@Ded1", SqlDbType.NVarChar,30), Database.MakeInParameter("@Ded2", SqlDbType.NVarChar,30), Database.MakeInParameter("@Ded3", SqlDbType.NVarChar,30), Database.MakeInParameter("@Ded4", SqlDbType.NVarChar,30), Database.MakeInParameter("@Ded5", SqlDbType.NVarChar,30), Database.MakeInParameter("@FDed1", SqlDbType.NVarChar,30), Database.MakeInParameter("@FDed2", SqlDbType.NVarChar,30), Database.MakeInParameter("@FDed3", SqlDbType.NVarChar,30), Database.MakeInParameter("@FDed4", SqlDbType.NVarChar,30), Database.MakeInParameter("@FDed5", SqlDbType.NVarChar,30), Database.MakeInParameter("@PPF", SqlDbType.Decimal,5), Database.MakeOutParameter("@STATUS", SqlDbType.Int,4)};
                Database.CacheParameters("Insert_Mst_Company", commandParameters);
			}
			// Values are bound purely by array position, so index 34 must stay PPF to match the
			// last input parameter declared above.
			commandParameters[0].Value = CompanyName; commandParameters[1].Value = Description; commandParameters[2].Value = Address; commandParameters[3].Value = PhoneNo; commandParameters[4].Value = EmailId; commandParameters[5].Value = Vat_No; commandParameters[6].Value = Pf_No; commandParameters[7].Value = Tan_No; commandParameters[8].Value = Reg_No; commandParameters[9].Value = Esi_No; commandParameters[10].Value = Pan_No; commandParameters[11].Value = PF; commandParameters[12].Value = FPF; commandParameters[13].Value = ESI; commandParameters[14].Value = Addition1; commandParameters[15].Value = Addition2; commandParameters[16].Value = Addition3; commandParameters[17].Value = Addition4; commandParameters[18].Value = Addition5; commandParameters[19].Value = Addition6; commandParameters[20].Value = Addition7; commandParameters[21].Value = Addition8; commandParameters[22].Value = Addition9; commandParameters[23].Value = Addition10; commandParameters[24].Value = Ded1; commandParameters[25].Value = Ded2; commandParameters[26].Value = Ded3; commandParameters[27].Value = Ded4; commandParameters[28].Value = Ded5; commandParameters[29].Value = FDed1; commandParameters[30].Value = FDed2; commandParameters[31].Value = FDed3; commandParameters[32].Value = FDed4; commandParameters[33].Value = FDed5; commandParameters[34].Value = PPF;
			try
			{
                // ExecuteNonQuery is expected to fill the output parameter in place, which is why
                // the status is read from the same array afterwards.
                Database.ExecuteNonQuery(constr, "Insert_Mst_Company", commandParameters);
                // If the procedure leaves @STATUS unset, its value converts to a string that
                // int.Parse rejects, and that FormatException is not caught by the SqlException
                // handler below.
                return int.Parse(commandParameters[35].Value.ToString());
			}
			catch(SqlException e)
			{
				// Only SqlException is translated; the original is kept as the inner exception for
				// diagnosis.
				throw new DatabaseException("Error in Insert_Mst_Company ", e);
			}
		}


        public static int UpdateMst_Company(string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string Vat_No, string Pf_No, string Tan_No, string Reg_No, string Esi_No, string Pan_No, decimal PF, decimal FPF, decimal ESI, string Addition1, string Addition2, string Addition3, string Addition4, string Addition5, string Addition6, string Addition7, string Addition8, string Addition9, string Addition10, string Ded1, string Ded2, string Ded3, string Ded4, string Ded5, string FDed1, string FDed2, string FDed3, string FDed4, string FDed5, int CompanyId, decimal PPF)
		{
            // Uses its own cache key, so its array is separate from the insert procedure's array
            // even though most names match.
            SqlParameter[] commandParameters = Database.GetCacheParameter("Update_Mst_Company");
            if (commandParameters == null)
			{
                // Unlike the insert array, @CompanyId sits at index 34, @PPF at 35 and the @STATUS
                // output at 36, so index-based code cannot be copied between the two methods
                // unchanged.
                commandParameters = new SqlParameter[] { Database.MakeInParameter("@CompanyName", SqlDbType.NVarChar, 100), Database.MakeInParameter("@Description", SqlDbType.NVarChar, 150), Database.MakeInParameter("@Address", SqlDbType.NVarChar, 250), Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 50), Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50), Database.MakeInParameter("@Vat_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@Pf_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@Tan_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@Reg_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@Esi_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@Pan_No", SqlDbType.NVarChar, 20), Database.MakeInParameter("@PF", SqlDbType.Decimal, 5), Database.MakeInParameter("@FPF", SqlDbType.Decimal, 5), Database.MakeInParameter("@ESI", SqlDbType.Decimal, 5), Database.MakeInParameter("@Addition1", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition2", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition3", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition4", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition5", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition6", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition7", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition8", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition9", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Addition10", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Ded1", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Ded2", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Ded3", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Ded4", SqlDbType.NVarChar, 30), Database.MakeInParameter("@Ded5", SqlDbType.NVarChar, 30), Database.MakeInParameter("@FDed1", SqlDbType.NVarChar, 30), Database.MakeInParameter("@FDed2", SqlDbType.NVarChar, 30), Database.MakeInParameter("@FDed3", SqlDbType.NVarChar, 30), Database.MakeInParameter("@FDed4", SqlDbType.NVarChar, 30), Database.MakeInParameter("@FDed5", SqlDbType.NVarChar, 30), Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), Database.MakeInParameter("@PPF", SqlDbType.Decimal, 5), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Update_Mst_Company", commandParameters);
			}
			// CompanyId goes to index 34 and PPF to 35, matching the declaration order above.
			commandParameters[0].Value = CompanyName; commandParameters[1].Value = Description; commandParameters[2].Value = Address; commandParameters[3].Value = PhoneNo; commandParameters[4].Value = EmailId; commandParameters[5].Value = Vat_No; commandParameters[6].Value = Pf_No; commandParameters[7].Value = Tan_No; commandParameters[8].Value = Reg_No; commandParameters[9].Value = Esi_No; commandParameters[10].Value = Pan_No; commandParameters[11].Value = PF; commandParameters[12].Value = FPF; commandParameters[13].Value = ESI; commandParameters[14].Value = Addition1; commandParameters[15].Value = Addition2; commandParameters[16].Value = Addition3; commandParameters[17].Value = Addition4; commandParameters[18].Value = Addition5; commandParameters[19].Value = Addition6; commandParameters[20].Value = Addition7; commandParameters[21].Value = Addition8; commandParameters[22].Value = Addition9; commandParameters[23].Value = Addition10; commandParameters[24].Value = Ded1; commandParameters[25].Value = Ded2; commandParameters[26].Value = Ded3; commandParameters[27].Value = Ded4; commandParameters[28].Value = Ded5; commandParameters[29].Value = FDed1; commandParameters[30].Value = FDed2; commandParameters[31].Value = FDed3; commandParameters[32].Value = FDed4; commandParameters[33].Value = FDed5; commandParameters[34].Value = CompanyId; commandParameters[35].Value = PPF;
			try
			{
                // Session["con"] must hold the connection string; a missing key makes ToString
                // throw before the procedure runs, and that exception is not converted to
                // DatabaseException.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Company", commandParameters);
                // The returned status is read from index 36, the last element of this array.
                return int.Parse(commandParameters[36].Value.ToString());
			}
			catch(SqlException e)
			{
				// The message names the procedure so the failing call can be told apart from the
				// insert path.
				throw new DatabaseException("Error in Update_Mst_Company ", e);
			}
		}

        #endregion Company details Android

        #region EMAIL CONGGURATION

        /// <summary>
        /// Returns the rows of Select_Mst_Email as a DataTable; no parameters are passed, so the
        /// procedure itself decides which configuration rows come back.
        /// </summary>
        public static DataTable Select_Mst_Email()
        {
            try
            {
                // A null parameter array is handed to ExecuteDataTable because the procedure takes
                // no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Email", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Email ", e);
            }
        }

        public static int Update_Email_Config(string uname, string pwd, string faddress, string smptadd, string port, string ssl, string toaddress)
        {
            // The parameter array is reused from the cache after its first construction, so only
            // the seven values below change between calls.
            SqlParameter[] commandParameters = Database.GetCacheParameter("Update_Email_Config");
            if (commandParameters == null)
            {
                // Sizes limit what the procedure receives: 80 characters for addresses and user
                // name, 30 for the password, 8 for the port and 5 for the SSL flag, which is
                // enough for the word false.
                commandParameters = new SqlParameter[]{Database.MakeInParameter("@Uname", SqlDbType.NVarChar, 80), Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 30)
												  ,Database.MakeInParameter("@FAddress", SqlDbType.NVarChar, 80),Database.MakeInParameter("@smtpAddress", SqlDbType.NVarChar, 80),Database.MakeInParameter("@port", SqlDbType.NVarChar, 8),Database.MakeInParameter("@Ssl", SqlDbType.NVarChar, 5)
												  ,Database.MakeInParameter("@ToAddress", SqlDbType.NVarChar, 80),Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Update_Email_Config", commandParameters);
            }
            // Value order must follow the declaration order: user name, password, from address,
            // SMTP host, port, SSL flag, then the recipient address.
            commandParameters[0].Value = uname; commandParameters[1].Value = pwd; commandParameters[2].Value = faddress; commandParameters[3].Value = smptadd; commandParameters[4].Value = port; commandParameters[5].Value = ssl; commandParameters[6].Value = toaddress;
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Email_Config", commandParameters);
                // The output @STATUS is the eighth element, index 7, after the seven inputs.
                return int.Parse(commandParameters[7].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Email_Config ", e);
            }


        }
        #endregion

        #region LEAVE_TRANSACTION

        /// <summary>
        /// Returns leave transactions between two dates by calling Select_LeaveTransaction with the
        /// dates as text rather than as date types.
        /// </summary>
        public static DataTable Select_LeaveTran(string fromdate, string todate)
        {
            
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_LeaveTransaction");
            if (commandParameters == null)
            {
                // Both dates are NVarChar(10), so a value longer than ten characters does not fit
                // the declared size; a ten-character form such as yyyy-MM-dd fits exactly.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@FDate", SqlDbType.NVarChar,10),Database.MakeInParameter("@TDate", SqlDbType.NVarChar,10)};
                Database.CacheParameters("Select_LeaveTransaction", commandParameters);
            }
            commandParameters[0].Value = fromdate;commandParameters[1].Value = todate;
            try
            {
                // The DataTable is returned as produced by ExecuteDataTable; an empty result is
                // passed back as is, not turned into an error.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveTransaction", commandParameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_LeaveTransaction ", e);
            }
        }

        #endregion LEAVE_TRANSACTION

        /// <summary>
        /// Returns the monthly break summary for a date range through
        /// Select_monthlyBreakSummaryReport, passing only the two dates to the procedure.
        /// </summary>
        public static DataTable Select_BreakSummaryReport(string fromdate, string todate,int mno)
        {
            
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_monthlyBreakSummaryReport");
            if (commandParameters == null)
            {
                // The dates are declared SmallDateTime while the method receives strings, so each
                // string must convert to a date when the command runs.
                commandParameters = new SqlParameter[] { Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime, 4), Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime, 4) };
                Database.CacheParameters("Select_monthlyBreakSummaryReport", commandParameters);
            }
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_monthlyBreakSummaryReport", commandParameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_monthlyBreakSummaryReport", e);
            }
        }

		public static DataTable Select_ExecSummaryReport(string fromdate, string todate,string qry)
		{
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_ExecSummaryReport");
			if(commandParameters == null)
			{
                // @wstaff is Char(4), a fixed-width type, so the qry argument fits the declared
                // size only up to four characters.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@wstaff", SqlDbType.Char, 4) };
                Database.CacheParameters("Select_ExecSummaryReport", commandParameters);
			}
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate; commandParameters[2].Value = qry;
			try
			{
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ExecSummaryReport", commandParameters);
			}
			catch(SqlException e)
			{
				throw new DatabaseException("Error in Select_ExecSummaryReport ", e);
			}
		}

        public static DataTable Select_MonthlyPerformanceReport_Wstaff(string fromdate, string todate, string qry)
        {
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_MonthlyPerformanceReport_Wstaff");
            if (commandParameters == null)
            {
                // These parameter names are @fordate and @todate rather than @frdt and @trdt as in
                // the other report wrappers, and @worker is Char(10).
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@worker", SqlDbType.Char, 10) };
                Database.CacheParameters("Select_MonthlyPerformanceReport_Wstaff", commandParameters);
            }
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate; commandParameters[2].Value = qry;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPerformanceReport_Wstaff", commandParameters);
            }
            catch(SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyPerformanceReport_Wstaff ", e);
            }
        }

        /// <summary>
        /// Builds the monthly attendance summary: reads up to three leave type codes, redefines the
        /// ConvertTime function and the report procedure so those codes become column names, then
        /// runs the procedure with the dates and codes.
        /// </summary>
        public static DataTable Select_MonthlySummaryReport(string fromdate, string todate)
        {
            // The leave type query runs as plain text on every call, before any procedure work.
            DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select    LTypeCode   from  Mst_LeaveType");
            // A single space is the default for each code, so with fewer than three leave types
            // the unused columns and parameters get a blank code.
            string leave1=" ", leave2=" ", leave3=" ";
            if (dtleave.Rows.Count > 0)
            {
                try
                {
                    // Only rows 0, 1 and 2 are kept; for example, with rows CL, SL, PL, EL the
                    // codes are CL, SL and PL, and EL is ignored.
                    for (int i = 0; i <= dtleave.Rows.Count - 1; i++)
                    {
                        if (i == 0)
                        { leave1 = dtleave.Rows[i]["LTypeCode"].ToString(); }
                        if (i == 1)
                        { leave2 = dtleave.Rows[i]["LTypeCode"].ToString(); }
                        if (i == 2)
                        { leave3 = dtleave.Rows[i]["LTypeCode"].ToString(); }
                    }
                }
                catch (Exception ex)
                { }
            }

            try
            {
                // ConvertTime turns a minute count into an HH:MM string: 125 gives 125/60 = 2,
                // padded to 02, and 125%60 = 5, padded to 05, so 02:05; 600 gives 10:00; zero or
                // negative input gives an empty string.
                string qry = "ALTER FUNCTION [dbo].[ConvertTime](@eval int) RETURNS Nvarchar(10) AS begin " +
                     " DECLARE @rval  Nvarchar(10) " +
                     "if @eval > 0 " +
                     " begin " +
                     " SELECT " +
                     " @rval = IIF( len(CAST(CAST((@eval) AS int) / 60 AS varchar))=1,'0'+CAST(CAST((@eval) AS int) / 60 AS varchar),CAST(CAST((@eval) AS int) / 60 AS varchar)) +':' " +
                     " + right('0' + CAST(CAST((@eval) AS int) % 60 AS varchar(2)),2) " +
                     "end else begin SELECT " +
                     " @rval =" +
                     " '' " +
                     " end" +
                     " RETURN  @rval end  ";
                // Any failure here, such as missing rights to alter the function, is swallowed and
                // the report continues with whatever definition already exists.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), qry);
            }
            catch(Exception ex)
            { }
            try
            {
                // The procedure is rewritten on every call because the leave codes are written
                // into the SQL text as column aliases; quotes inside a code are doubled so an
                // alias such as O'D stays inside its quoted name.
                string qry = " Alter    procedure[dbo].[Select_MonthlySummaryReport] @frdt smalldatetime, @trdt smalldatetime,@leave1 Nvarchar(5),@leave2 Nvarchar(5),@leave3 Nvarchar(5) as " +
                            "select b.empcode, b.Empname,sum(presentvalue) as Present, sum(absentvalue) as absent,dbo.convertTime(sum(HoursWorked)) as HoursWorked," +
                            " dbo.convertTime(sum(otduration)) as OtHrs,ISNULL((select count(empid) from tran_attendance where empid = a.empid and otduration > 0" +
                            " AND dateoffice between  @frdt and @trdt), 0) AS OtDays,ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid " +
                            "and LeaveValue > 0 And rtrim(ltrim(LEAVECODE)) = @leave1 AND dateoffice between @frdt and @trdt),0)  as '" + leave1.Replace("'", "''") + "', " +
                            "ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND  rtrim(ltrim(LEAVECODE)) = @leave2 " +
                            "And dateoffice between @frdt and @trdt),0)  as '" + leave2.Replace("'", "''") + "'," +
                            "ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND rtrim(ltrim(LEAVECODE)) = @leave3 And  " +
                            "dateoffice between @frdt and @trdt),0)  as '" + leave3.Replace("'", "''") + "', " +
                            "ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND dateoffice between @frdt and @trdt),0)  " +
                            "as totalleave, " +
                            "    dbo.convertTime(sum(LATEARRIVAL)) as 'LateComingHrs'," +
                            "ISNULL((select count(empid) from Dbo.tran_attendance where empid = a.empid and LATEARRIVAL > 0 AND dateoffice between  " +
                            "@frdt and @trdt),0) AS LateCommDays,dbo.convertTime(sum(EarlyDeparture)) as EarlierGoingHrs , " +
                            "ISNULL((select count(empid) from dbo.tran_attendance where empid = a.empid and EARLYDEPARTURE > 0 AND dateoffice between  " +
                            "@frdt and @trdt),0) AS EarlyGoingDays," +
                            "ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'WO' " +
                            "AND dateoffice between @frdt and @trdt),0) AS Weekoff,ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid " +
                            "and status = 'POW' AND dateoffice between @frdt and @trdt),0) AS WeekoffPresent,ISNULL((select count(status) from dbo.tran_attendance " +
                            "where empid = a.empid and status = 'HLD' AND dateoffice between @frdt and @trdt),0) AS Holiday," +
                            " ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'POH' AND dateoffice between @frdt and @trdt),0) AS " +
                            "HolidayPresent" +
                            " From dbo.tran_attendance a, dbo.Mst_Employee b, dbo.Temp_EmpId c where a.empid = c.empid and a.empid = b.empid and dateoffice " +
                            "between @frdt and @trdt" +
                            " group by a.empid,b.empcode ,b.Empname";
                // Failures of the ALTER are ignored like the function step, so the report then
                // runs against the procedure definition already stored.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), qry);

            }
            catch (Exception ex)
            { }
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_MonthlySummaryReport");
            if (commandParameters == null)
            {
                // The leave parameters are NVarChar(5), matching the @leave1 to @leave3
                // declarations in the procedure text above.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime,4)
                                                      ,Database.MakeInParameter("@leave1", SqlDbType.NVarChar, 5),Database.MakeInParameter("@leave2", SqlDbType.NVarChar, 5)
                                                      ,Database.MakeInParameter("@leave3", SqlDbType.NVarChar, 5)};
                Database.CacheParameters("Select_MonthlySummaryReport", commandParameters);
            }
            // The same leave codes are sent both as aliases in the procedure text and as filter
            // values, so the column named CL sums only rows whose trimmed LEAVECODE equals CL.
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate; commandParameters[2].Value = leave1; commandParameters[3].Value = leave2; commandParameters[4].Value = leave3;
            try
            {
                // Rows come only for employees present in Temp_EmpId with attendance in the range,
                // grouped per employee.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySummaryReport", commandParameters);
            }
            catch(SqlException e)
            {
                // The message text here reads Select_ExecSummaryReport although the procedure
                // called is Select_MonthlySummaryReport, so the message alone does not identify
                // this method.
                throw new DatabaseException("Error in Select_ExecSummaryReport ", e);
            }
        }

        /// <summary>
        /// Produces the muster book report: redefines ConvertTime, attempts to create the
        /// Select_Monthly_MusterBookReport procedure, then runs it for the date range with the
        /// three leave parameters.
        /// </summary>
        public static DataTable Select_Monthly_MusterBookReport(string fromdate,string todate)
        {

            DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select    LTypeCode   from  Mst_LeaveType");
            // The leave values passed to the procedure below are these single-space strings.
            string leave1 = " ", leave2 = " ", leave3 = " ";
            

            try
            {
                string qry = "ALTER FUNCTION [dbo].[ConvertTime](@eval int) RETURNS Nvarchar(10) AS begin " +
                     " DECLARE @rval  Nvarchar(10) " +
                     "if @eval > 0 " +
                     " begin " +
                     " SELECT " +
                     " @rval = IIF( len(CAST(CAST((@eval) AS int) / 60 AS varchar))=1,'0'+CAST(CAST((@eval) AS int) / 60 AS varchar),CAST(CAST((@eval) AS int) / 60 AS varchar)) +':' " +
                     " + right('0' + CAST(CAST((@eval) AS int) % 60 AS varchar(2)),2) " +
                     "end else begin SELECT " +
                     " @rval =" +
                     " '' " +
                     " end" +
                     " RETURN  @rval end  ";
                // Same ConvertTime definition as in the monthly summary, so the OT. Hours column
                // is formatted as HH:MM; errors are swallowed.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), qry);
            }
            catch (Exception ex)
            { }
            try
            {
                // Total Days counts both ends of the range, so the 1st to the 30th of a month
                // gives 30; Working Days subtracts week-offs and holidays, so 30 - 4 - 1 = 25; Pay
                // Days adds days with any presence to those week-offs and holidays.
                string qry = " \r\n" +
                   " Create     procedure[dbo].[Select_Monthly_MusterBookReport] @frdt smalldatetime, @trdt smalldatetime,@leave1 Nvarchar(5),@leave2 Nvarchar(5),\r\n" +
                   " @leave3 Nvarchar(5) as select  ROW_NUMBER() OVER (ORDER BY b.empcode ASC) AS SrNo ,b.empcode, b.CardNo , b.Empname, Desig_Names,\r\n" +
                   " DATEDIFF(day, @frdt, @trdt) +1 as 'Total Days',\r\n" +
                   " ( DATEDIFF(day, @frdt, @trdt) +1 )-(  (ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and\r\n" +
                         "\t\t status = 'WO' AND dateoffice between @frdt and @trdt),0) )+(ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'HLD' AND \r\n" +
                         "\t\t dateoffice between @frdt and @trdt),0))) as 'Working Days',\r\n" +
                         " \r\n" +
                         " \r\n" +
                         " ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and\r\n" +
                         "\t\t status = 'WO' AND dateoffice between @frdt and @trdt),0) AS Weekoff,\r\n" +
                         "\r\n" +
						 "\t\t \t\t ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'HLD' AND \r\n" +
                         "\t\t dateoffice between @frdt and @trdt),0) AS Holiday,\r\n" +
                         " sum( case when  PRESENTVALUE >0 then 1 else 0 end ) as Present, sum( case when  PRESENTVALUE =.50 then 1 else 0 end )  as 'Half Days',\r\n" +
                         " \r\n" +
                         " sum(absentvalue) as absent,\r\n" +
                         " \r\n" +
                         "  ISNULL((select count(empid) from tran_attendance where empid = a.empid and PRESENTVALUE =0 and len(in1)>10  and HOLIDAY_VALUE=0 and WO_VALUE=0\r\n" +
                         "  AND dateoffice between  @frdt and @trdt), 0) AS 'Abs.By Policy', '' as 'Sandwich Days' ,\r\n" +
                        "  \r\n" +
                        "  ( \r\n" +
                        "  ( sum( case when  PRESENTVALUE >0 then 1 else 0 end ) )+( ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and\r\n" +
                        "\t\t status = 'WO' AND dateoffice between @frdt and @trdt),0) )+(ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'HLD' AND \r\n" +
                        "\t\t dateoffice between @frdt and @trdt),0) ))  \r\n" +
                        "  \r\n" +
                        "   as 'Pay Days' ,\r\n" +
                        "   \r\n" +
                        "   ISNULL((select count(status) from dbo.tran_attendance \r\n" +
                        "\t\t where empid = a.empid and status = 'POW' AND dateoffice between @frdt and @trdt),0)  as 'Comp. Working Days',\r\n" +
                        "   dbo.convertTime(sum(otduration))   as 'OT. Hours' \r\n" +
                        " \r\n" +
                        " From dbo.tran_attendance a, dbo.Mst_Employee b,\r\n" +
                       "\t\t dbo.Temp_EmpId c where a.empid = c.empid and a.empid = b.empid and dateoffice between @frdt and @trdt group by a.empid,b.empcode \r\n" +
					   "\t\t ,b.Empname,b.CardNo,Desig_Names";
                // This statement uses CREATE, so once the procedure exists the call fails, the
                // exception is swallowed, and the stored definition stays unchanged on later
                // calls.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), qry);
            }
            catch (Exception ex)
            { }
            SqlParameter[] commandParameters = Database.GetCacheParameter("Select_Monthly_MusterBookReport");
            if (commandParameters == null)
            {
                // The parameter list includes the three leave parameters declared by the procedure
                // text, even though its body does not filter on them.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime,4)
                                                      ,Database.MakeInParameter("@leave1", SqlDbType.NVarChar, 5),Database.MakeInParameter("@leave2", SqlDbType.NVarChar, 5)
                                                      ,Database.MakeInParameter("@leave3", SqlDbType.NVarChar, 5)};
                Database.CacheParameters("Select_Monthly_MusterBookReport", commandParameters);
            }
            // A half day, PRESENTVALUE equal to .50, is counted both in Present and in Half Days,
            // since Present counts any value above zero as one day.
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate; commandParameters[2].Value = leave1; commandParameters[3].Value = leave2; commandParameters[4].Value = leave3;
            try
            {
                // Output rows are numbered by employee code through ROW_NUMBER, giving the SrNo
                // column.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Monthly_MusterBookReport", commandParameters);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Monthly_MusterBookReport ", e);
            }
        }

        /// <summary>
        /// Runs MonthlyPerformanceWithLeaveReport for a date range, with no DDL step, so the
        /// procedure must already exist in the session's database.
        /// </summary>
        public static DataTable MonthlyPerformanceWithLeaveReport(string fromdate, string todate)
        {
            SqlParameter[] commandParameters = Database.GetCacheParameter("MonthlyPerformanceWithLeaveReport");
            if (commandParameters == null)
            {
                // Only two SmallDateTime parameters, @fordate and @todate, are declared and cached
                // under the procedure name.
                commandParameters = new SqlParameter[]{ Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime,4), Database.MakeInParameter("@todate", SqlDbType.SmallDateTime,4)};
                Database.CacheParameters("MonthlyPerformanceWithLeaveReport", commandParameters);
            }
            commandParameters[0].Value = fromdate; commandParameters[1].Value = todate;
            try
            {
                // Any SqlException, including a missing procedure, is wrapped in DatabaseException
                // below.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "MonthlyPerformanceWithLeaveReport", commandParameters);
            }
            catch(SqlException e)
            {
                throw new DatabaseException("Error in MonthlyPerformanceWithLeaveReport ", e);
            }
        }
    }
		
	
}
