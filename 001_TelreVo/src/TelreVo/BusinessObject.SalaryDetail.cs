/*
 * Wraps seven SQL Server stored procedures for reading, inserting and updating per-employee salary
 * settings, printing paid-salary and TDS reports, and deleting paid-salary rows for a month. Each
 * method follows the same path: fetch a cached SqlParameter array by procedure name, build and
 * cache it on first use, assign values by array index, run the procedure against the connection
 * string held in the current web session under "con", then return a DataTable or the integer read
 * from an @STATUS output parameter. The cached arrays are shared state across calls, so each call
 * overwrites the values left by the previous one. Only SqlException is wrapped in
 * DatabaseException; other exceptions reach the caller unchanged.
 */
namespace TelreVo
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    
    public partial class BusinessObject
    {
        //-----------------------------------InsertMST_SalaryDetail-----------------------------
        public static int InsertMst_SalaryDetail(decimal EmpId, decimal Add1, decimal Add2, decimal Add3, decimal Add4, decimal Add5, Decimal Add6, Decimal Add7, Decimal Add8, Decimal Add9, Decimal Add10, decimal Sub1, decimal Sub2, decimal Sub3, decimal Sub4, decimal Sub5, decimal FDed1, decimal FDed2, decimal FDed3, decimal FDed4, decimal FDed5, string PFNo, string ESINO, bool IsOvertime,int IsDayRate, bool IsEsi1, bool IsPf1, bool IsOt1, bool IsEsi2, bool IsPf2, bool IsOt2, bool IsEsi3, bool IsPf3, bool IsOt3, bool IsEsi4, bool IsPf4, bool IsOt4, bool IsEsi5, bool IsPf5, bool IsOt5, bool IsEsi6, bool IsPf6, bool IsOt6, bool IsEsi7, bool IsPf7, bool IsOt7, bool IsEsi8, bool IsPf8, bool IsOt8, bool IsEsi9, bool IsPf9, bool IsOt9, bool IsEsi10, bool IsPf10, bool IsOt10, decimal PF, decimal EPF, decimal PPF, decimal ESI, Decimal OTRate, Decimal TdsAmt, Decimal Tdsper, bool IsWeekOff)
        {
            // The cache is keyed by procedure name, so this array is the same object on every
            // later call and only its values change; the key must stay equal to the one passed to
            // CacheParameters below.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Insert_Mst_SalaryDetail");
            // On the first call nothing is cached yet, so the full positional list is built once;
            // its order fixes every index used afterwards.
            if (sqlparams == null)
            {
                // The array holds 64 entries: EmpId at 0, ten additions at 1 to 10, five
                // deductions at 11 to 15, five FDed amounts at 16 to 20, the two number strings at
                // 21 and 22, IsOvertime at 23, IsDayRate at 24, thirty flags at 25 to 54, seven
                // amounts at 55 to 61, IsWeekOff at 62 and the @STATUS output at 63.
                sqlparams = new SqlParameter[] {
	Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition5", SqlDbType.Decimal, 9),

    Database.MakeInParameter("@Addition6", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition7", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition8", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition9", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition10", SqlDbType.Decimal, 9),

	Database.MakeInParameter("@Ded1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded5", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed5", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@PFNo", SqlDbType.NVarChar, 20),
	Database.MakeInParameter("@ESINO", SqlDbType.NVarChar, 20),
	Database.MakeInParameter("@IsOvertime", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsDayRate", SqlDbType.Int, 3),
	Database.MakeInParameter("@IsEsi1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi5", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf5", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt5", SqlDbType.Bit, 1),

    Database.MakeInParameter("@IsEsi6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi10", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf10", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt10", SqlDbType.Bit, 1),
    Database.MakeInParameter("@PF", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@EPF", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@PPF", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@ESI", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@OtRate", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@TdsAmt", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@TdsPer", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@IsWeekOff", SqlDbType.Bit, 1),
	Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                // Storing the array here means later calls skip construction, so a change to this
                // list only takes effect in a fresh cache.
                Database.CacheParameters("Insert_Mst_SalaryDetail", sqlparams);
            }
            // Values are set by position, not by parameter name, so every index here must match
            // the slot order built above; inserting one parameter in the middle shifts every later
            // index, including the status read after execution.
            sqlparams[0].Value = EmpId;
            sqlparams[1].Value = Add1;
            sqlparams[2].Value = Add2;
            sqlparams[3].Value = Add3;
            sqlparams[4].Value = Add4;
            sqlparams[5].Value = Add5;
            sqlparams[6].Value = Add6;
            sqlparams[7].Value = Add7;
            sqlparams[8].Value = Add8;
            sqlparams[9].Value = Add9;
            sqlparams[10].Value = Add10;

            // The Sub arguments fill the @Ded1 to @Ded5 slots at 11 to 15, even though the names
            // differ.
            sqlparams[11].Value = Sub1;
            sqlparams[12].Value = Sub2;
            sqlparams[13].Value = Sub3;
            sqlparams[14].Value = Sub4;
            sqlparams[15].Value = Sub5;
            // The FDed amounts continue straight after the deductions, so FDed1 sits at 16 and
            // FDed5 at 20.
            sqlparams[16].Value = FDed1;
            sqlparams[17].Value = FDed2;
            sqlparams[18].Value = FDed3;
            sqlparams[19].Value = FDed4;
            sqlparams[20].Value = FDed5;
            // Both strings go to NVarChar slots declared with size 20.
            sqlparams[21].Value = PFNo;
            sqlparams[22].Value = ESINO;
            sqlparams[23].Value = IsOvertime;
            // The int IsDayRate is passed into an Int slot, not a Bit slot, so it carries a number
            // rather than a true/false flag.
            sqlparams[24].Value = IsDayRate;
            // The flags come in ten groups of three, ESI, PF and OT, starting at 25. Group n has
            // its ESI flag at 25 + 3(n-1), PF at 26 + 3(n-1) and OT at 27 + 3(n-1); for group 4
            // that gives 34, 35 and 36.
            sqlparams[25].Value = IsEsi1;
            sqlparams[26].Value = IsPf1;
            sqlparams[27].Value = IsOt1;
            sqlparams[28].Value = IsEsi2;
            sqlparams[29].Value = IsPf2;
            sqlparams[30].Value = IsOt2;
            sqlparams[31].Value = IsEsi3;
            sqlparams[32].Value = IsPf3;
            sqlparams[33].Value = IsOt3;
            sqlparams[34].Value = IsEsi4;
            sqlparams[35].Value = IsPf4;
            sqlparams[36].Value = IsOt4;
            sqlparams[37].Value = IsEsi5;
            sqlparams[38].Value = IsPf5;
            sqlparams[39].Value = IsOt5;

            // Group 6 starts at 25 + 3·5 = 40, which continues the same three-per-group pattern up
            // to IsOt10 at 54.
            sqlparams[40].Value = IsEsi6;
            sqlparams[41].Value = IsPf6;
            sqlparams[42].Value = IsOt6;
            sqlparams[43].Value = IsEsi7;
            sqlparams[44].Value = IsPf7;
            sqlparams[45].Value = IsOt7;
            sqlparams[46].Value = IsEsi8;
            sqlparams[47].Value = IsPf8;
            sqlparams[48].Value = IsOt8;
            sqlparams[49].Value = IsEsi9;
            sqlparams[50].Value = IsPf9;
            sqlparams[51].Value = IsOt9;
            sqlparams[52].Value = IsEsi10;
            sqlparams[53].Value = IsPf10;
            sqlparams[54].Value = IsOt10;
            // After the flags, the seven amounts PF, EPF, PPF, ESI, OTRate, TdsAmt and Tdsper take
            // 55 to 61 in that order.
            sqlparams[55].Value = PF;
            sqlparams[56].Value = EPF;
            sqlparams[57].Value = PPF;
            sqlparams[58].Value = ESI;
            sqlparams[59].Value = OTRate;
            sqlparams[60].Value = TdsAmt;
            sqlparams[61].Value = Tdsper;
            // IsWeekOff takes the last input slot, 62, which puts the status output one place
            // later at 63.
            sqlparams[62].Value = IsWeekOff;
            
       
            try
            {
                // The connection string comes from the session entry "con" of the current HTTP
                // request, so this needs a live request with that entry set; calling ToString on a
                // missing entry throws NullReferenceException, which the catch below does not
                // wrap.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_SalaryDetail", sqlparams);
                // The output parameter is read after execution and parsed from its text form, so
                // the procedure must set @STATUS to an integer. A non-integer value makes
                // int.Parse throw FormatException, which bypasses the SqlException handler.
                return (int.Parse(sqlparams[63].Value.ToString()));
            }
            catch (SqlException sqlError)
            {
                // Database errors are rewrapped with the procedure name in the message, and the
                // original SqlException is passed along with it.
                throw new DatabaseException("Error in Insert_Mst_SalaryDetail ", sqlError);
            }
        }

        //----------------------------SelectMst_SalaryDetail---&---SelectMst_SalaryDetail_All-------------------------------------
        public static DataTable SelectMst_SalaryDetail(decimal EmpId)
        {
            // This procedure takes one input, so the cached array has a single entry at index 0.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Select_Mst_SalaryDetail");
            if (sqlparams == null)
            {
                sqlparams = new SqlParameter[] {
	Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9)};
                Database.CacheParameters("Select_Mst_SalaryDetail", sqlparams);
            }
            // Because the array is shared, the EmpId from the previous call stays in place until
            // this line replaces it.
            sqlparams[0].Value = EmpId;
            try
            {
                // The rows come back as whatever the procedure selects for this employee, and no
                // output status is read.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetail", sqlparams);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Mst_SalaryDetail ", sqlError);
            }
        }

        /// <summary>
        /// Unlike the other methods, this one uses no cached parameters, because the procedure
        /// takes none.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailAll()
        {
            try
            {
                // Passing null as the parameter list runs the procedure with no arguments.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetail_All", null);
            }
            catch (SqlException e)
            {
                // Only SqlException is translated here; a missing session connection string
                // escapes unwrapped, as in the other methods.
                throw new DatabaseException("Error in getting Select_Mst_SalaryDetail_All ", e);
            } 
        }
//--------------------------------------updateMst_SalaryDetail-----------------------------
        public static int UpdateMst_SalaryDetail(decimal EmpId,decimal Add1, decimal Add2, decimal Add3, decimal Add4, decimal Add5,decimal add6,decimal add7,decimal add8,decimal add9,decimal add10,decimal Sub1,decimal Sub2,decimal Sub3,decimal Sub4,decimal Sub5,decimal FDed1,decimal FDed2,decimal FDed3,decimal FDed4,decimal FDed5,string PFNo,string ESINO,bool IsOvertime,int salmod, bool IsEsi1,bool IsPf1,bool IsOt1,bool IsEsi2,bool IsPf2,bool IsOt2,bool IsEsi3,bool IsPf3,bool IsOt3,bool IsEsi4,bool IsPf4,bool IsOt4,bool IsEsi5,bool IsPf5,bool IsOt5,bool IsEsi6,bool IsPf6,bool IsOt6,bool IsEsi7,bool IsPf7,bool IsOt7,bool IsEsi8,bool IsPf8,bool IsOt8,bool IsEsi9,bool IsPf9,bool IsOt9,bool IsEsi10,bool IsPf10,bool IsOt10,decimal PF,decimal EPF,decimal PPF,decimal ESI, decimal OtRate, decimal Tdsamt, decimal Tdsper)
        {
            // The update has its own cache key, so its array is built and cached separately from
            // the insert array, even though most slots line up.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Update_Mst_SalaryDetail");
            if (sqlparams == null)
            {
                // The list matches the insert layout from 0 to 61 but has no week-off slot, so it
                // holds 63 entries and @STATUS falls at 62 instead of 63.
                sqlparams = new SqlParameter[] {
	Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition5", SqlDbType.Decimal, 9),

    Database.MakeInParameter("@Addition6", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition7", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition8", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Addition9", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@Addition10", SqlDbType.Decimal, 9),

	Database.MakeInParameter("@Ded1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@Ded5", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed1", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed2", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed3", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed4", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@FDed5", SqlDbType.Decimal, 9),
	Database.MakeInParameter("@PFNo", SqlDbType.NVarChar, 20),
	Database.MakeInParameter("@ESINO", SqlDbType.NVarChar, 20),
	Database.MakeInParameter("@IsOvertime", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsDayRate", SqlDbType.Int, 3),
	Database.MakeInParameter("@IsEsi1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt1", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt2", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt3", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt4", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi5", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf5", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt5", SqlDbType.Bit, 1),

    Database.MakeInParameter("@IsEsi6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt6", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt7", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt8", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt9", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsEsi10", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsPf10", SqlDbType.Bit, 1),
	Database.MakeInParameter("@IsOt10", SqlDbType.Bit, 1),	
    Database.MakeInParameter("@PF", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@EPF", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@PPF", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@ESI", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@OtRate", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@TdsAmt", SqlDbType.Decimal, 9),
    Database.MakeInParameter("@TdsPer", SqlDbType.Decimal, 9),
	Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                // Once cached, this 63-entry layout is reused on every later update call.
                Database.CacheParameters("Update_Mst_SalaryDetail", sqlparams);
            }
            // Indices 0 to 61 carry the same meaning as in the insert, so the two methods'
            // assignment blocks can be checked against each other slot by slot.
            sqlparams[0].Value = EmpId;
            sqlparams[1].Value = Add1;
            sqlparams[2].Value = Add2;
            sqlparams[3].Value = Add3;
            sqlparams[4].Value = Add4;
            sqlparams[5].Value = Add5;
            sqlparams[6].Value = add6;
            sqlparams[7].Value = add7;
            sqlparams[8].Value = add8;
            sqlparams[9].Value = add9;
            sqlparams[10].Value = add10;
            
            sqlparams[11].Value = Sub1;
            sqlparams[12].Value = Sub2;
            sqlparams[13].Value = Sub3;
            sqlparams[14].Value = Sub4;
            sqlparams[15].Value = Sub5;
            sqlparams[16].Value = FDed1;
            sqlparams[17].Value = FDed2;
            sqlparams[18].Value = FDed3;
            sqlparams[19].Value = FDed4;
            sqlparams[20].Value = FDed5;
            sqlparams[21].Value = PFNo;
            sqlparams[22].Value = ESINO;
            sqlparams[23].Value = IsOvertime;
            // salmod goes into slot 24, which was created as @IsDayRate, so it fills the same Int
            // parameter as the insert's IsDayRate.
            sqlparams[24].Value = salmod;
            sqlparams[25].Value = IsEsi1;
            sqlparams[26].Value = IsPf1;
            sqlparams[27].Value = IsOt1;
            sqlparams[28].Value = IsEsi2;
            sqlparams[29].Value = IsPf2;
            sqlparams[30].Value = IsOt2;
            sqlparams[31].Value = IsEsi3;
            sqlparams[32].Value = IsPf3;
            sqlparams[33].Value = IsOt3;
            sqlparams[34].Value = IsEsi4;
            sqlparams[35].Value = IsPf4;
            sqlparams[36].Value = IsOt4;
            sqlparams[37].Value = IsEsi5;
            sqlparams[38].Value = IsPf5;
            sqlparams[39].Value = IsOt5;

            sqlparams[40].Value = IsEsi6;
            sqlparams[41].Value = IsPf6;
            sqlparams[42].Value = IsOt6;
            sqlparams[43].Value = IsEsi7;
            sqlparams[44].Value = IsPf7;
            sqlparams[45].Value = IsOt7;
            sqlparams[46].Value = IsEsi8;
            sqlparams[47].Value = IsPf8;
            sqlparams[48].Value = IsOt8;
            sqlparams[49].Value = IsEsi9;
            sqlparams[50].Value = IsPf9;
            sqlparams[51].Value = IsOt9;
            sqlparams[52].Value = IsEsi10;
            sqlparams[53].Value = IsPf10;
            sqlparams[54].Value = IsOt10;
            // The seven trailing amounts again take 55 to 61, the last input slot in this array.
            sqlparams[55].Value = PF;
            sqlparams[56].Value = EPF;
            sqlparams[57].Value = PPF;
            sqlparams[58].Value = ESI;
            sqlparams[59].Value = OtRate;
            sqlparams[60].Value = Tdsamt;
            sqlparams[61].Value = Tdsper;
            // The execution path matches the insert: session connection string, non-query call,
            // then the output status is read back.
            try
            {
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Update_Mst_SalaryDetail",sqlparams);
                // Index 62 is the @STATUS output here because this array has one input fewer than
                // the insert. Reading 63 would go past the end of the 63-entry array.
                return (int.Parse(sqlparams[62].Value.ToString()));
            }
            catch (SqlException sqlError)
            {
                // The message names the update procedure, so wrapped errors show which call
                // failed.
                throw new DatabaseException("Error in Update_Mst_SalaryDetail ", sqlError);
            }
        }


        public static DataTable SelectTran_PaidSalaryDetailPrint(int fYear, int TYear)
        {
            // The cache key carries a trailing "1" and must match the same string passed to
            // CacheParameters and ExecuteDataTable below.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Select_Tran_PaidSalaryDetailPrint1");
            if (sqlparams == null)
            {
                // Two Int inputs, @MonthNo then @YearNo, are built in that order.
                sqlparams = new SqlParameter[] {
	Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),
	Database.MakeInParameter("@YearNo",SqlDbType.Int, 4)};
                Database.CacheParameters("Select_Tran_PaidSalaryDetailPrint1", sqlparams);
            }
            // Assignment is positional, so fYear fills @MonthNo and TYear fills @YearNo.
            sqlparams[0].Value = fYear;
            sqlparams[1].Value = TYear;
            try
            {
                // The rows are returned straight from the procedure, and no status output is read.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_PaidSalaryDetailPrint1", sqlparams);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_Tran_PaidSalaryDetailPrint1 ", sqlError);
            }
        }
        //------------------------SelectTDSReport_Print---------------------
        public static DataTable Select_TDSReport_Print(int MonthNo, int YearNo)
        {
            // This key is separate from the paid-salary print key, so the two arrays never share
            // values.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Select_TDSReport_Print");
            if (sqlparams == null)
            {
                // The two Int inputs are @fYear then @TYear, both built on one line.
                sqlparams = new SqlParameter[] {
	Database.MakeInParameter("@fYear", SqlDbType.Int, 4),Database.MakeInParameter("@TYear", SqlDbType.Int, 4)};
                Database.CacheParameters("Select_TDSReport_Print", sqlparams);
            }
            // By position, MonthNo is written into @fYear and YearNo into @TYear.
            sqlparams[0].Value = MonthNo;
            sqlparams[1].Value = YearNo;
            try
            {
                // The report rows come back as a DataTable from the session's connection.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_TDSReport_Print", sqlparams);
            }
            catch (SqlException sqlError)
            {
                throw new DatabaseException("Error in Select_TDSReport_Print ", sqlError);
            }
        }
//------------------DeleteTran_PaidSalaryDetail
        public static int DeleteTran_PaidSalaryDetail(int MonthNo, int YearNo)
        {
            // The delete has its own cached array of two inputs and one output.
            SqlParameter[] sqlparams = Database.GetCacheParameter("Delete_Tran_PaidSalaryDetail");
            if (sqlparams == null)
            {
                // @STATUS is the third entry, so its index is 2.
                sqlparams = new SqlParameter[] {Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4), Database.MakeInParameter("@YearNo", SqlDbType.Int, 4), Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)};
                Database.CacheParameters("Delete_Tran_PaidSalaryDetail", sqlparams);
            }
            // Only the two inputs are assigned; the output slot is filled by the procedure during
            // execution.
            sqlparams[0].Value = MonthNo;
            sqlparams[1].Value = YearNo;
            try
            {
                // ExecuteNonQuery is used because only the output parameter is needed, not a
                // result set.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Delete_Tran_PaidSalaryDetail", sqlparams);
                // The status is parsed from index 2, and a non-integer value throws
                // FormatException outside the SqlException handler.
                return (int.Parse(sqlparams[2].Value.ToString()));
            }
            catch (SqlException sqlError)
            {
                // SQL failures are rewrapped with the delete procedure's name in the message.
                throw new DatabaseException("Error in Delete_Tran_PaidSalaryDetail ", sqlError);
            }
        } 

    }
}
