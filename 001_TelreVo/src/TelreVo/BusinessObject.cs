/*
 * Wraps SQL Server stored procedures as static methods returning a DataTable, DataSet, int array,
 * int or string. They cover login and password checks, attendance counts and punches, conveyance
 * entries, OTP lookup and department records. Most methods fetch a SqlParameter array from
 * Database's cache by name, or build and cache it on first use. They then assign input values by
 * position, run the procedure through a Database helper and read output parameters back by index.
 * The connection string comes from the ASP.NET session key "con", from an explicit argument, or,
 * for OTP, from the SqlConnFkWeb configuration entry. A SqlException is wrapped in
 * DatabaseException, and some methods first create a missing procedure from inline T-SQL.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess;
using Oracle.ManagedDataAccess.Client;
using System.Configuration;

namespace TelreVo
{
public partial class BusinessObject
{

	/// <summary>
	/// Holds no state; every method in this part of the class is static, so callers never need an
	/// instance.
	/// </summary>
	public BusinessObject()
	{
        

	}


    /// <summary>
    /// Turns day-first text of at least ten characters into a DateTime by reordering it to
    /// month/day/year and parsing that with the invariant culture. For example, "25/12/2023"
    /// becomes "12/25/2023" and parses as 25 December 2023.
    /// </summary>
    public static DateTime formatChardate(string mdate)
    {
        string day;
        string year;
        string month;
        // Keeps DateTime.MinValue when TryParse fails, so unparseable text such as "31/02/2023"
        // returns MinValue rather than throwing.
        DateTime sDate = new DateTime();


        // Fixed offsets: day at 0-1, month at 3-4 and year at 6-9. The separators at 2 and 5 are
        // never read, so any character works there. Text shorter than ten characters makes
        // Substring throw ArgumentOutOfRangeException, and null throws NullReferenceException.
        month = mdate.Substring(3, 2);
        day = mdate.Substring(0, 2);
        year = mdate.Substring(6, 4);

        DateTime.TryParse((month + "/" + day + "/" + year), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out sDate);
        return sDate;
    }

    /// <summary>
    /// Passes the login id and password to Select_Mst_ValidateUser and returns its rows as a
    /// DataTable. The session connection string is read, so this needs an active HttpContext with a
    /// session holding "con".
    /// </summary>
    public static DataTable SelectMst_ValidateUser(string ClientLoginId, string ClientLoginPassword)
    {
        // Looks up the parameter array cached under the procedure name; null means this is the
        // first call and the array is built and cached below.
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Mst_ValidateUser");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@LoginId", System.Data.SqlDbType.NVarChar, 20), Database.MakeInParameter("@LoginPassword", System.Data.SqlDbType.NVarChar, 20) };
            Database.CacheParameters("Select_Mst_ValidateUser", InParam);
        }

        // Values are set by index, so they must follow the order the array was built in: login id
        // first, then password.
        InParam[0].Value = ClientLoginId;
        InParam[1].Value = ClientLoginPassword;
        try
        {
            return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_ValidateUser", InParam);
        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_Mst_ValidateUser ", exSql);
        }
    }

    /// <summary>
    /// Runs Select_Emp_ValidatePassword with an employee code and password against the session
    /// connection and returns the resulting rows.
    /// </summary>
    public static DataTable Select_Emp_ValidatePassword(string ClientLoginId, string ClientLoginPassword)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Emp_ValidatePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Empcode", System.Data.SqlDbType.NVarChar, 20), Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 20) };
            Database.CacheParameters("Select_Emp_ValidatePassword", InParam);
        }

        InParam[0].Value = ClientLoginId;
        InParam[1].Value = ClientLoginPassword;
        try
        {
            return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Emp_ValidatePassword", InParam);
        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_Emp_ValidatePassword ", exSql);
        }
    }

    /// <summary>
    /// Runs the same procedure and shares the same cached parameter array as
    /// Select_Emp_ValidatePassword, but takes the connection string as an argument. That means it
    /// does not depend on HttpContext or session state.
    /// </summary>
    public static DataTable Select_Emp_ValidatePasswordMobile(string ClientLoginId, string ClientLoginPassword, string constr)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Emp_ValidatePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Empcode", System.Data.SqlDbType.NVarChar, 20), Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 20) };
            Database.CacheParameters("Select_Emp_ValidatePassword", InParam);
        }

        InParam[0].Value = ClientLoginId;
        InParam[1].Value = ClientLoginPassword;
        try
        {
            return Database.ExecuteDataTable(constr, "Select_Emp_ValidatePassword", InParam);
        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_Emp_ValidatePassword ", exSql);
        }
    }

    /// <summary>
    /// Returns four attendance counts for one date and the given branch and department lists.
    /// Result[0] is total employees, [1] present, [2] absent and [3] late, read from the
    /// procedure's output parameters after ExecuteNonQuery.
    /// </summary>
    public static Int32[] Select_Daily_Attendance_Count(string constr, string Att_Date, string selectBranch, string selectDepartment)
    {
        Int32[] Result = new Int32[4];
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Daily_Attendance_Count");
        if (InParam == null)
        {
            // Parameters 0-2 are inputs and 3-6 are outputs, and the Result indexes below depend
            // on this exact order.
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Att_Date", System.Data.SqlDbType.NVarChar, 15), Database.MakeInParameter("@selectBranch", System.Data.SqlDbType.NVarChar, 400),Database.MakeInParameter("@selectDepartment", System.Data.SqlDbType.NVarChar, 400)
                                                                ,Database.MakeOutParameter("@TotalEmployee", System.Data.SqlDbType.BigInt, 20),Database.MakeOutParameter("@Total_Present", System.Data.SqlDbType.BigInt, 20)
                                                                ,Database.MakeOutParameter("@TotalAbsent", System.Data.SqlDbType.BigInt, 20),Database.MakeOutParameter("@TotalLate", System.Data.SqlDbType.BigInt, 20) }; 
            Database.CacheParameters("Select_Daily_Attendance_Count", InParam); 
        }
        InParam[0].Value = Att_Date;
        InParam[1].Value = selectBranch;
        InParam[2].Value = selectDepartment;
        try
        {
            Database.ExecuteNonQuery(constr, "Select_Daily_Attendance_Count", InParam);
            // Each BigInt output is turned into text and parsed as Int32, so a count above
            // Int32.MaxValue would throw OverflowException, which this catch does not handle.
            Result[0] = int.Parse(InParam[3].Value.ToString());
            Result[1] = int.Parse(InParam[4].Value.ToString());
            Result[2] = int.Parse(InParam[5].Value.ToString());
            Result[3] = int.Parse(InParam[6].Value.ToString());
            return Result;
        }
        catch (SqlException exSql)
        {
            try
            {
                // Matches the server's exact error text for a missing procedure. Only that case
                // triggers creating Select_Daily_Attendance_Count and replacing SplitString; any
                // other SqlException goes straight to the throw below.
                if (exSql.Message.ToString() == "Could not find stored procedure 'Select_Daily_Attendance_Count'.")
                {
                    // Creates the procedure. Present counts distinct employees with an attendance
                    // row on @Att_Date whose IN1 is longer than 10 characters. Late counts
                    // attendance rows with lateArrival above zero. Total counts active employees
                    // in the listed branches and departments. Absent is total minus present.
                    // DateOffice is compared in style 112, so @Att_Date is expected as yyyymmdd,
                    // e.g. 20240315. Employees are counted as present or late only while ReginDate
                    // plus 45 days is not past, or when ReginDate is 8 characters or shorter.
                    Database.ExecuteText(constr, "  Create   PROCEDURE [dbo].[Select_Daily_Attendance_Count]   @Att_Date Nvarchar(15), @selectBranch Nvarchar(max), @selectDepartment Nvarchar(max), @TotalEmployee Bigint OUTPUT, @Total_Present Bigint OUTPUT, @TotalAbsent Bigint OUTPUT, @TotalLate Bigint OUTPUT   as Begin   SELECT @Total_Present = 0, @TotalEmployee = 0, @TotalAbsent = 0, @TotalLate = 0  Select @Total_Present = count(distinct e.empid) FROM Tran_Attendance t, Mst_Employee e  wHERE LEN(IN1) > 10 aND   convert(char(10), DateOffice, 112) = @Att_Date  And e.Branchid    in (Select * from dbo.SplitString(@selectBranch, ',') )  and      e.DeptId  in (Select * from dbo.SplitString(@selectDepartment, ',') )   and  e.EmpId = t.EmpId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime))  else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE() Select  @TotalLate = Count(e.empid)      FROM Tran_Attendance t, Mst_Employee e  wHERE  convert(char(10), DateOffice, 112) = @Att_Date And   e.Branchid     in (Select * from dbo.SplitString(@selectBranch, ',') )  and  e.DeptId   in (Select * from dbo.SplitString(@selectDepartment, ',') )  and  e.EmpId = t.EmpId  And lateArrival > 0 and(case when   len(ReginDate) > 8  then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  Select  @TotalEmployee = Count(empid)      FROM  Mst_Employee e  wHERE      cast(e.Branchid as Nvarchar)  in (Select * from dbo.SplitString(@selectBranch, ',') )  and      e.DeptId   in (Select * from dbo.SplitString(@selectDepartment, ',') )  and  active=1  SELECT @TotalAbsent = @TotalEmployee - @Total_Present End  ");
                    // Replaces SplitString, which the procedure uses to turn a comma list into
                    // rows. For example, "1,2,3" gets a trailing comma appended and yields the
                    // items 1, 2 and 3.
                    Database.ExecuteText(constr, "  Alter FUNCTION [dbo].[SplitString]( @Input NVARCHAR(MAX), @Character CHAR(1))RETURNS @Output TABLE ( Item NVARCHAR(4000) ) AS BEGIN DECLARE @StartIndex INT, @EndIndex INT SET @StartIndex = 1 IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character BEGIN SET @Input = @Input + @Character END WHILE CHARINDEX(@Character, @Input) > 0  BEGIN  SET @EndIndex = CHARINDEX(@Character, @Input) INSERT INTO @Output(Item)  SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1) SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))  END RETURN END  ");
                }
            }
            catch (Exception ex)
            { }

            // Thrown even after the procedure was created, so the current call still fails. A
            // later call can then find the procedure and succeed.
            throw new DatabaseException("Error in Select_Daily_Attendance_Count ", exSql);
             
        }
    }

    public static Int32[] Select_Daily_Attendance_Count_new(string constr, string Att_Date, string selectBranch, string selectDepartment, string userName, string pwd)
    {
        Int32[] Result = new Int32[5];
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Daily_Attendance_Count_new");
        if (InParam == null)
        {
            // Inputs sit at indexes 0-4 and outputs at 5-9. Branch and department lists here allow
            // 2000 characters against 400 in the older method.
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Att_Date", System.Data.SqlDbType.NVarChar, 15), Database.MakeInParameter("@selectBranch", System.Data.SqlDbType.NVarChar, 2000), Database.MakeInParameter("@selectDepartment", System.Data.SqlDbType.NVarChar, 2000),
                Database.MakeInParameter("@UserName", System.Data.SqlDbType.NVarChar, 256), Database.MakeInParameter("@password", System.Data.SqlDbType.NVarChar, 256),  Database.MakeOutParameter("@TotalEmployee", System.Data.SqlDbType.BigInt, 20)
                ,Database.MakeOutParameter("@Total_Present", System.Data.SqlDbType.BigInt, 20) ,Database.MakeOutParameter("@TotalAbsent", System.Data.SqlDbType.BigInt, 20)
                ,Database.MakeOutParameter("@TotalLate", System.Data.SqlDbType.BigInt, 20) ,Database.MakeOutParameter("@ValidUser", System.Data.SqlDbType.BigInt, 20) }; 
            Database.CacheParameters("Select_Daily_Attendance_Count_new", InParam); 
        }
        InParam[0].Value = Att_Date;
        InParam[1].Value = selectBranch;
        InParam[2].Value = selectDepartment;
        InParam[3].Value = userName;
        InParam[4].Value = pwd;
        try
        {
            Database.ExecuteNonQuery(constr, "Select_Daily_Attendance_Count_new", InParam);
            // Output order gives Result[0] total employees, [1] present, [2] absent, [3] late and
            // [4] the matched user id.
            Result[0] = int.Parse(InParam[5].Value.ToString());
            Result[1] = int.Parse(InParam[6].Value.ToString());
            Result[2] = int.Parse(InParam[7].Value.ToString());
            Result[3] = int.Parse(InParam[8].Value.ToString());
            Result[4] = int.Parse(InParam[9].Value.ToString());
            return Result;
        }
        catch (SqlException exSql)
        {
            try
            {
                // Only the missing-procedure message leads to creating the procedure and replacing
                // SplitString. Errors raised while doing so are caught and dropped, and the
                // original SqlException is still wrapped and thrown.
                if (exSql.Message.ToString() == "Could not find stored procedure 'Select_Daily_Attendance_Count_new'.")
                {
                    // Matches the older procedure's counting logic, with a Mst_User lookup added
                    // first that fills @ValidUser when login id and password both match.
                    Database.ExecuteText(constr, "create    PROCEDURE [dbo].[Select_Daily_Attendance_Count_new]  @Att_Date Nvarchar(15), @selectBranch Nvarchar(max), @selectDepartment Nvarchar(max),@UserName Nvarchar(255),@password Nvarchar(255), @TotalEmployee Bigint OUTPUT, @Total_Present Bigint OUTPUT, @TotalAbsent Bigint OUTPUT, @TotalLate Bigint OUTPUT,@ValidUser  Bigint OUTPUT  as Begin   SELECT @Total_Present = 0, @TotalEmployee = 0, @TotalAbsent = 0, @TotalLate = 0,@ValidUser=0   select  @ValidUser=User_Id  from Mst_User where User_Login_Id=@UserName and User_Password=@password  Select @Total_Present = count(distinct e.empid) FROM Tran_Attendance t, Mst_Employee e  wHERE LEN(IN1) > 10 aND   convert(char(10), DateOffice, 112) = @Att_Date  And e.Branchid    in (Select * from dbo.SplitString(@selectBranch, ',') )  and      e.DeptId  in (Select * from dbo.SplitString(@selectDepartment, ',') )   and  e.EmpId = t.EmpId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime))  else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE() Select  @TotalLate = Count(e.empid)      FROM Tran_Attendance t, Mst_Employee e  wHERE  convert(char(10), DateOffice, 112) = @Att_Date And   e.Branchid     in (Select * from dbo.SplitString(@selectBranch, ',') )  and  e.DeptId   in (Select * from dbo.SplitString(@selectDepartment, ',') )  and  e.EmpId = t.EmpId  And lateArrival > 0 and(case when   len(ReginDate) > 8  then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  Select  @TotalEmployee = Count(empid)      FROM  Mst_Employee e  wHERE      cast(e.Branchid as Nvarchar)  in (Select * from dbo.SplitString(@selectBranch, ',') )  and      e.DeptId   in (Select * from dbo.SplitString(@selectDepartment, ',') )  and  active=1  SELECT @TotalAbsent = @TotalEmployee - @Total_Present End   ");
                    Database.ExecuteText(constr, "  Alter FUNCTION [dbo].[SplitString]( @Input NVARCHAR(MAX), @Character CHAR(1))RETURNS @Output TABLE ( Item NVARCHAR(4000) ) AS BEGIN DECLARE @StartIndex INT, @EndIndex INT SET @StartIndex = 1 IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character BEGIN SET @Input = @Input + @Character END WHILE CHARINDEX(@Character, @Input) > 0  BEGIN  SET @EndIndex = CHARINDEX(@Character, @Input) INSERT INTO @Output(Item)  SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1) SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))  END RETURN END  ");
                }
            }
            catch (Exception ex)
            { }

            throw new DatabaseException("Error in Select_Daily_Attendance_Count_new ", exSql);
             
        }
    }

    public static int ChangePassword(string Password, int UserId)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("ChangePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 50),
                                                                Database.MakeInParameter("@UserId", System.Data.SqlDbType.Int, 4),
                                                                Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.Int, 4) };
            // The array is built in the order password, user id, status, and the status is read
            // back at index 2.
            Database.CacheParameters("Update_Password", InParam);
        }

        InParam[0].Value = Password;
        InParam[1].Value = UserId;
        try
        {
            Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Password", InParam);
            return int.Parse(InParam[2].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Update_Password ", exSql);

        }
    }


    /// <summary>
    /// Same call as ChangePassword but takes the connection string as an argument, so it works
    /// without a web session.
    /// </summary>
    public static int ChangePasswordMobile(string Password, int UserId, string constr)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("ChangePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 50),
                                                                Database.MakeInParameter("@UserId", System.Data.SqlDbType.Int, 4),
                                                                Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.Int, 4) };
            Database.CacheParameters("Update_Password", InParam);
        }

        InParam[0].Value = Password;
        InParam[1].Value = UserId;
        try
        {
            Database.ExecuteNonQuery(constr, "Update_Password", InParam);
            return int.Parse(InParam[2].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Update_Password ", exSql);

        }
    }

    public static int Update_EmpPassword(string Password, string UserId)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Update_EmpPassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 50),
                                                                Database.MakeInParameter("@UserId", System.Data.SqlDbType.NVarChar, 50),
                                                                Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.Int, 4) };
            Database.CacheParameters("Update_Password", InParam);
        }

        InParam[0].Value = Password;
        InParam[1].Value = UserId;
        try
        {
            // Uses the session connection, so an HttpContext whose session holds "con" is
            // required.
            Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_EmpPassword", InParam);
            return int.Parse(InParam[2].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Update_EmpPassword ", exSql);

        }
    }
    
    /// <summary>
    /// Runs Select_ValidatePassword with a numeric user id and password on the session connection
    /// and returns the resulting rows.
    /// </summary>
    public static DataTable ValidatePassword(Int32 UserId, string Password)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_ValidatePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@UserId", System.Data.SqlDbType.Int, 4),
                                                                    Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 50)};
            Database.CacheParameters("Select_ValidatePassword", InParam);
        }

        InParam[0].Value = UserId;
        InParam[1].Value = Password;
        try
        {
            return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ValidatePassword", InParam);

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_ValidatePassword ", exSql);

        }
    }
    /// <summary>
    /// Same procedure and cached parameters as ValidatePassword, with the connection string passed
    /// in as Str instead of read from the session.
    /// </summary>
    public static DataTable ValidatePasswordMobile(Int32 UserId, string Password, string Str)
    {
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_ValidatePassword");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@UserId", System.Data.SqlDbType.Int, 4),
                                                                    Database.MakeInParameter("@Password", System.Data.SqlDbType.NVarChar, 50)};
            Database.CacheParameters("Select_ValidatePassword", InParam);
        }

        InParam[0].Value = UserId;
        InParam[1].Value = Password;
        try
        {
            return Database.ExecuteDataTable(Str, "Select_ValidatePassword", InParam);

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_ValidatePassword ", exSql);

        }
    }
   
    #region "OTP"
    public static string GetOTP(string email, string Phoneno)
    {
        // Overwrites the shared static Database._WF_APPLICATION with the SqlConnFkWeb entry on
        // every call. The missing-entry case fails here with NullReferenceException, before any
        // database work.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("select_OTP");

        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{Database.MakeInParameter("@Mobileno",System.Data.SqlDbType.NVarChar,10),Database.MakeInParameter("@EMailID",System.Data.SqlDbType.NVarChar,120),Database.MakeOutParameter("@STATUS",System.Data.SqlDbType.NVarChar, 10)};
            Database.CacheParameters("select_OTP", InParam);
        }
        // Note the argument order: index 0 is @Mobileno and receives Phoneno, and index 1 is
        // @EMailID and receives email, even though the method takes email first.
        InParam[0].Value = Phoneno;
        InParam[1].Value = email;
        try
        {
            Database.ExecuteNonQuery(Database._WF_APPLICATION, "select_OTP", InParam);
            return InParam[2].Value.ToString();

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in select_OTP ", exSql);

        }
    }
    #endregion
    /// <summary>
    /// Records a GPS punch through Insert_Tran_ManualPunch_loc_1 and returns every result set the
    /// procedure selects in one DataSet. If the procedure is missing it is created and the call is
    /// repeated once.
    /// </summary>
    public static DataSet Insert_GPSpunchAttendance(string constr, string Cardno, string PunchDatetime, string lan, string long1, string location, string ImeiNo, string remark1, string imagepath, string Attendance_Mode)
    {
        DataSet ds = new DataSet();
        try
        {
         
            // Builds its own connection and command instead of using the Database helpers, so no
            // cached parameters are involved. AddWithValue sends each string argument as NVarChar.
            SqlConnection conn = new SqlConnection(constr);
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da;

            cmd = new SqlCommand("Insert_Tran_ManualPunch_loc_1", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@Cardno", Cardno);
            cmd.Parameters.AddWithValue("@PunchDatetime", PunchDatetime);
            cmd.Parameters.AddWithValue("@lan", lan);
            cmd.Parameters.AddWithValue("@long1", long1);
            cmd.Parameters.AddWithValue("@location", location);
            cmd.Parameters.AddWithValue("@ImeiNo", ImeiNo);
            cmd.Parameters.AddWithValue("@remark1", remark1);
            cmd.Parameters.AddWithValue("@imagepath", imagepath);
            cmd.Parameters.AddWithValue("@Attendance_Mode", Attendance_Mode);

            da = new SqlDataAdapter(cmd);
            // Fill opens the closed connection itself, runs the procedure and closes it again,
            // adding one DataTable per result set.
            da.Fill(ds);
            conn.Close();
            return ds;
        }
        catch (SqlException exSql)
        {
            // The missing-procedure message leads to creating the procedure and retrying. Any
            // other SqlException is wrapped in DatabaseException, while non-SQL exceptions pass
            // through unwrapped.
            if (exSql.Message.ToString() == "Could not find stored procedure 'Insert_Tran_ManualPunch_loc_1'.")
            {
                try
                {
                    // The procedure finds the employee by Empcode = @Cardno and stores that
                    // employee's CardNo. LastIndex is IDENT_CURRENT of Tran_ManualPunch_loc plus
                    // one and is appended to the image path, so "img/" with a current identity of
                    // 41 gives "img/42.Jpg". Active employees also get temp2 = 1 and a
                    // Tran_MachineRawPunch row. The first result set returns LastIndex and
                    // employee details, and the second lists users whose Branch_per contains item
                    // 1 and whose DeviceToken is longer than 10 characters.
                    Database.ExecuteText(constr, " Create  PROCEDURE [dbo].[Insert_Tran_ManualPunch_loc_1]   @Cardno Nvarchar(15),@PunchDatetime Nvarchar(25),@lan Nvarchar(25),@long1 Nvarchar(25),@location Nvarchar(1000),  @ImeiNo Nvarchar(200),@remark1 Nvarchar(255),@imagepath Nvarchar(255), @Attendance_Mode Nvarchar(50) AS SET NOCOUNT ON DECLARE @ErrorNo\tINT Begin try declare @STATUS int,@ActiveFlag  int,@Branchid int  declare @cardno1 Nvarchar(15) select     @ActiveFlag=cast(isnull(ActiveFlag,0) as int),@Branchid=Branchid,@cardno1=CardNo  From mst_employee  where Empcode=@Cardno  SELECT @STATUS=0 \t BEGIN TRAN btrninsert SELECT @STATUS=IDENT_CURRENT('Tran_ManualPunch_loc')+1 if @ActiveFlag=1 begin insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNo,remark1,imagepath,temp2) \tValues(@cardno1,@PunchDatetime,@lan,@long1,@location,@ImeiNo,@remark1, @imagepath+(  cast(@STATUS as Nvarchar))+'.Jpg',1   ) Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues(@cardno1,@PunchDatetime ,'N','G','1') end\telse\tbegin insert into Tran_ManualPunch_loc(Cardno,PunchDatetime,lan,long,location,ImeiNo,remark1,imagepath) Values(@cardno1,@PunchDatetime,@lan,@long1,@location,@ImeiNo,@remark1, @imagepath+(  cast(@STATUS as Nvarchar))+'.Jpg'   ) end select @STATUS as LastIndex ,empname,cardno,Branchid,ActiveFlag,Empid,DeviceToken,type ,adminnotification From mst_employee  where Empcode=@Cardno select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=1  and len(DeviceToken)>10 COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN \tEnd try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF  SELECT @STATUS =-1 ROLLBACK TRAN btrninsert RETURN  END CATCH  ");
                
                    // The retry finds the newly created procedure and returns its result. If
                    // creation throws, the empty catch leaves ds as the new empty DataSet returned
                    // at the end.
                    ds = Insert_GPSpunchAttendance(constr, Cardno, PunchDatetime, lan, long1, location, ImeiNo, remark1, imagepath, Attendance_Mode);

                }
                
                catch (Exception ex)
                { }
            }
            else
                throw new DatabaseException("Error in Insert_Tran_ManualPunch_loc_1 ", exSql);
        }
        return ds;
    }

    public static int Insert_Desk_Attendance(string constr, int  empid, DateTime EntryTime)
    {

        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Insert_DeskAttendance");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@empid", System.Data.SqlDbType.NVarChar, 15), Database.MakeInParameter("@PunchDatetime", System.Data.SqlDbType.NVarChar, 25), 
                Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.BigInt, 20)
            }; 
            Database.CacheParameters("Insert_DeskAttendance", InParam); 
        }
        // The int id and the DateTime go into NVarChar parameters, so their text forms are what
        // reach the procedure.
        InParam[0].Value = empid;
        InParam[1].Value = EntryTime;
        try
        {
            Database.ExecuteNonQuery(constr, "Insert_DeskAttendance", InParam);
            return int.Parse(InParam[2].Value.ToString());

        }
        catch (SqlException exSql)
        {

            // Creates the procedure only for the missing-procedure message. This call is not
            // wrapped in its own try, so if creating fails that exception propagates instead of
            // the DatabaseException.
            if (exSql.Message.ToString() == "Could not find stored procedure 'Insert_DeskAttendance'.")
                Database.ExecuteText(constr, "Create  PROCEDURE [dbo].[Insert_DeskAttendance]  @empid int ,@PunchDatetime Nvarchar(25), @STATUS Bigint OUTPUT\tas begin DECLARE @IdentityValue AS TABLE(ID INT) insert into DeskAttendance(empid,EntryTime) OUTPUT Inserted.ID INTO @IdentityValue  Values(@empid,@PunchDatetime)  SELECT @STATUS= ID FROM @IdentityValue  end ");

            // Still throws after creating the procedure, so the caller must call again for the
            // insert to happen.
            throw new DatabaseException("Error in Insert_DeskAttendance ", exSql);

        }
    }


    public static int Insert_Tran_ManualPunch(string constr, string Cardno, string PunchDatetime, string machineno, string ISManual, string P_Day, string temp, string inOut, string DeviceIp_SRNo)
    {

        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Insert_Tran_ManualPunch");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Cardno", System.Data.SqlDbType.NVarChar, 25), Database.MakeInParameter("@PunchDatetime", System.Data.SqlDbType.NVarChar, 25), Database.MakeInParameter("@machineno", System.Data.SqlDbType.NVarChar, 8),
   Database.MakeInParameter("@ISManual", System.Data.SqlDbType.NVarChar, 5), Database.MakeInParameter("@P_Day", System.Data.SqlDbType.NVarChar, 5), Database.MakeInParameter("@temp", System.Data.SqlDbType.NVarChar, 5),Database.MakeInParameter("@inOut", System.Data.SqlDbType.NVarChar, 5)
   ,Database.MakeInParameter("@DeviceIp_SRNo", System.Data.SqlDbType.NVarChar, 50), Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.BigInt, 20)
            }; 
            Database.CacheParameters("Insert_Tran_ManualPunch", InParam); 
        }
        // Eight inputs fill indexes 0-7 in the order they were built, and the BigInt status output
        // sits at index 8.
        InParam[0].Value = Cardno;
        InParam[1].Value = PunchDatetime;
        InParam[2].Value = machineno;
        InParam[3].Value = ISManual;
        InParam[4].Value = P_Day;
        InParam[5].Value = temp;
        InParam[6].Value = inOut;
        InParam[7].Value = DeviceIp_SRNo;

        try
        {
            Database.ExecuteNonQuery(constr, "Insert_Tran_ManualPunch", InParam);
            // The BigInt status is parsed as Int32, so a value above Int32.MaxValue would throw
            // OverflowException.
            return int.Parse(InParam[8].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Insert_Tran_ManualPunch ", exSql);

        }
    }

    public static int Insert_convence_Register(string constr, string Empid, string PunchDatetime, string Remakr1, int amount)
    {

        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Insert_convence_Register");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[] { Database.MakeInParameter("@Empid", System.Data.SqlDbType.NVarChar, 15), Database.MakeInParameter("@PunchDatetime", System.Data.SqlDbType.NVarChar, 25),Database.MakeInParameter("@Remakr1", System.Data.SqlDbType.NVarChar, 255)
                ,Database.MakeInParameter("@Amount", System.Data.SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.BigInt, 20)
            }; 
            Database.CacheParameters("Insert_convence_Register", InParam); 
        }
        // Index order matches the build order: employee id, time, remark, amount, then the status
        // output at index 4.
        InParam[0].Value = Empid;
        InParam[1].Value = PunchDatetime;
        InParam[2].Value = Remakr1;
        InParam[3].Value = amount;

        try
        {
            Database.ExecuteNonQuery(constr, "Insert_convence_Register", InParam);
            return int.Parse(InParam[4].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Insert_Tran_ManualPunch_loc ", exSql);

        }
    }

    #region  "DEPARTMENT"
    public static int DeleteMst_Department(int DeptId)
    {
        // Department methods share the pattern of the methods above: fetch the cached array, build
        // it only on the first call, set values by index and read any output last.
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Delete_Mst_Department");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@DeptId", System.Data.SqlDbType.Int, 4),
                                                                    Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.Int, 4)};
            Database.CacheParameters("Delete_Mst_Department", InParam);
        }

        InParam[0].Value = DeptId;

        try
        {
            Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Department", InParam);
            return int.Parse(InParam[1].Value.ToString());

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Delete_Mst_Department ", exSql);

        }
    }

    /// <summary>
    /// Inserts a department.
    /// </summary>
    public static int InsertMst_Department(string Dept_Name, string Dept_Description, int By_User)
    {
        // Takes name, description and acting user id, runs Insert_Mst_Department on the session
        // connection and returns the @STATUS output at index 3.
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Insert_Mst_Department");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@Dept_Name", System.Data.SqlDbType.NVarChar, 100),
                                                                Database.MakeInParameter("@Dept_Description", System.Data.SqlDbType.NVarChar, 150),
                                                                Database.MakeInParameter("@By_User", System.Data.SqlDbType.Int, 4),
                                                                Database.MakeOutParameter("@STATUS", System.Data.SqlDbType.Int, 4)};
            Database.CacheParameters("Insert_Mst_Department", InParam);
        }

        InParam[0].Value = Dept_Name;
        InParam[1].Value = Dept_Description;
        InParam[2].Value = By_User;

        try
        {
            Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Department", InParam);
            // int.Parse of an unset output would fail, because DBNull turns into empty text, so
            // this relies on the procedure always assigning @STATUS.
            return int.Parse(InParam[3].Value.ToString());
        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Insert_Mst_Department ", exSql);
        }
    }

    /// <summary>
    /// Selects a department.
    /// </summary>
    public static DataTable SelectMst_Department(int DeptId)
    {
        // Runs Select_Mst_Department with a single DeptId input on the session connection and
        // returns the rows it selects.
        System.Data.SqlClient.SqlParameter[] InParam = Database.GetCacheParameter("Select_Mst_Department");
        if (InParam == null)
        {
            InParam = new System.Data.SqlClient.SqlParameter[]{ Database.MakeInParameter("@DeptId", System.Data.SqlDbType.Int, 4)
                                                                };
            Database.CacheParameters("Select_Mst_Department", InParam);
        }
        InParam[0].Value = DeptId;
        try
        {
            return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department", InParam);

        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in Select_Mst_Department ", exSql);

        }
    }

    /// <summary>
    /// Returns all rows from Select_Mst_Department_All. It passes null for the parameters because
    /// the procedure takes none, so nothing is cached.
    /// </summary>
    public static DataTable SelectMst_DepartmentAll()
    {
        try
        {
            // Uses the session connection string, so calling this outside a web request with a
            // session holding "con" throws before the query runs.
            return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_All", null);
        }
        catch (SqlException exSql)
        {
            throw new DatabaseException("Error in getting Select_Mst_Department_All ", exSql);
        }
    }
    #endregion
}
}
