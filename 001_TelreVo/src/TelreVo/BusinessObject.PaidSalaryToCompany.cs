/*
 * Payroll data access that sends monthly salary rows and company master rows to SQL Server stored
 * procedures, and reads salary data back as DataTables through the Database helper. Each method
 * that takes arguments first asks Database for a SqlParameter array cached under the procedure's
 * name, and builds and caches one only when that lookup returns null. It then fills the values by
 * array position, runs the procedure, and for inserts reads the @STATUS output from the last slot.
 * The two salary-insert methods use the same cache key, so the array one of them builds can be
 * returned to the other, and their layouts must match slot for slot. Connection strings come from
 * the session key "con", except in the mobile insert, which takes one as an argument. A
 * SqlException becomes a DatabaseException, and any other exception reaches the caller unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Linq;
using System.Security.Cryptography;



namespace TelreVo
{
    /// <summary>
    /// Summary description for BusinessObject
    /// </summary>
    public partial class BusinessObject
    {
        public static int InsertTran_PaidSalaryDetail(decimal EmpId, int MonthNo,
            int YearNo, int MonthDay,
            decimal Present,
            decimal Absent,
            decimal WeeklyOff,
            decimal Holidays,
            decimal PaidLeave,
            decimal PayDays,
            decimal Addtion1_Rate,
            decimal Addition2_Rate,
            decimal Addition3_Rate,
            decimal Addition4_Rate,
            decimal Addition5_Rate,
            decimal Addition6_Rate,
            decimal Addition7_Rate,
            decimal Addition8_Rate,
            decimal Addition9_Rate,
            decimal Addition10_Rate,
            decimal Addition1_Paid,
            decimal Addition2_Paid,
            decimal Addition3_Paid,
            decimal Addition4_Paid,
            decimal Addition5_Paid,
            decimal Addition6_Paid,
            decimal Addition7_Paid,
            decimal Addition8_Paid,
            decimal Addition9_Paid,
            decimal Addition10_Paid,
            decimal Ded1_Rate,
            decimal Ded2_Rate,
            decimal Ded3_Rate,
            decimal Ded4_Rate,
            decimal Ded5_Rate,
            decimal Ded1_Ded,
            decimal Ded2_Ded,
            decimal Ded3_Ded,
            decimal Ded4_Ded,
            decimal Ded5_Ded,
            decimal FDed1,
            decimal FDed2,
            decimal FDed3,
            decimal FDed4,
            decimal FDed5,
            decimal PF_Ded,
            decimal EPF_Ded,
            decimal PPF,
            decimal ESI_Ded,
            decimal TdsAmountVal,
            decimal TdsRate,
            decimal TDsAmt,
            string OTHours,
            decimal OTRate,
            decimal OTAmount,
            decimal Tota_Earning,
            decimal Total_Ded,
            decimal NetPay,
            string Amtinword
            )
        {
            // get the SqlParameter objects from the cache
            SqlParameter[] prams =
      Database.GetCacheParameter("Insert_Tran_PaidSalaryDetail");

            // if parameters weren't in the cache
            if (prams == null)
            {
                // create an array of SqlParameter objects
                prams = new SqlParameter[]
            {
                Database.MakeInParameter("@EmpId",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@MonthNo",SqlDbType.Int,4),
                   Database.MakeInParameter("@YearNo",SqlDbType.Int,4),
                   Database.MakeInParameter("@MonthDay",SqlDbType.Int,4),
                   Database.MakeInParameter("@Present",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@Absent",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@WeeklyOff",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@Holidays",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@PaidLeave",SqlDbType.Decimal,5),
              Database.MakeInParameter("@PayDays",SqlDbType.Decimal,5),


                    Database.MakeInParameter("@Addtion1_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition2_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addition3_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition4_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addition5_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addtion6_Rate",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition7_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition8_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition9_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition10_Rate",SqlDbType.Decimal,9),



                   Database.MakeInParameter("@Addition1_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition2_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition3_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition4_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition5_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition6_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition7_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition8_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition9_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition10_Paid",SqlDbType.Decimal,9),

                  Database.MakeInParameter("@PF_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@EPF_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@PPF_Ded",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@ESI_Ded",SqlDbType.Decimal,9),

                   Database.MakeInParameter("@Ded1_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded2_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Ded3_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded4_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Ded5_Rate",SqlDbType.Decimal,5),
                  Database.MakeInParameter("@Ded1_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded2_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded3_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded4_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded5_Ded",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@FDed1",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed2",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed3",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@FDed4",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed5",SqlDbType.Decimal,9),

                 Database.MakeInParameter("@TdsAmountVal",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@TdsRate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@TDsAmt",SqlDbType.Decimal,9),
                 Database.MakeInParameter("@OTHours",SqlDbType.NVarChar,50),
                   Database.MakeInParameter("@OTRate",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@OTAmount",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Tota_Earning",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Total_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@NetPay",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Amtinword",SqlDbType.NVarChar,500),
                Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)


            };

                // cache the parameters
                Database.CacheParameters("Insert_Tran_PaidSalaryDetail", prams);
            }

            // assign parameter values
            prams[0].Value = EmpId;
            // Slots 1 to 9 take the period and the attendance counts in array order. MonthNo,
            // YearNo and MonthDay are int slots, and Present through PayDays are decimal slots of
            // size 5.
            prams[1].Value = MonthNo;
            prams[2].Value = YearNo;
            prams[3].Value = MonthDay;
            prams[4].Value = Present;
            prams[5].Value = Absent;
            prams[6].Value = WeeklyOff;
            prams[7].Value = Holidays;
            prams[8].Value = PaidLeave;
            prams[9].Value = PayDays;
            // Slots 10 to 19 hold the ten addition rates, and slots 20 to 29 hold the matching
            // paid amounts. Binding is positional, so Addition6_Rate at index 15 lands in the slot
            // named @Addtion6_Rate, whatever the spelling of the other names.
            prams[10].Value = Addtion1_Rate;
            prams[11].Value = Addition2_Rate;
            prams[12].Value = Addition3_Rate;
            prams[13].Value = Addition4_Rate;
            prams[14].Value = Addition5_Rate;
            prams[15].Value = Addition6_Rate;
            prams[16].Value = Addition7_Rate;
            prams[17].Value = Addition8_Rate;
            prams[18].Value = Addition9_Rate;
            prams[19].Value = Addition10_Rate;
            // Each paid amount sits exactly ten slots after its rate, for example Addition3_Rate
            // at 12 and Addition3_Paid at 22. Keep that gap if the set of additions changes.
            prams[20].Value = Addition1_Paid;
            prams[21].Value = Addition2_Paid;
            prams[22].Value = Addition3_Paid;
            prams[23].Value = Addition4_Paid;
            prams[24].Value = Addition5_Paid;
            prams[25].Value = Addition6_Paid;
            prams[26].Value = Addition7_Paid;
            prams[27].Value = Addition8_Paid;
            prams[28].Value = Addition9_Paid;
            prams[29].Value = Addition10_Paid;

            // The statutory deductions come before the other deductions in the array, though the
            // signature lists them after FDed5. The PPF argument fills the slot named @PPF_Ded at
            // index 32.
            prams[30].Value = PF_Ded;
            prams[31].Value = EPF_Ded;
            prams[32].Value = PPF;
            prams[33].Value = ESI_Ded;

            // Slots 34 to 38 take the five deduction rates, 39 to 43 the five deduction amounts,
            // and 44 to 48 FDed1 to FDed5, all in the order the array declares them.
            prams[34].Value = Ded1_Rate;
            prams[35].Value = Ded2_Rate;
            prams[36].Value = Ded3_Rate;
            prams[37].Value = Ded4_Rate;
            prams[38].Value = Ded5_Rate;
            prams[39].Value = Ded1_Ded;
            prams[40].Value = Ded2_Ded;
            prams[41].Value = Ded3_Ded;
            prams[42].Value = Ded4_Ded;
            prams[43].Value = Ded5_Ded;
            prams[44].Value = FDed1;
            prams[45].Value = FDed2;
            prams[46].Value = FDed3;
            prams[47].Value = FDed4;
            prams[48].Value = FDed5;
            // Slots 49 to 51 take the tax figures, and 52 to 54 the overtime figures. OTHours is
            // the only string among them and goes into an NVarChar slot of size 50.
            prams[49].Value = TdsAmountVal;
            prams[50].Value = TdsRate;
            prams[51].Value = TDsAmt;
            prams[52].Value = OTHours;
            prams[53].Value = OTRate;
            prams[54].Value = OTAmount;
            // The three totals are passed as given. Nothing here checks that NetPay equals
            // Tota_Earning minus Total_Ded, so the caller is responsible for that arithmetic.
            prams[55].Value = Tota_Earning;
            prams[56].Value = Total_Ded;
            prams[57].Value = NetPay;
            // Amtinword is the last input, at index 58, and goes into an NVarChar slot of size
            // 500. Slot 59 is left for the procedure to fill.
            prams[58].Value = Amtinword;



            // Only SqlException is converted. A missing HttpContext, a missing session or a
            // missing "con" key raises NullReferenceException. A DBNull @STATUS turns into an
            // empty string that int.Parse rejects with FormatException. Both of these escape
            // unwrapped.
            try
            {
                // execute the stored procedure
                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Insert_Tran_PaidSalaryDetail", prams);

                // return the value of the output parameter
                return int.Parse(prams[59].Value.ToString());
            }
            catch (SqlException sqlExc)
            {
                // wrap it and rethrow
                throw new DatabaseException
                  ("Error in Insert_Tran_PaidSalaryDetail ", sqlExc);
            }


        }
        /// <summary>
        /// Performs the same insert as InsertTran_PaidSalaryDetail, but uses the connection string
        /// passed in constr, so it needs no HttpContext or session. It reads and writes the same
        /// cache key "Insert_Tran_PaidSalaryDetail". The two array definitions must therefore stay
        /// identical position for position, or a call could bind its values onto a layout built by
        /// the other method.
        /// </summary>
        public static int InsertTran_PaidSalaryDetailMobile(decimal EmpId, int MonthNo,
    int YearNo, int MonthDay,
    decimal Present,
    decimal Absent,
    decimal WeeklyOff,
    decimal Holidays,
    decimal PaidLeave,
    decimal PayDays,
    decimal Addtion1_Rate,
    decimal Addition2_Rate,
    decimal Addition3_Rate,
    decimal Addition4_Rate,
    decimal Addition5_Rate,
    decimal Addition6_Rate,
    decimal Addition7_Rate,
    decimal Addition8_Rate,
    decimal Addition9_Rate,
    decimal Addition10_Rate,
    decimal Addition1_Paid,
    decimal Addition2_Paid,
    decimal Addition3_Paid,
    decimal Addition4_Paid,
    decimal Addition5_Paid,
    decimal Addition6_Paid,
    decimal Addition7_Paid,
    decimal Addition8_Paid,
    decimal Addition9_Paid,
    decimal Addition10_Paid,
    decimal Ded1_Rate,
    decimal Ded2_Rate,
    decimal Ded3_Rate,
    decimal Ded4_Rate,
    decimal Ded5_Rate,
    decimal Ded1_Ded,
    decimal Ded2_Ded,
    decimal Ded3_Ded,
    decimal Ded4_Ded,
    decimal Ded5_Ded,
    decimal FDed1,
    decimal FDed2,
    decimal FDed3,
    decimal FDed4,
    decimal FDed5,
    decimal PF_Ded,
    decimal EPF_Ded,
    decimal PPF,
    decimal ESI_Ded,
    decimal TdsAmountVal,
    decimal TdsRate,
    decimal TDsAmt,
    string OTHours,
    decimal OTRate,
    decimal OTAmount,
    decimal Tota_Earning,
    decimal Total_Ded,
    decimal NetPay,
    string Amtinword,
    string constr
    )
        {
            // get the SqlParameter objects from the cache
            SqlParameter[] prams =
      Database.GetCacheParameter("Insert_Tran_PaidSalaryDetail");

            // if parameters weren't in the cache
            if (prams == null)
            {
                // create an array of SqlParameter objects
                prams = new SqlParameter[]
            {
                Database.MakeInParameter("@EmpId",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@MonthNo",SqlDbType.Int,4),
                   Database.MakeInParameter("@YearNo",SqlDbType.Int,4),
                   Database.MakeInParameter("@MonthDay",SqlDbType.Int,4),
                   Database.MakeInParameter("@Present",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@Absent",SqlDbType.Decimal,5),
                    Database.MakeInParameter("@WeeklyOff",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@Holidays",SqlDbType.Decimal,5),
                   Database.MakeInParameter("@PaidLeave",SqlDbType.Decimal,5),
              Database.MakeInParameter("@PayDays",SqlDbType.Decimal,5),


                    Database.MakeInParameter("@Addtion1_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition2_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addition3_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition4_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addition5_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Addtion6_Rate",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition7_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition8_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition9_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition10_Rate",SqlDbType.Decimal,9),



                   Database.MakeInParameter("@Addition1_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition2_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition3_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition4_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition5_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition6_Paid",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Addition7_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition8_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition9_Paid",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Addition10_Paid",SqlDbType.Decimal,9),

                  Database.MakeInParameter("@PF_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@EPF_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@PPF_Ded",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@ESI_Ded",SqlDbType.Decimal,9),

                   Database.MakeInParameter("@Ded1_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded2_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Ded3_Rate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded4_Rate",SqlDbType.Decimal,9),
                    Database.MakeInParameter("@Ded5_Rate",SqlDbType.Decimal,5),
                  Database.MakeInParameter("@Ded1_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded2_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded3_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded4_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Ded5_Ded",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@FDed1",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed2",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed3",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@FDed4",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@FDed5",SqlDbType.Decimal,9),

                 Database.MakeInParameter("@TdsAmountVal",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@TdsRate",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@TDsAmt",SqlDbType.Decimal,9),
                 Database.MakeInParameter("@OTHours",SqlDbType.NVarChar,50),
                   Database.MakeInParameter("@OTRate",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@OTAmount",SqlDbType.Decimal,9),
                   Database.MakeInParameter("@Tota_Earning",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Total_Ded",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@NetPay",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@Amtinword",SqlDbType.NVarChar,500),
                Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)


            };

                // cache the parameters
                Database.CacheParameters("Insert_Tran_PaidSalaryDetail", prams);
            }

            // assign parameter values
            prams[0].Value = EmpId;
            // The binding repeats the session-based insert: 1 to 29 for period, attendance and
            // additions, 30 to 33 for statutory deductions, 34 to 48 for the other deductions, and
            // 49 to 58 for tax, overtime, totals and the amount in words.
            prams[1].Value = MonthNo;
            prams[2].Value = YearNo;
            prams[3].Value = MonthDay;
            prams[4].Value = Present;
            prams[5].Value = Absent;
            prams[6].Value = WeeklyOff;
            prams[7].Value = Holidays;
            prams[8].Value = PaidLeave;
            prams[9].Value = PayDays;
            prams[10].Value = Addtion1_Rate;
            prams[11].Value = Addition2_Rate;
            prams[12].Value = Addition3_Rate;
            prams[13].Value = Addition4_Rate;
            prams[14].Value = Addition5_Rate;
            prams[15].Value = Addition6_Rate;
            prams[16].Value = Addition7_Rate;
            prams[17].Value = Addition8_Rate;
            prams[18].Value = Addition9_Rate;
            prams[19].Value = Addition10_Rate;
            // The paid amounts again follow their rates ten slots later, so Addition10_Rate at 19
            // pairs with Addition10_Paid at 29.
            prams[20].Value = Addition1_Paid;
            prams[21].Value = Addition2_Paid;
            prams[22].Value = Addition3_Paid;
            prams[23].Value = Addition4_Paid;
            prams[24].Value = Addition5_Paid;
            prams[25].Value = Addition6_Paid;
            prams[26].Value = Addition7_Paid;
            prams[27].Value = Addition8_Paid;
            prams[28].Value = Addition9_Paid;
            prams[29].Value = Addition10_Paid;

            // As in the session-based method, PPF is bound into the @PPF_Ded slot at 32, between
            // EPF_Ded and ESI_Ded.
            prams[30].Value = PF_Ded;
            prams[31].Value = EPF_Ded;
            prams[32].Value = PPF;
            prams[33].Value = ESI_Ded;

            // Deduction rates, deduction amounts and FDed values fill 34 to 48 in three runs of
            // five, in the order the array declares them.
            prams[34].Value = Ded1_Rate;
            prams[35].Value = Ded2_Rate;
            prams[36].Value = Ded3_Rate;
            prams[37].Value = Ded4_Rate;
            prams[38].Value = Ded5_Rate;
            prams[39].Value = Ded1_Ded;
            prams[40].Value = Ded2_Ded;
            prams[41].Value = Ded3_Ded;
            prams[42].Value = Ded4_Ded;
            prams[43].Value = Ded5_Ded;
            prams[44].Value = FDed1;
            prams[45].Value = FDed2;
            prams[46].Value = FDed3;
            prams[47].Value = FDed4;
            prams[48].Value = FDed5;
            // The tax, overtime and total slots from 49 to 57 take the values exactly as passed.
            // Like the session-based insert, this method computes or checks none of them.
            prams[49].Value = TdsAmountVal;
            prams[50].Value = TdsRate;
            prams[51].Value = TDsAmt;
            prams[52].Value = OTHours;
            prams[53].Value = OTRate;
            prams[54].Value = OTAmount;
            prams[55].Value = Tota_Earning;
            prams[56].Value = Total_Ded;
            prams[57].Value = NetPay;
            prams[58].Value = Amtinword;



            // The connection string is whatever constr holds, with no check that it is present. A
            // failure reported as SqlException is wrapped with the same message text the
            // session-based insert uses.
            try
            {
                // execute the stored procedure
                Database.ExecuteNonQuery(constr, "Insert_Tran_PaidSalaryDetail", prams);

                // return the value of the output parameter
                return int.Parse(prams[59].Value.ToString());
            }
            catch (SqlException sqlExc)
            {
                // wrap it and rethrow
                throw new DatabaseException
                  ("Error in Insert_Tran_PaidSalaryDetail ", sqlExc);
            }


        }
        /// <summary>
        /// Returns the rows of Select_Mst_SalaryDetailforProcessAll as a DataTable. It has no
        /// inputs: it passes null instead of a parameter array and never touches the parameter
        /// cache.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailForProcessAll()
        {


            // The session lookup for "con" runs inside this try, but only SqlException is caught.
            // A missing session or key reaches the caller as NullReferenceException.
            try
            {
                // The DataTable from ExecuteDataTable is returned directly, with no check for
                // empty or missing results.
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetailforProcessAll", null);
            }
            catch (SqlException sqlExc)
            {
                // wrap it and rethrow
                throw new DatabaseException
                  ("Error in getting Select_Mst_SalaryDetailforProcessAll ", sqlExc);
            }

        }

        /// <summary>
        /// Fetches the rows that Select_Mst_SalaryDetailforProcess returns for one employee, month
        /// and year, as a DataTable. Its three-slot array has no output parameter, so the returned
        /// rows are the whole result. For example, EmpId 12 and MonthNo 4 bind to slots 0 and 1,
        /// and the year goes to slot 2.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailForProcess(decimal EmpId, int MonthNo,
int YearNo
)
        {
            // get the SqlParameter objects from the cache
            SqlParameter[] prams =
      Database.GetCacheParameter("Select_Mst_SalaryDetailforProcess");

            // if parameters weren't in the cache
            if (prams == null)
            {
                // create an array of SqlParameter objects
                prams = new SqlParameter[]
            {
                Database.MakeInParameter("@EmpId",SqlDbType.Decimal,9),
                  Database.MakeInParameter("@MonthNo",SqlDbType.Int,4),
                   Database.MakeInParameter("@YearNo",SqlDbType.Int,4)





            };

                // cache the parameters
                Database.CacheParameters("Select_Mst_SalaryDetailforProcess", prams);
            }

            // assign parameter values
            prams[0].Value = EmpId;
            // MonthNo and YearNo are bound as plain ints. Nothing here checks that the month falls
            // between 1 and 12, so any such rule lives in the procedure.
            prams[1].Value = MonthNo;
            prams[2].Value = YearNo;

            // The procedure runs on the session's "con" connection string. A SqlException is
            // wrapped, and other failures pass through.
            try
            {
                // execute the stored procedure
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetailforProcess", prams);
            }
            catch (SqlException sqlExc)
            {
                // wrap it and rethrow
                throw new DatabaseException
                  ("Error in Select_Mst_SalaryDetailforProcess ", sqlExc);
            }


        }

        public static int InsertMst_Company(string CompanyName,
       string Description,
       string Address,
       string PhoneNo,
       string EmailId,
     string Vat_No,
     string Pf_No,
     string Tan_No,
     string Reg_No,
     string Esi_No,
     string Pan_No,
     decimal PF,
     decimal FPF,
     decimal ESI,
     string Addition1,
     string Addition2,
     string Addition3,
     string Addition4,
     string Addition5,
     string Addition6,
     string Addition7,
     string Addition8,
     string Addition9,
     string Addition10,
     string Ded1,
     string Ded2,
     string Ded3,
     string Ded4,
     string Ded5,
     string FDed1,
     string FDed2,
     string FDed3,
     string FDed4,
     string FDed5,
     decimal PPF
     )
        {

            // The cache key equals the procedure name, so a call that finds the entry skips the
            // build below and goes straight to assigning values.
            SqlParameter[] prams =
          Database.GetCacheParameter("Insert_Mst_Company");


            // A null result means nothing is cached under this key yet, so the full array is built
            // here.
            if (prams == null)
            {
                // The order of these declarations defines every index used below: identity and
                // contact fields 0 to 4, registration numbers 5 to 10, rates 11 to 13, names 14 to
                // 33, PPF at 34, and @STATUS at 35.
                prams = new SqlParameter[]
              {

                Database.MakeInParameter("@CompanyName",SqlDbType.NVarChar,100),
          Database.MakeInParameter("@Description",SqlDbType.NVarChar,150),
          Database.MakeInParameter("@Address",SqlDbType.NVarChar,250),


          Database.MakeInParameter("@PhoneNo",SqlDbType.NVarChar,50),

          Database.MakeInParameter("@EmailId",SqlDbType.NVarChar,50),

                  Database.MakeInParameter("@Vat_No",SqlDbType.NVarChar,20),
            Database.MakeInParameter("@Pf_No",SqlDbType.NVarChar,20),
              Database.MakeInParameter("@Tan_No",SqlDbType.NVarChar,20),
                Database.MakeInParameter("@Reg_No",SqlDbType.NVarChar,20),
                   Database.MakeInParameter("@Esi_No",SqlDbType.NVarChar,20),
           Database.MakeInParameter("@Pan_No",SqlDbType.NVarChar,20),
         Database.MakeInParameter("@PF",SqlDbType.Decimal,5),
         Database.MakeInParameter("@FPF",SqlDbType.Decimal,5),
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
               Database.MakeOutParameter("@STATUS",SqlDbType.Int,4)


              };


                // The array is stored before any value is set. The assignments below run the same
                // way whether the array came from the cache or from this build.
                Database.CacheParameters("Insert_Mst_Company", prams);
            }


            // Slots are filled by position from 0 to 34. PPF is a decimal like PF, FPF and ESI at
            // 11 to 13, yet it sits last at 34, so its index has to follow the array, not the
            // grouping.
            prams[0].Value = CompanyName;
            prams[1].Value = Description;

            prams[2].Value = Address;
            prams[3].Value = PhoneNo;
            prams[4].Value = EmailId;
            // Slots 5 to 10 take the six registration-number strings, each an NVarChar of size 20,
            // in the order Vat, Pf, Tan, Reg, Esi, Pan.
            prams[5].Value = Vat_No;
            prams[6].Value = Pf_No;
            prams[7].Value = Tan_No;
            prams[8].Value = Reg_No;
            prams[9].Value = Esi_No;
            prams[10].Value = Pan_No;
            prams[11].Value = PF;
            prams[12].Value = FPF;
            prams[13].Value = ESI;
            // Slots 14 to 23 take the ten Addition strings, 24 to 28 Ded1 to Ded5, and 29 to 33
            // FDed1 to FDed5.
            prams[14].Value = Addition1;
            prams[15].Value = Addition2;
            prams[16].Value = Addition3;
            prams[17].Value = Addition4;
            prams[18].Value = Addition5;
            prams[19].Value = Addition6;
            prams[20].Value = Addition7;
            prams[21].Value = Addition8;
            prams[22].Value = Addition9;
            prams[23].Value = Addition10;
            prams[24].Value = Ded1;
            prams[25].Value = Ded2;
            prams[26].Value = Ded3;
            prams[27].Value = Ded4;
            prams[28].Value = Ded5;
            prams[29].Value = FDed1;
            prams[30].Value = FDed2;
            prams[31].Value = FDed3;
            prams[32].Value = FDed4;
            prams[33].Value = FDed5;
            prams[34].Value = PPF;
            // Only SqlException is caught. A missing session "con" value or a non-numeric @STATUS
            // raises its own exception type.
            try
            {
                // The insert runs on the connection string kept in the session under "con", as the
                // other session-based methods do.
                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Insert_Mst_Company", prams);

                // @STATUS is read from index 35, the last slot, and its meaning is set by the
                // procedure. A DBNull value would make int.Parse throw FormatException, which the
                // catch below does not convert.
                return int.Parse(prams[35].Value.ToString());
            }
            catch (SqlException sqlExc)
            {
                // The caught SqlException is handed to DatabaseException together with a message
                // naming the procedure.
                throw new DatabaseException
                  ("Error in Insert_Mst_Company ", sqlExc);
            }


        }




    }
}
