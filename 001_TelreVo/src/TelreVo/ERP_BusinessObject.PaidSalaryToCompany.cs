/*
 * Wraps stored procedures for monthly salary records and company setup as static methods on the
 * ERP business object. Each parameterized method gets a SqlParameter array from a cache keyed by
 * the procedure name, builds and caches the array on first use, fills its values by position, and
 * runs the procedure. The connection string comes from the web session's "con" value, or from an
 * explicit argument in the Mobile variant. Insert methods return the integer the procedure writes
 * to its trailing @STATUS output parameter. SqlExceptions are rethrown as DatabaseException, with
 * a message naming the procedure.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Data;


namespace TelreVo
{
    public partial class ERP_BusinessObject
    {
        public static int InsertTran_PaidSalaryDetail(decimal EmpId, int MonthNo, int YearNo, int MonthDay, decimal Present, decimal Absent, decimal WeeklyOff, decimal Holidays, decimal PaidLeave, decimal PayDays, decimal Addtion1_Rate, decimal Addition2_Rate, decimal Addition3_Rate, decimal Addition4_Rate, decimal Addition5_Rate, decimal Addition6_Rate, decimal Addition7_Rate, decimal Addition8_Rate, decimal Addition9_Rate, decimal Addition10_Rate, decimal Addition1_Paid, decimal Addition2_Paid, decimal Addition3_Paid, decimal Addition4_Paid, decimal Addition5_Paid, decimal Addition6_Paid, decimal Addition7_Paid, decimal Addition8_Paid, decimal Addition9_Paid, decimal Addition10_Paid, decimal Ded1_Rate, decimal Ded2_Rate, decimal Ded3_Rate, decimal Ded4_Rate, decimal Ded5_Rate, decimal Ded1_Ded, decimal Ded2_Ded, decimal Ded3_Ded, decimal Ded4_Ded, decimal Ded5_Ded, decimal FDed1, decimal FDed2, decimal FDed3, decimal FDed4, decimal FDed5, decimal PF_Ded, decimal EPF_Ded, decimal PPF, decimal ESI_Ded, decimal TdsAmountVal, decimal TdsRate, decimal TDsAmt, string OTHours, decimal OTRate, decimal OTAmount, decimal Tota_Earning, decimal Total_Ded, decimal NetPay, string Amtinword)
        {

            // The cache key is shared with InsertTran_PaidSalaryDetailMobile. Whichever method
            // runs first builds the array that the other one reuses, so both definitions must keep
            // the same order and count.
            SqlParameter[] arParms = Database.GetCacheParameter("Insert_Tran_PaidSalaryDetail");
            if (arParms == null)
            {
                // This declaration order sets the index positions used below; the C# signature
                // does not. For example, PF_Ded sits at index 30 even though the signature lists
                // it after the Ded and FDed values. The array has 60 entries: inputs at 0 to 58
                // and the @STATUS output at 59.
                arParms = new SqlParameter[] {
                    Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@YearNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@MonthDay",SqlDbType.Int, 4),
                    Database.MakeInParameter("@Present", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Absent", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@WeeklyOff",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Holidays", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@PaidLeave",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@PayDays",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Addtion1_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition2_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition3_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition4_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition5_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addtion6_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition7_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition8_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition9_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition10_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition1_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition2_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition3_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition4_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition5_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition6_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition7_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition8_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition9_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition10_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@PF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@EPF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@PPF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@ESI_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded1_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded2_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded3_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded4_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded5_Rate",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Ded1_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded2_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded3_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded4_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded5_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed1",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed2",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed3",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed4",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed5",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TdsAmountVal",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TdsRate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TDsAmt",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@OTHours",SqlDbType.NVarChar, 50),
                    Database.MakeInParameter("@OTRate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@OTAmount",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Tota_Earning",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Total_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@NetPay",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Amtinword",SqlDbType.NVarChar, 500),
                    Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                    };
                // The array is cached only after it is fully built. Later calls skip construction
                // and overwrite Value on the same parameter objects, so every slot must be
                // assigned on every call.
                Database.CacheParameters("Insert_Tran_PaidSalaryDetail", arParms);
            }
            // Values are assigned by index, so each assignment must line up with the declaration
            // above. A mismatch does not fail; it sends the value to a different procedure
            // parameter.
            arParms[0].Value = EmpId;
            arParms[1].Value = MonthNo;
            arParms[2].Value = YearNo;
            arParms[3].Value = MonthDay;
            // Attendance figures fill slots 4 to 9, from Present through PayDays, in the declared
            // order. No check here ties PayDays to the other counts.
            arParms[4].Value = Present;
            arParms[5].Value = Absent;
            arParms[6].Value = WeeklyOff;
            arParms[7].Value = Holidays;
            arParms[8].Value = PaidLeave;
            arParms[9].Value = PayDays;
            // Slots 10 to 19 hold the ten addition rates and 20 to 29 the ten paid amounts.
            // AdditionN_Rate lands at 9 + N and AdditionN_Paid at 19 + N; for example,
            // Addition3_Paid goes to 19 + 3 = 22.
            arParms[10].Value = Addtion1_Rate;
            arParms[11].Value = Addition2_Rate;
            arParms[12].Value = Addition3_Rate;
            arParms[13].Value = Addition4_Rate;
            arParms[14].Value = Addition5_Rate;
            arParms[15].Value = Addition6_Rate;
            arParms[16].Value = Addition7_Rate;
            arParms[17].Value = Addition8_Rate;
            arParms[18].Value = Addition9_Rate;
            arParms[19].Value = Addition10_Rate;
            arParms[20].Value = Addition1_Paid;
            arParms[21].Value = Addition2_Paid;
            arParms[22].Value = Addition3_Paid;
            arParms[23].Value = Addition4_Paid;
            arParms[24].Value = Addition5_Paid;
            arParms[25].Value = Addition6_Paid;
            arParms[26].Value = Addition7_Paid;
            arParms[27].Value = Addition8_Paid;
            arParms[28].Value = Addition9_Paid;
            arParms[29].Value = Addition10_Paid;
            // The four statutory deductions take slots 30 to 33, ahead of the Ded rates, because
            // the array puts them there. The PPF argument is bound to @PPF_Ded.
            arParms[30].Value = PF_Ded;
            arParms[31].Value = EPF_Ded;
            arParms[32].Value = PPF;
            arParms[33].Value = ESI_Ded;
            // DedN_Rate goes to 33 + N and DedN_Ded to 38 + N. For example, Ded2_Rate lands at 35
            // and Ded2_Ded at 40.
            arParms[34].Value = Ded1_Rate;
            arParms[35].Value = Ded2_Rate;
            arParms[36].Value = Ded3_Rate;
            arParms[37].Value = Ded4_Rate;
            arParms[38].Value = Ded5_Rate;
            arParms[39].Value = Ded1_Ded;
            arParms[40].Value = Ded2_Ded;
            arParms[41].Value = Ded3_Ded;
            arParms[42].Value = Ded4_Ded;
            arParms[43].Value = Ded5_Ded;
            // FDed1 to FDed5 fill slots 44 to 48, directly after the five Ded amounts.
            arParms[44].Value = FDed1;
            arParms[45].Value = FDed2;
            arParms[46].Value = FDed3;
            arParms[47].Value = FDed4;
            arParms[48].Value = FDed5;
            // The three TDS values take slots 49 to 51, in the order TdsAmountVal, TdsRate,
            // TDsAmt.
            arParms[49].Value = TdsAmountVal;
            arParms[50].Value = TdsRate;
            arParms[51].Value = TDsAmt;
            // OTHours is passed as text into an NVarChar(50) slot, while OTRate and OTAmount
            // beside it are decimals.
            arParms[52].Value = OTHours;
            arParms[53].Value = OTRate;
            arParms[54].Value = OTAmount;
            // The totals and net pay are stored exactly as passed. This method does not compute
            // NetPay or compare it with Tota_Earning and Total_Ded.
            arParms[55].Value = Tota_Earning;
            arParms[56].Value = Total_Ded;
            arParms[57].Value = NetPay;
            // The amount in words fills the last input slot, 58, declared as NVarChar(500).
            arParms[58].Value = Amtinword;
            try
            {
                // If the session has no "con" entry, ToString on null throws
                // NullReferenceException before the database is reached. The catch below only
                // handles SqlException, so that exception is not wrapped.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Tran_PaidSalaryDetail", arParms);
                // @STATUS is read only after execution, once the procedure has had a chance to set
                // it. An empty or non-numeric value makes Int32.Parse throw FormatException, which
                // also passes through the SqlException catch.
                return Int32.Parse(arParms[59].Value.ToString());
            }
            catch (SqlException sqle)
            {
                // The original SqlException is kept as the inner exception, so callers can still
                // inspect the server error number and message.
                throw new DatabaseException("Error in Insert_Tran_PaidSalaryDetail ", sqle);
            }
        }

        /// <summary>
        /// Performs the same insert as InsertTran_PaidSalaryDetail, but takes the connection string
        /// as constr, so it does not depend on HttpContext or session state. The argument order,
        /// the parameter array and the index mapping are identical to the web variant.
        /// </summary>
        public static int InsertTran_PaidSalaryDetailMobile(decimal EmpId, int MonthNo, int YearNo, int MonthDay, decimal Present, decimal Absent, decimal WeeklyOff, decimal Holidays, decimal PaidLeave, decimal PayDays, decimal Addtion1_Rate, decimal Addition2_Rate, decimal Addition3_Rate, decimal Addition4_Rate, decimal Addition5_Rate, decimal Addition6_Rate, decimal Addition7_Rate, decimal Addition8_Rate, decimal Addition9_Rate, decimal Addition10_Rate, decimal Addition1_Paid, decimal Addition2_Paid, decimal Addition3_Paid, decimal Addition4_Paid, decimal Addition5_Paid, decimal Addition6_Paid, decimal Addition7_Paid, decimal Addition8_Paid, decimal Addition9_Paid, decimal Addition10_Paid, decimal Ded1_Rate, decimal Ded2_Rate, decimal Ded3_Rate, decimal Ded4_Rate, decimal Ded5_Rate, decimal Ded1_Ded, decimal Ded2_Ded, decimal Ded3_Ded, decimal Ded4_Ded, decimal Ded5_Ded, decimal FDed1, decimal FDed2, decimal FDed3, decimal FDed4, decimal FDed5, decimal PF_Ded, decimal EPF_Ded, decimal PPF, decimal ESI_Ded, decimal TdsAmountVal, decimal TdsRate, decimal TDsAmt, string OTHours, decimal OTRate, decimal OTAmount, decimal Tota_Earning, decimal Total_Ded, decimal NetPay, string Amtinword,string constr)
        {

            // This is the same cache entry the web variant uses. If either parameter list changes,
            // the other must change the same way, or the array built by the first caller will not
            // fit the second.
            SqlParameter[] arParms = Database.GetCacheParameter("Insert_Tran_PaidSalaryDetail");
            if (arParms == null)
            {
                // This declaration must match the one in InsertTran_PaidSalaryDetail item for
                // item, because either copy may be the one that ends up cached.
                arParms = new SqlParameter[] {
                    Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@YearNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@MonthDay",SqlDbType.Int, 4),
                    Database.MakeInParameter("@Present", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Absent", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@WeeklyOff",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Holidays", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@PaidLeave",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@PayDays",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Addtion1_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition2_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition3_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition4_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition5_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addtion6_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition7_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition8_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition9_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition10_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition1_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition2_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition3_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition4_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition5_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition6_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition7_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition8_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition9_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Addition10_Paid",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@PF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@EPF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@PPF_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@ESI_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded1_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded2_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded3_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded4_Rate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded5_Rate",SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@Ded1_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded2_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded3_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded4_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Ded5_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed1",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed2",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed3",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed4",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@FDed5",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TdsAmountVal",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TdsRate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@TDsAmt",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@OTHours",SqlDbType.NVarChar, 50),
                    Database.MakeInParameter("@OTRate",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@OTAmount",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Tota_Earning",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Total_Ded",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@NetPay",SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@Amtinword",SqlDbType.NVarChar, 500),
                    Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                    };
                Database.CacheParameters("Insert_Tran_PaidSalaryDetail", arParms);
            }
            // The assignments use the same indices as the web variant; for example, PF_Ded goes to
            // 30 and Ded2_Ded to 40.
            arParms[0].Value = EmpId;
            arParms[1].Value = MonthNo;
            arParms[2].Value = YearNo;
            arParms[3].Value = MonthDay;
            arParms[4].Value = Present;
            arParms[5].Value = Absent;
            arParms[6].Value = WeeklyOff;
            arParms[7].Value = Holidays;
            arParms[8].Value = PaidLeave;
            arParms[9].Value = PayDays;
            arParms[10].Value = Addtion1_Rate;
            arParms[11].Value = Addition2_Rate;
            arParms[12].Value = Addition3_Rate;
            arParms[13].Value = Addition4_Rate;
            arParms[14].Value = Addition5_Rate;
            arParms[15].Value = Addition6_Rate;
            arParms[16].Value = Addition7_Rate;
            arParms[17].Value = Addition8_Rate;
            arParms[18].Value = Addition9_Rate;
            arParms[19].Value = Addition10_Rate;
            arParms[20].Value = Addition1_Paid;
            arParms[21].Value = Addition2_Paid;
            arParms[22].Value = Addition3_Paid;
            arParms[23].Value = Addition4_Paid;
            arParms[24].Value = Addition5_Paid;
            arParms[25].Value = Addition6_Paid;
            arParms[26].Value = Addition7_Paid;
            arParms[27].Value = Addition8_Paid;
            arParms[28].Value = Addition9_Paid;
            arParms[29].Value = Addition10_Paid;
            arParms[30].Value = PF_Ded;
            arParms[31].Value = EPF_Ded;
            arParms[32].Value = PPF;
            arParms[33].Value = ESI_Ded;
            arParms[34].Value = Ded1_Rate;
            arParms[35].Value = Ded2_Rate;
            arParms[36].Value = Ded3_Rate;
            arParms[37].Value = Ded4_Rate;
            arParms[38].Value = Ded5_Rate;
            arParms[39].Value = Ded1_Ded;
            arParms[40].Value = Ded2_Ded;
            arParms[41].Value = Ded3_Ded;
            arParms[42].Value = Ded4_Ded;
            arParms[43].Value = Ded5_Ded;
            arParms[44].Value = FDed1;
            arParms[45].Value = FDed2;
            arParms[46].Value = FDed3;
            arParms[47].Value = FDed4;
            arParms[48].Value = FDed5;
            arParms[49].Value = TdsAmountVal;
            arParms[50].Value = TdsRate;
            arParms[51].Value = TDsAmt;
            arParms[52].Value = OTHours;
            arParms[53].Value = OTRate;
            arParms[54].Value = OTAmount;
            arParms[55].Value = Tota_Earning;
            arParms[56].Value = Total_Ded;
            arParms[57].Value = NetPay;
            arParms[58].Value = Amtinword;
            try
            {
                // constr is passed directly to the database helper, so the caller chooses which
                // database receives the row.
                Database.ExecuteNonQuery(constr, "Insert_Tran_PaidSalaryDetail", arParms);
                // Index 59 is @STATUS, the last entry in the array. Parsing follows the same rules
                // and failure cases as the web variant.
                return Int32.Parse(arParms[59].Value.ToString());
            }
            catch (SqlException sqle)
            {
                throw new DatabaseException("Error in Insert_Tran_PaidSalaryDetail ", sqle);
            }
        }

        /// <summary>
        /// Runs Select_Mst_SalaryDetailforProcessAll with a null parameter array and returns its
        /// rows as a DataTable. There is nothing to bind, so this method uses no cache lookup.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailForProcessAll()
        {
            try
            {
                // The connection string comes from the session's "con" value, the same as the
                // other session-based methods.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetailforProcessAll", null);
            }
            catch (SqlException e)
            {
                throw new DatabaseException("Error in getting Select_Mst_SalaryDetailforProcessAll ", e);
            }
        }
        /// <summary>
        /// Fetches salary detail rows for one employee, month and year through
        /// Select_Mst_SalaryDetailforProcess. It follows the same cache-then-fill pattern as the
        /// inserts but has only three inputs and no output parameter.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailForProcess(decimal EmpId,int MonthNo,int YearNo)
        {

            // This cache key is separate from the insert procedures' key, so this three-entry
            // array never collides with the 60-entry salary array.
            SqlParameter[] arParms = Database.GetCacheParameter("Select_Mst_SalaryDetailforProcess");
            if (arParms == null)
            {
                arParms = new SqlParameter[] 
                {
                    Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9),
                    Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),
                    Database.MakeInParameter("@YearNo", SqlDbType.Int, 4)
                    };
                Database.CacheParameters("Select_Mst_SalaryDetailforProcess", arParms);
            }
            // The positions follow the declaration: EmpId at 0, MonthNo at 1 and YearNo at 2. The
            // signature happens to use the same order.
            arParms[0].Value = EmpId;
            arParms[1].Value = MonthNo;
            arParms[2].Value = YearNo;
            try
            { 
                // The DataTable is returned directly from the helper. This method does not reshape
                // or filter the rows.
                return Database.ExecuteDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetailforProcess", arParms);
            }
            catch (SqlException sqle)
            {
                // Only SqlException is translated here. Other exceptions, such as a missing
                // session value, reach the caller unchanged.
                throw new DatabaseException("Error in Select_Mst_SalaryDetailforProcess ", sqle);
            }
        }
        
        #region Mst_Company

        public static int InsertMst_Company(string CompanyName, string Description, string Address, string PhoneNo, string EmailId, string Vat_No, string Pf_No, string Tan_No, string Reg_No, string Esi_No, string Pan_No,decimal PF,decimal FPF,decimal ESI,string Addition1,string Addition2,string Addition3,string Addition4,string Addition5,string Addition6,string Addition7,string Addition8,string Addition9,string Addition10,string Ded1,string Ded2,string Ded3,string Ded4,string Ded5,string FDed1,string FDed2,string FDed3,string FDed4,string FDed5, decimal PPF)
        {

            // This procedure has its own cache key; its array has 36 entries, with inputs at 0 to
            // 34 and @STATUS at 35.
            SqlParameter[] arParms = Database.GetCacheParameter("Insert_Mst_Company");
            if (arParms == null)
            {
                // Here the declaration order matches the C# signature, with PPF last among the
                // inputs. Appending a new input before @STATUS would shift the status index read
                // further down.
                arParms = new SqlParameter[] {
                    Database.MakeInParameter("@CompanyName", SqlDbType.NVarChar, 100),
                    Database.MakeInParameter("@Description", SqlDbType.NVarChar, 150),
                    Database.MakeInParameter("@Address", SqlDbType.NVarChar, 250),
                    Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar, 50),
                    Database.MakeInParameter("@EmailId", SqlDbType.NVarChar, 50),
                    Database.MakeInParameter("@Vat_No",SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@Pf_No", SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@Tan_No",SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@Reg_No", SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@Esi_No",SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@Pan_No", SqlDbType.NVarChar, 20),
                    Database.MakeInParameter("@PF", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@FPF", SqlDbType.Decimal, 5),
                    Database.MakeInParameter("@ESI",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@Addition1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition6",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition7",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition8",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition9",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Addition10",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@Ded5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed1",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed2",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed3",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed4",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@FDed5",SqlDbType.NVarChar,30),
                    Database.MakeInParameter("@PPF",SqlDbType.Decimal,5),
                    Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
                                        };
                Database.CacheParameters("Insert_Mst_Company", arParms);
            }
            // The first eleven slots hold the company identity and registration fields, from
            // CompanyName at 0 to Pan_No at 10.
            arParms[0].Value = CompanyName;
            arParms[1].Value = Description;
            arParms[2].Value = Address;
            arParms[3].Value = PhoneNo;
            arParms[4].Value = EmailId;
            arParms[5].Value = Vat_No;
            arParms[6].Value = Pf_No;
            arParms[7].Value = Tan_No;
            arParms[8].Value = Reg_No;
            arParms[9].Value = Esi_No;
            arParms[10].Value = Pan_No;
            // PF, FPF and ESI go to 11 to 13. The addition labels fill 14 to 23, so AdditionN
            // lands at 13 + N; for example, Addition10 goes to 23.
            arParms[11].Value = PF;
            arParms[12].Value = FPF;
            arParms[13].Value = ESI;
            arParms[14].Value = Addition1;
            arParms[15].Value = Addition2;
            arParms[16].Value = Addition3;
            arParms[17].Value = Addition4;
            arParms[18].Value = Addition5;
            arParms[19].Value = Addition6;
            arParms[20].Value = Addition7;
            arParms[21].Value = Addition8;
            arParms[22].Value = Addition9;
            arParms[23].Value = Addition10;
            // DedN fills 23 + N and FDedN fills 28 + N; for example, Ded5 goes to 28 and FDed1 to
            // 29.
            arParms[24].Value = Ded1;
            arParms[25].Value = Ded2;
            arParms[26].Value = Ded3;
            arParms[27].Value = Ded4;
            arParms[28].Value = Ded5;
            arParms[29].Value = FDed1;
            arParms[30].Value = FDed2;
            arParms[31].Value = FDed3;
            arParms[32].Value = FDed4;
            arParms[33].Value = FDed5;
            // PPF is the last input, at 34, matching its position at the end of both the signature
            // and the array.
            arParms[34].Value = PPF;
            
            try
            {
                // This uses the session connection string, so it has the same "con" requirement as
                // InsertTran_PaidSalaryDetail.
                Database.ExecuteNonQuery(HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Company", arParms);
                // Index 35 is @STATUS here, not 59. Each procedure's status index depends on the
                // length of its own array.
                return Int32.Parse(arParms[35].Value.ToString());
            }
            catch (SqlException sqle)
            {
                // The message names Insert_Mst_Company so that the wrapped error shows which
                // procedure failed.
                throw new DatabaseException("Error in Insert_Mst_Company ", sqle);
            }
        }
        #endregion
    }
}
