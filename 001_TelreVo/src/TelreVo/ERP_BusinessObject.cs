/*
 * Static data-access helpers for an attendance and HR database. They cover user and employee login
 * checks, password changes, an OTP lookup, a dashboard of daily attendance counts, and inserts for
 * GPS, desk and manual punches and conveyance claims. Most methods follow one pattern: fetch a
 * SqlParameter array from the Database cache by key, build and cache it when the cache returns
 * null, assign values by position, run a stored procedure through Database, then return a
 * DataTable or read output parameters, wrapping SqlException in DatabaseException. The connection
 * string comes from the HTTP session entry "con", from a caller-supplied string, or, for GetOTP,
 * from configuration. Three methods create their stored procedure when SQL Server reports it
 * missing.
 */
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Sql;




namespace TelreVo
{
    public partial class ERP_BusinessObject
    {
        /// <summary>
        /// Empty constructor; every method in this part of the class is static, so no instance
        /// state is involved.
        /// </summary>
        public ERP_BusinessObject()
        {
        }
        /// <summary>
        /// Reads a fixed-width text date with the day at positions 0-1, the month at 3-4 and the
        /// year at 6-9, ignoring the characters at positions 2 and 5. It rebuilds the value as
        /// month/day/year and parses it with the invariant culture, whose month-first order matches
        /// that rebuilt string. Input shorter than 10 characters makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime formatChardate(string mdate)
        {

            // Holds the day, month and year pieces cut from the input before they are joined in
            // month-first order.
            string mdd, mmm, myy;
            // Stays at DateTime.MinValue if parsing fails, because TryParse sets it to the default
            // value on failure.
            DateTime result;
            // Substring(3, 2) takes the two month digits that follow the first separator.
            mmm = mdate.Substring(3, 2);
            mdd = mdate.Substring(0, 2);
            // The year must be four digits starting at position 6; a two-digit year would make
            // this Substring run past the end of a short string.
            myy = mdate.Substring(6, 4);
            // The Boolean result of TryParse is not checked, so an unparseable date such as a
            // month of 13 returns DateTime.MinValue instead of throwing.
            DateTime.TryParse(mmm + "/" + mdd + "/" + myy, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
            return result;
        }
        #region Validate USER
        /// <summary>
        /// Select_Mst_ValidateUser
        /// </summary>
        /// <param name="ClientLoginId"></param>
        /// <param name="ClientLoginPassword"></param>
        /// <returns></returns>
        public static DataTable SelectMst_ValidateUser
            (string ClientLoginId, string ClientLoginPassword)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Select_Mst_ValidateUser");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@LoginId",SqlDbType.NVarChar,20),
					Database.MakeInParameter("@LoginPassword",SqlDbType.NVarChar,20)
				};
                // Cache the parameters 
                Database.CacheParameters("Select_Mst_ValidateUser", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = ClientLoginId;
            // Values are reassigned on every call because the array may come from the cache and
            // still hold the previous call's values.
            arParams[1].Value = ClientLoginPassword;


            // Execute the stored procedure
            try
            {
                // The connection string is read from the session entry "con", so this must run
                // inside an HTTP request whose session holds that entry. Otherwise
                // HttpContext.Current or the entry is null, and the resulting
                // NullReferenceException is not a SqlException, so it escapes the catch unwrapped.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_ValidateUser", arParams);
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Select_Mst_ValidateUser ", err);
            }
        }
        #endregion

