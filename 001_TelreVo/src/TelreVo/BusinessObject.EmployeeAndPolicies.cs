/*
 * Provides static data-access calls for employee records, the corporate attendance policy and
 * office-time policies. Each call runs one named stored procedure against the connection string
 * held in the current web session under "con". Calls with parameters first ask Database for an
 * array cached under the procedure's name. On a miss they build that array and store it, then fill
 * values by position and execute. Writes return the integer left in a trailing @STATUS output
 * parameter and reads return a DataTable, while a SqlException is rethrown wrapped in
 * DatabaseException naming the procedure.
 */
using System;

using System.Data;

using System.Security.Cryptography;
using System.Web;
using System.Web.Security;

using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.SessionState;
using System.Web.Mail;

namespace TelreVo
{
    public partial class BusinessObject
    {
        #region Master_emp


        public static int Insertmst_employee(string EmpName, string FatherName, string EmpCode, string pwd, string CardNo,
                   int CompanyId, int DeptId, int DesigId, int BranchId, int OTimePoliceId, string DateofJoin,
                   int ShiftId, string ShiftType, string ShiftPatternId, int SuperiourName, bool IsAutoShift, string Auto_Shifts,
                   string FirstOffDay, string SecondOffDayType, string SecondOffDay, int HalfDayShiftId, string SecondWeekOffDays,
                   int ShiftRemaindays, int CDays, string ShiftStartDate, string ShiftCode, string HalfDayShiftCode, string ImagePath, int By_User,string emailAddess,string BSalary)
        {
            // The lookup key is the procedure name. When it returns an array, the construction
            // block is skipped and only the Value assignments below run.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Insert_mst_employee");
            // A value of exactly "0" is treated as no email address and stored as an empty string.
            // Any other text, including null, passes through unchanged.
            if (emailAddess == "0") { emailAddess = ""; }
            if (CacheParms == null)
            {
                // Order in this array is the contract for the rest of the method: values are
                // assigned by index and the status is read from index 30. Adding, removing or
                // reordering an entry means shifting every index after it. There are 30 inputs (0
                // to 29), followed by the @STATUS output as the 31st entry.
                CacheParms=new SqlParameter[]{
						Database.MakeInParameter("@EmpName",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@FatherName",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@EmpCode",SqlDbType.NVarChar,10),
						Database.MakeInParameter("@pwd",SqlDbType.NVarChar,25),
						Database.MakeInParameter("@CardNo",SqlDbType.NVarChar,25),
						Database.MakeInParameter("@CompanyId",SqlDbType.Int,4),

						Database.MakeInParameter("@DeptId",SqlDbType.Int,4),
						Database.MakeInParameter("@DesigId",SqlDbType.Int,4),
						Database.MakeInParameter("@BranchId",SqlDbType.Int,4),
						Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
						
						Database.MakeInParameter("@DateofJoin",SqlDbType.SmallDateTime,4),
						Database.MakeInParameter("@ShiftId",SqlDbType.Int,4),
						Database.MakeInParameter("@ShiftType",SqlDbType.NVarChar,10),
						Database.MakeInParameter("@ShiftPatternId",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@SuperiourName",SqlDbType.Int,4),
						Database.MakeInParameter("@IsAutoShift", SqlDbType.Bit,1),
						
						Database.MakeInParameter("@Auto_Shifts",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
						Database.MakeInParameter("@SecondOffDayType",SqlDbType.NVarChar,15),
						Database.MakeInParameter("@SecondOffDay",SqlDbType.Char,15),
						Database.MakeInParameter("@HalfDayShiftId",SqlDbType.Int,4),
						Database.MakeInParameter("@SecondWeekOffDays",SqlDbType.NVarChar,20),
						
						Database.MakeInParameter("@ShiftRemaindays",SqlDbType.Int,4),
						Database.MakeInParameter("@CDays",SqlDbType.Int,4),
						Database.MakeInParameter("@ShiftStartDate",SqlDbType.SmallDateTime,4),
						Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
						Database.MakeInParameter("@HalfDayShiftCode",SqlDbType.Char,3),
						Database.MakeInParameter("@By_User",SqlDbType.Int,4),
                        Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
                        Database.MakeInParameter("@BSalary",SqlDbType.NVarChar,50),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Stores the array under the same key used in the lookup above, so the two strings
                // must stay identical or the array is rebuilt on every call.
                Database.CacheParameters("Insert_mst_employee", CacheParms);
            }


            // Slot 0 is @EmpName and slot 29 is @BSalary, in construction order; slot 30 is the
            // output and is never given a value here.
            CacheParms[0].Value = EmpName;
            CacheParms[1].Value = FatherName;
            CacheParms[2].Value = EmpCode;
            CacheParms[3].Value = pwd;
            CacheParms[4].Value = CardNo;
            CacheParms[5].Value = CompanyId;

            CacheParms[6].Value = DeptId;
            CacheParms[7].Value = DesigId;
            CacheParms[8].Value = BranchId;
            CacheParms[9].Value = OTimePoliceId;

            // DateofJoin travels as text on a SmallDateTime parameter, so the string must be
            // convertible to a date when the command runs; ShiftStartDate at slot 24 follows the
            // same rule.
            CacheParms[10].Value = DateofJoin;
            CacheParms[11].Value = ShiftId;
            CacheParms[12].Value = ShiftType;
            CacheParms[13].Value = ShiftPatternId;
            CacheParms[14].Value = SuperiourName;
            CacheParms[15].Value = IsAutoShift;

            CacheParms[16].Value = Auto_Shifts;
            CacheParms[17].Value = FirstOffDay;
            CacheParms[18].Value = SecondOffDayType;
            CacheParms[19].Value = SecondOffDay;
            CacheParms[20].Value = HalfDayShiftId;
            CacheParms[21].Value = SecondWeekOffDays;

            CacheParms[22].Value = ShiftRemaindays;
            CacheParms[23].Value = CDays;
            CacheParms[24].Value = ShiftStartDate;
            CacheParms[25].Value = ShiftCode;
            CacheParms[26].Value = HalfDayShiftCode;
            // Slot 27 carries the creating user in this layout; the update method puts the
            // employee id in the same position.
            CacheParms[27].Value = By_User;
            CacheParms[28].Value = emailAddess;
            CacheParms[29].Value = "0";

            try
            {
                // Session["con"] must be set before this call. If it is missing, ToString on the
                // null entry throws NullReferenceException before any database work, and this
                // handler does not catch it.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_mst_employee", CacheParms);
                // The output is read only after execution and converted through its string form.
                // If the procedure sets @STATUS to 17, this returns 17. A DBNull output becomes an
                // empty string, so int.Parse throws FormatException, which is not a SqlException
                // and reaches the caller unwrapped.
                return int.Parse(CacheParms[30].Value.ToString());
            }
            catch (SqlException e)
            {
                // This step runs for every SqlException, whatever its cause. Its own failures are
                // swallowed by the empty catch so that the original error is still the one
                // reported.
                try 
                {
                    // The ALTER text redefines Insert_Mst_Employee. Inside a transaction it sets
                    // @STATUS to -1 and inserts nothing when any row already has this EmpCode or
                    // CardNo. Otherwise it inserts the row with a single-space ImagePath and a
                    // null ReginDate and sets @STATUS to @@identity. ALTER succeeds only if a
                    // procedure with that name already exists.
                    string s = "ALTER   PROCEDURE [dbo].[Insert_Mst_Employee]"
  + "  @EmpName varchar(50),"
  + "  @FatherName varchar(50),"
  + " @EmpCode varchar(10),"
  + "   @pwd     varchar(50),"
  + "  @CardNo varchar(25),"
  + "  @CompanyId int,"
  + "   @DeptId int,"
  + "  @DesigId int,"
  + "  @BranchId int,"
  + "  @OTimePoliceId int,"
  + " @DateofJoin smalldatetime,"
  + "  @ShiftId int,"
  + "  @ShiftType varchar(10),"
  + " @ShiftPatternId varchar(50),"
  + "  @SuperiourName int,"
  + "   @IsAutoShift bit,"
  + "    @Auto_Shifts varchar(50),"
  + "    @FirstOffDay char(15),"
  + "    @SecondOffDayType varchar(5),"
  + " @SecondOffDay char(15),"
  + "  @HalfDayShiftId int,"
  + "  @SecondWeekOffDays varchar(20),"
  + " @ShiftRemaindays int,"
  + "  @CDays int,"
  + "   @ShiftStartDate smalldatetime,"
  + "  @ShiftCode char(3),"
  + " @HalfDayShiftCode char(3),"
  + "  @By_User int,"
  + "  @EmailAddress varchar(150),"
  + " @BSalary numeric(18, 0),"
  + "   @STATUS Bigint OUTPUT "
  + "   AS "
  + " SET NOCOUNT ON "
  + "  DECLARE @ErrorNo INT "
  + "   SELECT @STATUS=0 "
  + "  BEGIN TRAN btrn "
  + " IF 0<(SELECT COUNT(*) FROM  [Mst_Employee] WHERE [Empcode] =@EmpCode or Cardno=@CardNo  ) "
  + "     BEGIN "
  + "     SELECT @STATUS =-1 "
  + "    SET NOCOUNT OFF "
  + "  COMMIT TRAN btrn "
  + "  RETURN "
  + "   END "
  + "   ELSE "
  + "  BEGIN "
  + "   INSERT INTO [Mst_Employee] "
  + "  ([EmpName],[FatherName],[EmpCode],[pwd],[CardNo],[CompanyId],[DeptId],[DesigId],[BranchId],[OTimePoliceId],[DateofJoin],[ShiftId],[ShiftType],[ShiftPatternId],[SuperiourName],[IsAutoShift],[Auto_Shifts],[FirstOffDay],[SecondOffDayType],[SecondOffDay],[HalfDayShiftId],[SecondWeekOffDays],[ShiftRemaindays],[CDays],[ShiftStartDate],[ShiftCode],[HalfDayShiftCode],[ImagePath],[By_User],[ReginDate],[EmailAddress],[BSalary]) "
  + "     VALUES "
  + "     (@EmpName,@FatherName,@EmpCode,@pwd,@CardNo,@CompanyId,@DeptId,@DesigId,@BranchId,@OTimePoliceId,@DateofJoin,@ShiftId,@ShiftType,@ShiftPatternId,@SuperiourName,@IsAutoShift,@Auto_Shifts,@FirstOffDay,@SecondOffDayType,@SecondOffDay,@HalfDayShiftId,  @SecondWeekOffDays,@ShiftRemaindays,@CDays,@ShiftStartDate,@ShiftCode,@HalfDayShiftCode,' ',@By_User,null,@EmailAddress,@BSalary) "
  + "   select @STATUS =@@identity "
  + "  END "
  + "  COMMIT TRAN btrn "
  + " SET NOCOUNT OFF "
  + "  RETURN "
  + "  "
  + "   ErrorHandler: "
  + " SET NOCOUNT OFF "
  + "  SELECT @STATUS =9"
  + "  ROLLBACK TRAN btrn "
  + "  RETURN "
  + "     ";

                    // Sends the text as a plain batch over the same session connection string. The
                    // insert is not retried, so the caller must call again after the exception
                    // below.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), s);
                }
                catch (Exception)
                {
                }
                // The original SqlException is kept as the inner exception, so its number and
                // message remain available to the caller.
                throw new DatabaseException("Error in Insert_mst_employee ", e);
            }
        }
        //Updates Values Corresponding to EmpId
        public static int Updatemst_employee(string EmpName, string FatherName, string EmpCode, string pwd, string CardNo,
                    int CompanyId, int DeptId, int DesigId, int BranchId, int OTimePoliceId, string DateofJoin,
                    int ShiftId, string ShiftType, string ShiftPatternId, int SuperiourName, bool IsAutoShift, string Auto_Shifts,
                    string FirstOffDay, string SecondOffDayType, string SecondOffDay, int HalfDayShiftId, string SecondWeekOffDays,
                    int ShiftRemaindays, int CDays, string ShiftStartDate, string ShiftCode, string HalfDayShiftCode, string ImagePath, int Empid, string emailAddess,string BSalary)
        {
            // Uses its own cache key, so this layout never shares an array with the insert. It
            // rewrites every supplied field of the row chosen by Empid and returns @STATUS. Unlike
            // the insert, it makes no attempt to redefine its procedure on failure.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Update_mst_employee");
            // Same mapping as the insert: an email of exactly "0" is stored as empty.
            if (emailAddess == "0") { emailAddess = ""; }
            if (CacheParms == null)
            {
                // The layout mirrors the insert except that slot 27 is @EmpId instead of @By_User,
                // and @STATUS again sits last at index 30.
                CacheParms=new SqlParameter[]{
						Database.MakeInParameter("@EmpName",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@FatherName",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@EmpCode",SqlDbType.NVarChar,10),
						Database.MakeInParameter("@pwd",SqlDbType.NVarChar,25),
						Database.MakeInParameter("@CardNo",SqlDbType.NVarChar,25),
						Database.MakeInParameter("@CompanyId",SqlDbType.Int,4),

						Database.MakeInParameter("@DeptId",SqlDbType.Int,4),
						Database.MakeInParameter("@DesigId",SqlDbType.Int,4),
						Database.MakeInParameter("@BranchId",SqlDbType.Int,4),
						Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
						Database.MakeInParameter("@DateofJoin",SqlDbType.SmallDateTime,4),
						Database.MakeInParameter("@ShiftId",SqlDbType.Int,4),
						Database.MakeInParameter("@ShiftType",SqlDbType.NVarChar,10),
						Database.MakeInParameter("@ShiftPatternId",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@SuperiourName",SqlDbType.Int,4),
						Database.MakeInParameter("@IsAutoShift",SqlDbType.Bit,1),
						
						Database.MakeInParameter("@Auto_Shifts",SqlDbType.NVarChar,50),
						Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
						Database.MakeInParameter("@SecondOffDayType",SqlDbType.NVarChar,15),
						Database.MakeInParameter("@SecondOffDay",SqlDbType.Char,15),
						Database.MakeInParameter("@HalfDayShiftId",SqlDbType.Int,4),
						Database.MakeInParameter("@SecondWeekOffDays",SqlDbType.NVarChar,20),
						Database.MakeInParameter("@ShiftRemaindays",SqlDbType.Int,4),
						Database.MakeInParameter("@CDays",SqlDbType.Int,4),
						Database.MakeInParameter("@ShiftStartDate",SqlDbType.SmallDateTime,4),
						Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
						Database.MakeInParameter("@HalfDayShiftCode",SqlDbType.Char,3),
						Database.MakeInParameter("@EmpId",SqlDbType.Int,4),
                        Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
						Database.MakeInParameter("@BSalary",SqlDbType.NVarChar,50),

						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Update_mst_employee", CacheParms);
            }


            CacheParms[0].Value = EmpName;
            CacheParms[1].Value = FatherName;
            CacheParms[2].Value = EmpCode;
            CacheParms[3].Value = pwd;
            CacheParms[4].Value = CardNo;
            CacheParms[5].Value = CompanyId;
            CacheParms[6].Value = DeptId;
            CacheParms[7].Value = DesigId;
            CacheParms[8].Value = BranchId;
            CacheParms[9].Value = OTimePoliceId;
            CacheParms[10].Value = DateofJoin;
            CacheParms[11].Value = ShiftId;
            CacheParms[12].Value = ShiftType;
            CacheParms[13].Value = ShiftPatternId;
            CacheParms[14].Value = SuperiourName;
            CacheParms[15].Value = IsAutoShift;
            CacheParms[16].Value = Auto_Shifts;
            CacheParms[17].Value = FirstOffDay;
            CacheParms[18].Value = SecondOffDayType;
            CacheParms[19].Value = SecondOffDay;
            CacheParms[20].Value = HalfDayShiftId;
            CacheParms[21].Value = SecondWeekOffDays;
            CacheParms[22].Value = ShiftRemaindays;
            CacheParms[23].Value = CDays;
            CacheParms[24].Value = ShiftStartDate;
            CacheParms[25].Value = ShiftCode;
            CacheParms[26].Value = HalfDayShiftCode;
            // Empid fills slot 27, the @EmpId parameter that tells the procedure which row to
            // change.
            CacheParms[27].Value = Empid;
            CacheParms[28].Value = emailAddess;
            CacheParms[29].Value = "0";


            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_mst_employee", CacheParms);
                // The meaning of the returned number is decided by the procedure. As in the
                // insert, a DBNull output makes int.Parse throw FormatException outside the
                // handler.
                return int.Parse(CacheParms[30].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_mst_employee ", e);
            }
        }
        //To Get All Table Rows from Employe Data
        public static DataTable Selectmst_employeeAll()
        {
            // No parameters are needed, so null is passed instead of an array and no cache lookup
            // is made.
            try
            {


                // The columns and row order of the returned table are whatever
                // Select_mst_employee_All produces.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_mst_employee_All ", e);
            }
        }

        /// <summary>
        /// Stores an image path for one employee. It returns nothing, so the caller cannot tell
        /// from this call whether any row matched.
        /// </summary>
        public static void Update_Emp_Photo(int empid, string imgpath)
        {
            SqlParameter[] CacheParms = Database.GetCacheParameter("Update_Emp_Photo");

            if (CacheParms == null)
            {


                // The trailing comma inside the initializer is allowed by C# and adds no element,
                // so the array holds exactly two parameters.
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@Empid",SqlDbType.Int,4),
						Database.MakeInParameter("@imgpath",SqlDbType.NVarChar,200),};

                Database.CacheParameters("Update_Emp_Photo", CacheParms);
            }

            CacheParms[0].Value = empid;
            // The path is sent on a parameter declared with size 200.
            CacheParms[1].Value = imgpath;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Emp_Photo", CacheParms);

            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Emp_Photo ", e);
            }
        }

        // Search emp records
        public static DataTable Select_mst_employee_All_Search(string empname, string desc)
        {
            // Passes a name and a department filter to the search procedure; how partial or empty
            // values match is decided by that procedure.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Select_mst_employee_All_Search");
            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{										
						Database.MakeInParameter("@empname",SqlDbType.NVarChar,50),
                        Database.MakeInParameter("@deptname",SqlDbType.NVarChar,50)};
                Database.CacheParameters("Select_mst_employee_All_Search", CacheParms);
            }
            CacheParms[0].Value = empname;
            // The second argument, named desc here, is sent as @deptname.
            CacheParms[1].Value = desc;
            try
            {
                // Unlike the list and all-rows reads, this one sends the cached array because the
                // procedure takes two inputs.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_All_Search", CacheParms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_mst_employee_All_Search ", e);
            }
        }
        //To Get Some useful column from Employe Data
        public static DataTable Selectmst_employeeList()
        {
            // A lighter read than Selectmst_employeeAll that takes no arguments, so null is passed
            // for the parameter array; the column set comes from Select_mst_employee_List.
            try
            {


                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_mst_employee_List ", e);
            }
        }
        //To Get Rows  Values Corresponding to EmpId
        public static DataTable Selectmst_employee(int EmpId)
        {
            // Fetches the row for one employee id as a DataTable; callers pick the row out of the
            // returned table themselves.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Select_mst_employee");

            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@EmpId",SqlDbType.Int,4)};
                Database.CacheParameters("Select_mst_employee", CacheParms);
            }

            // The id is the only input, at slot 0.
            CacheParms[0].Value = EmpId;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_mst_employee", CacheParms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_mst_employee ", e);
            }
        }
        //Delete Values corresponding to EmpId
        public static int Deletemst_employee(decimal EmpId)
        {
            // Unlike the select and update methods, the id is taken as decimal and sent on a
            // Decimal parameter. An int id from a caller converts to decimal implicitly in C#.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Delete_mst_employee");

            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@EmpId",SqlDbType.Decimal,9),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Delete_mst_employee", CacheParms);
            }

            CacheParms[0].Value = EmpId;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_mst_employee", CacheParms);
                // The status output sits at index 1, directly after the single input.
                return int.Parse(CacheParms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_mst_employee ", e);
            }
        }
        #endregion



        #region Master_CorpPolicy
        //For CorpPolice

        public static int UpdateMst_CorpPolicy(decimal DuplidatePunchMin, decimal MaxEarlyComming, decimal MaxLateGoing, decimal MinPresentForWO, Boolean AWAasAAA, int OTFormula, int WorkHrCalc, bool Showpay,
                                bool chkpunch, bool SalCalMode)
        {
            // Rewrites the corporate attendance policy values and returns @STATUS. No id is sent,
            // so the procedure decides which row or rows change.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Update_Mst_CorpPolicy");

            if (CacheParms == null)
            {
                // Two arguments go to parameters with different names: Showpay fills @ShowPayroll
                // and chkpunch fills @absentonsinglePunch. The ten inputs occupy slots 0 to 9 and
                // the output sits at slot 10.
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@DuplidatePunchMin",SqlDbType.Decimal,5),
						Database.MakeInParameter("@MaxEarlyComming",SqlDbType.Decimal,5),
						Database.MakeInParameter("@MaxLateGoing",SqlDbType.Decimal,5),
						Database.MakeInParameter("@MinPresentForWO",SqlDbType.Decimal,5),
						Database.MakeInParameter("@AWAasAAA",SqlDbType.Bit,1),
						Database.MakeInParameter("@OTFormula",SqlDbType.Int,4),
						Database.MakeInParameter("@WorkHrCalc",SqlDbType.Int,4),
						Database.MakeInParameter("@ShowPayroll",SqlDbType.Bit,1),
                        Database.MakeInParameter("@absentonsinglePunch",SqlDbType.Bit,1),
                        Database.MakeInParameter("@SalCalMode",SqlDbType.Bit,1),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Update_Mst_CorpPolicy", CacheParms);
            }


            CacheParms[0].Value = DuplidatePunchMin;
            CacheParms[1].Value = MaxEarlyComming;
            CacheParms[2].Value = MaxLateGoing;
            CacheParms[3].Value = MinPresentForWO;
            CacheParms[4].Value = AWAasAAA;
            CacheParms[5].Value = OTFormula;
            CacheParms[6].Value = WorkHrCalc;
            CacheParms[7].Value = Showpay;
            CacheParms[8].Value = chkpunch;
            // SalCalMode is a bool carried on a Bit parameter; how true or false changes salary
            // handling is decided outside this method.
            CacheParms[9].Value = SalCalMode;


            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_CorpPolicy", CacheParms);
                // Reads @STATUS from slot 10; the conversion goes through its string form, as in
                // the employee methods.
                return int.Parse(CacheParms[10].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_CorpPolicy ", e);
            }
        }
        //To Get All Table Rows from CorpPolicy Data
        public static DataTable SelectMst_CorpPolicyAll()
        {
            // Returns every policy row from Select_Mst_CorpPolicy_All with no parameters; callers
            // choose which row to use.
            try
            {


                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_CorpPolicy_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_CorpPolicy_All ", e);
            }
        }


        #endregion

        #region Master_EmpOfficeTime

        // EMP OFFICE TIME INSERT/UPDATE,DELETE
        public static int InsertMst_EmpOfficeTime(string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal DayMaxworkHour, decimal PresentDuration, decimal HalfDayWorkHour,
            decimal HalfDayAbsentHour, bool RoundClock, bool TimeLoss, bool HalfDay, bool ShortLeave, bool OverStay, bool OverTime, decimal OTRate, int RequiredPunch, decimal SinglePunchValue, int By_User)
        {
            // Creates an office-time policy and returns @STATUS. The layout has 17 inputs, at
            // slots 0 to 16, with the output at slot 17.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Insert_Mst_EmpOfficeTime");
            if (CacheParms == null)
            {
                // RequiredPunch is an int in C# but is declared SmallInt here, so its value must
                // fit in the range -32,768 to 32,767.
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@OfficeTimePolicyName",SqlDbType.NVarChar,40),
						Database.MakeInParameter("@LateHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@EarlyHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@DayMaxworkHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@PresentDuration",SqlDbType.Decimal,5),
						Database.MakeInParameter("@HalfDayWorkHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@HalfDayAbsentHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@RoundClock",SqlDbType.Bit,1),
						Database.MakeInParameter("@TimeLoss",SqlDbType.Bit,1),
						Database.MakeInParameter("@HalfDay",SqlDbType.Bit,1),
						Database.MakeInParameter("@ShortLeave",SqlDbType.Bit,1),
						Database.MakeInParameter("@OverStay",SqlDbType.Bit,1),
						Database.MakeInParameter("@OverTime",SqlDbType.Bit,1),
						Database.MakeInParameter("@OTRate",SqlDbType.Decimal,5),
						Database.MakeInParameter("@RequiredPunch",SqlDbType.SmallInt,2),
						Database.MakeInParameter("@SinglePunchValue",SqlDbType.Decimal,5),
						Database.MakeInParameter("@By_User",SqlDbType.Int,4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Insert_Mst_EmpOfficeTime", CacheParms);
            }


            // Slots follow construction order: the policy name first, then the six decimal hour
            // values, then the six flags, then the rate, punch count, punch value and creating
            // user.
            CacheParms[0].Value = OfficeTimePolicyName;
            CacheParms[1].Value = LateHour;
            CacheParms[2].Value = EarlyHour;
            CacheParms[3].Value = DayMaxworkHour;
            CacheParms[4].Value = PresentDuration;
            CacheParms[5].Value = HalfDayWorkHour;
            CacheParms[6].Value = HalfDayAbsentHour;
            CacheParms[7].Value = RoundClock;
            CacheParms[8].Value = TimeLoss;
            CacheParms[9].Value = HalfDay;
            CacheParms[10].Value = ShortLeave;
            CacheParms[11].Value = OverStay;
            CacheParms[12].Value = OverTime;
            CacheParms[13].Value = OTRate;
            CacheParms[14].Value = RequiredPunch;
            CacheParms[15].Value = SinglePunchValue;
            CacheParms[16].Value = By_User;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_EmpOfficeTime", CacheParms);
                // The output is read from slot 17, the last entry in this layout.
                return int.Parse(CacheParms[17].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Insert_Mst_EmpOfficeTime ", e);
            }
        }
        //Updates Values Corresponding to OTimePoliceId
        public static int UpdateMst_EmpOfficeTime(string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal DayMaxworkHour, decimal PresentDuration, decimal HalfDayWorkHour,
            decimal HalfDayAbsentHour, bool RoundClock, bool TimeLoss, bool HalfDay, bool ShortLeave, bool OverStay, bool OverTime, decimal OTRate, int RequiredPunch, decimal SinglePunchValue,
            int By_User, int OTimePoliceId)
        {
            // Uses the same layout as the insert with @OTimePoliceId appended at slot 17, which
            // moves @STATUS to slot 18. Both methods must be kept aligned if a field is added.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Update_Mst_EmpOfficeTime");

            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@OfficeTimePolicyName",SqlDbType.NVarChar,40),
						Database.MakeInParameter("@LateHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@EarlyHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@DayMaxworkHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@PresentDuration",SqlDbType.Decimal,5),
						Database.MakeInParameter("@HalfDayWorkHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@HalfDayAbsentHour",SqlDbType.Decimal,5),
						Database.MakeInParameter("@RoundClock",SqlDbType.Bit,1),
						Database.MakeInParameter("@TimeLoss",SqlDbType.Bit,1),
						Database.MakeInParameter("@HalfDay",SqlDbType.Bit,1),
						Database.MakeInParameter("@ShortLeave",SqlDbType.Bit,1),
						Database.MakeInParameter("@OverStay",SqlDbType.Bit,1),
						Database.MakeInParameter("@OverTime",SqlDbType.Bit,1),
						Database.MakeInParameter("@OTRate",SqlDbType.Decimal,5),
						Database.MakeInParameter("@RequiredPunch",SqlDbType.SmallInt,2),
						Database.MakeInParameter("@SinglePunchValue",SqlDbType.Decimal,5),
						Database.MakeInParameter("@By_User",SqlDbType.Int,4),
						Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Update_Mst_EmpOfficeTime", CacheParms);
            }


            CacheParms[0].Value = OfficeTimePolicyName;
            CacheParms[1].Value = LateHour;
            CacheParms[2].Value = EarlyHour;
            CacheParms[3].Value = DayMaxworkHour;
            CacheParms[4].Value = PresentDuration;
            CacheParms[5].Value = HalfDayWorkHour;
            CacheParms[6].Value = HalfDayAbsentHour;
            CacheParms[7].Value = RoundClock;
            CacheParms[8].Value = TimeLoss;
            CacheParms[9].Value = HalfDay;
            CacheParms[10].Value = ShortLeave;
            CacheParms[11].Value = OverStay;
            CacheParms[12].Value = OverTime;
            CacheParms[13].Value = OTRate;
            CacheParms[14].Value = RequiredPunch;
            CacheParms[15].Value = SinglePunchValue;
            CacheParms[16].Value = By_User;
            // The policy id sits after By_User rather than first, so it must stay at slot 17 to
            // match the construction above.
            CacheParms[17].Value = OTimePoliceId;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_EmpOfficeTime", CacheParms);
                // Reads from slot 18, not 17 as in the insert, because this layout has the extra
                // id parameter.
                return int.Parse(CacheParms[18].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Update_Mst_EmpOfficeTime ", e);
            }
        }
        //To Get Rows  Values Corresponding to OTimePoliceId
        public static DataTable SelectMst_EmpOfficeTime(int OTimePoliceId)
        {
            // Fetches the rows for one office-time policy id; the id is the only input, at slot 0.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Select_Mst_EmpOfficeTime");

            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4)};
                Database.CacheParameters("Select_Mst_EmpOfficeTime", CacheParms);
            }

            CacheParms[0].Value = OTimePoliceId;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime", CacheParms);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Select_Mst_EmpOfficeTime ", e);
            }
        }
        //Delete Values corresponding to OTimePoliceId
        public static int DeleteMst_EmpOfficeTime(int OTimePoliceId)
        {
            // Deletes by policy id and returns @STATUS from slot 1. Whether a policy still
            // referenced by employees can be removed is left to the procedure.
            SqlParameter[] CacheParms = Database.GetCacheParameter("Delete_Mst_EmpOfficeTime");

            if (CacheParms == null)
            {
                CacheParms = new SqlParameter[]{
						Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                Database.CacheParameters("Delete_Mst_EmpOfficeTime", CacheParms);
            }

            CacheParms[0].Value = OTimePoliceId;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_EmpOfficeTime", CacheParms);
                return int.Parse(CacheParms[1].Value.ToString());
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in Delete_Mst_EmpOfficeTime ", e);
            }
        }
        //To Get All Table Rows from Mst_EmpOfficeTime Data
        public static DataTable SelectMst_EmpOfficeTimeAll()
        {
            // Returns all office-time policy rows with no parameters.
            try
            {


                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_All ", e);
            }
        }
        /// <summary>
        /// A list variant of the all-rows read that takes no arguments; its column set comes from
        /// Select_Mst_EmpOfficeTime_List, and failures are wrapped in the same way.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTimeList()
        {
            try
            {


                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmpOfficeTime_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_List ", e);
            }
        }

        #endregion



    }
}
