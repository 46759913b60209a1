/*
 * Static data-access methods that run named SQL Server stored procedures for master records
 * (department, designation, bank, branch, company, employment type and grade) and for two
 * date-range reports. Each method that takes arguments asks Database for a SqlParameter array
 * cached under the procedure name, builds and caches one on a miss, fills the input slots by
 * position, and then runs the procedure. Write methods return the integer the procedure leaves in
 * its @STATUS output parameter, and read methods return the DataTable from
 * Database.ExecuteDataTable. The connection string comes from the current web session, except in
 * the one branch-insert overload that takes it as an argument. Only SqlException is wrapped in
 * DatabaseException; every other exception passes through unchanged.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace TelreVo
{
	public partial class BusinessObject
	{
		#region "Select_Mst_DepartmentList"
		/// <summary>
		/// Runs Select_Mst_Department_List with no parameters, so nothing is cached here. The
		/// connection string is read from Session["con"] on every call, so an active HttpContext
		/// with that session key set is a precondition.
		/// </summary>
		public static DataTable SelectMst_DepartmentList()
		{
			try
			{
				// If HttpContext.Current is null or the session has no "con" entry, the call fails
				// before the database is reached. That exception is not a SqlException, so the
				// catch below does not wrap it.
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_List"); 
			   		
			}
			catch (SqlException ex)
			{
				// The SqlException is passed to DatabaseException together with a message naming
				// the procedure, so the underlying database error still travels with the wrapper.
				throw new DatabaseException("Error in getting Select_Mst_Department_List ", ex);
			}
		}

		#endregion

		#region "Update_Mst_Department"
		public static int UpdateMst_Department(
			string Dept_Name, string Dept_Description, int By_User, 
			int DeptId)
		{
			// The cache is keyed by procedure name. A null result means nothing is stored under
			// this key yet, and the block below builds the array and stores it.
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Department");
			if (parms == null)
			{
				// The array order is a contract: the value assignments use indexes 0 to 3 and the
				// status read uses index 4. Inserting or reordering an entry here shifts every one
				// of those indexes, and each must be updated to match.
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Dept_Name", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@Dept_Description", SqlDbType.NVarChar, 150), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@DeptId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				// Whatever GetCacheParameter later returns for this key is used as is, so anything
				// stored under this name must keep exactly this five-entry layout.
				Database.CacheParameters("Update_Mst_Department", parms);
			}

			//set parameter Values
			parms[0].Value = Dept_Name;
			parms[1].Value = Dept_Description;
			parms[2].Value = By_User;
			parms[3].Value = DeptId;

			try
			{
				// ExecuteNonQuery runs the procedure, and the status is read only after it
				// returns. The affected-row count is not used, so the result of an update depends
				// entirely on what the procedure writes to @STATUS.
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Department" , parms); 

				// If @STATUS comes back as DBNull, ToString gives an empty string and int.Parse
				// throws a FormatException, which the SqlException catch does not wrap. For
				// example, a procedure that sets @STATUS to 1 makes this method return 1.
				return int.Parse(parms[4].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_Department ", ex);
			}
		}
		#endregion

		#region "Select_Mst_Designation"
		/// <summary>
		/// Fetches the rows that Select_Mst_Designation returns for one DesigId. The one-entry
		/// array is cached under its own key, so it never mixes with the Delete or Update arrays
		/// for the same table.
		/// </summary>
		public static DataTable SelectMst_Designation(int DesigId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Designation");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@DesigId", SqlDbType.Int, 4)

                      	   };
				Database.CacheParameters("Select_Mst_Designation", parms);
			}

			//set parameter Values
			parms[0].Value = DesigId;


			try
			{
				// The DataTable comes straight from Database.ExecuteDataTable. How many rows an id
				// yields, or whether a missing id yields any, is decided by the procedure.
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation" , parms); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_Mst_Designation ", ex);
			}
		}
		#endregion
		#region "Delete_Mst_Designation"
		public static int DeleteMst_Designation(int DesigId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Designation");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@DesigId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Delete_Mst_Designation", parms);
			}

			//set parameter Values
			parms[0].Value = DesigId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Designation" , parms); 

				// The status is parsed the same way as in the update methods. A DBNull status
				// makes int.Parse throw a FormatException, which escapes unwrapped.
				return int.Parse(parms[1].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Delete_Mst_Designation ", ex);
			}
		}

		#endregion
		#region "Select_Mst_DesignationAll"
		/// <summary>
		/// Parameterless read of Select_Mst_Designation_All. It differs from
		/// SelectMst_DesignationList below only in the procedure it names, and any row filtering
		/// belongs to those procedures.
		/// </summary>
		public static DataTable SelectMst_DesignationAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Designation_All ", ex);
			}
		}

		#endregion

		#region "Select_Mst_DesignationList"
		/// <summary>
		/// Parameterless read of Select_Mst_Designation_List. The error text begins with "Error in
		/// getting", like the other parameterless readers in this file.
		/// </summary>
		public static DataTable SelectMst_DesignationList()
		{
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_List"); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Designation_List ", ex);
			}
		}

		#endregion

		#region "Update_Mst_Designation"
		/// <summary>
		/// Updates a designation by DesigId. The name parameter is declared NVarChar 50, half the
		/// department name size, so the declared sizes differ from table to table and cannot be
		/// copied blindly between methods.
		/// </summary>
		public static int UpdateMst_Designation(
			string  Desig_Name, string Desig_Description, int By_User, 
			int DesigId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Designation");
			if (parms == null)
			{
				// Layout: name, description, user, id, then the status output at index 4. This
				// matches the assignments below and the parse after execution.
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Desig_Name", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Desig_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@DesigId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Update_Mst_Designation", parms);
			}

			//set parameter Values
			parms[0].Value = Desig_Name;
			parms[1].Value = Desig_Description;
			parms[2].Value = By_User;
			parms[3].Value = DesigId;

			try
			{
				// The session connection string is looked up again here instead of being passed
				// in. Each method therefore uses whatever the session holds at the moment it is
				// called.
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Designation" , parms); 

				return int.Parse(parms[4].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_Designation ", ex);
			}
		}
		#endregion

		#region "Insert_Mst_Designation"
		/// <summary>
		/// Inserts a designation and returns only the status code. No id parameter exists, so any
		/// key the database assigns to the new row is not returned by this method.
		/// </summary>
		public static int InsertMst_Designation(
			string  Desig_Name, string Desig_Description, int By_User)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Designation");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Desig_Name", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Desig_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Insert_Mst_Designation", parms);
			}

			//set parameter Values
			parms[0].Value = Desig_Name;
			parms[1].Value = Desig_Description;
			parms[2].Value = By_User;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Designation" , parms); 

				// With three inputs, the status output is the fourth entry, at index 3.
				return int.Parse(parms[3].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Insert_Mst_Designation ", ex);
			}
		}
		#endregion
        
		#region "Select_MonthlySubPerformanceReport_SmartimeSingle"
		/// <summary>
		/// Runs Select_MonthlySubPerformanceReport_SmartimeSingle for a date range and returns its
		/// table; the procedure name, not the method name, decides which report runs. Both bounds
		/// arrive as strings and are stored in SmallDateTime parameters, so they are converted to
		/// dates only when the command executes.
		/// </summary>
		public static DataTable Select_monthlysubAttendenceReportPrintSmartimeSingle(string fromdate, string todate)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_SmartimeSingle");
			if (parms == null)
			{
				// The first parameter is named @fordate, and the names in this array must match
				// the procedure's own parameter names. SmallDateTime has a narrower range than
				// DateTime and keeps only whole minutes.
				parms = new SqlParameter[] {
							Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4), 
							Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)
                      	   };
				Database.CacheParameters("Select_MonthlySubPerformanceReport_SmartimeSingle", parms);
			}

			//set parameter Values
			parms[0].Value = fromdate;
			parms[1].Value = todate;

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_SmartimeSingle" , parms); 

			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_SmartimeSingle ", ex);
			}
		}                                                                                         
		#endregion 
        #region "Select_MonthlySubPerformanceReport_TerraCore_Report"
        /// <summary>
        /// Same two-parameter shape as the report method above, but under its own cache key and
        /// procedure name. Changing one layout does not affect the other.
        /// </summary>
        public static DataTable Select_MonthlySubPerformanceReport_TerraCore_Report(string fromdate, string todate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_TerraCore_Report");
            if (parms == null)
            {
                parms = new SqlParameter[] {
							Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4), 
							Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)
                      	   };
                Database.CacheParameters("Select_MonthlySubPerformanceReport_TerraCore_Report", parms);
            }

            //set parameter Values
            parms[0].Value = fromdate;
            parms[1].Value = todate;

            try
            {
                // Returns the report table unchanged. Any grouping or totals come from the
                // procedure.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_TerraCore_Report", parms);


            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_TerraCore_Report ", ex);
            }
        }
        #endregion


		#region "Update_Mst_Bank"
		public static int UpdateMst_Bank(
			string  Bank_Name, string Bank_Description, int By_User, 
			int BankID)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Bank");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Bank_Name", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Bank_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@BankID", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Update_Mst_Bank", parms);
			}

			//set parameter Values
			parms[0].Value = Bank_Name;
			parms[1].Value = Bank_Description;
			parms[2].Value = By_User;
			parms[3].Value = BankID;

			try
			{
				// Database errors during the update surface as DatabaseException with the
				// procedure name in the message.
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Bank" , parms); 

				return int.Parse(parms[4].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_Bank ", ex);
			}
		}
		#endregion

		#region "Select_Mst_Bank"
		/// <summary>
		/// Fetches one bank by BankID through a single-entry parameter array cached under
		/// Select_Mst_Bank.
		/// </summary>
		public static DataTable SelectMst_Bank(int BankID)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Bank");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@BankID", SqlDbType.Int, 4)

                      	   };
				Database.CacheParameters("Select_Mst_Bank", parms);
			}

			//set parameter Values
			parms[0].Value = BankID;


			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank" , parms); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_Mst_Bank ", ex);
			}
		}
		#endregion
		#region "Delete_Mst_Bank"
		/// <summary>
		/// Deletes a bank by id. The status is read from index 1, right after the single input.
		/// </summary>
		public static int DeleteMst_Bank(int BankID)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Bank");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@BankID", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Delete_Mst_Bank", parms);
			}

			//set parameter Values
			parms[0].Value = BankID;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Bank" , parms); 

				return int.Parse(parms[1].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Delete_Mst_Bank ", ex);
			}
		}

		#endregion
		#region "Select_Mst_BankAll"
		/// <summary>
		/// Parameterless read of Select_Mst_Bank_All. No parameter cache is involved.
		/// </summary>
		public static DataTable SelectMst_BankAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Bank_All ", ex);
			}
		}

		#endregion

		#region "Select_Mst_BankList"
		/// <summary>
		/// Parameterless read of Select_Mst_Bank_List. Which rows it returns, compared with the All
		/// variant, is up to the procedure.
		/// </summary>
		public static DataTable SelectMst_BankList()
		{
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_List"); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Bank_List ", ex);
			}
		}

		#endregion
		#region "Insert_Mst_Bank"
		/// <summary>
		/// Inserts a bank and returns the status from index 3. The new row's id is not returned.
		/// </summary>
		public static int InsertMst_Bank(
			string  Bank_Name, string Bank_Description, int By_User)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Bank");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Bank_Name", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Bank_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Insert_Mst_Bank", parms);
			}

			//set parameter Values
			parms[0].Value = Bank_Name;
			parms[1].Value = Bank_Description;
			parms[2].Value = By_User;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Bank" , parms); 

				return int.Parse(parms[3].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Insert_Mst_Bank ", ex);
			}
		}
		#endregion

		#region "Update_Mst_Branch"
		public static int UpdateMst_Branch(
			string  Branch_Name, string Address, string PhoneNo, 
			string EmailId, int By_User, int BranchId , int cid)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Branch");
			if (parms == null)
			{
				// Eight entries: four text fields, user, BranchId, CompanyId, then the status
				// output at index 7. The blank line inside the initializer does not add an entry.
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200), 
							Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@BranchId", SqlDbType.Int, 4), 

							Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Update_Mst_Branch", parms);
			}

			//set parameter Values
			parms[0].Value = Branch_Name;
			parms[1].Value = Address;
			parms[2].Value = PhoneNo;
			parms[3].Value = EmailId;
			parms[4].Value = By_User;
			parms[5].Value = BranchId;
			// cid fills index 6, the @CompanyId slot. Swapping this with BranchId at index 5 would
			// silently send each value to the other parameter, since both are ints.
			parms[6].Value = cid;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Branch" , parms); 

				// Status is read from the last slot, index 7. For example, if the procedure sets
				// @STATUS to 0, this method returns 0.
				return int.Parse(parms[7].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_Branch ", ex);
			}
		}
		#endregion

		#region "Select_Mst_Branch"
		/// <summary>
		/// Fetches one branch by BranchId through a single-entry cached array.
		/// </summary>
		public static DataTable SelectMst_Branch(int BranchId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Branch");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@BranchId", SqlDbType.Int, 4)

                      	   };
				Database.CacheParameters("Select_Mst_Branch", parms);
			}

			//set parameter Values
			parms[0].Value = BranchId;


			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch" , parms); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_Mst_Branch ", ex);
			}
		}
		#endregion
		#region "Delete_Mst_Branch"
		public static int DeleteMst_Branch(int BranchId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Branch");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@BranchId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Delete_Mst_Branch", parms);
			}

			//set parameter Values
			parms[0].Value = BranchId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Branch" , parms); 

				return int.Parse(parms[1].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Delete_Mst_Branch ", ex);
			}
		}

		#endregion
		#region "Select_Mst_BranchAll"
		/// <summary>
		/// Parameterless read of Select_Mst_Branch_All against the session connection.
		/// </summary>
		public static DataTable SelectMst_BranchAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Branch_All ", ex);
			}
		}

		#endregion

		#region "Select_Mst_BranchList"
		/// <summary>
		/// Parameterless read of Select_Mst_Branch_List against the session connection.
		/// </summary>
		public static DataTable SelectMst_BranchList()
		{
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_List"); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Branch_List ", ex);
			}
		}

		#endregion
		#region "Insert_Mst_Branch"
		/// <summary>
		/// Inserts a branch under company cid and returns the status from index 6. No branch id is
		/// passed in or returned.
		/// </summary>
		public static int InsertMst_Branch(
			string  Branch_Name, string Address, string PhoneNo, 
			string EmailId, int By_User, int cid)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Branch");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200), 
							Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Insert_Mst_Branch", parms);
			}

			//set parameter Values
			parms[0].Value = Branch_Name;
			parms[1].Value = Address;
			parms[2].Value = PhoneNo;
			parms[3].Value = EmailId;
			parms[4].Value = By_User;
			parms[5].Value = cid;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Branch" , parms); 

				return int.Parse(parms[6].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Insert_Mst_Branch ", ex);
			}
		}
		#endregion
        #region "Insert_Mst_Branch andtoidsi"
        /// <summary>
        /// Same insert as InsertMst_Branch, but the connection string comes from constr instead of
        /// the session. This is the only method in this file that does not read HttpContext.
        /// </summary>
        public static int InsertMst_Branchandroid(
            string Branch_Name, string Address, string PhoneNo,
            string EmailId, int By_User, int cid,string constr)
        {
            // This reuses the "Insert_Mst_Branch" cache key, so this method and InsertMst_Branch
            // share whichever array was cached first. Their two parameter layouts must stay
            // identical, or one method will fill the other's slots wrongly.
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Branch");
            if (parms == null)
            {
                parms = new SqlParameter[] {
							Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200), 
							Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
                Database.CacheParameters("Insert_Mst_Branch", parms);
            }

            //set parameter Values
            parms[0].Value = Branch_Name;
            parms[1].Value = Address;
            parms[2].Value = PhoneNo;
            parms[3].Value = EmailId;
            parms[4].Value = By_User;
            parms[5].Value = cid;

            try
            {
                // constr is passed straight to Database.ExecuteNonQuery with no check in this
                // method.
                Database.ExecuteNonQuery(constr, "Insert_Mst_Branch", parms);

                return int.Parse(parms[6].Value.ToString());

            }
            catch (SqlException ex)
            {
                // The message is the same as in InsertMst_Branch, so a caller cannot tell from the
                // text which overload failed.
                throw new DatabaseException("Error in Insert_Mst_Branch ", ex);
            }
        }
        #endregion

		#region "Select_Mst_Company"
		/// <summary>
		/// Fetches one company by CompanyId through a single-entry cached array.
		/// </summary>
		public static DataTable SelectMst_Company(int CompanyId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Company");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4)

                      	   };
				Database.CacheParameters("Select_Mst_Company", parms);
			}

			//set parameter Values
			parms[0].Value = CompanyId;


			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company" , parms); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_Mst_Company ", ex);
			}
		}
		#endregion
		#region "Delete_Mst_Company"
		public static int DeleteMst_Company(int CompanyId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Company");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Delete_Mst_Company", parms);
			}

			//set parameter Values
			parms[0].Value = CompanyId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Company" , parms); 

				return int.Parse(parms[1].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Delete_Mst_Company ", ex);
			}
		}

		#endregion
		#region "Select_Mst_CompanyAll"
		/// <summary>
		/// Parameterless read of Select_Mst_Company_All.
		/// </summary>
		public static DataTable SelectMst_CompanyAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Company_All ", ex);
			}
		}

		#endregion

		#region "Select_Mst_CompanyList"
		/// <summary>
		/// Parameterless read of Select_Mst_Company_List.
		/// </summary>
		public static DataTable SelectMst_CompanyList()
		{
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_List"); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Company_List ", ex);
			}
		}

		#endregion

		#region "Insert_Mst_EmploymentType"
		/// <summary>
		/// Inserts an employment type and returns the status from index 3. It follows the same
		/// three-input layout as the designation and bank inserts.
		/// </summary>
		public static int InsertMst_EmploymentType(
			string  EmploymentTypeName, string EmploymentTypeDesc, int By_User)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_EmploymentType");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@EmploymentTypeName", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@EmploymentTypeDesc", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Insert_Mst_EmploymentType", parms);
			}

			//set parameter Values
			parms[0].Value = EmploymentTypeName;
			parms[1].Value = EmploymentTypeDesc;
			parms[2].Value = By_User;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_EmploymentType" , parms); 

				return int.Parse(parms[3].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Insert_Mst_EmploymentType ", ex);
			}
		}
		#endregion

		#region "Update_Mst_EmploymentType"
		/// <summary>
		/// Updates an employment type by EmploymentTypeId, with the id at index 3 and the status at
		/// index 4.
		/// </summary>
		public static int UpdateMst_EmploymentType(
			string  EmploymentTypeName, string EmploymentTypeDesc, int By_User, 
			int EmploymentTypeId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_EmploymentType");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@EmploymentTypeName", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@EmploymentTypeDesc", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Update_Mst_EmploymentType", parms);
			}

			//set parameter Values
			parms[0].Value = EmploymentTypeName;
			parms[1].Value = EmploymentTypeDesc;
			parms[2].Value = By_User;
			parms[3].Value = EmploymentTypeId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_EmploymentType" , parms); 

				return int.Parse(parms[4].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_EmploymentType ", ex);
			}
		}
		#endregion

		#region "Select_Mst_EmploymentTypeAll"
		/// <summary>
		/// Parameterless read of Select_Mst_EmploymentType_All.
		/// </summary>
		public static DataTable SelectMst_EmploymentTypeAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_EmploymentType_All ", ex);
			}
		}

		#endregion

		#region "Select_Mst_EmploymentTypeList"
		/// <summary>
		/// Parameterless read of Select_Mst_EmploymentType_List.
		/// </summary>
		public static DataTable SelectMst_EmploymentTypeList()
		{
			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_List"); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_EmploymentType_List ", ex);
			}
		}

		#endregion
		#region "Select_Mst_EmploymentType"
		/// <summary>
		/// Fetches one employment type by id through a single-entry cached array.
		/// </summary>
		public static DataTable SelectMst_EmploymentType(int EmploymentTypeId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_EmploymentType");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4)

                      	   };
				Database.CacheParameters("Select_Mst_EmploymentType", parms);
			}

			//set parameter Values
			parms[0].Value = EmploymentTypeId;


			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType" , parms); 
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Select_Mst_EmploymentType ", ex);
			}
		}
		#endregion
		#region "Delete_Mst_EmploymentType"
		public static int DeleteMst_EmploymentType(int EmploymentTypeId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_EmploymentType");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Delete_Mst_EmploymentType", parms);
			}

			//set parameter Values
			parms[0].Value = EmploymentTypeId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_EmploymentType" , parms); 

				return int.Parse(parms[1].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Delete_Mst_EmploymentType ", ex);
			}
		}

		#endregion

		#region "Insert_Mst_Grade"
		public static int InsertMst_Grade(
			string  Grade_Nme, string Grade_Description, int By_User)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Grade");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Grade_Nme", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Grade_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Insert_Mst_Grade", parms);
			}

			//set parameter Values
			parms[0].Value = Grade_Nme;
			parms[1].Value = Grade_Description;
			parms[2].Value = By_User;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Grade" , parms); 

				return int.Parse(parms[3].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Insert_Mst_Grade ", ex);
			}
		}
		#endregion

		#region "Update_Mst_Grade"
		public static int UpdateMst_Grade(
			string  Grade_Nme, string Grade_Description, int By_User, 
			int GradeId)
		{
			SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Grade");
			if (parms == null)
			{
				parms = new SqlParameter[] {
							Database.MakeInParameter("@Grade_Nme", SqlDbType.NVarChar, 50), 
							Database.MakeInParameter("@Grade_Description", SqlDbType.NVarChar, 100), 
							Database.MakeInParameter("@By_User", SqlDbType.Int, 4), 
							Database.MakeInParameter("@GradeId", SqlDbType.Int, 4), 
							Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                      	   };
				Database.CacheParameters("Update_Mst_Grade", parms);
			}

			//set parameter Values
			parms[0].Value = Grade_Nme;
			parms[1].Value = Grade_Description;
			parms[2].Value = By_User;
			parms[3].Value = GradeId;

			try
			{
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Grade" , parms); 

				return int.Parse(parms[4].Value.ToString());
			   		
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in Update_Mst_Grade ", ex);
			}
		}
		#endregion

		#region "Select_Mst_GradeAll"
		/// <summary>
		/// Parameterless read of Select_Mst_Grade_All against the session connection. Like the
		/// other readers, it wraps only SqlException.
		/// </summary>
		public static DataTable SelectMst_GradeAll()
		{

			try
			{
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Grade_All" ); 
			}
			catch (SqlException ex)
			{
				throw new DatabaseException("Error in getting Select_Mst_Grade_All ", ex);
			}
		}

		#endregion
	}
}
