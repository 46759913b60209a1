/*
 * Static wrappers run stored procedures for company master data, email settings and several
 * date-range attendance reports, and return either an integer status or a DataTable. Each wrapper
 * fetches a parameter array cached under the procedure's name, or builds and caches it on first
 * use. It then assigns values by position, executes the procedure and, for write calls, reads the
 * integer @STATUS output from the array's last slot. Apart from the company insert, which takes
 * its connection string as an argument, every method reads it from the "con" session entry, so
 * they need a current HTTP request whose session holds that key. Inside the execution try blocks,
 * SqlException is rethrown as DatabaseException with the original kept as the inner exception. The
 * monthly summary report first rewrites a SQL function and its own stored procedure, so that its
 * first three leave type codes become result column names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace TelreVo
{
    public partial class ERP_BusinessObject
    {
        public static int InsertMst_Company_Android(string constr, string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string Vat_No, string Pf_No, string Tan_No, string Reg_No, string Esi_No, string Pan_No, decimal PF, decimal FPF, decimal ESI, string Addition1, string Addition2, string Addition3, string Addition4, string Addition5, string Addition6, string Addition7, string Addition8, string Addition9, string Addition10, string Ded1, string Ded2, string Ded3, string Ded4, string Ded5, string FDed1, string FDed2, string FDed3, string FDed4, string FDed5, decimal PPF)
        {
            // On a cache hit this is the same array built on an earlier call, so only the value
            // assignments further down differ from one call to the next.
            SqlParameter[] prams = Database.GetCacheParameter("Insert_Mst_Company");
            if (prams == null)
            {
                // The position of each entry here fixes the index used in the assignments below.
                // Inserting or reordering a parameter shifts every later index, including the
                // @STATUS slot read after execution.
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@CompanyName",SqlDbType.NVarChar,100),
                    Database.MakeInParameter("@Description",SqlDbType.NVarChar,150),
                    Database.MakeInParameter("@Address",SqlDbType.NVarChar,250),
                    Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar,50),
                    Database.MakeInParameter("@EmailId",SqlDbType.NVarChar,50),
                    Database.MakeInParameter("@Vat_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Pf_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Tan_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Reg_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Esi_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Pan_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@PF",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@FPF",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@ESI",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@Addition1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition6",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition7",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition8",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition9",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition10",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@PPF",SqlDbType.Decimal,5),
				    Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)

                };
                // Stored under the procedure name so later calls skip this construction. The key
                // must stay distinct from the update's key because the two arrays have different
                // lengths and layouts.
                Database.CacheParameters("Insert_Mst_Company", prams);
            }

            // 
            // set up the parameter values
            //
            prams[0].Value = CompanyName;
            prams[1].Value = Description;
            prams[2].Value = Address;
            prams[3].Value = PhoneNo;
            prams[4].Value = EmailId;
            prams[5].Value = Vat_No;
            prams[6].Value = Pf_No;
            prams[7].Value = Tan_No;
            prams[8].Value = Reg_No;
            prams[9].Value = Esi_No;
            prams[10].Value = Pan_No;
            // PF, FPF and ESI are decimals and go into Decimal parameters, while the Addition and
            // Ded values are plain text labels.
            prams[11].Value = PF;
            prams[12].Value = FPF;
            prams[13].Value = ESI;
            prams[14].Value = Addition1;
            prams[15].Value = Addition2;
            prams[16].Value = Addition3;
            prams[17].Value = Addition4;
            prams[18].Value = Addition5;
            prams[19].Value = Addition6;
            prams[20].Value = Addition7;
            prams[21].Value = Addition8;
            prams[22].Value = Addition9;
            prams[23].Value = Addition10;
            prams[24].Value = Ded1;
            prams[25].Value = Ded2;
            prams[26].Value = Ded3;
            prams[27].Value = Ded4;
            prams[28].Value = Ded5;
            prams[29].Value = FDed1;
            prams[30].Value = FDed2;
            prams[31].Value = FDed3;
            prams[32].Value = FDed4;
            prams[33].Value = FDed5;
            // PPF fills index 34, the last input; index 35 remains the output parameter and gets
            // no value here.
            prams[34].Value = PPF;

            try
            {
                // Runs on the caller-supplied connection string, so this insert works without an
                // HTTP session.
                Database.ExecuteNonQuery(constr, "Insert_Mst_Company", prams);
                // Index 35 is @STATUS. If the procedure leaves it unset, its value is DBNull,
                // whose string is empty. int.Parse then throws FormatException, which the
                // SqlException handler below does not catch.
                return int.Parse(prams[35].Value.ToString());
            }
            catch (SqlException e)
            {
                // Only SqlException is wrapped; the original exception is kept as the inner
                // exception for diagnosis.
                throw new DatabaseException("Error in Insert_Mst_Company ", e);
            }
        }

        public static int UpdateMst_Company(string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string Vat_No, string Pf_No, string Tan_No, string Reg_No, string Esi_No, string Pan_No, decimal PF, decimal FPF, decimal ESI, string Addition1, string Addition2, string Addition3, string Addition4, string Addition5, string Addition6, string Addition7, string Addition8, string Addition9, string Addition10, string Ded1, string Ded2, string Ded3, string Ded4, string Ded5, string FDed1, string FDed2, string FDed3, string FDed4, string FDed5, int CompanyId, decimal PPF)
        {
            // Cached under its own key, so this 37-entry array is never confused with the insert's
            // 36-entry one.
            SqlParameter[] prams = Database.GetCacheParameter("Update_Mst_Company");
            if (prams == null)
            {
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@CompanyName",SqlDbType.NVarChar,100),
                    Database.MakeInParameter("@Description",SqlDbType.NVarChar,150),
                    Database.MakeInParameter("@Address",SqlDbType.NVarChar,250),
                    Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar,50),
                    Database.MakeInParameter("@EmailId",SqlDbType.NVarChar,50),
                    Database.MakeInParameter("@Vat_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Pf_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Tan_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Reg_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Esi_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Pan_No",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@PF",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@FPF",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@ESI",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@Addition1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition6",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition7",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition8",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition9",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition10",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@CompanyId",SqlDbType.Int,4),
                    Database.MakeInParameter("@PPF",SqlDbType.Decimal,5),
				    Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)

                };
                Database.CacheParameters("Update_Mst_Company", prams);
            }

            // 
            // set up the parameter values
            //
            prams[0].Value = CompanyName;
            prams[1].Value = Description;
            prams[2].Value = Address;
            prams[3].Value = PhoneNo;
            prams[4].Value = EmailId;
            prams[5].Value = Vat_No;
            prams[6].Value = Pf_No;
            prams[7].Value = Tan_No;
            prams[8].Value = Reg_No;
            prams[9].Value = Esi_No;
            prams[10].Value = Pan_No;
            prams[11].Value = PF;
            prams[12].Value = FPF;
            prams[13].Value = ESI;
            prams[14].Value = Addition1;
            prams[15].Value = Addition2;
            prams[16].Value = Addition3;
            prams[17].Value = Addition4;
            prams[18].Value = Addition5;
            prams[19].Value = Addition6;
            prams[20].Value = Addition7;
            prams[21].Value = Addition8;
            prams[22].Value = Addition9;
            prams[23].Value = Addition10;
            prams[24].Value = Ded1;
            prams[25].Value = Ded2;
            prams[26].Value = Ded3;
            prams[27].Value = Ded4;
            prams[28].Value = Ded5;
            prams[29].Value = FDed1;
            prams[30].Value = FDed2;
            prams[31].Value = FDed3;
            prams[32].Value = FDed4;
            prams[33].Value = FDed5;
            // CompanyId takes the slot the insert uses for PPF, which is why PPF moves to index 35
            // here.
            prams[34].Value = CompanyId;
            prams[35].Value = PPF;

            try
            {
                // If the session or its "con" entry is missing, the ToString call fails with
                // NullReferenceException before any SQL runs. That exception is not wrapped in
                // DatabaseException.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Company", prams);
                // @STATUS is read from index 36 here, one slot later than in the insert because of
                // the extra CompanyId parameter.
                return int.Parse(prams[36].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_Company ", e);
            }
        }

        /// <summary>
        /// Returns the whole result of Select_Mst_Email. It passes null for the parameter array
        /// because the procedure takes no arguments.
        /// </summary>
        public static DataTable Select_Mst_Email()
        {
            try
            {
                // There is no parameter cache step here, since there are no parameters to build.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Email", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Email ", e);
            }
        }

        public static int Update_Email_Config(string uname, string pwd, string faddress, string smptadd, string port, string ssl, string toaddress)
        {
            SqlParameter[] prams = Database.GetCacheParameter("Update_Email_Config");
            if (prams == null)
            {
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Uname",SqlDbType.NVarChar,80),
				    Database.MakeInParameter("@pwd",SqlDbType.NVarChar,30),
				    Database.MakeInParameter("@FAddress",SqlDbType.NVarChar,80),
				    Database.MakeInParameter("@smtpAddress",SqlDbType.NVarChar,80),
                    Database.MakeInParameter("@port",SqlDbType.NVarChar,8),
                    Database.MakeInParameter("@Ssl",SqlDbType.NVarChar,5),
                    Database.MakeInParameter("@ToAddress",SqlDbType.NVarChar,80),
				    Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
                };
                Database.CacheParameters("Update_Email_Config", prams);
            }
            // 
            // set up the parameter values
            //
            prams[0].Value = uname;
            // The password is bound as an ordinary NVarChar input with no transformation in this
            // method.
            prams[1].Value = pwd;
            prams[2].Value = faddress;
            prams[3].Value = smptadd;
            prams[4].Value = port;
            prams[5].Value = ssl;
            prams[6].Value = toaddress;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Email_Config", prams);
                // Index 7 is the output parameter declared last in the array above.
                return int.Parse(prams[7].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Email_Config ", e);
            }
        }

        //*************************Reports

        public static DataTable Select_LeaveTran(string fromdate, string todate)
        {
            // 
            // create the parameters for the stored procedure
            //
            SqlParameter[] prams = Database.GetCacheParameter("Select_LeaveTransaction");
            // Select_LeaveTran sends both dates as NVarChar(10) text rather than as date types.
            // The caller therefore supplies them already formatted, and the procedure does its own
            // interpretation.
            if (prams == null)
            {
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@FDate",SqlDbType.NVarChar,10),
				    Database.MakeInParameter("@TDate",SqlDbType.NVarChar,10)
                };
                Database.CacheParameters("Select_LeaveTransaction", prams);
            }
            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;

            try
            {
                // The rows come back exactly as Select_LeaveTransaction returns them, with no
                // filtering in this method.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_LeaveTransaction", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_LeaveTransaction " , e);
            }
        }

        /// <summary>
        /// The date strings are bound to SmallDateTime parameters, so they are converted to that
        /// type when the command runs rather than here.
        /// </summary>
        public static DataTable Select_BreakSummaryReport(string fromdate, string todate, int mno)
        {
            // 
            // create the parameters for the stored procedure
            //
            SqlParameter[] prams = Database.GetCacheParameter("Select_monthlyBreakSummaryReport");
            if (prams == null)
            {
                prams = new SqlParameter[]
                { 
                    Database.MakeInParameter("@frdt", SqlDbType.SmallDateTime, 4),
				    Database.MakeInParameter("@trdt", SqlDbType.SmallDateTime, 4)
                };
                // This method caches its array under the procedure name
                // Select_monthlyBreakSummaryReport, not under the method name.
                Database.CacheParameters("Select_monthlyBreakSummaryReport", prams);
            }

            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_monthlyBreakSummaryReport", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_monthlyBreakSummaryReport" , e);
            }
        }

        public static DataTable Select_ExecSummaryReport(string fromdate, string todate, string qry)
        {
            // 
            // create the parameters for the stored procedure
            //
            SqlParameter[] prams = Database.GetCacheParameter("Select_ExecSummaryReport");
            if (prams == null)
            {
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@frdt",SqlDbType.SmallDateTime,4),
				    Database.MakeInParameter("@trdt",SqlDbType.SmallDateTime,4),
                    Database.MakeInParameter("@wstaff",SqlDbType.Char,4)
                };
                Database.CacheParameters("Select_ExecSummaryReport", prams);
            }
            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;
            // The third argument is assigned as given; any selection it drives happens inside the
            // procedure.
            prams[2].Value = qry;


            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ExecSummaryReport", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_ExecSummaryReport " , e);
            }
        }

        public static DataTable Select_MonthlyPerformanceReport_Wstaff(string fromdate, string todate, string qry)
        {
            // 
            // create the parameters for the stored procedure
            //
            SqlParameter[] prams = Database.GetCacheParameter("Select_MonthlyPerformanceReport_Wstaff");
            if (prams == null)
            {
                prams = new SqlParameter[]
                {
                    Database.MakeInParameter("@fordate",SqlDbType.SmallDateTime,4),
				    Database.MakeInParameter("@todate",SqlDbType.SmallDateTime,4),
				    Database.MakeInParameter("@worker",SqlDbType.Char,10)
                };
                Database.CacheParameters("Select_MonthlyPerformanceReport_Wstaff", prams);
            }

            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;
            prams[2].Value = qry;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlyPerformanceReport_Wstaff", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_MonthlyPerformanceReport_Wstaff " , e);
            }
        }

        /// <summary>
        /// Builds the monthly summary in three steps. It reads the leave type codes, rewrites
        /// ConvertTime and the Select_MonthlySummaryReport procedure using the first three codes as
        /// column names, and then runs that procedure. The rewrite happens on every call, so the
        /// result columns follow whatever leave types exist at that moment.
        /// </summary>
        public static DataTable Select_MonthlySummaryReport(string fromdate, string todate)
        {
            // This query runs outside any try block, so a failure here escapes as a raw exception
            // rather than a DatabaseException.
            DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),  @" select    LTypeCode   from  Mst_LeaveType");
            // A single space is the default for each code. When fewer than three leave types
            // exist, the unfilled ones reach both the column aliases and the parameters as " ".
            string leave1 = " ";
            string leave2 = " ";
            string leave3 = " ";
            // With no leave types the loop is skipped and all three codes stay at the space
            // default.
            if (dtleave.Rows.Count > 0)
            {
                try
                {
                    // Only the rows at indexes 0, 1 and 2 are used; later rows are read but
                    // ignored. The query has no ORDER BY, so which three codes land in leave1 to
                    // leave3 follows the order the server returns. For example, with only the
                    // codes A and B, leave3 stays " ".
                    for (int i = 0; i <= dtleave.Rows.Count - 1; i++)
                    {
                        if (i == 0)
                        {
                            leave1 = dtleave.Rows[i]["LTypeCode"].ToString();
                        }
                        if (i == 1)
                        {
                            leave2 = dtleave.Rows[i]["LTypeCode"].ToString();
                        }
                        if (i == 2)
                        {
                            leave3 = dtleave.Rows[i]["LTypeCode"].ToString();
                        }
                    }

                }
                catch (Exception ex)
                {

                }
            }

            try
            {

                // Redefines ConvertTime to turn a summed integer into text. The result is the
                // quotient by 60, zero-padded to two digits when it has one digit, followed by a
                // colon and the remainder padded to two digits. For example, 125 gives 2 and 5, so
                // "02:05", and 600 gives "10:00". Zero or negative input gives an empty string.
                // ALTER requires the function to exist already, and any failure is swallowed by
                // the empty catch.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @"ALTER FUNCTION [dbo].[ConvertTime](@eval int)
RETURNS Nvarchar(10)
AS
begin 
DECLARE @rval  Nvarchar(10) 
if @eval > 0 
begin
 SELECT  @rval = IIF( len(CAST(CAST((@eval) AS int) / 60 AS varchar))=1,'0'+CAST(CAST((@eval) AS int) / 60 AS varchar),CAST(CAST((@eval) AS int) / 60 AS varchar)) +':' 
           + right('0' + CAST(CAST((@eval) AS int) % 60 AS varchar(2)),2) 
end 
else begin  SELECT  @rval = ''  end  
RETURN  @rval 
end ");

            }
            catch (Exception ex)
            {

            }

            try
            {
                // Rewrites the report procedure so that the three per-leave sums are aliased with
                // the current codes as column names. Single quotes in a code are doubled so the
                // alias literal stays well formed. Rows come only from employees listed in
                // Temp_EmpId, so that table must be filled before this report is run. If the ALTER
                // fails, the error is swallowed and whatever procedure definition already exists
                // is executed below.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), @" Alter    procedure[dbo].[Select_MonthlySummaryReport]
	@frdt smalldatetime, 
	@trdt smalldatetime,
    @leave1 Nvarchar(5),
				@leave2 Nvarchar(5),
                @leave3 Nvarchar(5)
as 
select       b.empcode, b.Empname,sum(presentvalue) as Present, sum(absentvalue) as absent,dbo.convertTime(sum(HoursWorked)) as HoursWorked, dbo.convertTime(sum(otduration)) as OtHrs,
ISNULL((select count(empid) from tran_attendance where empid = a.empid and otduration > 0 AND dateoffice between  @frdt and @trdt), 0) AS OtDays,
ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 And  rtrim(ltrim(LEAVECODE)) = @leave1 AND dateoffice between @frdt and @trdt),0)  as '" + leave1.Replace("'", "''") + @"',
ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND  rtrim(ltrim(LEAVECODE)) = @leave2 And dateoffice between @frdt and @trdt),0)  as '" + leave2.Replace("'", "''") + @"',
ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND  rtrim(ltrim(LEAVECODE)) = @leave3 And  dateoffice between @frdt and @trdt),0)  as '" + leave3.Replace("'", "''") + @"',
 ISNULL((select sum(LeaveValue) from tran_attendance where empid = a.empid and LeaveValue > 0 AND dateoffice between @frdt and @trdt),0)  as totalleave,     
dbo.convertTime(sum(LATEARRIVAL)) as 'LateComingHrs',ISNULL((select count(empid) from Dbo.tran_attendance where empid = a.empid and LATEARRIVAL > 0 AND dateoffice between  @frdt and @trdt),0) AS LateCommDays,dbo.convertTime(sum(EarlyDeparture)) as EarlierGoingHrs , 
ISNULL((select count(empid) from dbo.tran_attendance where empid = a.empid and EARLYDEPARTURE > 0 AND dateoffice between  @frdt and @trdt),0) AS EarlyGoingDays,ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'WO' AND dateoffice between @frdt and @trdt),0) AS Weekoff,ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'POW' AND dateoffice between @frdt and @trdt),0) AS WeekoffPresent,ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'HLD' AND dateoffice between @frdt and @trdt),0) AS Holiday,
 ISNULL((select count(status) from dbo.tran_attendance where empid = a.empid and status = 'POH' AND dateoffice between @frdt and @trdt),0) AS HolidayPresent
From          dbo.tran_attendance a, dbo.Mst_Employee b, dbo.Temp_EmpId c
where        a.empid = c.empid and a.empid = b.empid and dateoffice between @frdt and @trdt
group by    a.empid,b.empcode ,b.Empname ");

            }
            catch (Exception ex)
            {

            }
            // The cached array binds the three leave codes as NVarChar(5). The generated procedure
            // compares them against trimmed LEAVECODE values.
            SqlParameter[] prams = Database.GetCacheParameter("Select_MonthlySummaryReport");
            if (prams == null)
            {
                prams = new SqlParameter[]
            {
                Database.MakeInParameter("@frdt",SqlDbType.SmallDateTime,4),
				Database.MakeInParameter("@trdt",SqlDbType.SmallDateTime,4),
				Database.MakeInParameter("@leave1",SqlDbType.NVarChar,5),
				Database.MakeInParameter("@leave2",SqlDbType.NVarChar,5),
                Database.MakeInParameter("@leave3",SqlDbType.NVarChar,5)
            };
                Database.CacheParameters("Select_MonthlySummaryReport", prams);
            }
            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;
            // The same codes used as column aliases are passed as filter values, so each aliased
            // column sums exactly the leave type it is named after.
            prams[2].Value = leave1; 
            prams[3].Value = leave2;
            prams[4].Value = leave3;

            try
            {
                // Executes the procedure just rewritten. If the rewrite failed, this runs the
                // earlier definition, whose column names may belong to different codes.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySummaryReport", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_ExecSummaryReport " , e);
            }
        }

        public static DataTable MonthlyPerformanceWithLeaveReport(string fromdate, string todate)
        {
            // 
            // create the parameters for the stored procedure
            //
            SqlParameter[] prams = Database.GetCacheParameter("MonthlyPerformanceWithLeaveReport");
            if (prams == null)
            {
                prams = new SqlParameter[]
	            {
			        Database.MakeInParameter("@fordate",SqlDbType.SmallDateTime,4),
				    Database.MakeInParameter("@todate",SqlDbType.SmallDateTime,4)
                };
                // Cached under the procedure name, like the other report wrappers, so the array is
                // built only on first use.
                Database.CacheParameters("MonthlyPerformanceWithLeaveReport", prams);
            }
            // 
            // set up the parameter values
            //
            prams[0].Value = fromdate;
            prams[1].Value = todate;


            try
            {
                // Returns the procedure's rows unchanged, and like the other session-based calls
                // it needs the "con" entry to be present.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "MonthlyPerformanceWithLeaveReport", prams);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in MonthlyPerformanceWithLeaveReport ", e);
            }
        }

    }
}