        #region Validate USER
        /// <summary>
        /// Select_Emp_ValidatePassword
        /// </summary>
        /// <param name="ClientLoginId"></param>
        /// <param name="ClientLoginPassword"></param>
        /// <returns></returns>
        public static DataTable Select_Emp_ValidatePassword
            (string ClientLoginId, string ClientLoginPassword)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Select_Emp_ValidatePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@Empcode",SqlDbType.NVarChar,20),
					Database.MakeInParameter("@Password",SqlDbType.NVarChar,20)
				};
                // Cache the parameters 
                Database.CacheParameters("Select_Emp_ValidatePassword", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = ClientLoginId;
            // Positions matter: index 0 is bound to @Empcode and index 1 to @Password, in the
            // order the array was built.
            arParams[1].Value = ClientLoginPassword;


            // Execute the stored procedure
            try
            {
                // Returns whatever rows the procedure produces; the caller decides from the
                // returned table whether the employee code and password were accepted.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Emp_ValidatePassword", arParams);
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Select_Emp_ValidatePassword ", err);
            }
        }

        #endregion

        /// <summary>
        /// Runs the same procedure with the same cache key as Select_Emp_ValidatePassword, but
        /// takes the connection string from the caller. It therefore needs no HTTP session and can
        /// serve callers outside a web request.
        /// </summary>
        public static DataTable Select_Emp_ValidatePasswordMobile
           (string ClientLoginId, string ClientLoginPassword, string constr)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Select_Emp_ValidatePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Empcode",SqlDbType.NVarChar,20),
                    Database.MakeInParameter("@Password",SqlDbType.NVarChar,20)
                };
                // Cache the parameters 
                Database.CacheParameters("Select_Emp_ValidatePassword", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = ClientLoginId;
            // The password is sent exactly as the caller supplies it; any comparison rules are
            // left to the stored procedure.
            arParams[1].Value = ClientLoginPassword;
            // Execute the stored procedure
            try
            {
                // Only SqlException is wrapped; an empty or malformed constr fails with whatever
                // exception the connection code raises, unwrapped.
                return Database.ExecuteDataTable(constr, "Select_Emp_ValidatePassword", arParams);
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Select_Emp_ValidatePassword ", err);
            }
        }

        /// <summary>
        /// Returns nine dashboard counters for one date, filtered to comma-separated branch and
        /// department id lists, plus a login check for userName and pwd. All values come back as
        /// output parameters of one stored procedure. If SQL Server reports the procedure missing,
        /// the catch creates it and redefines dbo.SplitString, but then still throws. The first
        /// call against a fresh database therefore always fails, and only a later call returns
        /// counts.
        /// </summary>
        public static int[] Select_Daily_Attendance_Count(string constr, string Att_Date, string selectBranch, string selectDepartment, string userName, string pwd)
        {
            // Index order of the result: 0 total employees, 1 present, 2 absent, 3 late, 4
            // upcoming birthdays, 5 pending conveyance, 6 pending leave, 7 upcoming work
            // anniversaries, 8 the matched user id or 0.
            int[] counts = new int[9];
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("ERP_Select_Daily_Attendance_Count");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input and output parameters for the procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Att_Date",SqlDbType.NVarChar ,15),
                    Database.MakeInParameter("@selectBranch",SqlDbType.NVarChar,400),
                    Database.MakeInParameter("@selectDepartment",SqlDbType.NVarChar,400),
                    Database.MakeInParameter("@UserName",SqlDbType.NVarChar,256),
                    Database.MakeInParameter("@password",SqlDbType.NVarChar,256),

                    Database.MakeOutParameter("@TotalEmployee",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@Total_Present",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalAbsent",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalLate",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalBirthday",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalPendingConveyance",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalPendingLeave",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@TotalWorkAnniversary",SqlDbType.BigInt,20),
                    Database.MakeOutParameter("@ValidUser",SqlDbType.BigInt,20)
                };
                // Cache the parameters 
                Database.CacheParameters("ERP_Select_Daily_Attendance_Count", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Att_Date;
            // selectBranch and selectDepartment are comma-separated id lists such as "1,4,7"; the
            // procedure splits them with dbo.SplitString and uses them in IN filters.
            arParams[1].Value = selectBranch;
            arParams[2].Value = selectDepartment;
            // userName and pwd feed the @ValidUser check only; they do not restrict which
            // employees are counted.
            arParams[3].Value = userName;
            // Att_Date is compared with CONVERT(CHAR(10), DateOffice, 112), which yields yyyymmdd
            // text, so the present and late counts match only when Att_Date is passed in that
            // eight-digit form.
            arParams[4].Value = pwd;
            // Execute the stored procedure
            try
            {
                // ExecuteNonQuery is enough here because every result travels back through the
                // output parameters at indexes 5 to 13.
                Database.ExecuteNonQuery(constr, "ERP_Select_Daily_Attendance_Count", arParams);
                // Each BigInt output is turned into text and parsed as int. A value beyond the int
                // range throws OverflowException, which the SqlException catch below does not
                // handle.
                counts[0] = int.Parse(arParams[5].Value.ToString());
                counts[1] = int.Parse(arParams[6].Value.ToString());
                counts[2] = int.Parse(arParams[7].Value.ToString());
                counts[3] = int.Parse(arParams[8].Value.ToString());
                counts[4] = int.Parse(arParams[9].Value.ToString());
                counts[5] = int.Parse(arParams[10].Value.ToString());
                counts[6] = int.Parse(arParams[11].Value.ToString());
                counts[7] = int.Parse(arParams[12].Value.ToString());
                // The procedure leaves @ValidUser at 0 when no Mst_User row has both the given
                // login id and password, so counts[8] == 0 means the credentials did not match.
                counts[8] = int.Parse(arParams[13].Value.ToString());
                return counts;
            }
            catch (SqlException err)
            {
                // The inner try wraps any failure of the recovery step itself, so that failure
                // replaces the original SqlException.
                try
                {
                    // Only the missing-procedure message triggers creation; any other SqlException
                    // skips straight to the rethrow below.
                    if (err.Message.Contains("Could not find stored procedure 'ERP_Select_Daily_Attendance_Count'"))
                    {
                        // Creates the procedure with every output zeroed first, so an empty filter
                        // yields zeros rather than NULLs. Total counts active employees in the
                        // branch and department lists. Present counts distinct employees whose IN1
                        // text is longer than 10 characters on the date. Absent is total minus
                        // present. Late counts rows with lateArrival > 0. Present and late keep
                        // only employees whose ReginDate plus 45 days is not yet past, or whose
                        // ReginDate text is 8 characters or fewer. Birthdays and work
                        // anniversaries count dates falling within today through today plus 10
                        // days. Pending leave counts distinct employees with unapproved leave
                        // overlapping that window.
                        Database.ExecuteText(constr, @"
                                CREATE PROCEDURE [dbo].[ERP_Select_Daily_Attendance_Count] 
                                    @Att_Date NVARCHAR(15),
                                    @selectBranch NVARCHAR(MAX),
                                    @selectDepartment NVARCHAR(MAX),
                                    @UserName Nvarchar(255),
                                    @password Nvarchar(255),
                                    @TotalEmployee BIGINT OUTPUT,
                                    @Total_Present BIGINT OUTPUT,
                                    @TotalAbsent BIGINT OUTPUT,
                                    @TotalLate BIGINT OUTPUT,
                                    @TotalBirthday BIGINT OUTPUT,
                                    @TotalPendingConveyance BIGINT OUTPUT,
                                    @TotalPendingLeave BIGINT OUTPUT, 
                                    @TotalWorkAnniversary BIGINT OUTPUT,
                                    @ValidUser  Bigint OUTPUT
                                AS
                                BEGIN

                                    SET @TotalEmployee = 0;
                                    SET @Total_Present = 0;
                                    SET @TotalAbsent = 0;
                                    SET @TotalLate = 0;
                                    SET @TotalBirthday = 0;
                                    SET @TotalPendingConveyance = 0;
                                    SET @TotalPendingLeave = 0;
                                    SET @TotalWorkAnniversary = 0;
                                    SET @ValidUser = 0;

                                   --Valid User
                                     select  @ValidUser=User_Id  from 
                                     Mst_User where User_Login_Id=@UserName 
                                     and User_Password=@password
                                    
                                    -- Total Employees
                                    SELECT @TotalEmployee = COUNT(EmpId)
                                    FROM Mst_Employee e
                                    WHERE CAST(e.Branchid AS NVARCHAR) IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','))
                                      AND active = 1;

                                    -- Present
                                    SELECT @Total_Present = COUNT(DISTINCT e.EmpId)
                                    FROM Tran_Attendance t
                                    INNER JOIN Mst_Employee e ON e.EmpId = t.EmpId
                                    WHERE LEN(IN1) > 10
                                      AND CONVERT(CHAR(10), DateOffice, 112) = @Att_Date
                                      AND e.Branchid IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','))
                                      AND (CASE WHEN LEN(ReginDate) > 8 
                                                THEN DATEADD(DAY, 45, CAST(ReginDate AS DATETIME))  
                                                ELSE DATEADD(DAY, 45, GETDATE()) END) >= GETDATE();

                                    -- Absent = Total - Present
                                    SELECT @TotalAbsent = @TotalEmployee - @Total_Present;

                                    -- Late
                                    SELECT @TotalLate = COUNT(e.EmpId)
                                    FROM Tran_Attendance t
                                    INNER JOIN Mst_Employee e ON e.EmpId = t.EmpId
                                    WHERE CONVERT(CHAR(10), DateOffice, 112) = @Att_Date
                                      AND e.Branchid IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','))
                                      AND lateArrival > 0
                                      AND (CASE WHEN LEN(ReginDate) > 8 
                                                THEN DATEADD(DAY, 45, CAST(ReginDate AS DATETIME))  
                                                ELSE DATEADD(DAY, 45, GETDATE()) END) >= GETDATE();

                                   -- Birthday 
                                   SELECT @TotalBirthday = COUNT(*)
                                    FROM Mst_Employee e
                                    WHERE CAST(e.Branchid AS NVARCHAR) IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','))
                                      AND active = 1
                                      AND DATEADD(YEAR, DATEDIFF(YEAR, e.DateofBirth, GETDATE()), e.DateofBirth)
                                          BETWEEN CAST(GETDATE() AS DATE) AND DATEADD(DAY, 10, CAST(GETDATE() AS DATE));

                                    -- Pending Conveyance 
                                    SELECT @TotalPendingConveyance = COUNT(*)
                                    FROM mst_convence_Register c
                                    INNER JOIN Mst_Employee e ON c.EmpId = e.EmpId
                                    WHERE c.Approvedby IS NULL
                                      AND CAST(e.Branchid AS NVARCHAR) IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','));
                               
                                  -- Pending Leave
                                    DECLARE @FromWindow DATE = CAST(GETDATE() AS DATE);
                                   DECLARE @ToWindow   DATE = DATEADD(DAY, 10, @FromWindow);

                                   SELECT @TotalPendingLeave = COUNT(DISTINCT la.EmpId)
                                   FROM Mst_LeaveApplication la
                                   INNER JOIN Mst_Employee e 
                                       ON ISNULL(la.EmpId, '') = ISNULL(CAST(e.EmpId AS NVARCHAR(50)), '')
                                   WHERE (
                                           la.ApprovedBy IS NULL
                                           OR UPPER(ISNULL(la.ApprovedStatus, '')) = N'UNAPPROVED'
                                         )
                                     -- overlap condition: la.Fromdate <= @ToWindow AND la.Todate >= @FromWindow
                                     AND CAST(la.Fromdate AS DATE) <= @ToWindow
                                     AND CAST(la.Todate   AS DATE) >= @FromWindow
                                     AND CAST(e.Branchid AS NVARCHAR) IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                     AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','));

                                  -- Upcoming Work Anniversary
                                    SELECT @TotalWorkAnniversary = COUNT(*)
                                    FROM Mst_Employee e
                                    WHERE CAST(e.Branchid AS NVARCHAR) IN (SELECT * FROM dbo.SplitString(@selectBranch, ','))
                                      AND e.DeptId IN (SELECT * FROM dbo.SplitString(@selectDepartment, ','))
                                      AND e.active = 1
                                      AND e.DateofJoin IS NOT NULL
                                      -- calculate this year's anniversary date and check if it lies in [today, today+10]
                                      AND DATEADD(YEAR, DATEDIFF(YEAR, e.DateofJoin, GETDATE()), e.DateofJoin)
                                          BETWEEN CAST(GETDATE() AS DATE) AND DATEADD(DAY, 10, CAST(GETDATE() AS DATE));

                                    END
                                ");
                        // Redefines the comma splitter used above; ALTER fails if dbo.SplitString
                        // does not already exist, and that error is wrapped below. Trace for
                        // "1,2": the code appends a trailing comma to get "1,2,". The loop finds
                        // the comma at 2 and emits "1", leaving "2,". It then finds the comma at 2
                        // again and emits "2", leaving no comma, so the loop ends. This runs after
                        // the CREATE, so if the ALTER fails the procedure already exists.
                        Database.ExecuteText(constr, @"
                                ALTER FUNCTION [dbo].[SplitString]( @Input NVARCHAR(MAX), @Character CHAR(1))
                                RETURNS @Output TABLE ( Item NVARCHAR(4000) )
                                AS
                                BEGIN
                                    DECLARE @StartIndex INT, @EndIndex INT
                                    SET @StartIndex = 1
                                    IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character 
                                        SET @Input = @Input + @Character

                                    WHILE CHARINDEX(@Character, @Input) > 0  
                                    BEGIN  
                                        SET @EndIndex = CHARINDEX(@Character, @Input)  
                                        INSERT INTO @Output(Item)  
                                        SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1)  
                                        SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))  
                                    END  

                                    RETURN 
                                END
                                ");
                    }
                }
                catch (Exception ex)
                {
                    // Raised when either the CREATE or the ALTER fails; the message names the
                    // procedure and the inner exception carries the cause.
                    throw new DatabaseException("Error auto-creating SP Select_Daily_Attendance_Count", ex);
                }
                // Reached even after a successful auto-create, so this call never returns counts
                // on that path; the caller has to call again to get results.
                throw new DatabaseException("Error in Select_Daily_Attendance_Count", err);

            }
        }


        #region Edit Password
        /// <summary>
        /// Change Password
        /// </summary>
        /// <param name="Password"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static int ChangePassword(string Password, int UserId)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("ChangePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@Password",SqlDbType.NVarChar,50),
					Database.MakeInParameter("@UserId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				
				};

                // Cache the parameters 
                Database.CacheParameters("Update_Password", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Password;
            // UserId is the integer key of the user whose password changes; the new password goes
            // in as NVarChar of up to 50 characters.
            arParams[1].Value = UserId;

            // Execute the stored procedure
            try
            {
                // Uses the session connection, then returns @STATUS parsed as int. What each
                // status value means is decided by the Update_Password procedure.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Password", arParams);

                // Return the status info
                return int.Parse(arParams[2].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Update_Password ", err);
            }
        }
        #endregion


        #region Edit Password
        /// <summary>
        /// Change Password
        /// </summary>
        /// <param name="Password"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static int ChangePasswordMobile(string Password, int UserId, string constr)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("ChangePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Password",SqlDbType.NVarChar,50),
                    Database.MakeInParameter("@UserId",SqlDbType.Int,4),
                    Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)

                };

                // Cache the parameters 
                Database.CacheParameters("Update_Password", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Password;
            // Same binding as ChangePassword: index 0 is the new password and index 1 the integer
            // user id.
            arParams[1].Value = UserId;

            // Execute the stored procedure
            try
            {
                // Identical to ChangePassword except that the connection string is supplied by the
                // caller, so no HTTP session is required.
                Database.ExecuteNonQuery(constr, "Update_Password", arParams);

                // Return the status info
                return int.Parse(arParams[2].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Update_Password ", err);
            }
        }
        #endregion

        #region Edit Password
        /// <summary>
        /// Change Password
        /// </summary>
        /// <param name="Password"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static int Update_EmpPassword(string Password, string UserId)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Update_EmpPassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@Password",SqlDbType.NVarChar,50),
					Database.MakeInParameter("@UserId",SqlDbType.NVarChar,50),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				
				};

                // Cache the parameters 
                Database.CacheParameters("Update_Password", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Password;
            // Unlike ChangePassword, the user id here is text of up to 50 characters and is bound
            // as NVarChar.
            arParams[1].Value = UserId;

            // Execute the stored procedure
            try
            {
                // Runs Update_EmpPassword on the session connection and returns its @STATUS output
                // as an int; a NULL status would make int.Parse throw FormatException.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_EmpPassword", arParams);

                // Return the status info
                return int.Parse(arParams[2].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Update_EmpPassword ", err);
            }
        }

        #endregion

        #region Validate_mst_User
        /// <summary>
        /// Validate Mst_User
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public static DataTable ValidatePassword(int UserId, string Password)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Select_ValidatePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@UserId",SqlDbType.Int,4),
					Database.MakeInParameter("@Password",SqlDbType.NVarChar,50)
				};

                // Cache the parameters 
                Database.CacheParameters("Select_ValidatePassword", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = UserId;
            // The integer user id and the candidate password are bound by position for
            // Select_ValidatePassword.
            arParams[1].Value = Password;


            // Execute the stored procedure
            try
            {
                // The returned table is the procedure's result set; callers inspect its rows to
                // decide whether the password matched.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ValidatePassword", arParams);
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Select_ValidatePassword ", err);
            }
        }
        #endregion

        #region Validate_mst_User
        /// <summary>
        /// Validate Mst_User
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="Password"></param>
        /// <param name="Str"></param>
        /// <returns></returns>
        public static DataTable ValidatePasswordMobile(int UserId, string Password, string Str)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Select_ValidatePassword");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@UserId",SqlDbType.Int,4),
                    Database.MakeInParameter("@Password",SqlDbType.NVarChar,50)
                };

                // Cache the parameters 
                Database.CacheParameters("Select_ValidatePassword", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = UserId;
            // Str is the connection string, not a value sent to the procedure; only UserId and
            // Password are bound.
            arParams[1].Value = Password;


            // Execute the stored procedure
            try
            {
                // Same query as ValidatePassword but against the caller's connection string, so it
                // works without an HTTP session.
                return Database.ExecuteDataTable(Str, "Select_ValidatePassword", arParams);
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Select_ValidatePassword ", err);
            }
        }
        #endregion



        /// <summary>
        /// Asks the select_OTP procedure for a status string keyed by mobile number and email,
        /// always on the connection named "SqlConnFkWeb" in configuration rather than the session
        /// or a caller string.
        /// </summary>
        public static string GetOTP(string email, string Phoneno)
        {
            // Overwrites the static Database._WF_APPLICATION on every call, so any other code
            // reading that field afterwards sees this connection string. A missing "SqlConnFkWeb"
            // entry makes the indexer return null and this line throw NullReferenceException.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("select_OTP");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Mobileno",SqlDbType.NVarChar,10),
                    Database.MakeInParameter("@EMailID",SqlDbType.NVarChar,120),

                    Database.MakeOutParameter("@STATUS",SqlDbType.NVarChar,10)
                };

                // Cache the parameters 
                Database.CacheParameters("select_OTP", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Phoneno;
            // Note the order: index 0 receives the phone number for @Mobileno and index 1 the
            // email, the reverse of the method's parameter order.
            arParams[1].Value = email;


            // Execute the stored procedure
            try
            {
                // Executes with the connection string just stored in Database._WF_APPLICATION.
                Database.ExecuteNonQuery(Database._WF_APPLICATION, "select_OTP", arParams);
                // @STATUS is NVarChar, so the value is returned as text without parsing; an SQL
                // NULL comes back as DBNull.Value, whose ToString is an empty string.
                return arParams[2].Value.ToString();
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in select_OTP ", err);
            }
        }

        /// <summary>
        /// Records a GPS-tagged punch and returns every result set the procedure produces. It
        /// builds its own SqlCommand with AddWithValue instead of the Database parameter cache. If
        /// the procedure is missing, it creates it and calls itself once more with the same
        /// arguments.
        /// </summary>
        public static DataSet Insert_GPSpunchAttendance(string constr, string Cardno, string PunchDatetime, string lan, string long1, string location, string ImeiNo, string remark1, string imagepath, string Attendance_Mode)
        {
            // Declared outside the try so the recovery path can store the retried call's result
            // and return it at the end.
            DataSet ds = new DataSet();
            try
            {
                // The connection is not opened here; SqlDataAdapter.Fill opens a closed connection
                // itself and closes it again when done.
                SqlConnection con = new SqlConnection(constr);


                SqlCommand cmd = new SqlCommand();
                SqlDataAdapter da = new SqlDataAdapter();


                // Insert_Tran_ManualPunch_loc_1 is the procedure that the catch below creates when
                // it is missing.
                cmd = new SqlCommand("Insert_Tran_ManualPunch_loc_1", con);
                cmd.CommandType = CommandType.StoredProcedure;
                // AddWithValue infers the SQL type from each .NET value, so all nine strings go in
                // as NVarChar, and the procedure's declared lengths apply on the server.
                cmd.Parameters.AddWithValue("@Cardno", Cardno);
                // PunchDatetime is passed as text and stored as given, so its format must be one
                // SQL Server accepts when it is written to the punch tables.
                cmd.Parameters.AddWithValue("@PunchDatetime", PunchDatetime);
                cmd.Parameters.AddWithValue("@lan", lan);
                cmd.Parameters.AddWithValue("@long1", long1);
                cmd.Parameters.AddWithValue("@location", location);
                cmd.Parameters.AddWithValue("@ImeiNo", ImeiNo);
                cmd.Parameters.AddWithValue("@remark1", remark1);
                cmd.Parameters.AddWithValue("@imagepath", imagepath);
                cmd.Parameters.AddWithValue("@Attendance_Mode", Attendance_Mode);
                da = new SqlDataAdapter(cmd);
                // Fill adds one DataTable per result set. With the procedure as created below,
                // that is the employee row with LastIndex, and then users holding branch 1 in
                // Branch_per and a DeviceToken longer than 10 characters.
                da.Fill(ds);

                // Close runs only on success; on an exception the connection is left to the
                // runtime.
                con.Close();
                return ds;

            }
            catch (SqlException err)
            {
                // Unlike the Contains checks elsewhere in this class, this is an exact comparison
                // including the trailing period, so any other wording of the error goes to the
                // else branch.
                if (err.Message.ToString() == "Could not find stored procedure 'Insert_Tran_ManualPunch_loc_1'.")
                {
                    // Any failure while creating the procedure or during the retry is caught below
                    // and wrapped, replacing the original SqlException.
                    try
                    {
                        // The created procedure looks up the employee whose Empcode equals @Cardno
                        // and stores that employee's CardNo instead. It predicts the new row id as
                        // IDENT_CURRENT plus 1 and uses it to name the image; for example,
                        // imagepath "img/" and current identity 41 give "img/42.Jpg". Active
                        // employees also get temp2 = 1 and a Tran_MachineRawPunch row. Inactive
                        // employees get only the location row. Any error rolls back both inserts.
                        Database.ExecuteText(constr, " Create  PROCEDURE [dbo].[Insert_Tran_ManualPunch_loc_1]   " +
                            "@Cardno Nvarchar(15),@PunchDatetime Nvarchar(25),@lan Nvarchar(25),@long1 Nvarchar(25),@location Nvarchar(1000),  " +
                            "@ImeiNo Nvarchar(200),@remark1 Nvarchar(255),@imagepath Nvarchar(255), @Attendance_Mode Nvarchar(50) " +
                            "AS SET NOCOUNT ON DECLARE @ErrorNo\tINT Begin try declare @STATUS int," +
                            "@ActiveFlag  int,@Branchid int  " +
                            "declare @cardno1 Nvarchar(15) " +
                            "select     " +
                            "@ActiveFlag=cast(isnull(ActiveFlag,0) as int),@Branchid=Branchid,@cardno1=CardNo  " +
                            "From mst_employee  " +
                            "where Empcode=@Cardno  " +
                            "SELECT @STATUS=0 \t " +
                            "BEGIN TRAN btrninsert " +
                            "SELECT @STATUS=IDENT_CURRENT('Tran_ManualPunch_loc')+1 " +
                            "if @ActiveFlag=1 " +
                            "begin " +
                            "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNo,remark1,imagepath,temp2) " +
                            "\tValues(@cardno1,@PunchDatetime,@lan,@long1,@location,@ImeiNo,@remark1, @imagepath+(  cast(@STATUS as Nvarchar))+'.Jpg',1   ) " +
                            "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) " +
                            "VAlues(@cardno1,@PunchDatetime ,'N','G','1') " +
                            "end\telse\tbegin " +
                            "insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNo,remark1,imagepath) Values(@cardno1,@PunchDatetime,@lan,@long1,@location,@ImeiNo,@remark1, @imagepath+(  cast(@STATUS as Nvarchar))+'.Jpg'   ) " +
                            "end " +
                            "select @STATUS as LastIndex ,empname,cardno,Branchid,ActiveFlag,Empid,DeviceToken,type ,adminnotification From mst_employee  " +
                            "where Empcode=@Cardno " +
                            "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=1  " +
                            "and len(DeviceToken)>10 " +
                            "COMMIT TRAN btrninsert  " +
                            "SET NOCOUNT OFF RETURN \t" +
                            "End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF  " +
                            "SELECT @STATUS =-1 ROLLBACK TRAN btrninsert RETURN  " +
                            "END CATCH  ");
                        // The retry cannot loop endlessly: after a successful CREATE the procedure
                        // exists, and if the CREATE fails the exception is wrapped instead of
                        // retrying.
                        ds = Insert_GPSpunchAttendance(constr, Cardno, PunchDatetime, lan, long1, location, ImeiNo, remark1, imagepath, Attendance_Mode);
                    }
                    catch (Exception ex)
                    {
                        // Covers both a failed CREATE, such as an invalid script for this server,
                        // and any exception raised by the retried call.
                        throw new DatabaseException("Error auto-creating SP Insert_Tran_ManualPunch_loc_1", ex);

                    }
                }
                else
                {
                    // Every other SQL error, including errors raised inside an existing procedure,
                    // is wrapped and rethrown without a retry.
                    throw new DatabaseException("Error in Insert_GPSpunchAttendance ", err);
                }
            }
            // Reached only after the missing-procedure branch succeeds, returning the DataSet
            // filled by the retried call.
            return ds;
        }

        public static int Insert_Desk_Attendance(string constr, int empid, DateTime EntryTime)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Insert_DeskAttendance");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@empid",SqlDbType.NVarChar,15),
                    Database.MakeInParameter("@PunchDatetime",SqlDbType.NVarChar,25),
                    Database.MakeOutParameter("@STATUS",SqlDbType.BigInt,20)
                };
                // Cache the parameters 
                Database.CacheParameters("Insert_DeskAttendance", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = empid;
            // EntryTime is a DateTime assigned to a parameter built as NVarChar; the created
            // procedure stores it into DeskAttendance.EntryTime.
            arParams[1].Value = EntryTime;

            // Execute the stored procedure
            try
            {
                // With the created procedure, @STATUS is filled from OUTPUT Inserted.ID, so the
                // returned value is the identity of the row just inserted.
                Database.ExecuteNonQuery(constr, "Insert_DeskAttendance", arParams);

                // Return the status info
                return int.Parse(arParams[2].Value.ToString());
            }
            catch (SqlException err)
            {

                #region
                // The if governs only the ExecuteText call; the throw below runs in every case.
                // The created procedure inserts one DeskAttendance row and copies its identity
                // into @STATUS through a table variable. If this create call fails, its exception
                // propagates in place of the wrapped error.
                if (err.Message.Contains("Could not find stored procedure 'Insert_DeskAttendance'"))
                Database.ExecuteText(constr, "Create  PROCEDURE [dbo].[Insert_DeskAttendance]  @empid int ,@PunchDatetime Nvarchar(25), @STATUS Bigint OUTPUT" +
                    "\tas begin DECLARE @IdentityValue AS TABLE(ID INT) insert into DeskAttendance(empid,EntryTime) OUTPUT Inserted.ID INTO @IdentityValue  " +
                    "Values(@empid,@PunchDatetime)  " +
                    "SELECT @STATUS= ID FROM @IdentityValue  " +
                    "end ");
                #endregion  
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Insert_DeskAttendance ", err);
            }
        }
        public static int Insert_Tran_ManualPunch(string constr, string Cardno, string PunchDatetime, string machineno, string ISManual, string P_Day, string temp, string inOut, string DeviceIp_SRNo)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Insert_Tran_ManualPunch");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Cardno",SqlDbType.NVarChar,25),
                    Database.MakeInParameter("@PunchDatetime",SqlDbType.NVarChar,25),
                    Database.MakeInParameter("@machineno",SqlDbType.NVarChar,8),
                    Database.MakeInParameter("@ISManual",SqlDbType.NVarChar,5),
                    Database.MakeInParameter("@P_Day",SqlDbType.NVarChar,5),
                    Database.MakeInParameter("@temp",SqlDbType.NVarChar,5),
                    Database.MakeInParameter("@inOut",SqlDbType.NVarChar,5),
                    Database.MakeInParameter("@DeviceIp_SRNo",SqlDbType.NVarChar,50),
                    Database.MakeOutParameter("@STATUS",SqlDbType.BigInt,20)
                };
                // Cache the parameters 
                Database.CacheParameters("Insert_Tran_ManualPunch", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Cardno;
            // All eight inputs are passed as strings exactly as given; the procedure interprets
            // PunchDatetime and the flag values.
            arParams[1].Value = PunchDatetime;
            arParams[2].Value = machineno;
            // ISManual, P_Day, temp and inOut are short flag-like text values built with a length
            // of 5 in the parameter array.
            arParams[3].Value = ISManual;
            arParams[4].Value = P_Day;
            arParams[5].Value = temp;
            arParams[6].Value = inOut;
            // DeviceIp_SRNo identifies the source device by IP or serial number, with up to 50
            // characters.
            arParams[7].Value = DeviceIp_SRNo;

            // Execute the stored procedure
            try
            {
                // @STATUS is BigInt but is parsed into an int, so a status above int.MaxValue
                // throws OverflowException outside the SqlException handler.
                Database.ExecuteNonQuery(constr, "Insert_Tran_ManualPunch", arParams);

                // Return the status info
                return int.Parse(arParams[8].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Insert_Tran_ManualPunch ", err);
            }
        }
        public static int Insert_convence_Register(string constr, string Empid, string PunchDatetime, string Remakr1, int amount)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Insert_convence_Register");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the insert procedure
                arParams = new SqlParameter[]
                {
                    Database.MakeInParameter("@Empid",SqlDbType.NVarChar,15),
                    Database.MakeInParameter("@PunchDatetime",SqlDbType.NVarChar,25),
                    Database.MakeInParameter("@Remakr1",SqlDbType.NVarChar,255),
                    Database.MakeInParameter("@Amount",SqlDbType.Int,4),
                    Database.MakeOutParameter("@STATUS",SqlDbType.BigInt,20)
                };
                // Cache the parameters 
                Database.CacheParameters("Insert_convence_Register", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = Empid;
            // The claim date is passed as text in PunchDatetime, like the punch methods, so the
            // procedure does the date conversion.
            arParams[1].Value = PunchDatetime;
            arParams[2].Value = Remakr1;
            // The amount is a whole number bound as SQL Int; fractional amounts cannot be passed
            // through this method.
            arParams[3].Value = amount;

            // Execute the stored procedure
            try
            {
                // Runs on the caller's connection string; the returned status comes from output
                // index 4, the last entry in the array.
                Database.ExecuteNonQuery(constr, "Insert_convence_Register", arParams);

                // Return the status info
                return int.Parse(arParams[4].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Insert_Tran_ManualPunch_loc ", err);
            }
        }

        #region Delete_mst_department
        /// <summary>
        /// Delete Mst_Department
        /// </summary>
        /// <param name="DeptId"></param>
        /// <returns></returns>
        public static int DeleteMst_Department(int DeptId)
        {
            // Get the cached sql parameters
            SqlParameter[] arParams = Database.GetCacheParameter("Delete_Mst_Department");

            // Check if the parameters were cached previously
            if (arParams == null)
            {
                // Create the input parameters for the update procedure
                arParams = new SqlParameter[]
				{
					Database.MakeInParameter("@DeptId", SqlDbType.Int, 4),
					Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4),
				};

                // Cache the parameters 
                Database.CacheParameters("Delete_Mst_Department", arParams);

            }

            // Assign the Parameter values
            arParams[0].Value = DeptId;

            // Execute the stored procedure
            try
            {
                // Runs on the session connection and returns @STATUS from index 1. The meaning of
                // each status value, for example whether a department still in use can be deleted,
                // is decided by Delete_Mst_Department.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Department", arParams);

                // Return the status info
                return int.Parse(arParams[1].Value.ToString());
            }
            catch (SqlException err)
            {
                // Pass the exception to an outer exception handler
                throw new DatabaseException("Error in Delete_Mst_Department ", err);
            }
        }
        #endregion

    }
}
