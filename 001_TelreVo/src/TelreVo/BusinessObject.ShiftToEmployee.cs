/*
 * Wraps stored procedures for shift master records, user accounts, employee login and employee
 * creation, plus several lookup lists. Each method returns either a DataTable or an integer read
 * from an @STATUS output parameter. Every parameterized method follows one pattern: fetch the
 * SqlParameter array cached under the procedure name, or build and cache it on first use, then
 * overwrite each slot's Value by position, execute, and read any output slot. The cached array is
 * reused across calls, so each assignment's index must match the order in which the array was
 * first built, and adding a parameter means changing both places. Connection strings come either
 * from a constr argument or from the current ASP.NET session's "con" entry.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TelreVo
{
    public partial class BusinessObject
    {
        public static int InsertMst_Shift(string ShiftCode, string ShiftName, decimal StartTime, decimal EndTime, decimal ShiftDuration, decimal Break1Begun, decimal Break1End, decimal Break1Duration, decimal Break2Begun, decimal Break2End, decimal Break2Duration, int By_User, string constr)
        {
            // Cached arrays are keyed by procedure name. A null result means nothing is stored
            // under that key yet, so the first call builds the array and later calls reuse it.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_Shift");
            if (parameters == null)
            {
                // Thirteen slots: twelve inputs in the order the Value assignments below rely on,
                // then the @STATUS output at index 12.
                parameters = new SqlParameter[] { Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10), Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25), Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5), Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5), Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5), Database.MakeInParameter("@By_User", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                // From here on, every later call gets this same array back and only its values
                // change, so this order is the contract for the index-based assignments.
                Database.CacheParameters("Insert_Mst_Shift", parameters);
            }

            // Writes are positional: slot 0 is @ShiftCode and slot 11 is @By_User. A value put at
            // the wrong index would be sent under another parameter's name.
            parameters[0].Value = ShiftCode;
            parameters[1].Value = ShiftName;
            parameters[2].Value = StartTime;
            parameters[3].Value = EndTime;
            parameters[4].Value = ShiftDuration;
            parameters[5].Value = Break1Begun;
            parameters[6].Value = Break1End;
            parameters[7].Value = Break1Duration;
            parameters[8].Value = Break2Begun;
            parameters[9].Value = Break2End;
            parameters[10].Value = Break2Duration;
            parameters[11].Value = By_User;

            // Only SqlException is translated. Other exceptions, including a FormatException from
            // parsing the status, reach the caller unchanged.
            try
            {
                Database.ExecuteNonQuery(constr, "Insert_Mst_Shift", parameters);
                // The output value is turned into text and parsed, so a status of 1 comes back as
                // the int 1. A status that is not numeric text makes int.Parse throw.
                return int.Parse(parameters[12].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                // Wraps the provider error with the procedure name so callers can tell which call
                // failed, while the inner exception keeps the SQL details.
                throw new DatabaseException("Error in Insert_Mst_Shift ", sqlErrExc);
            }
        }

        public static int UpdateMst_Shift(string ShiftCode, string ShiftName, decimal StartTime, decimal EndTime, decimal ShiftDuration, decimal Break1Begun, decimal Break1End, decimal Break1Duration, decimal Break2Begun, decimal Break2End, decimal Break2Duration, int By_User, int ShiftId, string constr)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Update_Mst_Shift");
            if (parameters == null)
            {
                // Fourteen slots. @ShiftId sits after @By_User, so its index is 12 and the
                // output's index is 13.
                parameters = new SqlParameter[] { Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10), Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25), Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5), Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5), Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5), Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5), Database.MakeInParameter("@By_User", SqlDbType.Int, 4), Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                Database.CacheParameters("Update_Mst_Shift", parameters);
            }

            parameters[0].Value = ShiftCode;
            parameters[1].Value = ShiftName;
            parameters[2].Value = StartTime;
            parameters[3].Value = EndTime;
            parameters[4].Value = ShiftDuration;
            parameters[5].Value = Break1Begun;
            parameters[6].Value = Break1End;
            parameters[7].Value = Break1Duration;
            parameters[8].Value = Break2Begun;
            parameters[9].Value = Break2End;
            parameters[10].Value = Break2Duration;
            parameters[11].Value = By_User;
            parameters[12].Value = ShiftId;

            try
            {
                Database.ExecuteNonQuery(constr, "Update_Mst_Shift", parameters);
                // Reads index 13, the @STATUS slot; reading index 12 would return the ShiftId just
                // sent.
                return int.Parse(parameters[13].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Update_Mst_Shift ", sqlErrExc);
            }
        }

        /// <summary>
        /// Returns the rows Select_Mst_Shift_All produces, with no parameters. The connection
        /// string comes from the current HTTP session's "con" entry, so this works only inside a
        /// request whose session holds that entry. With no HttpContext or no "con" value, a
        /// NullReferenceException is raised, which the SqlException handler does not catch.
        /// </summary>
        public static DataTable SelectMst_ShiftAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_All ", e);
            }
        }

        /// <summary>
        /// Same no-parameter pattern as SelectMst_ShiftAll, against Select_Mst_Shift_List. Which
        /// rows and columns come back depends on that procedure.
        /// </summary>
        public static DataTable SelectMst_ShiftList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List ", e);
            }
        }

        /// <summary>
        /// Calls Select_Mst_Shift_List1, a separate procedure from Select_Mst_Shift_List, with the
        /// same session connection and no parameters.
        /// </summary>
        public static DataTable SelectMst_ShiftList1()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift_List1", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_Shift_List1 ", e);
            }
        }

        /// <summary>
        /// Fetches the rows Select_Mst_Shift returns for one ShiftId. The row count is not checked,
        /// so callers must handle an empty table.
        /// </summary>
        public static DataTable SelectMst_Shift(int ShiftId)
        {
            // Uses its own cache key with a single input slot, so it never shares an array with
            // the shift insert or update.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_Shift");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Mst_Shift", parameters);
            }

            // The cached array is shared between calls, so this value is overwritten on each call
            // before the procedure runs.
            parameters[0].Value = ShiftId;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Shift", parameters);
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Select_Mst_Shift ", sqlErrExc);
            }
        }

        public static int DeleteMst_Shift(int ShiftId)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Mst_Shift");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                Database.CacheParameters("Delete_Mst_Shift", parameters);
            }

            parameters[0].Value = ShiftId;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Shift", parameters);
                return int.Parse(parameters[1].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Delete_Mst_Shift ", sqlErrExc);
            }
        }
        /// <summary>
        /// Lookup list loaded with no parameters from the session connection, following the same
        /// session rules as SelectMst_ShiftAll.
        /// </summary>
        public static DataTable Select_ShifttypeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_ShifttypeList", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_List ", e);
            }
        }
        /// <summary>
        /// Same no-parameter lookup pattern, against Select_IIWOtypeList.
        /// </summary>
        public static DataTable Select_IIWOtypeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_IIWOtypeList", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_IIWOtypeList ", e);
            }
        }
        /// <summary>
        /// Weekday names lookup. Select_weekdaysList below is a separate procedure with the same
        /// calling pattern.
        /// </summary>
        public static DataTable Select_weekdayNamesList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_weekdayNamesList", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_weekdayNamesList ", e);
            }
        }
        /// <summary>
        /// Loads Select_weekdaysList from the session connection with no parameters.
        /// </summary>
        public static DataTable Select_weekdaysList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_weekdaysList", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_weekdaysList ", e);
            }
        }

        public static int InsertMst_User(string User_Login_Id, string User_Name, string User_Password, int Parent_User_Id, bool User_Enabled, string email, string Mobile, string per, string branchper, string companyper)
        {
            // The null check sits on the same line as the lookup but works as it does elsewhere:
            // the eleven-slot array is built and cached only when nothing is stored under
            // Insert_Mst_User.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_User"); if (parameters == null)
            {
                // Ten inputs, then @STATUS at index 10. @User_Enabled is a Bit, so the bool is
                // sent as 0 or 1.
                parameters = new SqlParameter[] { Database.MakeInParameter("@User_Login_Id", SqlDbType.NVarChar, 25), Database.MakeInParameter("@User_Name", SqlDbType.NVarChar, 50), Database.MakeInParameter("@User_Password", SqlDbType.NVarChar, 25), Database.MakeInParameter("@Parent_User_Id", SqlDbType.Int, 4), Database.MakeInParameter("@User_Enabled", SqlDbType.Bit, 1), Database.MakeInParameter("@email", SqlDbType.NVarChar, 50), Database.MakeInParameter("@Mobile", SqlDbType.NVarChar, 50), Database.MakeInParameter("@per", SqlDbType.NVarChar, 8000), Database.MakeInParameter("@branchper", SqlDbType.NVarChar, 8000), Database.MakeInParameter("@companyper", SqlDbType.NVarChar, 8000), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                Database.CacheParameters("Insert_Mst_User", parameters);
            }

            parameters[0].Value = User_Login_Id;
            parameters[1].Value = User_Name;
            parameters[2].Value = User_Password;
            parameters[3].Value = Parent_User_Id;
            parameters[4].Value = User_Enabled;
            parameters[5].Value = email;
            parameters[6].Value = Mobile;
            parameters[7].Value = per;
            parameters[8].Value = branchper;
            parameters[9].Value = companyper;


            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_User", parameters);
                // Index 10 is the output slot, built last in the array above.
                return int.Parse(parameters[10].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Insert_Mst_User ", sqlErrExc);
            }
        }

        public static int UpdateMst_User(string User_Login_Id, string User_Name, string User_Password, int Parent_User_Id, bool User_Enabled, string email, string Mobile, string On_Date, int User_Id, string per, string branch_per, string companyper)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Update_Mst_User");
            if (parameters == null)
            {
                // The companyper argument is sent under the name @company_per here, while the
                // insert uses @companyper. Each name must match the parameter the corresponding
                // procedure declares.
                parameters = new SqlParameter[] { Database.MakeInParameter("@User_Login_Id", SqlDbType.NVarChar, 25), Database.MakeInParameter("@User_Name", SqlDbType.NVarChar, 50), Database.MakeInParameter("@User_Password", SqlDbType.NVarChar, 25), Database.MakeInParameter("@Parent_User_Id", SqlDbType.Int, 4), Database.MakeInParameter("@User_Enabled", SqlDbType.Bit, 1), Database.MakeInParameter("@email", SqlDbType.NVarChar, 50), Database.MakeInParameter("@Mobile", SqlDbType.NVarChar, 50), Database.MakeInParameter("@On_Date", SqlDbType.DateTime, 4), Database.MakeInParameter("@User_Id", SqlDbType.Int, 4), Database.MakeInParameter("@per", SqlDbType.NVarChar, 8000), Database.MakeInParameter("@branch_per", SqlDbType.NVarChar, 8000), Database.MakeInParameter("@company_per", SqlDbType.NVarChar, 8000), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                Database.CacheParameters("Update_Mst_User", parameters);
            }

            parameters[0].Value = User_Login_Id;
            parameters[1].Value = User_Name;
            parameters[2].Value = User_Password;
            parameters[3].Value = Parent_User_Id;
            parameters[4].Value = User_Enabled;
            parameters[5].Value = email;
            parameters[6].Value = Mobile;
            // On_Date arrives as a string but the slot is typed DateTime. The provider converts it
            // when the command runs, so the text must be a date it can parse.
            parameters[7].Value = On_Date;
            parameters[8].Value = User_Id;
            parameters[9].Value = per;
            parameters[10].Value = branch_per;
            parameters[11].Value = companyper;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_User", parameters);
                // Reads @STATUS from index 12, the last slot of the thirteen.
                return int.Parse(parameters[12].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Update_Mst_User ", sqlErrExc);
            }
        }

        /// <summary>
        /// Returns every row Select_Mst_User_All produces, using the session connection.
        /// </summary>
        public static DataTable SelectMst_UserAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_User_All", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_All ", e);
            }
        }

        /// <summary>
        /// Calls Select_Mst_User_List, a separate procedure from the one above, with no parameters.
        /// </summary>
        public static DataTable SelectMst_UserList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_User_List", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_List ", e);
            }
        }

        /// <summary>
        /// Single-user lookup by User_Id, with its own one-slot cached array.
        /// </summary>
        public static DataTable SelectMst_User(int User_Id)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_User");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@User_Id", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Mst_User", parameters);
            }

            parameters[0].Value = User_Id;

            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_User", parameters);
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Select_Mst_User ", sqlErrExc);
            }
        }

        public static int DeleteMst_User(int User_Id)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Mst_User");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@User_Id", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) };
                Database.CacheParameters("Delete_Mst_User", parameters);
            }

            parameters[0].Value = User_Id;

            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_User", parameters);
                return int.Parse(parameters[1].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Delete_Mst_User ", sqlErrExc);
            }
        }
        // For login

        public static DataTable login_For_EmployeeAndroid(String Empid, String pwd, String constr)
        {
            // This login check takes its connection string as an argument instead of reading the
            // session, so it can run without an ASP.NET session. It shares the cache key
            // login_For_Employee with login_For_Employee below. Both build an identical two-slot
            // array, so whichever runs first creates it and the other reuses it. Any change to the
            // layout must be made in both methods.
            SqlParameter[] parameters = Database.GetCacheParameter("login_For_Employee");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@Empid", SqlDbType.NVarChar, 20), Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25) };
                Database.CacheParameters("login_For_Employee", parameters);
            }

            parameters[0].Value = Empid;
            parameters[1].Value = pwd;


            try
            {
                // There is no output parameter. The result is whatever rows the procedure returns
                // for the id and password, and the method does not inspect them, so an empty table
                // is passed back as is.
                return Database.ExecuteDataTable(constr, "login_For_Employee", parameters);
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in login_For_Employee ", sqlErrExc);
            }
        }
        /// <summary>
        /// Session-based counterpart of login_For_EmployeeAndroid. It is identical except that the
        /// connection string comes from Session["con"].
        /// </summary>
        public static DataTable login_For_Employee(String Empid, String pwd)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("login_For_Employee");
            if (parameters == null)
            {
                parameters = new SqlParameter[] { Database.MakeInParameter("@Empid", SqlDbType.NVarChar, 20), Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25) };
                Database.CacheParameters("login_For_Employee", parameters);
            }

            parameters[0].Value = Empid;
            parameters[1].Value = pwd;


            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "login_For_Employee", parameters);
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in login_For_Employee ", sqlErrExc);
            }
        }

        public static int Insertmst_employeeandroid(string EmpName, string FatherName, string EmpCode, string pwd, string CardNo, int CompanyId, int DeptId, int DesigId, int BranchId, int OTimePoliceId, string DateofJoin, int ShiftId, string ShiftType, string ShiftPatternId, int SuperiourName, bool IsAutoShift, string Auto_Shifts, string FirstOffDay, string SecondOffDayType, string SecondOffDay, int HalfDayShiftId, string SecondWeekOffDays, int ShiftRemaindays, int CDays, string ShiftStartDate, string ShiftCode, string HalfDayShiftCode, string ImagePath, int By_User,string emailAddess, string BSalary, string constr)
        {
            // A value of "0" for the email is treated as no email and sent as an empty string. Any
            // other value, including null, passes through unchanged.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_mst_employee");
            if (parameters == null)
            {
                // Thirty inputs followed by @STATUS at index 30. DateofJoin and ShiftStartDate are
                // strings bound to SmallDateTime slots and are converted when the command runs.
                // ShiftCode and HalfDayShiftCode go to Char slots of size 3.
                parameters = new SqlParameter[] { 
                    Database.MakeInParameter("@EmpName", SqlDbType.NVarChar, 50), 
                    Database.MakeInParameter("@FatherName", SqlDbType.NVarChar, 50), 
                    Database.MakeInParameter("@EmpCode", SqlDbType.NVarChar, 10), 
                    Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25), 
                    Database.MakeInParameter("@CardNo", SqlDbType.NVarChar, 10), 
                    Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@DeptId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@DesigId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@BranchId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@DateofJoin", SqlDbType.SmallDateTime, 4), 
                    Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@ShiftType", SqlDbType.NVarChar, 10), 
                    Database.MakeInParameter("@ShiftPatternId", SqlDbType.NVarChar, 50), 
                    Database.MakeInParameter("@SuperiourName", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@IsAutoShift", SqlDbType.Bit, 1), 
                    Database.MakeInParameter("@Auto_Shifts", SqlDbType.NVarChar, 50), 
                    Database.MakeInParameter("@FirstOffDay", SqlDbType.Char, 15), 
                    Database.MakeInParameter("@SecondOffDayType", SqlDbType.NVarChar, 15), 
                    Database.MakeInParameter("@SecondOffDay", SqlDbType.Char, 15), 
                    Database.MakeInParameter("@HalfDayShiftId", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@SecondWeekOffDays", SqlDbType.NVarChar, 20), 
                    Database.MakeInParameter("@ShiftRemaindays", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@CDays", SqlDbType.Int, 4), 
                    Database.MakeInParameter("@ShiftStartDate", SqlDbType.SmallDateTime, 4), 
                    Database.MakeInParameter("@ShiftCode", SqlDbType.Char, 3), 
                    Database.MakeInParameter("@HalfDayShiftCode", SqlDbType.Char, 3), 
                    Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
                    Database.MakeInParameter("@EmailAddress", SqlDbType.NVarChar, 150),
                    Database.MakeInParameter("@BSalary", SqlDbType.NVarChar, 50), 
                    Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4) 
                };
                Database.CacheParameters("Insert_mst_employee", parameters);
            }

            // Each index matches the slot order above: EmpName is 0, By_User is 27 and the email
            // is 28.
            parameters[0].Value = EmpName;
            parameters[1].Value = FatherName;
            parameters[2].Value = EmpCode;
            parameters[3].Value = pwd;
            parameters[4].Value = CardNo;
            parameters[5].Value = CompanyId;
            parameters[6].Value = DeptId;
            parameters[7].Value = DesigId;
            parameters[8].Value = BranchId;
            parameters[9].Value = OTimePoliceId;
            parameters[10].Value = DateofJoin;
            parameters[11].Value = ShiftId;
            parameters[12].Value = ShiftType;
            parameters[13].Value = ShiftPatternId;
            parameters[14].Value = SuperiourName;
            parameters[15].Value = IsAutoShift;
            parameters[16].Value = Auto_Shifts;
            parameters[17].Value = FirstOffDay;
            parameters[18].Value = SecondOffDayType;
            parameters[19].Value = SecondOffDay;
            parameters[20].Value = HalfDayShiftId;
            parameters[21].Value = SecondWeekOffDays;
            parameters[22].Value = ShiftRemaindays;
            parameters[23].Value = CDays;
            parameters[24].Value = ShiftStartDate;
            parameters[25].Value = ShiftCode;
            parameters[26].Value = HalfDayShiftCode;
            parameters[27].Value = By_User;
            parameters[28].Value = emailAddess;
            parameters[29].Value = "0";

            try
            {
                // Runs on the supplied constr. The email slot at index 28 already holds the value
                // normalised by the check at the top.
                Database.ExecuteNonQuery(constr, "Insert_mst_employee", parameters);
                // Index 30 is @STATUS; it is parsed the same way as in the other inserts.
                return int.Parse(parameters[30].Value.ToString());
            }
            catch (SqlException sqlErrExc)
            {
                throw new DatabaseException("Error in Insert_mst_employee ", sqlErrExc);
            }
        }
    }
}
