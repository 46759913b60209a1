/*
 * Wraps the SQL Server stored procedures for grade, holiday, leave application, leave type and
 * section master records as static methods on the partial ERP_BusinessObject class. Each method
 * that takes arguments fetches a parameter array cached under the procedure's name, building and
 * caching it on first use. It then fills the input slots by position and runs the procedure
 * through the Database helper. Most writers read back an integer @STATUS output from the last
 * slot, and readers return the procedure's result as a DataTable. Most methods take the connection
 * string from the session key "con"; Insert_Mst_LeaveApplication1 and the leave type insert,
 * update and delete take it as a constr argument. Every method rethrows SqlException as
 * DatabaseException tagged with the procedure name.
 */
namespace TelreVo {
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	public partial class ERP_BusinessObject
	{
		//--------
		//Grade-
		//--------
		public static int InsertMst_Grade(string Grade_Nme, string Grade_Description,int By_User){
			// The array is looked up by the exact procedure name, and the index assignments below
			// depend on the slot order built here: 0 name, 1 description, 2 user, 3 the @STATUS
			// output. Whatever array is stored under "Insert_Mst_Grade" is the one these indexes
			// address.
			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_Grade");
			// A null result means no array has been stored under this name yet. The array is built
			// once here and cached, so later calls skip construction.
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@Grade_Nme",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Grade_Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				// The key must match the string passed to GetCacheParameter above, or every call
				// would rebuild the array.
				Database.CacheParameters("Insert_Mst_Grade",parameterArray);
			}
			
			// Each input slot is assigned on every call, in the order the array was built, not the
			// order of the method's arguments.
			parameterArray[0].Value = Grade_Nme;
			parameterArray[1].Value = Grade_Description;
			parameterArray[2].Value = By_User;

			try {
			// The connection string comes from Session["con"], so this needs a current HTTP
			// request with that key set. Otherwise the lookup throws a non-SQL exception, which
			// the catch below does not wrap.
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Insert_Mst_Grade",parameterArray);
			// The procedure's outcome code is read from the output slot via ToString and
			// int.Parse. If @STATUS is left unset, the value is DBNull, whose ToString is empty,
			// and int.Parse throws FormatException instead of returning a number.
			return (int.Parse(parameterArray[3].Value.ToString()));
			}
			catch (SqlException sqlex){
				// Only SqlException is converted; the message names the procedure so the failing
				// call can be told apart from the others here.
				throw new DatabaseException("Error in Insert_Mst_Grade ", sqlex);
			}
			
		}
		
		public static int UpdateMst_Grade(string Grade_Nme, string Grade_Description,int By_User,int GradeId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Update_Mst_Grade");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@Grade_Nme",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Grade_Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeInParameter ("@GradeId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Update_Mst_Grade",parameterArray);
			}
			
			parameterArray[0].Value = Grade_Nme;
			parameterArray[1].Value = Grade_Description;
			parameterArray[2].Value = By_User;
			parameterArray[3].Value = GradeId;

