/*
 * Runs SQL Server stored procedures for departments, designations, banks, branches, companies and
 * employment types, and two date-range report queries, as static members of a partial business
 * class. Each method that takes arguments gets a parameter array from Database's cache by
 * procedure name. On a miss it builds that array and caches it, then fills the input values by
 * position and runs the procedure. Insert, update and delete methods return the integer read from
 * a trailing @STATUS output parameter, and select methods return a DataTable. Most methods use the
 * connection string in the web session's "con" entry, and a SqlException from any call is rethrown
 * as a DatabaseException naming the procedure.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace TelreVo
{
    /**********************************************Department*************************************************************/
    public partial class ERP_BusinessObject

    {

        #region InsertMst_Department

        public static int InsertMst_Department(string Dept_Name, string Dept_Description, int By_User)
        {
            // Parameter arrays are cached per procedure name. This key must match the name passed
            // to CacheParameters and ExecuteNonQuery below, or the call would rebuild or pick up a
            // layout meant for another procedure.
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Department");

            // On a cache miss the array is built and stored. Later calls skip this block and use
            // whatever the cache returns, so an edited parameter list only takes effect when
            // nothing is already cached under this name.
            if (parms == null)
            {
                // Values are assigned by index below and the status is read from index 3, so
                // @STATUS must stay last. Adding an input parameter means shifting that read index
                // as well.
                parms = new SqlParameter[]{Database.MakeInParameter("@Dept_Name", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@Dept_Description", SqlDbType.NVarChar, 150),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Insert_Mst_Department", parms);

            }

            // Every input is set again on each call, so no value from an earlier call reaches this
            // one through a cached array.
            parms[0].Value = Dept_Name;
            parms[1].Value = Dept_Description;
            parms[2].Value = By_User;

            try
            {
                
                // The connection string comes from the session entry "con", so a current HTTP
                // context with that entry set is required. A missing entry makes ToString throw
                // NullReferenceException, which the SqlException handler below does not catch.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Department", parms);
                // The output value is turned into text and parsed, so a returned status of 1
                // becomes "1" and then 1. A DBNull status gives an empty string and int.Parse
                // throws FormatException, which also passes the catch unhandled.
                return int.Parse(parms[3].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                // Only SqlException is wrapped. The message names the procedure, and the original
                // exception goes along as the inner exception.
                throw new DatabaseException("Error in Insert_Mst_Department ", sqlex);
            }
        }


        #endregion


        #region SelectMst_Department

        public static DataTable SelectMst_Department(int DeptId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Department");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@DeptId", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_Department", parms);

            }

            // The only input is the id, so index 0 is the whole parameter list for this procedure.
            parms[0].Value = DeptId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_Department ", sqlex);
            }
        }
        #endregion


        #region SelectMst_DepartmentAll

        /// <summary>
        /// Takes no arguments, so it passes null instead of a parameter array and never touches the
        /// parameter cache.
        /// </summary>
        public static DataTable SelectMst_DepartmentAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_All", null);
            }
            catch (SqlException sqlex)
            {

                // This message says "Error in getting", unlike the single-row and insert methods,
                // which matters only to anyone searching logs by text.
                throw new DatabaseException("Error in getting Select_Mst_Department_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_DepartmentList

        /// <summary>
        /// Same shape as SelectMst_DepartmentAll but runs Select_Mst_Department_List. Any
        /// difference between the two result sets lies in the procedures themselves.
        /// </summary>
        public static DataTable SelectMst_DepartmentList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Department_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Department_List ", sqlex);
            }

        }
        #endregion


        #region UpdateMst_Department

        public static int UpdateMst_Department(string Dept_Name, string Dept_Description, int By_User, int DeptId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Department");

            if (parms == null)
            {
                // The NVarChar sizes match the insert: 100 for the name and 150 for the
                // description. The insert and update procedures therefore get the same declared
                // widths.
                parms = new SqlParameter[]{Database.MakeInParameter("@Dept_Name", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@Dept_Description", SqlDbType.NVarChar, 150),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeInParameter("@DeptId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Update_Mst_Department", parms);

            }

            parms[0].Value = Dept_Name;
            parms[1].Value = Dept_Description;
            parms[2].Value = By_User;
            // DeptId goes in after By_User, matching the array order above. Swapping these two
            // ints would still compile but would bind the user id as the department id.
            parms[3].Value = DeptId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Department", parms);
                // Index 4 is @STATUS here because the update has one more input than the insert.
                return int.Parse(parms[4].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Update_Mst_Department ", sqlex);
            }
        }


        #endregion

        /*Java Team*/
        #region Select_monthlysubAttendenceReportPrintSmartimeSingle
        public static DataTable Select_monthlysubAttendenceReportPrintSmartimeSingle(string fromdate, string todate)
        {
            // The method name differs from the procedure it runs,
            // Select_MonthlySubPerformanceReport_SmartimeSingle. That procedure name also serves
            // as the cache key and the error label.
            SqlParameter[] parms = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_SmartimeSingle");

            if (parms == null)
            {
                // The C# fromdate argument feeds the parameter named @fordate. Both parameters are
                // declared SmallDateTime but are given strings, so the text must be a form the
                // data provider can convert to that type.
                parms = new SqlParameter[]{Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
								Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlySubPerformanceReport_SmartimeSingle", parms);

            }
                
                // The strings are stored as given, with no parsing or trimming here.
                parms[0].Value = fromdate;
                parms[1].Value = todate;
                try
                {
                // Returns the report rows as a DataTable. No status output is involved because the
                // procedure is only queried.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_SmartimeSingle", parms);
                }
                catch (SqlException sqlex)
                {

                    throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_SmartimeSingle ", sqlex);
                }
        }

        #endregion


       
        #region Select_MonthlySubPerformanceReport_TerraCore_Report
        /// <summary>
        /// Same shape as the previous report method with the same two date parameters, but it runs
        /// Select_MonthlySubPerformanceReport_TerraCore_Report. Its cache key differs, so the two
        /// methods never share a parameter array.
        /// </summary>
        public static DataTable Select_MonthlySubPerformanceReport_TerraCore_Report(string fromdate, string todate)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_MonthlySubPerformanceReport_TerraCore_Report");

            if (parms == null)
            {
                // As in the other report, fromdate binds to @fordate and both date strings go into
                // SmallDateTime parameters.
                parms = new SqlParameter[]{Database.MakeInParameter("@fordate", SqlDbType.SmallDateTime, 4),
								Database.MakeInParameter("@todate", SqlDbType.SmallDateTime, 4)};
                Database.CacheParameters("Select_MonthlySubPerformanceReport_TerraCore_Report", parms);

            }

            parms[0].Value = fromdate;
            parms[1].Value = todate;
            try
            {
                // The session's "con" entry is needed here as well, just as in the master-data
                // methods.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_MonthlySubPerformanceReport_TerraCore_Report", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_MonthlySubPerformanceReport_TerraCore_Report ", sqlex);
            }
        }

        #endregion

        
        /*Java Team*/


        /*................................................Designation............................................................*/

        #region DeleteMst_Designation

        public static int DeleteMst_Designation(int DesigId)
        {
            // Delete_Mst_Designation takes only the id and the @STATUS output, so the status sits
            // at index 1.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Designation");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@DesigId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Delete_Mst_Designation", parms);

            }

            parms[0].Value = DesigId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Designation", parms);
                // The returned status is whatever the delete procedure writes. A reference still
                // held elsewhere surfaces only through this value or a SqlException, never through
                // a check in this class.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Delete_Mst_Designation ", sqlex);
            }
        }


        #endregion


        #region SelectMst_Designation

        public static DataTable SelectMst_Designation(int DesigId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Designation");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@DesigId", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_Designation", parms);

            }

            parms[0].Value = DesigId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_Designation ", sqlex);
            }
        }
        #endregion


        #region SelectMst_DesignationAll

        /// <summary>
        /// Runs Select_Mst_Designation_All with no parameters and no cache use.
        /// </summary>
        public static DataTable SelectMst_DesignationAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_All", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Designation_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_DesignationList

        /// <summary>
        /// Runs Select_Mst_Designation_List with no parameters and no cache use.
        /// </summary>
        public static DataTable SelectMst_DesignationList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Designation_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Designation_List ", sqlex);
            }

        }
        #endregion


        #region UpdateMst_Designation

        /// <summary>
        /// Designation text widths are smaller than department ones: 50 for the name and 100 for
        /// the description.
        /// </summary>
        public static int UpdateMst_Designation(string Desig_Name, string Desig_Description, int By_User, int DesigId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Designation");

            if (parms == null)
            {
                // The order is name, description, user, id, then status. The assignments below and
                // the status index 4 depend on it.
                parms = new SqlParameter[]{Database.MakeInParameter("@Desig_Name", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@Desig_Description", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeInParameter("@DesigId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Update_Mst_Designation", parms);

            }

            parms[0].Value = Desig_Name;
            parms[1].Value = Desig_Description;
            parms[2].Value = By_User;
            parms[3].Value = DesigId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Designation", parms);
                // With four inputs, @STATUS is read from index 4.
                return int.Parse(parms[4].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Update_Mst_Designation ", sqlex);
            }
        }


        #endregion


        #region InsertMst_Designation

        public static int InsertMst_Designation(string Desig_Name, string Desig_Description, int By_User)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Designation");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@Desig_Name", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@Desig_Description", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Insert_Mst_Designation", parms);

            }

            parms[0].Value = Desig_Name;
            parms[1].Value = Desig_Description;
            parms[2].Value = By_User;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Designation", parms);
                // The status read uses index 3, matching the four-element array built above.
                return int.Parse(parms[3].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Insert_Mst_Designation ", sqlex);
            }
        }


        #endregion

        /*................................................Bank............................................................*/

        #region DeleteMst_Bank

        public static int DeleteMst_Bank(int BankID)
        {
            // Bank deletes follow the same two-element layout as designations: id at 0 and @STATUS
            // at 1.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Bank");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@BankID", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Delete_Mst_Bank", parms);

            }

            parms[0].Value = BankID;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Bank", parms);
                // Parses the delete status from index 1, with the same DBNull and null behaviour
                // as the other status reads.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Delete_Mst_Bank ", sqlex);
            }
        }


        #endregion


        #region SelectMst_Bank

        public static DataTable SelectMst_Bank(int BankID)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Bank");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@BankID", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_Bank", parms);

            }

            parms[0].Value = BankID;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_Bank ", sqlex);
            }
        }
        #endregion


        #region SelectMst_BankAll

        /// <summary>
        /// Runs Select_Mst_Bank_All without parameters.
        /// </summary>
        public static DataTable SelectMst_BankAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_All", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Bank_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_BankList

        /// <summary>
        /// Runs Select_Mst_Bank_List without parameters.
        /// </summary>
        public static DataTable SelectMst_BankList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Bank_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Bank_List ", sqlex);
            }

        }
        #endregion


        #region UpdateMst_Bank

        public static int UpdateMst_Bank(string Bank_Name, string Bank_Description, int By_User, int BankID)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Bank");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@Bank_Name", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@Bank_Description", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeInParameter("@BankID", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Update_Mst_Bank", parms);

            }

            parms[0].Value = Bank_Name;
            parms[1].Value = Bank_Description;
            parms[2].Value = By_User;
            parms[3].Value = BankID;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Bank", parms);
                // Index 4 holds @STATUS for the five-element update array.
                return int.Parse(parms[4].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Update_Mst_Bank ", sqlex);
            }
        }


        #endregion


        #region InsertMst_Bank

        public static int InsertMst_Bank(string Bank_Name, string Bank_Description, int By_User)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Bank");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@Bank_Name", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@Bank_Description", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Insert_Mst_Bank", parms);

            }

            parms[0].Value = Bank_Name;
            parms[1].Value = Bank_Description;
            parms[2].Value = By_User;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Bank", parms);
                // The status read must stay at index 3 unless the array above changes.
                return int.Parse(parms[3].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Insert_Mst_Bank ", sqlex);
            }
        }


        #endregion

        /*................................................Branch............................................................*/

        #region DeleteMst_Branch

        public static int DeleteMst_Branch(int BranchId)
        {
            // Branch deletes take only @BranchId plus the status output.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Branch");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@BranchId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Delete_Mst_Branch", parms);

            }

            parms[0].Value = BranchId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Branch", parms);
                // Returns the status from index 1 as an int.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Delete_Mst_Branch ", sqlex);
            }
        }


        #endregion


        #region SelectMst_Branch

        public static DataTable SelectMst_Branch(int BranchId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Branch");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@BranchId", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_Branch", parms);

            }

            parms[0].Value = BranchId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_Branch ", sqlex);
            }
        }
        #endregion


        #region SelectMst_BranchAll

        /// <summary>
        /// Runs Select_Mst_Branch_All without parameters.
        /// </summary>
        public static DataTable SelectMst_BranchAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_All", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Branch_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_BranchList

        /// <summary>
        /// Runs Select_Mst_Branch_List without parameters.
        /// </summary>
        public static DataTable SelectMst_BranchList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Branch_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Branch_List ", sqlex);
            }

        }
        #endregion


        #region UpdateMst_Branch

        public static int UpdateMst_Branch(string Branch_Name, string Address, string PhoneNo, string EmailId, int By_User, int BranchId, int cid)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_Branch");

            if (parms == null)
            {
                // Address allows 200 characters, phone 100 and email 50. The phone is a text
                // parameter, so any formatting in the string is passed through unchanged.
                parms = new SqlParameter[]{Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200),
								Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeInParameter("@BranchId", SqlDbType.Int, 4),
								Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Update_Mst_Branch", parms);

            }

            parms[0].Value = Branch_Name;
            parms[1].Value = Address;
            parms[2].Value = PhoneNo;
            parms[3].Value = EmailId;
            parms[4].Value = By_User;
            parms[5].Value = BranchId;
          // cid goes to index 6, right after BranchId. Nothing here matches parameters by name, so
          // this order must track the array above.
          parms[6].Value = cid;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_Branch", parms);
                // Reads @STATUS from index 7, the eighth element.
                return int.Parse(parms[7].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Update_Mst_Branch ", sqlex);
            }
        }


        #endregion


        #region InsertMst_Branch

        public static int InsertMst_Branch(string Branch_Name, string Address, string PhoneNo, string EmailId, int By_User, int cid)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Branch");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200),
								Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
                    Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Insert_Mst_Branch", parms);

            }

            parms[0].Value = Branch_Name;
            parms[1].Value = Address;
            parms[2].Value = PhoneNo;
            parms[3].Value = EmailId;
            parms[4].Value = By_User;
             // cid fills index 5, which is @CompanyId in this layout.
             parms[5].Value = cid;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Branch", parms);
                // Index 6 is @STATUS for the seven-element insert array.
                return int.Parse(parms[6].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Insert_Mst_Branch ", sqlex);
            }
        }


        #endregion


       
        #region InsertMst_Branchandroid

        /// <summary>
        /// Variant of InsertMst_Branch that takes the connection string as constr instead of
        /// reading the session. Callers without a session "con" entry can use it.
        /// </summary>
        public static int InsertMst_Branchandroid(string Branch_Name, string Address, string PhoneNo, string EmailId, int By_User, int cid,string constr)
        {
            // Uses the same cache key, Insert_Mst_Branch, as InsertMst_Branch. Whichever method
            // runs first stores the array and the other reuses it, so both parameter lists must
            // stay identical in order, types and sizes.
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_Branch");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@Branch_Name", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@Address", SqlDbType.NVarChar, 200),
								Database.MakeInParameter("@PhoneNo", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
                    Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Insert_Mst_Branch", parms);

            }

            parms[0].Value = Branch_Name;
            parms[1].Value = Address;
            parms[2].Value = PhoneNo;
            parms[3].Value = EmailId;
            parms[4].Value = By_User;
            // cid again fills index 5, @CompanyId, as in InsertMst_Branch.
            parms[5].Value = cid;

            try
            {

                // constr goes straight to ExecuteNonQuery; it is not checked or altered here.
                Database.ExecuteNonQuery(constr, "Insert_Mst_Branch", parms);
                return int.Parse(parms[6].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                // The error message is the same as InsertMst_Branch's, so the message alone does
                // not show which of the two methods failed.
                throw new DatabaseException("Error in Insert_Mst_Branch ", sqlex);
            }
        }


        #endregion
        /*............Company........................*/

        #region DeleteMst_Company

        public static int DeleteMst_Company(int CompanyId)
        {
            // Company deletes take @CompanyId plus the status output.
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_Company");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Delete_Mst_Company", parms);

            }

            parms[0].Value = CompanyId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_Company", parms);
                // Returns the delete status from index 1.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Delete_Mst_Company ", sqlex);
            }
        }


        #endregion


        #region SelectMst_Company

        public static DataTable SelectMst_Company(int CompanyId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_Company");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@CompanyId", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_Company", parms);

            }

            parms[0].Value = CompanyId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_Company ", sqlex);
            }
        }
        #endregion


        #region SelectMst_CompanyAll

        /// <summary>
        /// Runs Select_Mst_Company_All without parameters.
        /// </summary>
        public static DataTable SelectMst_CompanyAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_All", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Company_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_CompanyList

        /// <summary>
        /// Runs Select_Mst_Company_List without parameters.
        /// </summary>
        public static DataTable SelectMst_CompanyList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_Company_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_Company_List ", sqlex);
            }

        }
        #endregion


        

        /*................................................EmploymentType............................................................*/

        #region InsertMst_EmploymentType

        public static int InsertMst_EmploymentType(string EmploymentTypeName, string EmploymentTypeDesc, int By_User)
        {
            // Adds an employment type. The name has width 50 and the description 100, followed by
            // the user and then @STATUS at index 3.
            SqlParameter[] parms = Database.GetCacheParameter("Insert_Mst_EmploymentType");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@EmploymentTypeName", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@EmploymentTypeDesc", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Insert_Mst_EmploymentType", parms);

            }

            parms[0].Value = EmploymentTypeName;
            parms[1].Value = EmploymentTypeDesc;
            parms[2].Value = By_User;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_EmploymentType", parms);
                // The status is read from index 3, after the three inputs.
                return int.Parse(parms[3].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Insert_Mst_EmploymentType ", sqlex);
            }
        }


        #endregion


        #region UpdateMst_EmploymentType

        public static int UpdateMst_EmploymentType(string EmploymentTypeName, string EmploymentTypeDesc, int By_User, int EmploymentTypeId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Update_Mst_EmploymentType");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@EmploymentTypeName", SqlDbType.NVarChar, 50),
								Database.MakeInParameter("@EmploymentTypeDesc", SqlDbType.NVarChar, 100),
								Database.MakeInParameter("@By_User", SqlDbType.Int, 4),
								Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Update_Mst_EmploymentType", parms);

            }

            parms[0].Value = EmploymentTypeName;
            parms[1].Value = EmploymentTypeDesc;
            parms[2].Value = By_User;
            // The id goes after By_User, matching its position in the array above.
            parms[3].Value = EmploymentTypeId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_EmploymentType", parms);
                // Reads the update status from index 4.
                return int.Parse(parms[4].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Update_Mst_EmploymentType ", sqlex);
            }
        }


        #endregion


        #region SelectMst_EmploymentTypeAll

        /// <summary>
        /// Runs Select_Mst_EmploymentType_All without parameters.
        /// </summary>
        public static DataTable SelectMst_EmploymentTypeAll()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_All", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_EmploymentType_All ", sqlex);
            }

        }
        #endregion


        #region SelectMst_EmploymentTypeList

        /// <summary>
        /// Runs Select_Mst_EmploymentType_List without parameters.
        /// </summary>
        public static DataTable SelectMst_EmploymentTypeList()
        {
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType_List", null);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in getting Select_Mst_EmploymentType_List ", sqlex);
            }

        }
        #endregion


        #region SelectMst_EmploymentType

        public static DataTable SelectMst_EmploymentType(int EmploymentTypeId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Select_Mst_EmploymentType");

            if (parms == null)
            {
                parms = new SqlParameter[]{
                                Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4)};

                Database.CacheParameters("Select_Mst_EmploymentType", parms);

            }

            parms[0].Value = EmploymentTypeId;
            try
            {
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_EmploymentType", parms);
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Select_Mst_EmploymentType ", sqlex);
            }
        }
        #endregion


        #region DeleteMst_EmploymentType

        /// <summary>
        /// Employment type deletes take the id and the status output, with the status at index 1.
        /// </summary>
        public static int DeleteMst_EmploymentType(int EmploymentTypeId)
        {
            SqlParameter[] parms = Database.GetCacheParameter("Delete_Mst_EmploymentType");

            if (parms == null)
            {
                parms = new SqlParameter[]{Database.MakeInParameter("@EmploymentTypeId", SqlDbType.Int, 4),
								Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};

                Database.CacheParameters("Delete_Mst_EmploymentType", parms);

            }

            parms[0].Value = EmploymentTypeId;

            try
            {
                
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Mst_EmploymentType", parms);
                // Parses the delete status from index 1, the last element of this two-element
                // array.
                return int.Parse(parms[1].Value.ToString());
            }
            catch (SqlException sqlex)
            {

                throw new DatabaseException("Error in Delete_Mst_EmploymentType ", sqlex);
            }
        }


        #endregion

    }
}
