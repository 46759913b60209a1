/*
 * Runs stored procedures for shift, user and employee records. Each method asks Database for a
 * parameter array cached under the procedure's name, and on a miss builds that array and caches
 * it. It then fills the inputs by position, runs the procedure, and returns either a DataTable or
 * the integer read back from a trailing @STATUS output. Methods without a connection-string
 * argument read it from the current HTTP session's "con" entry; the variants that take con or
 * constr use the caller's string. Some methods share one cache name, and any SqlException is
 * rethrown as a DatabaseException naming the procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace TelreVo
{
    public partial class ERP_BusinessObject
    {
        #region mst_hrmshiftmanager
        /// <summary>
        /// Inserts a shift record into the database.  
        /// </summary>
        /// <returns>Status Code.</returns>
        /// 		
        public static int InsertMst_Shift1(String ShiftCode, String ShiftName, Decimal StartTime, Decimal EndTime, Decimal ShiftDuration, Decimal Break1Begun, Decimal Break1End, Decimal Break1Duration, Decimal Break2Begun, Decimal Break2End, Decimal Break2Duration, int By_User, String con)
        {
            // Looks up the definitions cached under "Insert_Mst_Shift", the same name
            // InsertMst_Shift uses. Whichever of the two methods builds the array first supplies
            // the definitions that both then use.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_Shift");

            // Null means nothing is cached yet under this name, so the array is built here and
            // stored. Later calls skip this block.
            if (parameters == null)
            {
                // The order of this array is a contract with the index assignments below:
                // positions 0 to 11 are inputs and position 12 is the @STATUS output read after
                // execution. Inserting a parameter anywhere but just before @STATUS shifts every
                // later index.
                parameters = new SqlParameter[] { 
				   Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10),
                   Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Caches the array under the procedure name so later calls to either shift insert
                // method find it instead of building a new one.
                Database.CacheParameters("Insert_Mst_Shift", parameters);
            }

            // Every input position from 0 to 11 is assigned on each call, so nothing from an
            // earlier call decides what the procedure receives.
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

            // Only SqlException is translated here. Other exceptions, such as a failure converting
            // the status below, reach the caller unchanged.
            try
            {


                // Runs Insert_Mst_Shift on the connection string passed in as con. The outcome
                // comes back through the @STATUS output parameter rather than as rows.
                Database.ExecuteNonQuery(con, "Insert_Mst_Shift", parameters);

                // Converts the output through its string form. For example, an output value of 1
                // becomes "1" and then the int 1. If @STATUS comes back null, the ToString or the
                // parse throws, and that exception is not wrapped.
                return int.Parse(parameters[12].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Rethrows as DatabaseException with a message naming the procedure and the
                // SqlException passed along.
                throw new DatabaseException("Error in Insert_Mst_Shift ", ex);

            }

        }

        /// <summary>
        /// Takes the same steps as InsertMst_Shift1, with the connection string in constr. Both
        /// methods share the "Insert_Mst_Shift" cache entry, so their array definitions must stay
        /// identical for the index assignments to line up.
        /// </summary>
        public static int InsertMst_Shift(String ShiftCode, String ShiftName, Decimal StartTime, Decimal EndTime, Decimal ShiftDuration, Decimal Break1Begun, Decimal Break1End, Decimal Break1Duration, Decimal Break2Begun, Decimal Break2End, Decimal Break2Duration, int By_User, String constr)
        {
            // Reads the entry InsertMst_Shift1 may already have cached. A miss builds the array
            // here instead.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_Shift");

            if (parameters == null)
            {
                // Thirteen entries: twelve inputs in the same order as the method's arguments,
                // then @STATUS at index 12.
                parameters = new SqlParameter[] { 
				   Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10),
                   Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Stores the array for later calls to either shift insert method.
                Database.CacheParameters("Insert_Mst_Shift", parameters);
            }

            // Positions 0 to 11 are all assigned before execution. Index 12 is left to the
            // procedure.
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

            try
            {


                // The procedure writes its status into the @STATUS output.
                Database.ExecuteNonQuery(constr, "Insert_Mst_Shift", parameters);

                // Index 12 is @STATUS. For example, an output of 0 yields 0. A null output makes
                // the conversion throw outside the catch below.
                return int.Parse(parameters[12].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Same wrapping and message as InsertMst_Shift1, so the message alone doesn't show
                // which of the two methods failed.
                throw new DatabaseException("Error in Insert_Mst_Shift ", ex);

            }

        }

        /// <summary>
        /// Updates the specified shift record in the database.  
        /// </summary>
        public static int UpdateMst_Shift(String ShiftCode, String ShiftName, Decimal StartTime, Decimal EndTime, Decimal ShiftDuration, Decimal Break1Begun, Decimal Break1End, Decimal Break1Duration, Decimal Break2Begun, Decimal Break2End, Decimal Break2Duration, int By_User, int ShiftId, String constr)
        {
            // Update_Mst_Shift has its own cache entry, separate from the insert's, so its array
            // can differ in length.
            SqlParameter[] parameters = Database.GetCacheParameter("Update_Mst_Shift");

            if (parameters == null)
            {
                // The first twelve inputs match the insert layout. @ShiftId follows at index 12,
                // which pushes @STATUS to index 13.
                parameters = new SqlParameter[]{
				   Database.MakeInParameter("@ShiftCode", SqlDbType.NVarChar, 10),
                   Database.MakeInParameter("@ShiftName", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@StartTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@EndTime", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@ShiftDuration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1End", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break1Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2Begun", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@Break2End", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Break2Duration", SqlDbType.Decimal, 5),
                   Database.MakeInParameter("@By_User",SqlDbType.Int ,4 ),
                   Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Caches the fourteen-entry array under the update procedure's name.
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
            // ShiftId goes to index 12, matching its place after @By_User in the array above.
            parameters[12].Value = ShiftId;


            try
            {


                // Runs Update_Mst_Shift with the caller's connection string.
                Database.ExecuteNonQuery(constr, "Update_Mst_Shift", parameters);

                // Reads index 13, not 12, because @ShiftId takes position 12 in this array.
                return int.Parse(parameters[13].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps failures with the update procedure's name.
                throw new DatabaseException("Error in Update_Mst_Shift ", ex);

            }

        }


        /// <summary>
        /// Selects all shifts from the database.  
        /// </summary>
        /// <returns>Shift Items.</returns>
        public static DataTable SelectMst_ShiftAll()
        {
            // Reads the connection string from session key "con". Outside a request
            // HttpContext.Current is null, and a missing key makes the indexer return null, so
            // ToString throws before any database call.
            string conn = HttpContext.Current.Session["con"].ToString();

            try
            {
                // Passes null for the parameter array because this procedure is called without
                // arguments.
                return Database.ExecuteDataTable(conn, "Select_Mst_Shift_All", null);
            }

            catch (SqlException e)
            {
   
                // Only SqlException is caught. A failure reading the session above happens before
                // the try and is not wrapped.
                throw new DatabaseException("Error in getting Select_Mst_Shift_All ", e);

            }
        }

        /// <summary>
        /// Selects all shifts from the database for combos.  
        /// </summary>
        /// <returns>Shift Items.</returns>
        public static DataTable SelectMst_ShiftList()
        {
            // Same session lookup as SelectMst_ShiftAll; this method needs an active request whose
            // session holds "con".
            string conn = HttpContext.Current.Session["con"].ToString();

            try
            {
                // Calls Select_Mst_Shift_List with no parameters and returns its result table.
                return Database.ExecuteDataTable(conn, "Select_Mst_Shift_List", null);
            }

            catch (SqlException e)
            {

                throw new DatabaseException("Error in getting Select_Mst_Shift_List ", e);

            }
        }

        /// <summary>
        /// Selects all shifts from the database for combos.  
        /// </summary>
        /// <returns>Shift Items.</returns>
        public static DataTable SelectMst_ShiftList1()
        {
            // The connection string again comes from the session, as in the other list methods.
            string conn = HttpContext.Current.Session["con"].ToString();

            try
            {
                // Differs from SelectMst_ShiftList only in the procedure it runs,
                // Select_Mst_Shift_List1.
                return Database.ExecuteDataTable(conn, "Select_Mst_Shift_List1", null);
            }

            catch (SqlException e)
            {

                // The message names Select_Mst_Shift_List1, which tells its failures apart from
                // SelectMst_ShiftList's.
                throw new DatabaseException("Error in getting Select_Mst_Shift_List1 ", e);

            }
        }
        /// <summary>
        /// Selects a shift from the database.  
        /// </summary>
        /// <returns>Shift Items.</returns>
        public static DataTable SelectMst_Shift(int ShiftId)
        {

            // Takes the connection string from the session before touching the parameter cache.
            string conn = HttpContext.Current.Session["con"].ToString();

            // A single-entry array is cached under "Select_Mst_Shift", separate from the list
            // procedures, which take no parameters.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_Shift");

            if (parameters == null)
            {
                // Only @ShiftId is defined; there is no output, since the result comes back as
                // rows.
                parameters = new SqlParameter[] { Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Mst_Shift", parameters);
            }

            // ShiftId chooses which shift's rows are returned.
            parameters[0].Value = ShiftId;

            try
            {
                // Returns whatever rows the procedure yields for that ShiftId.
                return Database.ExecuteDataTable(conn, "Select_Mst_Shift", parameters);
            }

            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in Select_Mst_Shift ", ex);
            }
        }
        #endregion


        #region mst_hrmattendancerules
        /// <summary>
        /// Deletes a shift from the database. 
        /// </summary>
        /// <returns>Status Code.</returns>
        public static int DeleteMst_Shift(int ShiftId)
        {
            // Uses the session connection string, like the other session-based methods.
            string conn = HttpContext.Current.Session["con"].ToString();

            // "Delete_Mst_Shift" has its own two-entry cache entry.
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Mst_Shift");

            if (parameters == null)
            {
                // @ShiftId at index 0 and @STATUS at index 1.
                parameters = new SqlParameter[] { 
				Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4),
                Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Delete_Mst_Shift", parameters);
            }

            // Only index 0 is assigned. Index 1 is an output.
            parameters[0].Value = ShiftId;

            try
            {
                // Runs the delete procedure, which reports its outcome through @STATUS.
                Database.ExecuteNonQuery(conn, "Delete_Mst_Shift", parameters);
                // Index 1 is @STATUS here because the array holds only @ShiftId before it. For
                // example, a status of 1 gives 1; a null status throws outside the catch.
                return int.Parse(parameters[1].Value.ToString());

            }

            catch (SqlException ex)
            {
                // Wraps the SqlException with the delete procedure's name.
                throw new DatabaseException("Error in Delete_Mst_Shift ", ex);
            }
        }

        /// <summary>
        /// Returns the rows of Select_ShifttypeList using the session connection string.
        /// </summary>
        public static DataTable Select_ShifttypeList()
        {

            // The session must hold "con", or ToString throws before the query.
            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // Called without parameters, so no array is cached for this procedure.
                return Database.ExecuteDataTable(conn, "Select_ShifttypeList", null);
            }

            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_List ", e);
            }
        }

        /// <summary>
        /// Returns the rows of Select_IIWOtypeList using the session connection string.
        /// </summary>
        public static DataTable Select_IIWOtypeList()
        {

            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // Passes null for parameters, like the other list lookups.
                return Database.ExecuteDataTable(conn, "Select_IIWOtypeList", null);
            }

            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_IIWOtypeList ", e);
            }
        }


        /// <summary>
        /// Returns the rows of Select_weekdayNamesList using the session connection string.
        /// </summary>
        public static DataTable Select_weekdayNamesList()
        {

            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // No parameters and no caching; the table is returned directly.
                return Database.ExecuteDataTable(conn, "Select_weekdayNamesList", null);
            }

            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_weekdayNamesList ", e);
            }
        }

        /// <summary>
        /// Returns the rows of Select_weekdaysList using the session connection string.
        /// </summary>
        public static DataTable Select_weekdaysList()
        {

            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // Calls the procedure without parameters.
                return Database.ExecuteDataTable(conn, "Select_weekdaysList", null);
            }

            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_weekdaysList ", e);
            }
        }

        public static int InsertMst_User(String User_Login_Id, String User_Name, String User_Password, int Parent_User_Id, Boolean User_Enabled, String email, String Mobile, String per, String branchper, String companyper)
        {
            // The connection string comes from the session, so this method needs an active
            // request.
            string conn = HttpContext.Current.Session["con"].ToString();


            // "Insert_Mst_User" has its own cache entry, used only by this method in this class.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_User");

            if (parameters == null)
            {
                // Eleven entries: ten inputs in the same order as the method's arguments, then
                // @STATUS at index 10.
                parameters = new SqlParameter[] { 
				        Database.MakeInParameter("@User_Login_Id", SqlDbType.NVarChar, 25),
                        Database.MakeInParameter("@User_Name", SqlDbType.NVarChar, 50),
                        Database.MakeInParameter("@User_Password", SqlDbType.NVarChar, 25),
                        Database.MakeInParameter("@Parent_User_Id", SqlDbType.Int, 4),
                        Database.MakeInParameter("@User_Enabled",SqlDbType.Bit, 1),
                        Database.MakeInParameter("@email", SqlDbType.NVarChar, 50),
                        Database.MakeInParameter("@Mobile", SqlDbType.NVarChar, 50),
                        Database.MakeInParameter("@per", SqlDbType.NVarChar, 8000),
                        Database.MakeInParameter("@branchper", SqlDbType.NVarChar, 8000),
						Database.MakeInParameter("@companyper", SqlDbType.NVarChar, 8000),
						Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Stores the array for later user inserts.
                Database.CacheParameters("Insert_Mst_User", parameters);
            }

            parameters[0].Value = User_Login_Id;
            parameters[1].Value = User_Name;
            parameters[2].Value = User_Password;
            parameters[3].Value = Parent_User_Id;
            // The Boolean is bound to a Bit parameter.
            parameters[4].Value = User_Enabled;
            parameters[5].Value = email;
            parameters[6].Value = Mobile;
            // The three permission strings go to NVarChar parameters defined with size 8000.
            parameters[7].Value = per;
            parameters[8].Value = branchper;
            parameters[9].Value = companyper;

            try
            {


                // Runs the insert, which reports its outcome through @STATUS.
                Database.ExecuteNonQuery(conn, "Insert_Mst_User", parameters);

                // Index 10 is @STATUS. For example, an output of 2 gives 2. A null output makes
                // the conversion throw without being wrapped.
                return int.Parse(parameters[10].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in Insert_Mst_User ", ex);

            }

        }


        /// <summary>
        /// Updates the specified user record in the database.  
        /// </summary>
        public static int UpdateMst_User(String User_Login_Id, String User_Name, String User_Password, int Parent_User_Id, Boolean User_Enabled, String email, String Mobile, String On_Date, int User_Id, string per, string branch_per, string companyper)
        {
            // The session supplies the connection string, as in InsertMst_User.
            string conn = HttpContext.Current.Session["con"].ToString();


            // The update has its own cache entry, distinct from the user insert's.
            SqlParameter[] parameters = Database.GetCacheParameter("Update_Mst_User");

            if (parameters == null)
            {
                // Thirteen entries. @On_Date and @User_Id follow @Mobile, so the three permission
                // strings take indices 9 to 11 and @STATUS sits at 12.
                parameters = new SqlParameter[]{
				   Database.MakeInParameter("@User_Login_Id", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@User_Name", SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@User_Password", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@Parent_User_Id", SqlDbType.Int, 4),
                   Database.MakeInParameter("@User_Enabled",SqlDbType.Bit, 1),
                   Database.MakeInParameter("@email", SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@Mobile", SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@On_Date", SqlDbType.DateTime, 4),
                   Database.MakeInParameter("@User_Id", SqlDbType.Int, 4),
                   Database.MakeInParameter("@per", SqlDbType.NVarChar, 8000),
                   Database.MakeInParameter("@branch_per", SqlDbType.NVarChar, 8000),
                   Database.MakeInParameter("@company_per", SqlDbType.NVarChar, 8000),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Caches the thirteen-entry update array.
                Database.CacheParameters("Update_Mst_User", parameters);
            }

            parameters[0].Value = User_Login_Id;
            parameters[1].Value = User_Name;
            parameters[2].Value = User_Password;
            parameters[3].Value = Parent_User_Id;
            parameters[4].Value = User_Enabled;
            parameters[5].Value = email;
            parameters[6].Value = Mobile;
            // On_Date is a string bound to a DateTime parameter, so its text must be convertible
            // to a date when the command runs.
            parameters[7].Value = On_Date;
            // User_Id, at index 8, chooses the user row the procedure updates.
            parameters[8].Value = User_Id;
            parameters[9].Value = per;
            parameters[10].Value = branch_per;
            // The companyper argument feeds the parameter declared as @company_per.
            parameters[11].Value = companyper;
            try
            {


                // Runs Update_Mst_User with the session connection string.
                Database.ExecuteNonQuery(conn, "Update_Mst_User", parameters);

                // Index 12 is @STATUS, after the twelve inputs.
                return int.Parse(parameters[12].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps the SqlException with the update procedure's name.
                throw new DatabaseException("Error in Update_Mst_User ", ex);

            }

        }

        /// <summary>
        /// Selects all user from the database.  
        /// </summary>
        /// <returns>MST_User Items.</returns>
        public static DataTable SelectMst_UserAll()
        {

            // Reads the connection string from the session before querying.
            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // Calls Select_Mst_User_All without parameters and returns its table.
                return Database.ExecuteDataTable(conn, "Select_Mst_User_All", null);
            }

            catch (SqlException e)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in getting Select_Mst_User_All ", e);
            }
        }


        /// <summary>
        /// Selects all users from the database for combos.  
        /// </summary>
        /// <returns>MST_User Items.</returns>
        public static DataTable SelectMst_UserList()
        {

            // Same session requirement as the other user queries.
            string conn = HttpContext.Current.Session["con"].ToString();


            try
            {
                // Calls Select_Mst_User_List without parameters.
                return Database.ExecuteDataTable(conn, "Select_Mst_User_List", null);
            }

            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_User_List ", e);
            }
        }


        /// <summary>
        /// Selects a user from the database.  
        /// </summary>
        /// <returns>MST_User Items.</returns>
        public static DataTable SelectMst_User(int User_Id)
        {

            // Reads the connection string from the session.
            string conn = HttpContext.Current.Session["con"].ToString();

            // A one-entry array is cached under "Select_Mst_User".
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_User");

            if (parameters == null)
            {
                // Only @User_Id is defined, since the result is returned as rows.
                parameters = new SqlParameter[] { Database.MakeInParameter("@User_Id", SqlDbType.Int, 4) };
                Database.CacheParameters("Select_Mst_User", parameters);
            }

            // User_Id chooses which user's rows come back.
            parameters[0].Value = User_Id;

            try
            {
                // Returns the procedure's rows for that User_Id.
                return Database.ExecuteDataTable(conn, "Select_Mst_User", parameters);
            }

            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Mst_User ", ex);
            }
        }

        #endregion

        #region mst_user

        /// <summary>
        /// Deletes user from the database. 
        /// </summary>
        /// <returns>Status Code.</returns>
        public static int DeleteMst_User(int User_Id)
        {
            // The session supplies the connection string for the delete.
            string conn = HttpContext.Current.Session["con"].ToString();

            // "Delete_Mst_User" has its own two-entry cache entry.
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Mst_User");

            if (parameters == null)
            {
                // @User_Id at index 0 and @STATUS at index 1.
                parameters = new SqlParameter[] { 
				Database.MakeInParameter("@User_Id", SqlDbType.Int, 4),
                Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Delete_Mst_User", parameters);
            }

            // Only the input is assigned. The procedure fills index 1.
            parameters[0].Value = User_Id;

            try
            {
                // Runs the delete, which reports its outcome through @STATUS.
                Database.ExecuteNonQuery(conn, "Delete_Mst_User", parameters);
                // Index 1 holds @STATUS. A null value throws during conversion and is not wrapped.
                return int.Parse(parameters[1].Value.ToString());

            }

            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in Delete_Mst_User ", ex);
            }
        }
        #endregion


        #region mst_employee

        /// <summary>
        /// Checks an employee login against the database.  
        /// </summary>
        /// <returns>Employee Items.</returns>
        public static DataTable login_For_EmployeeAndroid(string Empid, string pwd,string constr)
        {
            // Shares the "login_For_Employee" cache entry with login_For_Employee. Both must
            // define the same two parameters in the same order for the assignments below to line
            // up.
            SqlParameter[] parameters = Database.GetCacheParameter("login_For_Employee");

            if (parameters == null)
            {
                // Two inputs and no output parameter; the login result is the set of rows the
                // procedure returns.
                parameters = new SqlParameter[] {
                     Database.MakeInParameter("@Empid", SqlDbType.NVarChar, 20) ,
                     Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25)};
                // Caches the two-entry array for both login methods.
                Database.CacheParameters("login_For_Employee", parameters);
            }

            // Empid goes to index 0 and pwd to index 1, matching the array order.
            parameters[0].Value = Empid;
            parameters[1].Value = pwd;

            try
            {
                // Runs on the caller's constr, so this variant needs no HTTP session. The rows are
                // returned without being inspected here.
                return Database.ExecuteDataTable(constr, "login_For_Employee", parameters);
            }

            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in login_For_Employee ", ex);
            }
        }
        /// <summary>
        /// Same login call as login_For_EmployeeAndroid, but the connection string comes from the
        /// session.
        /// </summary>
        public static DataTable login_For_Employee(string Empid, string pwd)
        {

            // The session must hold "con", or ToString throws before the query.
            string conn = HttpContext.Current.Session["con"].ToString();

            // Reads the entry that either login method may have cached.
            SqlParameter[] parameters = Database.GetCacheParameter("login_For_Employee");

            if (parameters == null)
            {
                parameters = new SqlParameter[] {
                     Database.MakeInParameter("@Empid", SqlDbType.NVarChar, 20) ,
                     Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25)};
                Database.CacheParameters("login_For_Employee", parameters);
            }

            // Both inputs are assigned on every call.
            parameters[0].Value = Empid;
            parameters[1].Value = pwd;

            try
            {
                // Returns the login procedure's rows to the caller unchanged.
                return Database.ExecuteDataTable(conn, "login_For_Employee", parameters);
            }

            catch (SqlException ex)
            {
                throw new DatabaseException("Error in login_For_Employee ", ex);
            }
        }


        /// <summary>
        /// Inserts an employee record into the database.
        /// </summary>
        /// <returns>Status Code.</returns>
        public static int Insertmst_employeeandroid(String EmpName,
                String FatherName,
                String EmpCode,
                String pwd,
                String CardNo,
                int CompanyId,
                int DeptId,
                int DesigId,
                int BranchId,
                int OTimePoliceId,
                string DateofJoin,
                int ShiftId,
                String ShiftType,
                String ShiftPatternId,
                Int32 SuperiourName,
                bool IsAutoShift,
                string Auto_Shifts,
                String FirstOffDay,
                String SecondOffDayType,
                String SecondOffDay,
                Int32 HalfDayShiftId,
                String SecondWeekOffDays,
                Int32 ShiftRemaindays,
                Int32 CDays,
                string ShiftStartDate,
                String ShiftCode,
                String HalfDayShiftCode,
                String ImagePath,
                int By_User,
                String emailAddess, string BSalary, string constr)
        {
            // Shares the "Insert_mst_employee" cache entry with Insertmst_employee. Whichever of
            // the two builds the array first supplies the definitions both then use.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_mst_employee");

            // The string "0" is treated as no email and replaced with an empty string before
            // binding. For example, emailAddess "0" reaches @EmailAddress as "", while any other
            // value is passed as given.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }

            if (parameters == null)
            {
                // Thirty-one entries: thirty inputs at indices 0 to 29, then @STATUS at index 30.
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
                   Database.MakeInParameter("@ShiftPatternId", SqlDbType.NVarChar,50),
                   Database.MakeInParameter("@SuperiourName", SqlDbType.Int, 4),
                   Database.MakeInParameter("@IsAutoShift",SqlDbType.Bit, 1),
                   Database.MakeInParameter("@Auto_Shifts",SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
                   Database.MakeInParameter("@SecondOffDayType", SqlDbType.NVarChar, 15),
                   Database.MakeInParameter("@SecondOffDay",SqlDbType.Char,15),
                   Database.MakeInParameter("@HalfDayShiftId", SqlDbType.Int,4),
                   Database.MakeInParameter("@SecondWeekOffDays",SqlDbType.NVarChar, 20),
                   Database.MakeInParameter("@ShiftRemaindays", SqlDbType.Int, 4),
                   Database.MakeInParameter("@CDays", SqlDbType.Int, 4),
                   Database.MakeInParameter("@ShiftStartDate",SqlDbType.SmallDateTime,4),
                   Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
                   Database.MakeInParameter("@HalfDayShiftCode",SqlDbType.Char,3),
                   Database.MakeInParameter("@By_User",SqlDbType.Int,4),
                   Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
                   Database.MakeInParameter("@BSalary",SqlDbType.NVarChar,50),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Caches the array for both employee insert methods.
                Database.CacheParameters("Insert_mst_employee", parameters);
            }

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
            // DateofJoin is a string bound to a SmallDateTime parameter, so its text must be
            // convertible to a date when the command runs. ShiftStartDate at index 24 is handled
            // the same way.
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
            // ShiftCode and HalfDayShiftCode go to Char parameters of size 3.
            parameters[25].Value = ShiftCode;
            parameters[26].Value = HalfDayShiftCode;
            parameters[27].Value = By_User;
            // Sends the email after the "0" substitution above.
            parameters[28].Value = emailAddess;
            // @BSalary receives the literal "0" on every call.
            parameters[29].Value = "0";


            try
            {


                // Runs the insert on the caller's constr, so this variant needs no HTTP session.
                Database.ExecuteNonQuery(constr, "Insert_mst_employee", parameters);

                // @STATUS sits at index 30, after all thirty inputs. For example, an output of 1
                // gives 1; a null output throws outside the catch.
                return int.Parse(parameters[30].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name.
                throw new DatabaseException("Error in Insert_mst_employee ", ex);

            }

        }
        /// <summary>
        /// Inserts an employee record into the database.
        /// </summary>
        /// <returns>Status Code.</returns>
        public static int Insertmst_employee(String EmpName,
                String FatherName,
                String EmpCode,
                String pwd,
                String CardNo,
                int CompanyId,
                int DeptId,
                int DesigId,
                int BranchId,
                int OTimePoliceId,
                string DateofJoin,
                int ShiftId,
                String ShiftType,
                String ShiftPatternId,
                Int32 SuperiourName,
                bool IsAutoShift,
                string Auto_Shifts,
                String FirstOffDay,
                String SecondOffDayType,
                String SecondOffDay,
                Int32 HalfDayShiftId,
                String SecondWeekOffDays,
                Int32 ShiftRemaindays,
                Int32 CDays,
                string ShiftStartDate,
                String ShiftCode,
                String HalfDayShiftCode,
                String ImagePath,
                int By_User,
                String emailAddess, string BSalary)
        {
            // Reads the connection string from the session; apart from that, the steps match
            // Insertmst_employeeandroid.
            string conn = HttpContext.Current.Session["con"].ToString();


            // Reads the entry that either employee insert method may have cached.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_mst_employee");

            // The same "0"-to-empty email substitution as the other variant.
            if (emailAddess == "0")
            {
                emailAddess = "";
            }

            if (parameters == null)
            {
                // Same thirty-one-entry layout as the other variant. Since both use one cache
                // name, the definitions built by whichever runs first serve both.
                parameters = new SqlParameter[] { 
			        Database.MakeInParameter("@EmpName", SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@FatherName", SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@EmpCode", SqlDbType.NVarChar, 10),
                   Database.MakeInParameter("@pwd", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@CardNo", SqlDbType.NVarChar, 25),
                   Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@DeptId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@DesigId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@BranchId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@OTimePoliceId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@DateofJoin", SqlDbType.SmallDateTime, 4),
                   Database.MakeInParameter("@ShiftId", SqlDbType.Int, 4),
                   Database.MakeInParameter("@ShiftType", SqlDbType.NVarChar, 10),
                   Database.MakeInParameter("@ShiftPatternId", SqlDbType.NVarChar,50),
                   Database.MakeInParameter("@SuperiourName", SqlDbType.Int, 4),
                   Database.MakeInParameter("@IsAutoShift",SqlDbType.Bit, 1),
                   Database.MakeInParameter("@Auto_Shifts",SqlDbType.NVarChar, 50),
                   Database.MakeInParameter("@FirstOffDay",SqlDbType.Char,15),
                   Database.MakeInParameter("@SecondOffDayType", SqlDbType.NVarChar, 15),
                   Database.MakeInParameter("@SecondOffDay",SqlDbType.Char,15),
                   Database.MakeInParameter("@HalfDayShiftId", SqlDbType.Int,4),
                   Database.MakeInParameter("@SecondWeekOffDays",SqlDbType.NVarChar, 20),
                   Database.MakeInParameter("@ShiftRemaindays", SqlDbType.Int, 4),
                   Database.MakeInParameter("@CDays", SqlDbType.Int, 4),
                   Database.MakeInParameter("@ShiftStartDate",SqlDbType.SmallDateTime,4),
                   Database.MakeInParameter("@ShiftCode",SqlDbType.Char,3),
                   Database.MakeInParameter("@HalfDayShiftCode",SqlDbType.Char,3),
                   Database.MakeInParameter("@By_User",SqlDbType.Int,4),
                   Database.MakeInParameter("@EmailAddress",SqlDbType.NVarChar,150),
                   Database.MakeInParameter("@BSalary",SqlDbType.NVarChar,50),
                   Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)};
                // Stores the array under the shared employee insert name.
                Database.CacheParameters("Insert_mst_employee", parameters);
            }

            // Indices 0 to 29 are assigned in the same order as the array.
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
            // @BSalary is again sent as the literal "0".
            parameters[29].Value = "0";


            try
            {


                // Runs Insert_mst_employee with the session connection string.
                Database.ExecuteNonQuery(conn, "Insert_mst_employee", parameters);

                // Index 30 is @STATUS. The string round trip turns an output of 3 into 3, and a
                // null output makes it throw without wrapping.
                return int.Parse(parameters[30].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps the SqlException with the procedure name, the same message the other
                // variant uses.
                throw new DatabaseException("Error in Insert_mst_employee ", ex);

            }

        }

        #endregion


    }
}