			try {
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Update_Mst_Grade",parameterArray);
			// Slot 4 holds @STATUS here because @GradeId occupies slot 3.
			return (int.Parse(parameterArray[4].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Update_Mst_Grade ", sqlex);
			}		
			
		}
		
		/// <summary>
		/// The procedure takes no arguments, so null is passed in place of a parameter array and
		/// nothing is cached.
		/// </summary>
		public static DataTable SelectMst_GradeAll(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Grade_All",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_Grade_All ", sqlex);
			}
		}
		
		/// <summary>
		/// Differs from SelectMst_GradeAll only in the procedure it runs; which rows and columns
		/// each returns is set by the procedure.
		/// </summary>
		public static DataTable SelectMst_GradeList(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Grade_List",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_Grade_List ", sqlex);
			}
		}
		
		/// <summary>
		/// A single input slot and no output. The DataTable itself is the result, so there is no
		/// status code to parse.
		/// </summary>
		public static DataTable SelectMst_Grade(int GradeId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Select_Mst_Grade");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@GradeId",SqlDbType.Int,4)
				};
				Database.CacheParameters("Select_Mst_Grade",parameterArray);
			}

			parameterArray[0].Value = GradeId;

			try {
				// Same session-based connection as the other grade methods, so this too needs a
				// live request session.
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Grade",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Select_Mst_Grade ", sqlex);
			}
			
		}
		
		
		public static int DeleteMst_Grade(int GradeId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Delete_Mst_Grade");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@GradeId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Delete_Mst_Grade",parameterArray);
			}
			
			parameterArray[0].Value = GradeId;

			try {
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Delete_Mst_Grade",parameterArray);
				return (int.Parse(parameterArray[1].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Delete_Mst_Grade ", sqlex);
			}
			
		}
		
		
		
		
		//------
		//Store Procedures  For Table : Mst_Holiday
		//------
		public static int InsertMst_Holiday(string HolidayName, string HolidayDate,int CompId, string Description,bool IsAdjustment, string AdjustmentDate,int By_User){
			// HolidayDate and AdjustmentDate arrive as strings but are bound to SmallDateTime
			// slots, so they are turned into dates only when the command runs. They must be text
			// that converts to a date.
			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_Holiday");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@HolidayName",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@HolidayDate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@CompId",SqlDbType.Int,4),
					Database.MakeInParameter ("@Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@IsAdjustment",SqlDbType.Bit,1),
					Database.MakeInParameter ("@AdjustmentDate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Insert_Mst_Holiday",parameterArray);
			}
			
			// Slots 0 to 6 take name, date, company, description, adjustment flag, adjustment date
			// and user in that order; @STATUS is slot 7.
			parameterArray[0].Value = HolidayName;
			parameterArray[1].Value = HolidayDate;
			parameterArray[2].Value = CompId;
			parameterArray[3].Value = Description;
			// The bool is bound to a Bit slot. AdjustmentDate is still bound on the next line
			// whatever IsAdjustment holds, so this method does not relate the two.
			parameterArray[4].Value = IsAdjustment;
			parameterArray[5].Value = AdjustmentDate;
			parameterArray[6].Value = By_User;

			try {
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Insert_Mst_Holiday",parameterArray);
			// After the seven inputs, @STATUS sits at index 7.
			return (int.Parse(parameterArray[7].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Insert_Mst_Holiday ", sqlex);
			}
			
		}
		
		public static int UpdateMst_Holiday(string HolidayName, string HolidayDate,int CompId, string Description,bool IsAdjustment, string AdjustmentDate,int By_User,int HolidayId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Update_Mst_Holiday");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@HolidayName",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@HolidayDate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@CompId",SqlDbType.Int,4),
					Database.MakeInParameter ("@Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@IsAdjustment",SqlDbType.Bit,1),
					Database.MakeInParameter ("@AdjustmentDate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeInParameter ("@HolidayId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Update_Mst_Holiday",parameterArray);
			}
			
			parameterArray[0].Value = HolidayName;
			parameterArray[1].Value = HolidayDate;
			parameterArray[2].Value = CompId;
			parameterArray[3].Value = Description;
			parameterArray[4].Value = IsAdjustment;
			parameterArray[5].Value = AdjustmentDate;
			parameterArray[6].Value = By_User;
			// HolidayId goes in slot 7, matching its position after @By_User in the array.
			parameterArray[7].Value = HolidayId;

			try {
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Update_Mst_Holiday",parameterArray);
			// Index 8 is @STATUS because this array has one more input than the insert's.
			return (int.Parse(parameterArray[8].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Update_Mst_Holiday ", sqlex);
			}		
			
		}
		
		/// <summary>
		/// Parameterless read on the session connection. There is no matching _List reader for
		/// holidays here, unlike grades, leave types and sections.
		/// </summary>
		public static DataTable SelectMst_HolidayAll(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Holiday_All",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_Holiday_All ", sqlex);
			}
		}
		
		/// <summary>
		/// Looks up one holiday by id. The result table is returned directly with no status slot.
		/// </summary>
		public static DataTable SelectMst_Holiday(int HolidayId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Select_Mst_Holiday");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@HolidayId",SqlDbType.Int,4)
				};
				Database.CacheParameters("Select_Mst_Holiday",parameterArray);
			}

			parameterArray[0].Value = HolidayId;

			try {
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Holiday",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Select_Mst_Holiday ", sqlex);
			}
			
		}
		
		
		public static int DeleteMst_Holiday(int HolidayId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Delete_Mst_Holiday");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@HolidayId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Delete_Mst_Holiday",parameterArray);
			}
			
			parameterArray[0].Value = HolidayId;

			try {
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Delete_Mst_Holiday",parameterArray);
				// The outcome code is parsed from slot 1 the same way as the inserts and updates,
				// with the same FormatException if it comes back DBNull.
				return (int.Parse(parameterArray[1].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Delete_Mst_Holiday ", sqlex);
			}

		}

		//------
		//Store Procedures  For Table : Mst_LeaveApplication
		//------
		public static void Insert_Mst_LeaveApplication(string EmpId, string Fromdat, string Todate, int Leaveid, string Reason, string Dur1, string Dur2, string Dur3, string Dur4, string ApprovedStatus, string ApprovedBy, string ApplicationDate){
			// Unlike the other inserts, this array has no @STATUS output and the method returns
			// void, so a caller learns of failure only through an exception.
			// Insert_Mst_LeaveApplication1 uses the same cache key, so both must build an
			// identical twelve-slot array. Whichever runs first stores the array that the other
			// then reuses.
			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_LeaveApplication");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@EmpId",SqlDbType.NVarChar,10),
					Database.MakeInParameter ("@Fromdate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@Todate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@Reason",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@Leaveid",SqlDbType.Int,10),
					Database.MakeInParameter ("@Dur1",SqlDbType.NVarChar,24),
					Database.MakeInParameter ("@Dur2",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@Dur3",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@Dur4",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApprovedStatus",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApprovedBy",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApplicationDate",SqlDbType.SmallDateTime,4)
				};
				Database.CacheParameters("Insert_Mst_LeaveApplication",parameterArray);
			}
			
			// EmpId is bound to an NVarChar slot of size 10.
			parameterArray[0].Value = EmpId;
			// Fromdat and Todate are strings bound to SmallDateTime slots and converted when the
			// command runs.
			parameterArray[1].Value = Fromdat;
			parameterArray[2].Value = Todate;
			// Reason goes to slot 3 and Leaveid to slot 4, following the array rather than the
			// signature, where Leaveid comes before Reason. Swapping these two lines would put
			// text into the Int slot and a number into the NVarChar slot.
			parameterArray[3].Value = Reason;
			parameterArray[4].Value = Leaveid;
			// The four Dur values fill slots 5 to 8. The array gives @Dur1 size 24 and the others
			// size 20.
			parameterArray[5].Value = Dur1;
			parameterArray[6].Value = Dur2;
			parameterArray[7].Value = Dur3;
			parameterArray[8].Value = Dur4;
			parameterArray[9].Value = ApprovedStatus;
			parameterArray[10].Value = ApprovedBy;
			parameterArray[11].Value = ApplicationDate;

			try {
			// The only difference from Insert_Mst_LeaveApplication1 is here: this method reads the
			// connection string from the session.
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Insert_Mst_LeaveApplication",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Insert_Mst_LeaveApplication ", sqlex);
			}
		}
	
		/// <summary>
		/// Same procedure, cache key and slot layout as Insert_Mst_LeaveApplication, but the
		/// connection string is the constr argument. This lets it run without HttpContext or a
		/// session.
		/// </summary>
		public static void	Insert_Mst_LeaveApplication1(string EmpId, string Fromdat, string Todate, int Leaveid, string Reason, string Dur1, string Dur2, string Dur3, string Dur4, string ApprovedStatus, string ApprovedBy, string ApplicationDate,string  constr)
		{					
			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_LeaveApplication");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@EmpId",SqlDbType.NVarChar,10),
					Database.MakeInParameter ("@Fromdate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@Todate",SqlDbType.SmallDateTime,4),
					Database.MakeInParameter ("@Reason",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@Leaveid",SqlDbType.Int,10),
					Database.MakeInParameter ("@Dur1",SqlDbType.NVarChar,24),
					Database.MakeInParameter ("@Dur2",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@Dur3",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@Dur4",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApprovedStatus",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApprovedBy",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@ApplicationDate",SqlDbType.SmallDateTime,4)
				};
				Database.CacheParameters("Insert_Mst_LeaveApplication",parameterArray);
			}
			
			// Assignment order must stay identical to Insert_Mst_LeaveApplication, since the two
			// methods may be filling the same cached array layout.
			parameterArray[0].Value = EmpId;
			parameterArray[1].Value = Fromdat;
			parameterArray[2].Value = Todate;
			parameterArray[3].Value = Reason;
			parameterArray[4].Value = Leaveid;
			parameterArray[5].Value = Dur1;
			parameterArray[6].Value = Dur2;
			parameterArray[7].Value = Dur3;
			parameterArray[8].Value = Dur4;
			parameterArray[9].Value = ApprovedStatus;
			parameterArray[10].Value = ApprovedBy;
			parameterArray[11].Value = ApplicationDate;

			try {
			// Runs with the caller's connection string. No output is read back, matching the void
			// return.
			Database.ExecuteNonQuery(constr,"Insert_Mst_LeaveApplication",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Insert_Mst_LeaveApplication ", sqlex);
			}

        }


		//------
		//Store Procedures  For Table : Mst_LeaveType
		//------
		public static int InsertMst_LeaveType(string LTypeCode, string LTypeName,bool WeekOff, bool Holiday,bool IsAccrual, string AccrualType, decimal Fixmin, decimal Fixmax, decimal CarryPresent,decimal CarryLeave,decimal MaxAccrual,bool Paid,int By_User,string constr){

            // InsertMst_LeaveTypeandroid builds the same fourteen-slot array under the same cache
            // key. A layout change in one must be made in the other, or the method that runs
            // second will index the array the first one cached.
            SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_LeaveType");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@LTypeCode",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@LTypeName",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@WeekOff",SqlDbType.Bit,1),
					Database.MakeInParameter ("@Holiday",SqlDbType.Bit,1),
					Database.MakeInParameter ("@IsAccrual",SqlDbType.Bit,1),
					Database.MakeInParameter ("@AccrualType",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Fixmin",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Fixmax",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryPresent",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryLeave",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@MaxAccrual",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Paid",SqlDbType.Bit,1),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Insert_Mst_LeaveType",parameterArray);
			}
			
			// Slots run code, name, WeekOff, Holiday, IsAccrual, AccrualType, the five decimals
			// Fixmin through MaxAccrual, Paid, then By_User; @STATUS is the fourteenth slot, index
			// 13.
			parameterArray[0].Value = LTypeCode;
			parameterArray[1].Value = LTypeName;
			parameterArray[2].Value = WeekOff;
			parameterArray[3].Value = Holiday;
			parameterArray[4].Value = IsAccrual;
			parameterArray[5].Value = AccrualType;
			// The decimal values go into Decimal slots created with size 5.
			parameterArray[6].Value = Fixmin;
			parameterArray[7].Value = Fixmax;
			parameterArray[8].Value = CarryPresent;
			parameterArray[9].Value = CarryLeave;
			parameterArray[10].Value = MaxAccrual;
			parameterArray[11].Value = Paid;
			parameterArray[12].Value = By_User;
			
			try {
            // Unlike the grade and section writers, the connection string is the caller's constr,
            // not the session value.
            Database.ExecuteNonQuery(constr,"Insert_Mst_LeaveType",parameterArray);
			// @STATUS is parsed from index 13, after the thirteen inputs.
			return (int.Parse(parameterArray[13].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Insert_Mst_LeaveType ", sqlex);
			}
			
		}

		/// <summary>
		/// The body matches InsertMst_LeaveType: same procedure, cache key, slot order and status
		/// index 13. It returns the same outcome code for the same arguments and connection string.
		/// </summary>
		public static int InsertMst_LeaveTypeandroid(string LTypeCode, string LTypeName, bool WeekOff, bool Holiday, bool IsAccrual, string AccrualType, decimal Fixmin, decimal Fixmax, decimal CarryPresent, decimal CarryLeave, decimal MaxAccrual, bool Paid, int By_User, string constr)
		{

			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_LeaveType");
			if (parameterArray == null)
			{
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@LTypeCode",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@LTypeName",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@WeekOff",SqlDbType.Bit,1),
					Database.MakeInParameter ("@Holiday",SqlDbType.Bit,1),
					Database.MakeInParameter ("@IsAccrual",SqlDbType.Bit,1),
					Database.MakeInParameter ("@AccrualType",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Fixmin",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Fixmax",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryPresent",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryLeave",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@MaxAccrual",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Paid",SqlDbType.Bit,1),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Insert_Mst_LeaveType", parameterArray);
			}

			parameterArray[0].Value = LTypeCode;
			parameterArray[1].Value = LTypeName;
			parameterArray[2].Value = WeekOff;
			parameterArray[3].Value = Holiday;
			parameterArray[4].Value = IsAccrual;
			parameterArray[5].Value = AccrualType;
			parameterArray[6].Value = Fixmin;
			parameterArray[7].Value = Fixmax;
			parameterArray[8].Value = CarryPresent;
			parameterArray[9].Value = CarryLeave;
			parameterArray[10].Value = MaxAccrual;
			parameterArray[11].Value = Paid;
			parameterArray[12].Value = By_User;

			try
			{
				// Runs on the caller-supplied connection string, so no session is needed.
				Database.ExecuteNonQuery(constr, "Insert_Mst_LeaveType", parameterArray);
				return (int.Parse(parameterArray[13].Value.ToString()));
			}
			catch (SqlException sqlex)
			{
				throw new DatabaseException("Error in Insert_Mst_LeaveType ", sqlex);
			}

		}
		
		
		public static int UpdateMst_LeaveType(string LTypeCode, string LTypeName,bool WeekOff, bool Holiday,bool IsAccrual, string AccrualType, decimal Fixmin, decimal Fixmax, decimal CarryPresent,decimal CarryLeave,decimal MaxAccrual,bool Paid,int By_User,int LeaveTypeId,string constr){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Update_Mst_LeaveType");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@LTypeCode",SqlDbType.NVarChar,20),
					Database.MakeInParameter ("@LTypeName",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@WeekOff",SqlDbType.Bit,1),
					Database.MakeInParameter ("@Holiday",SqlDbType.Bit,1),
					Database.MakeInParameter ("@IsAccrual",SqlDbType.Bit,1),
					Database.MakeInParameter ("@AccrualType",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Fixmin",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Fixmax",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryPresent",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@CarryLeave",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@MaxAccrual",SqlDbType.Decimal,5),
					Database.MakeInParameter ("@Paid",SqlDbType.Bit,1),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeInParameter ("@LeaveTypeId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Update_Mst_LeaveType",parameterArray);
			}
			
			parameterArray[0].Value = LTypeCode;
			parameterArray[1].Value = LTypeName;
			parameterArray[2].Value = WeekOff;
			parameterArray[3].Value = Holiday;
			parameterArray[4].Value = IsAccrual;
			parameterArray[5].Value = AccrualType;
			parameterArray[6].Value = Fixmin;
			parameterArray[7].Value = Fixmax;
			parameterArray[8].Value = CarryPresent;
			parameterArray[9].Value = CarryLeave;
			parameterArray[10].Value = MaxAccrual;
			parameterArray[11].Value = Paid;
			parameterArray[12].Value = By_User;
			// LeaveTypeId fills slot 13, the position reserved for @STATUS in the insert's array,
			// so the two layouts are not interchangeable.
			parameterArray[13].Value = LeaveTypeId;

			try {
			Database.ExecuteNonQuery(constr,"Update_Mst_LeaveType",parameterArray);
			// Reads @STATUS from index 14, one past the insert's status slot.
			return (int.Parse(parameterArray[14].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Update_Mst_LeaveType ", sqlex);
			}		
			
		}
		
		/// <summary>
		/// The leave type readers use the session connection while the insert, update and delete
		/// use constr. A caller with no session can therefore write leave types through this class
		/// but not read them through these methods.
		/// </summary>
		public static DataTable SelectMst_LeaveTypeAll(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_LeaveType_All",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_LeaveType_All ", sqlex);
			}
		}
		
		/// <summary>
		/// Same session requirement as SelectMst_LeaveTypeAll; only the procedure name differs.
		/// </summary>
		public static DataTable SelectMst_LeaveTypeList(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_LeaveType_List",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_LeaveType_List ", sqlex);
			}
		}
		
		/// <summary>
		/// Single id input and no output slot; the table is returned as produced.
		/// </summary>
		public static DataTable SelectMst_LeaveType(int LeaveTypeId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Select_Mst_LeaveType");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@LeaveTypeId",SqlDbType.Int,4)
				};
				Database.CacheParameters("Select_Mst_LeaveType",parameterArray);
			}

			parameterArray[0].Value = LeaveTypeId;

			try {
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_LeaveType",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Select_Mst_LeaveType ", sqlex);
			}
			
		}
		
		
		public static int DeleteMst_LeaveType(int LeaveTypeId,string constr){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Delete_Mst_LeaveType");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@LeaveTypeId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Delete_Mst_LeaveType",parameterArray);
			}
			
			parameterArray[0].Value = LeaveTypeId;

			try {
            Database.ExecuteNonQuery(constr,"Delete_Mst_LeaveType",parameterArray);
				// The parsed status is the delete's outcome code, as in the grade and holiday
				// deletes.
				return (int.Parse(parameterArray[1].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Delete_Mst_LeaveType ", sqlex);
			}
			
		}
		
		
		//--------
		//Section-
		//--------
		public static int InsertMst_Section(string Section_Name, string Section_Description,int By_User){
			// Same shape as the grade insert: name with size 50, description with size 100, user,
			// then @STATUS at slot 3. The connection again comes from the session.
			SqlParameter[] parameterArray = Database.GetCacheParameter("Insert_Mst_Section");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@Section_Name",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Section_Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Insert_Mst_Section",parameterArray);
			}
			
			parameterArray[0].Value = Section_Name;
			parameterArray[1].Value = Section_Description;
			parameterArray[2].Value = By_User;

			try {
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Insert_Mst_Section",parameterArray);
			// Slot 3 is the output; the parse has the same DBNull edge case as the other writers.
			return (int.Parse(parameterArray[3].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Insert_Mst_Section ", sqlex);
			}
			
		}
		
		public static int UpdateMst_Section(string Section_Name, string Section_Description,int By_User,int SectionId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Update_Mst_Section");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@Section_Name",SqlDbType.NVarChar,50),
					Database.MakeInParameter ("@Section_Description",SqlDbType.NVarChar,100),
					Database.MakeInParameter ("@By_User",SqlDbType.Int,4),
					Database.MakeInParameter ("@SectionId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Update_Mst_Section",parameterArray);
			}
			
			parameterArray[0].Value = Section_Name;
			parameterArray[1].Value = Section_Description;
			parameterArray[2].Value = By_User;
			// SectionId goes in slot 3 to match its place in the array, ahead of the output slot.
			parameterArray[3].Value = SectionId;

			try {
			Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Update_Mst_Section",parameterArray);
			// Index 4 holds @STATUS because of the extra id slot.
			return (int.Parse(parameterArray[4].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Update_Mst_Section ", sqlex);
			}		
			
		}
		
		/// <summary>
		/// Parameterless read; null stands in for the parameter array.
		/// </summary>
		public static DataTable SelectMst_SectionAll(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Section_All",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_Section_All ", sqlex);
			}
		}
		
		/// <summary>
		/// Differs from SelectMst_SectionAll only in the procedure name.
		/// </summary>
		public static DataTable SelectMst_SectionList(){
			try {
			return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Section_List",null);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in getting Select_Mst_Section_List ", sqlex);
			}
		}
		
		/// <summary>
		/// One input, no output; the DataTable is the result.
		/// </summary>
		public static DataTable SelectMst_Section(int SectionId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Select_Mst_Section");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@SectionId",SqlDbType.Int,4)
				};
				Database.CacheParameters("Select_Mst_Section",parameterArray);
			}

			parameterArray[0].Value = SectionId;

			try {
				return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(),"Select_Mst_Section",parameterArray);
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Select_Mst_Section ", sqlex);
			}
			
		}
		
		
		public static int DeleteMst_Section(int SectionId){
			SqlParameter[] parameterArray = Database.GetCacheParameter("Delete_Mst_Section");
			if (parameterArray == null) {
				parameterArray = new SqlParameter[] {
					Database.MakeInParameter ("@SectionId",SqlDbType.Int,4),
					Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)
				};
				Database.CacheParameters("Delete_Mst_Section",parameterArray);
			}
			
			parameterArray[0].Value = SectionId;

			try {
				Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(),"Delete_Mst_Section",parameterArray);
				return (int.Parse(parameterArray[1].Value.ToString()));
			}
			catch (SqlException sqlex){
				throw new DatabaseException("Error in Delete_Mst_Section ", sqlex);
			}
			
		}

	}
}
