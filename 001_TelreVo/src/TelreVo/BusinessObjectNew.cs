/*
 * Wraps stored procedures for user sign-up and one-time-password login, and for add, change,
 * remove and read operations on companies, departments, designations, office-time policies, shifts
 * and employees, plus one helper that turns a fixed-layout string into a DateTime. Every
 * parameterised call follows one path: ask Database for a parameter array cached under the
 * procedure name, build one and register it with CacheParameters if null comes back, fill the
 * inputs by position, run the procedure, then read the @STATUS output from the array's last slot.
 * The Select methods return the DataTable from ExecuteDataTable, and the All, List and List1 reads
 * send null instead of parameters. SqlException is wrapped in DatabaseException naming the
 * procedure, while other exceptions pass up unchanged. The two User_info methods connect through
 * Database._WF_APPLICATION; all the others use the caller's constr.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TelreVo
{
    /// <summary>
    /// Declares no fields, so the only state carried between calls is whatever Database keeps
    /// through CacheParameters.
    /// </summary>
    public class BusinessObjectNew
    {
        #region Constructor

        /// <summary>
        /// Empty constructor; every member is static, so an instance adds nothing and no setup call
        /// is needed before using them.
        /// </summary>
        public BusinessObjectNew()
        {
        }

        #endregion Constructor


        /// <summary>
        /// Reorders a fixed-position string before parsing. Characters 0-1 become the month, 3-4
        /// the day and 6-9 the year, and they are rejoined as day/month/year. Positions 2 and 5 are
        /// skipped whatever they hold, so any separator works. Input of the shape MM-DD-YYYY
        /// becomes the text DD/MM/YYYY. A string shorter than ten characters makes Substring throw
        /// ArgumentOutOfRangeException, and null throws NullReferenceException before any parsing.
        /// </summary>
        public static DateTime formatChardate(string mdate)
        {

            string mm, dd, yy;
            // This initial value is never returned as is: TryParse assigns its out argument on
            // success and on failure.
            DateTime myDate = new DateTime();
            // Roles come from positions only: the slice at 3..4 is treated as the day even though
            // it follows the month in the input.
            dd = mdate.Substring(3, 2);
            mm = mdate.Substring(0, 2);
            yy = mdate.Substring(6, 4);

            // TryParse reads the rebuilt text with the current culture, so whether the first
            // number is taken as day or month depends on the thread's culture settings. When
            // parsing fails, myDate is set to DateTime.MinValue and returned without an exception,
            // because the bool result is ignored.
            DateTime.TryParse(dd + "/" + mm + "/" + yy, out myDate);
            return myDate;
        }



        #region User_info Methods

        /// <summary>
        /// Inserting Data into User_info's Table
        /// </summary>
        /// <returns>Returns Status</returns>

        public static string Insert_User_info(string Mobile, int freesub_employee, int freesub_month)
        {
            // Sends a mobile number and two free-subscription integers to Insert_User_info and
            // returns the procedure's @STATUS text. A null result from the cache lookup means no
            // array is stored under this name yet.
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_User_info");

            if (_cacheParams == null)
            {
                // The order of this array fixes every index used below: 0 Mobile, 1
                // freesub_employee, 2 freesub_month, 3 the @STATUS output. Inserting or moving an
                // entry means renumbering every assignment and the status read.
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Mobile",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@freesub_employee",SqlDbType.Int,5),
			Database.MakeInParameter("@freesub_month",SqlDbType.Int,5), 
			Database.MakeOutParameter("@STATUS",SqlDbType.NVarChar,50)
		};

                // Registered under the same string passed to GetCacheParameter, so later lookups
                // by that name can find it. The two literals must stay identical.
                Database.CacheParameters("Insert_User_info", _cacheParams);
            }

            // Inputs are assigned on every call, whether the array came from the cache or was
            // built just now, so each run sends this call's values.
            _cacheParams[0].Value = Mobile;
            _cacheParams[1].Value = freesub_employee;
            _cacheParams[2].Value = freesub_month;


            try
            {
                // Uses the fixed Database._WF_APPLICATION connection instead of a caller-supplied
                // string, unlike the master-data methods below.
                Database.ExecuteNonQuery(Database._WF_APPLICATION, "Insert_User_info", _cacheParams);
                // @STATUS is read only after the procedure has run. It is NVarChar, so the text is
                // returned unchanged, and a DBNull output becomes an empty string through
                // ToString.
                return _cacheParams[3].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                // Only SqlException is caught. It becomes the inner exception of a
                // DatabaseException whose message names the procedure.
                throw new DatabaseException("Error in Insert_User_info ", sqlEx);
            }
        }

        /// <returns>Returns Status</returns>

        public static string loginOTP_User_info(string Mobile)
        {
            // Same cached-parameter path as Insert_User_info, but with only the mobile number in.
            // The text @STATUS comes out at index 1 on the WF application connection.
            SqlParameter[] _cacheParams = Database.GetCacheParameter("loginOTP_User_info");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Mobile",SqlDbType.NVarChar,50),
			Database.MakeOutParameter("@STATUS",SqlDbType.NVarChar,50)
		};

                Database.CacheParameters("loginOTP_User_info", _cacheParams);
            }

            _cacheParams[0].Value = Mobile;

            try
            {
                Database.ExecuteNonQuery(Database._WF_APPLICATION, "loginOTP_User_info", _cacheParams);
                // Returns the status as text without interpreting it; callers decide what each
                // value means.
                return _cacheParams[1].Value.ToString();
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in loginOTP_User_info ", sqlEx);
            }
        }

        #endregion


        #region Mst_Company Methods
        public static int InsertMst_Company(string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_Mst_Company");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@CompanyName",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@Description",SqlDbType.NVarChar,150),
			Database.MakeInParameter("@Address",SqlDbType.NVarChar,250),
			Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@EmailId",SqlDbType.NVarChar,50), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_Mst_Company", _cacheParams);
            }

            _cacheParams[0].Value = CompanyName;
            _cacheParams[1].Value = Description;
            _cacheParams[2].Value = Address;
            _cacheParams[3].Value = PhoneNo;
            _cacheParams[4].Value = EmailId;

            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_Company", _cacheParams);
                // The output is turned into text and parsed. A DBNull status gives an empty
                // string, so int.Parse throws FormatException, which this catch does not wrap.
                return int.Parse(_cacheParams[5].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_Mst_Company ", sqlEx);
            }
        }

        /// <summary>
        /// Same inputs as InsertMst_Company plus CompanyId at index 5 to pick the row. The status
        /// moves to index 6, so the read below must track the array length.
        /// </summary>
        public static int UpdateMst_Company(string CompanyName, string Description, string Address, string PhoneNo, string EmailId, int CompanyId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_Mst_Company");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@CompanyName",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@Description",SqlDbType.NVarChar,150),
			Database.MakeInParameter("@Address",SqlDbType.NVarChar,250),
			Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@EmailId",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@CompanyId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_Mst_Company", _cacheParams);
            }

            _cacheParams[0].Value = CompanyName;
            _cacheParams[1].Value = Description;
            _cacheParams[2].Value = Address;
            _cacheParams[3].Value = PhoneNo;
            _cacheParams[4].Value = EmailId;
            _cacheParams[5].Value = CompanyId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_Company", _cacheParams);
                return int.Parse(_cacheParams[6].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_Mst_Company ", sqlEx);
            }
        }

        public static int DeleteMst_Company(int CompanyId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_Mst_Company");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@CompanyId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_Mst_Company", _cacheParams);
            }

            _cacheParams[0].Value = CompanyId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_Company", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_Mst_Company ", sqlEx);
            }
        }

        /// <summary>
        /// Returns the DataTable that ExecuteDataTable fills from Select_Mst_Company for one
        /// CompanyId. The array has no output slot, so nothing is read back from it.
        /// </summary>
        public static DataTable SelectMst_Company(int CompanyId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Select_Mst_Company");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@CompanyId",SqlDbType.Int,4)
		};

                Database.CacheParameters("Select_Mst_Company", _cacheParams);
            }

            _cacheParams[0].Value = CompanyId;

            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Company", _cacheParams);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Select_Mst_Company ", sqlEx);
            }
        }

        /// <summary>
        /// Passes null instead of a parameter array, so nothing is looked up in or added to the
        /// cache for this procedure.
        /// </summary>
        public static DataTable SelectMst_CompanyAll(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Company_All", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Company_All ", sqlEx);
            }
        }

        /// <summary>
        /// Differs from SelectMst_CompanyAll only in the procedure name; which rows and columns
        /// each returns is decided by the procedures.
        /// </summary>
        public static DataTable SelectMst_CompanyList(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Company_List", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Company_List ", sqlEx);
            }
        }

        #endregion

        #region Department Methods
        /// <summary>
        /// Removes a department by DeptId through Delete_Mst_Department. The integer status is read
        /// from index 1 after execution.
        /// </summary>
        public static int DeleteMst_Department(int DeptId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_Mst_Department");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@DeptId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_Mst_Department", _cacheParams);
            }

            _cacheParams[0].Value = DeptId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_Department", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_Mst_Department ", sqlEx);
            }
        }

        public static int InsertMst_Department(string Dept_Name, string Dept_Description, int By_User, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_Mst_Department");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Dept_Name",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@Dept_Description",SqlDbType.NVarChar,150),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_Mst_Department", _cacheParams);
            }

            _cacheParams[0].Value = Dept_Name;
            _cacheParams[1].Value = Dept_Description;
            _cacheParams[2].Value = By_User;

            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_Department", _cacheParams);
                // Parses the Int output as text. This works for a numeric status; an empty or
                // DBNull status raises FormatException outside the catch.
                return int.Parse(_cacheParams[3].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_Mst_Department ", sqlEx);
            }
        }

        /// <summary>
        /// Reads a single department by DeptId into a DataTable. The one-slot cached array holds
        /// only the key.
        /// </summary>
        public static DataTable SelectMst_Department(int DeptId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Select_Mst_Department");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@DeptId",SqlDbType.Int,4)
		};

                Database.CacheParameters("Select_Mst_Department", _cacheParams);
            }

            _cacheParams[0].Value = DeptId;

            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Department", _cacheParams);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Select_Mst_Department ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless read of Select_Mst_Department_All; null means no array is sent or cached.
        /// </summary>
        public static DataTable SelectMst_DepartmentAll(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Department_All", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Department_All ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless read through a separate List procedure; its result shape is set by the
        /// procedure.
        /// </summary>
        public static DataTable SelectMst_DepartmentList(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Department_List", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Department_List ", sqlEx);
            }
        }

        /// <summary>
        /// Update mirrors the insert, with DeptId added at index 3 before the status. The status
        /// therefore moves to index 4.
        /// </summary>
        public static int UpdateMst_Department(string Dept_Name, string Dept_Description, int By_User, int DeptId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_Mst_Department");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Dept_Name",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@Dept_Description",SqlDbType.NVarChar,150),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4),
			Database.MakeInParameter("@DeptId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_Mst_Department", _cacheParams);
            }

            _cacheParams[0].Value = Dept_Name;
            _cacheParams[1].Value = Dept_Description;
            _cacheParams[2].Value = By_User;
            _cacheParams[3].Value = DeptId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_Department", _cacheParams);
                return int.Parse(_cacheParams[4].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_Mst_Department ", sqlEx);
            }
        }

        #endregion

        #region Designation Methods
        /// <summary>
        /// Removes a designation by DesigId and returns the procedure's integer status from slot 1.
        /// </summary>
        public static int DeleteMst_Designation(int DesigId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_Mst_Designation");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@DesigId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_Mst_Designation", _cacheParams);
            }

            _cacheParams[0].Value = DesigId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_Designation", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_Mst_Designation ", sqlEx);
            }
        }

        /// <summary>
        /// Reads one designation by DesigId. Like the other single-row reads, it returns whatever
        /// DataTable the procedure produces, including an empty one.
        /// </summary>
        public static DataTable SelectMst_Designation(int DesigId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Select_Mst_Designation");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@DesigId",SqlDbType.Int,4)
		};

                Database.CacheParameters("Select_Mst_Designation", _cacheParams);
            }

            _cacheParams[0].Value = DesigId;

            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Designation", _cacheParams);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Select_Mst_Designation ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless read; null is handed to ExecuteDataTable in place of an array.
        /// </summary>
        public static DataTable SelectMst_DesignationAll(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Designation_All", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Designation_All ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless List variant for designations, using a different procedure from the All
        /// read.
        /// </summary>
        public static DataTable SelectMst_DesignationList(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Designation_List", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Designation_List ", sqlEx);
            }
        }

        /// <summary>
        /// Designation names and descriptions are declared at 50 and 100 characters, shorter than
        /// the department fields. DesigId sits at index 3 and the status at index 4.
        /// </summary>
        public static int UpdateMst_Designation(string Desig_Name, string Desig_Description, int By_User, int DesigId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_Mst_Designation");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Desig_Name",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@Desig_Description",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4),
			Database.MakeInParameter("@DesigId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_Mst_Designation", _cacheParams);
            }

            _cacheParams[0].Value = Desig_Name;
            _cacheParams[1].Value = Desig_Description;
            _cacheParams[2].Value = By_User;
            _cacheParams[3].Value = DesigId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_Designation", _cacheParams);
                return int.Parse(_cacheParams[4].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_Mst_Designation ", sqlEx);
            }
        }

        public static int InsertMst_Designation(string Desig_Name, string Desig_Description, int By_User, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_Mst_Designation");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@Desig_Name",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@Desig_Description",SqlDbType.NVarChar,100),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_Mst_Designation", _cacheParams);
            }

            _cacheParams[0].Value = Desig_Name;
            _cacheParams[1].Value = Desig_Description;
            _cacheParams[2].Value = By_User;

            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_Designation", _cacheParams);
                return int.Parse(_cacheParams[3].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_Mst_Designation ", sqlEx);
            }
        }

        #endregion

        #region EmpOfficeTime Methods

        /// <summary>
        /// Adds an office-time policy: a name at index 0, then five decimal hour or punch values at
        /// 1-5 and the acting user at 6. The integer status is read from index 7.
        /// </summary>
        public static int InsertMst_EmpOfficeTime(string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal HalfDayWorkHour, decimal HalfDayAbsentHour, decimal SinglePunchValue, int By_User, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_Mst_EmpOfficeTime");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@OfficeTimePolicyName",SqlDbType.NVarChar,40),
			Database.MakeInParameter("@LateHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@EarlyHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@HalfDayWorkHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@HalfDayAbsentHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@SinglePunchValue",SqlDbType.Decimal,5),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_Mst_EmpOfficeTime", _cacheParams);
            }

            // Decimals are assigned straight from the method arguments. Their declared size in the
            // array is 5, and any precision handling is left to MakeInParameter and the server.
            _cacheParams[0].Value = OfficeTimePolicyName;
            _cacheParams[1].Value = LateHour;
            _cacheParams[2].Value = EarlyHour;
            _cacheParams[3].Value = HalfDayWorkHour;
            _cacheParams[4].Value = HalfDayAbsentHour;
            _cacheParams[5].Value = SinglePunchValue;
            _cacheParams[6].Value = By_User;

            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_EmpOfficeTime", _cacheParams);
                return int.Parse(_cacheParams[7].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_Mst_EmpOfficeTime ", sqlEx);
            }
        }

        /// <summary>
        /// Update variant of the office-time policy. OTimePoliceId at index 7 selects the row, and
        /// the status moves to index 8.
        /// </summary>
        public static int UpdateMst_EmpOfficeTime(string OfficeTimePolicyName, decimal LateHour, decimal EarlyHour, decimal HalfDayWorkHour, decimal HalfDayAbsentHour, decimal SinglePunchValue, int By_User, int OTimePoliceId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_Mst_EmpOfficeTime");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@OfficeTimePolicyName",SqlDbType.NVarChar,40),
			Database.MakeInParameter("@LateHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@EarlyHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@HalfDayWorkHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@HalfDayAbsentHour",SqlDbType.Decimal,5),
			Database.MakeInParameter("@SinglePunchValue",SqlDbType.Decimal,5),
			Database.MakeInParameter("@By_User",SqlDbType.Int,4),
			Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_Mst_EmpOfficeTime", _cacheParams);
            }

            _cacheParams[0].Value = OfficeTimePolicyName;
            _cacheParams[1].Value = LateHour;
            _cacheParams[2].Value = EarlyHour;
            _cacheParams[3].Value = HalfDayWorkHour;
            _cacheParams[4].Value = HalfDayAbsentHour;
            _cacheParams[5].Value = SinglePunchValue;
            _cacheParams[6].Value = By_User;
            _cacheParams[7].Value = OTimePoliceId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_EmpOfficeTime", _cacheParams);
                return int.Parse(_cacheParams[8].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_Mst_EmpOfficeTime ", sqlEx);
            }
        }

        /// <summary>
        /// Reads one office-time policy by OTimePoliceId into a DataTable.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTime(int OTimePoliceId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Select_Mst_EmpOfficeTime");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4)
		};

                Database.CacheParameters("Select_Mst_EmpOfficeTime", _cacheParams);
            }

            _cacheParams[0].Value = OTimePoliceId;

            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_EmpOfficeTime", _cacheParams);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Select_Mst_EmpOfficeTime ", sqlEx);
            }
        }

        public static int DeleteMst_EmpOfficeTime(int OTimePoliceId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_Mst_EmpOfficeTime");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_Mst_EmpOfficeTime", _cacheParams);
            }

            _cacheParams[0].Value = OTimePoliceId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_EmpOfficeTime", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_Mst_EmpOfficeTime ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless read of all office-time policies through Select_Mst_EmpOfficeTime_All.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTimeAll(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_EmpOfficeTime_All", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_All ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless List read of office-time policies through its own procedure.
        /// </summary>
        public static DataTable SelectMst_EmpOfficeTimeList(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_EmpOfficeTime_List", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_EmpOfficeTime_List ", sqlEx);
            }
        }

        #endregion

        #region Shift Methods

        public static int InsertMst_Shift(string ShiftCode, string ShiftName, decimal StartTime, decimal EndTime, decimal ShiftDuration, decimal Break1Begun, decimal Break1End, decimal Break1Duration, decimal Break2Begun, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_Mst_Shift");

            if (_cacheParams == null)
            {
                // ShiftCode is declared NVarChar 10 here, while the employee methods declare their
                // ShiftCode parameter as Char 3.
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@ShiftCode",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@ShiftName",SqlDbType.NVarChar,25),
			Database.MakeInParameter("@StartTime",SqlDbType.Decimal,5),
			Database.MakeInParameter("@EndTime",SqlDbType.Decimal,5),
			Database.MakeInParameter("@ShiftDuration",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1Begun",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1End",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1Duration",SqlDbType.Decimal,5),
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_Mst_Shift", _cacheParams);
            }

            _cacheParams[0].Value = ShiftCode;
            _cacheParams[1].Value = ShiftName;
            _cacheParams[2].Value = StartTime;
            _cacheParams[3].Value = EndTime;
            _cacheParams[4].Value = ShiftDuration;
            _cacheParams[5].Value = Break1Begun;
            _cacheParams[6].Value = Break1End;
            _cacheParams[7].Value = Break1Duration;


            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_Shift", _cacheParams);
                return int.Parse(_cacheParams[8].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_Mst_Shift ", sqlEx);
            }
        }

        /// <summary>
        /// Same layout as InsertMst_Shift with ShiftId added at index 8 as the row key. The status
        /// moves to index 9.
        /// </summary>
        public static int UpdateMst_Shift(string ShiftCode, string ShiftName, decimal StartTime, decimal EndTime, decimal ShiftDuration, decimal Break1Begun, decimal Break1End, decimal Break1Duration, int ShiftId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_Mst_Shift");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@ShiftCode",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@ShiftName",SqlDbType.NVarChar,25),
			Database.MakeInParameter("@StartTime",SqlDbType.Decimal,5),
			Database.MakeInParameter("@EndTime",SqlDbType.Decimal,5),
			Database.MakeInParameter("@ShiftDuration",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1Begun",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1End",SqlDbType.Decimal,5),
			Database.MakeInParameter("@Break1Duration",SqlDbType.Decimal,5),
			Database.MakeInParameter("@ShiftId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_Mst_Shift", _cacheParams);
            }

            _cacheParams[0].Value = ShiftCode;
            _cacheParams[1].Value = ShiftName;
            _cacheParams[2].Value = StartTime;
            _cacheParams[3].Value = EndTime;
            _cacheParams[4].Value = ShiftDuration;
            _cacheParams[5].Value = Break1Begun;
            _cacheParams[6].Value = Break1End;
            _cacheParams[7].Value = Break1Duration;
            _cacheParams[8].Value = ShiftId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_Shift", _cacheParams);
                return int.Parse(_cacheParams[9].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_Mst_Shift ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless read of all shifts; null is passed for the parameters.
        /// </summary>
        public static DataTable SelectMst_ShiftAll(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Shift_All", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_All ", sqlEx);
            }
        }

        /// <summary>
        /// Parameterless List read of shifts.
        /// </summary>
        public static DataTable SelectMst_ShiftList(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Shift_List", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List ", sqlEx);
            }
        }

        /// <summary>
        /// A further parameterless list read through Select_Mst_Shift_List1, a procedure separate
        /// from Select_Mst_Shift_List.
        /// </summary>
        public static DataTable SelectMst_ShiftList1(string constr)
        {
            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Shift_List1", null);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List1 ", sqlEx);
            }
        }

        /// <summary>
        /// Reads one shift by ShiftId; the cached array holds only that key.
        /// </summary>
        public static DataTable SelectMst_Shift(int ShiftId,string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Select_Mst_Shift");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@ShiftId",SqlDbType.Int,4)
		};

                Database.CacheParameters("Select_Mst_Shift", _cacheParams);
            }

            _cacheParams[0].Value = ShiftId;

            try
            {
                return Database.ExecuteDataTable(constr, "Select_Mst_Shift", _cacheParams);
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Select_Mst_Shift ", sqlEx);
            }
        }

        public static int DeleteMst_Shift(int ShiftId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_Mst_Shift");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@ShiftId",SqlDbType.Int,4), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_Mst_Shift", _cacheParams);
            }

            _cacheParams[0].Value = ShiftId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_Mst_Shift", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_Mst_Shift ", sqlEx);
            }
        }

        #endregion

        #region mst_employee Methods
        public static int Insertmst_employee(string EmpName, string FatherName, string EmpCode, string pwd, string CardNo, int CompanyId, int DeptId, int DesigId, string DateofJoin, int ShiftId, string FirstOffDay, string ShiftCode, string emailAddess, string constr, string OTimePoliceId,string Phoneno)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Insert_mst_employee");

            // An email argument of exactly "0" is replaced by an empty string before it is stored
            // in the parameter; any other value, including null, is passed unchanged.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }
            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@EmpName",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@FatherName",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@EmpCode",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@pwd",SqlDbType.NVarChar,25),
			Database.MakeInParameter("@CardNo",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@CompanyId",SqlDbType.Int,4),
			Database.MakeInParameter("@DeptId",SqlDbType.Int,4),
			Database.MakeInParameter("@DesigId",SqlDbType.Int,4),
			Database.MakeInParameter("@DateofJoin",SqlDbType.SmallDateTime,4),
			Database.MakeInParameter("@ShiftId",SqlDbType.Int,4),
			Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
			Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
            Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
            Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
            Database.MakeInParameter("@Phoneno",SqlDbType.NVarChar,150),
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Insert_mst_employee", _cacheParams);
            }

            _cacheParams[0].Value = EmpName;
            _cacheParams[1].Value = FatherName;
            _cacheParams[2].Value = EmpCode;
            _cacheParams[3].Value = pwd;
            _cacheParams[4].Value = CardNo;
            _cacheParams[5].Value = CompanyId;
            _cacheParams[6].Value = DeptId;
            _cacheParams[7].Value = DesigId;
            // DateofJoin is handed over as the caller's string, although the parameter is declared
            // SmallDateTime.
            _cacheParams[8].Value = DateofJoin;
            _cacheParams[9].Value = ShiftId;
            _cacheParams[10].Value = FirstOffDay;
            _cacheParams[11].Value = ShiftCode;
            _cacheParams[12].Value = emailAddess;
            // OTimePoliceId arrives as a string, although its parameter is declared Int.
            _cacheParams[13].Value = OTimePoliceId;
            _cacheParams[14].Value = Phoneno;

            try
            {
                Database.ExecuteNonQuery(constr, "Insert_mst_employee", _cacheParams);
                // The status sits in the sixteenth slot. Adding an input to the array without
                // moving this index would read an input value instead of the output.
                return int.Parse(_cacheParams[15].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Insert_mst_employee ", sqlEx);
            }
        }

        public static int Updatemst_employee(string EmpName, string FatherName, string EmpCode, string pwd, string CardNo, int CompanyId, int DeptId, int DesigId, string DateofJoin, int ShiftId, string FirstOffDay, string ShiftCode,string emailAddess, int Empid, string constr, string OTimePoliceId,string Phoneno)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Update_mst_employee");

            // The same "0"-to-empty email rule as the insert, applied before the parameter array
            // is filled.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }
            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@EmpName",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@FatherName",SqlDbType.NVarChar,50),
			Database.MakeInParameter("@EmpCode",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@pwd",SqlDbType.NVarChar,25),
			Database.MakeInParameter("@CardNo",SqlDbType.NVarChar,10),
			Database.MakeInParameter("@CompanyId",SqlDbType.Int,4),
			Database.MakeInParameter("@DeptId",SqlDbType.Int,4),
			Database.MakeInParameter("@DesigId",SqlDbType.Int,4),
			Database.MakeInParameter("@DateofJoin",SqlDbType.SmallDateTime,4),
			Database.MakeInParameter("@ShiftId",SqlDbType.Int,4),
			Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
			Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
            Database.MakeInParameter("@EmpId",SqlDbType.Int,4),
            Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
            Database.MakeInParameter("@OTimePoliceId",SqlDbType.Int,4),
            Database.MakeInParameter("@Phoneno",SqlDbType.NVarChar,150),
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Update_mst_employee", _cacheParams);
            }

            _cacheParams[0].Value = EmpName;
            _cacheParams[1].Value = FatherName;
            _cacheParams[2].Value = EmpCode;
            _cacheParams[3].Value = pwd;
            _cacheParams[4].Value = CardNo;
            _cacheParams[5].Value = CompanyId;
            _cacheParams[6].Value = DeptId;
            _cacheParams[7].Value = DesigId;
            _cacheParams[8].Value = DateofJoin;
            _cacheParams[9].Value = ShiftId;
            _cacheParams[10].Value = FirstOffDay;
            _cacheParams[11].Value = ShiftCode;
            // Index 12 holds the employee key here, while in Insertmst_employee index 12 holds the
            // email, because the two arrays are laid out differently.
            _cacheParams[12].Value = Empid;
            _cacheParams[13].Value = emailAddess;
            _cacheParams[14].Value = OTimePoliceId;
            _cacheParams[15].Value = Phoneno;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_mst_employee", _cacheParams);
                return int.Parse(_cacheParams[16].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Update_mst_employee ", sqlEx);
            }
        }

        /// <summary>
        /// Deletes an employee by an id passed as decimal and declared Decimal with size 9, unlike
        /// the Int keys used elsewhere. The integer status comes back at index 1.
        /// </summary>
        public static int Deletemst_employee(decimal EmpId, string constr)
        {
            SqlParameter[] _cacheParams = Database.GetCacheParameter("Delete_mst_employee");

            if (_cacheParams == null)
            {
                _cacheParams = new SqlParameter[]{
			Database.MakeInParameter("@EmpId",SqlDbType.Decimal,9), 
			Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
		};

                Database.CacheParameters("Delete_mst_employee", _cacheParams);
            }

            _cacheParams[0].Value = EmpId;

            try
            {
                Database.ExecuteNonQuery(constr, "Delete_mst_employee", _cacheParams);
                return int.Parse(_cacheParams[1].Value.ToString());
            }
            catch (SqlException sqlEx)
            {
                throw new DatabaseException("Error in Delete_mst_employee ", sqlEx);
            }
        }
        #endregion

    }
}
