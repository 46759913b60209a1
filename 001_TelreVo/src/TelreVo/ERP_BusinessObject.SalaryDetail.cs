/*
 * Wraps SQL Server stored procedures for employee salary setup, paid-salary print data, a TDS
 * report and paid-salary deletion as static methods. Each method that takes arguments looks up its
 * SqlParameter array in a cache keyed by the procedure name. If no array is cached, it builds one
 * and caches it. It then writes its arguments into the array by position and runs the procedure.
 * Every call reads its connection string from the "con" entry of the current web session, so it
 * needs an active request with that entry set. Writes and deletes return the procedure's @STATUS
 * output as an int, and reads return a DataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace TelreVo
{

    public partial class ERP_BusinessObject
    {


        #region INSERT METHODS



        public static int InsertMst_SalaryDetail(decimal EmpId, decimal Add1, decimal Add2, decimal Add3, decimal Add4, decimal Add5, decimal Add6, decimal Add7, decimal Add8, decimal Add9, decimal Add10, decimal Sub1, decimal Sub2, decimal Sub3, decimal Sub4, decimal Sub5, decimal FDed1, decimal FDed2, decimal FDed3, decimal FDed4, decimal FDed5, string PFNo, string ESINO, bool IsOvertime, int salmod, bool IsEsi1, bool IsPf1, bool IsOt1, bool IsEsi2, bool IsPf2, bool IsOt2, bool IsEsi3, bool IsPf3, bool IsOt3, bool IsEsi4, bool IsPf4, bool IsOt4, bool IsEsi5, bool IsPf5, bool IsOt5, bool IsEsi6, bool IsPf6, bool IsOt6, bool IsEsi7, bool IsPf7, bool IsOt7, bool IsEsi8, bool IsPf8, bool IsOt8, bool IsEsi9, bool IsPf9, bool IsOt9, bool IsEsi10, bool IsPf10, bool IsOt10, decimal PF, decimal EPF, decimal PPF, decimal ESI, decimal OTRate, decimal TdsAmt, decimal Tdsper)
        {
            // A non-null result is the array built by an earlier call. Reusing it means only each
            // slot's Value is changed below, so the slot order in the array and the index order of
            // the assignments must stay in step.
            SqlParameter[] parameters = Database.GetCacheParameter("Insert_Mst_SalaryDetail");




            // Only a call that finds nothing cached under this name reaches this branch; later
            // calls go straight to setting values.
            if (parameters == null)
            {
                // Holds sixty-two input slots and then one output slot, so @STATUS sits at index
                // 62. Inserting or reordering an entry shifts every later index, both in the
                // assignments and in the status read.
                parameters = new SqlParameter[] {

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

Database.MakeInParameter("@salmod", SqlDbType.Int, 3),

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

Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};



                // Stores the array under the procedure name so the next call's GetCacheParameter
                // lookup returns it instead of building it again.
                Database.CacheParameters("Insert_Mst_SalaryDetail", parameters);
            }



            // Values are written by array index, not by parameter name, so slot 0 here is whatever
            // the first MakeInParameter entry declared.
            parameters[0].Value = EmpId;

            parameters[1].Value = Add1;

            parameters[2].Value = Add2;

            parameters[3].Value = Add3;

            parameters[4].Value = Add4;

            parameters[5].Value = Add5;

            parameters[6].Value = Add6;

            parameters[7].Value = Add7;

            parameters[8].Value = Add8;

            parameters[9].Value = Add9;

            parameters[10].Value = Add10;

            parameters[11].Value = Sub1;

            parameters[12].Value = Sub2;

            parameters[13].Value = Sub3;

            parameters[14].Value = Sub4;

            parameters[15].Value = Sub5;

            parameters[16].Value = FDed1;

            parameters[17].Value = FDed2;

            parameters[18].Value = FDed3;

            parameters[19].Value = FDed4;

            parameters[20].Value = FDed5;

            // PFNo and ESINO go to the two NVarChar slots declared with size 20, the only text
            // inputs in the list.
            parameters[21].Value = PFNo;

            parameters[22].Value = ESINO;

            parameters[23].Value = IsOvertime;

            parameters[24].Value = salmod;

            // The flag groups take three consecutive slots each, starting at 25. Group n uses slot
            // 25+3(n-1) for IsEsi and the next two slots for IsPf and IsOt; for n = 4 that gives
            // slots 34, 35 and 36.
            parameters[25].Value = IsEsi1;

            parameters[26].Value = IsPf1;

            parameters[27].Value = IsOt1;

            parameters[28].Value = IsEsi2;

            parameters[29].Value = IsPf2;

            parameters[30].Value = IsOt2;

            parameters[31].Value = IsEsi3;

            parameters[32].Value = IsPf3;

            parameters[33].Value = IsOt3;

            parameters[34].Value = IsEsi4;

            parameters[35].Value = IsPf4;

            parameters[36].Value = IsOt4;

            parameters[37].Value = IsEsi5;

            parameters[38].Value = IsPf5;

            parameters[39].Value = IsOt5;

            parameters[40].Value = IsEsi6;

            parameters[41].Value = IsPf6;

            parameters[42].Value = IsOt6;

            parameters[43].Value = IsEsi7;

            parameters[44].Value = IsPf7;

            parameters[45].Value = IsOt7;

            parameters[46].Value = IsEsi8;

            parameters[47].Value = IsPf8;

            parameters[48].Value = IsOt8;

            parameters[49].Value = IsEsi9;

            parameters[50].Value = IsPf9;

            parameters[51].Value = IsOt9;

            parameters[52].Value = IsEsi10;

            parameters[53].Value = IsPf10;

            parameters[54].Value = IsOt10;

            // PF through Tdsper fill slots 55 to 61, the last inputs before the output slot.
            parameters[55].Value = PF;

            parameters[56].Value = EPF;

            parameters[57].Value = PPF;

            parameters[58].Value = ESI;

            parameters[59].Value = OTRate;

            parameters[60].Value = TdsAmt;

            parameters[61].Value = Tdsper;

            try
            {
                // The connection string is read from the session on every call. If the "con" entry
                // is absent, ToString fails before the procedure runs.
                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Insert_Mst_SalaryDetail", parameters);
                // Reads @STATUS after execution by parsing its text form as an int. A value that
                // does not parse throws an exception the SqlException handler below does not
                // catch.
                return int.Parse(parameters[62].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Only SqlException is wrapped, with the driver error kept as the inner exception
                // and a message naming the procedure; any other exception reaches the caller
                // unchanged.
                throw new DatabaseException("Error in Insert_Mst_SalaryDetail ", ex);
            }
        }



        #endregion INSERT METHODS







        #region SELECT METHODS


        /// <summary>
        /// Returns the rows Select_Mst_SalaryDetail yields for one employee id, using a cached
        /// array with a single slot.
        /// </summary>
        public static DataTable SelectMst_SalaryDetail(decimal EmpId)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Mst_SalaryDetail");




            if (parameters == null)
            {
                parameters = new SqlParameter[] {

Database.MakeInParameter("@EmpId", SqlDbType.Decimal, 9)
};



                Database.CacheParameters("Select_Mst_SalaryDetail", parameters);
            }



            // Every call overwrites the one cached slot with the current id before executing.
            parameters[0].Value = EmpId;

            try
            {
                // The result set comes back as a DataTable filled by Database.ExecuteDataTable
                // with the same session connection string as the other methods.
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetail", parameters);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Mst_SalaryDetail ", ex);
            }
        }





        /// <summary>
        /// Fetches whatever Select_Mst_SalaryDetail_All returns. It takes no arguments, so no
        /// parameter array is built or cached.
        /// </summary>
        public static DataTable SelectMst_SalaryDetailAll()
        {


            try
            {
                // Null is passed in place of a parameter array because the procedure is called
                // without inputs.
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Mst_SalaryDetail_All", null);

            }
            catch (SqlException ex)
            {

                throw new DatabaseException("Error in getting Select_Mst_SalaryDetail_All ", ex);
            }

        }




        #endregion








        #region UPDATE METHODS


        public static int UpdateMst_SalaryDetail(decimal EmpId, decimal Add1, decimal Add2, decimal Add3, decimal Add4, decimal Add5, decimal add6, decimal add7, decimal add8, decimal add9, decimal add10, decimal Sub1, decimal Sub2, decimal Sub3, decimal Sub4, decimal Sub5, decimal FDed1, decimal FDed2, decimal FDed3, decimal FDed4, decimal FDed5, string PFNo, string ESINO, bool IsOvertime, int salmod, bool IsEsi1, bool IsPf1, bool IsOt1, bool IsEsi2, bool IsPf2, bool IsOt2, bool IsEsi3, bool IsPf3, bool IsOt3, bool IsEsi4, bool IsPf4, bool IsOt4, bool IsEsi5, bool IsPf5, bool IsOt5, bool IsEsi6, bool IsPf6, bool IsOt6, bool IsEsi7, bool IsPf7, bool IsOt7, bool IsEsi8, bool IsPf8, bool IsOt8, bool IsEsi9, bool IsPf9, bool IsOt9, bool IsEsi10, bool IsPf10, bool IsOt10, decimal PF, decimal EPF, decimal PPF, decimal ESI, decimal OtRate, decimal Tdsamt, decimal Tdsper)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Update_Mst_SalaryDetail");



            if (parameters == null)
            {
                // Matches the insert's layout slot for slot, with sixty-two inputs and @STATUS at
                // index 62, except for the name declared for slot 24.
                parameters = new SqlParameter[] {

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

Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};



                Database.CacheParameters("Update_Mst_SalaryDetail", parameters);
            }



            parameters[0].Value = EmpId;

            parameters[1].Value = Add1;

            parameters[2].Value = Add2;

            parameters[3].Value = Add3;

            parameters[4].Value = Add4;

            parameters[5].Value = Add5;

            parameters[6].Value = add6;

            parameters[7].Value = add7;

            parameters[8].Value = add8;

            parameters[9].Value = add9;

            parameters[10].Value = add10;

            parameters[11].Value = Sub1;

            parameters[12].Value = Sub2;

            parameters[13].Value = Sub3;

            parameters[14].Value = Sub4;

            parameters[15].Value = Sub5;

            parameters[16].Value = FDed1;

            parameters[17].Value = FDed2;

            parameters[18].Value = FDed3;

            parameters[19].Value = FDed4;

            parameters[20].Value = FDed5;

            parameters[21].Value = PFNo;

            parameters[22].Value = ESINO;

            parameters[23].Value = IsOvertime;

            // salmod goes into slot 24, which the list above declares as @IsDayRate, so the
            // procedure receives it under that name.
            parameters[24].Value = salmod;

            parameters[25].Value = IsEsi1;

            parameters[26].Value = IsPf1;

            parameters[27].Value = IsOt1;

            parameters[28].Value = IsEsi2;

            parameters[29].Value = IsPf2;

            parameters[30].Value = IsOt2;

            parameters[31].Value = IsEsi3;

            parameters[32].Value = IsPf3;

            parameters[33].Value = IsOt3;

            parameters[34].Value = IsEsi4;

            parameters[35].Value = IsPf4;

            parameters[36].Value = IsOt4;

            parameters[37].Value = IsEsi5;

            parameters[38].Value = IsPf5;

            parameters[39].Value = IsOt5;

            parameters[40].Value = IsEsi6;

            parameters[41].Value = IsPf6;

            parameters[42].Value = IsOt6;

            parameters[43].Value = IsEsi7;

            parameters[44].Value = IsPf7;

            parameters[45].Value = IsOt7;

            parameters[46].Value = IsEsi8;

            parameters[47].Value = IsPf8;

            parameters[48].Value = IsOt8;

            parameters[49].Value = IsEsi9;

            parameters[50].Value = IsPf9;

            parameters[51].Value = IsOt9;

            // Group 10 ends at slot 54, which is 25+3×9+2, leaving slots 55 to 61 for the amounts
            // that follow.
            parameters[52].Value = IsEsi10;

            parameters[53].Value = IsPf10;

            parameters[54].Value = IsOt10;

            parameters[55].Value = PF;

            parameters[56].Value = EPF;

            parameters[57].Value = PPF;

            parameters[58].Value = ESI;

            parameters[59].Value = OtRate;

            parameters[60].Value = Tdsamt;

            parameters[61].Value = Tdsper;

            try
            {

                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Update_Mst_SalaryDetail", parameters);
                // The status is parsed from index 62, the output slot after the sixty-two inputs,
                // so this index moves if the input count changes.
                return int.Parse(parameters[62].Value.ToString());
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Update_Mst_SalaryDetail ", ex);
            }
        }
        #endregion



        #region PF_ESI_PrintFunction


        public static DataTable SelectTran_PaidSalaryDetailPrint(int fYear, int TYear)
        {
            // The cache key is the same string as the procedure name, trailing 1 included, as in
            // every method here.
            SqlParameter[] parameters = Database.GetCacheParameter("Select_Tran_PaidSalaryDetailPrint1");
            if (parameters == null)
            {
                parameters = new SqlParameter[] {

Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),

Database.MakeInParameter("@YearNo", SqlDbType.Int, 4)
};





                Database.CacheParameters("Select_Tran_PaidSalaryDetailPrint1", parameters);
            }



            // Values are matched to slots by position only, so the argument names have no effect
            // on which procedure parameter receives them.
            parameters[0].Value = fYear;

            parameters[1].Value = TYear;

            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_Tran_PaidSalaryDetailPrint1", parameters);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_Tran_PaidSalaryDetailPrint1 ", ex);
            }
        }





        #endregion




        #region TDS_Report



        public static DataTable Select_TDSReport_Print(int MonthNo, int YearNo)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Select_TDSReport_Print");
            if (parameters == null)
            {
                parameters = new SqlParameter[] {

Database.MakeInParameter("@fYear", SqlDbType.Int, 4),

Database.MakeInParameter("@TYear", SqlDbType.Int, 4)
};





                Database.CacheParameters("Select_TDSReport_Print", parameters);
            }



            // As in the print method above, assignment is by position: the first argument lands in
            // whatever the first entry declares.
            parameters[0].Value = MonthNo;

            parameters[1].Value = YearNo;

            try
            {
                return Database.ExecuteDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select_TDSReport_Print", parameters);
            }
            catch (SqlException ex)
            {
                throw new DatabaseException("Error in Select_TDSReport_Print ", ex);
            }
        }





        #endregion TDS_Report




        #region Transaction-Delete Method



        public static int DeleteTran_PaidSalaryDetail(int MonthNo, int YearNo)
        {
            SqlParameter[] parameters = Database.GetCacheParameter("Delete_Tran_PaidSalaryDetail");




            if (parameters == null)
            {
                // Two inputs and then one output slot, so the status is read from index 2 rather
                // than from the end of a longer list.
                parameters = new SqlParameter[] {

Database.MakeInParameter("@MonthNo", SqlDbType.Int, 4),

Database.MakeInParameter("@YearNo", SqlDbType.Int, 4),

Database.MakeOutParameter("@STATUS", SqlDbType.Int, 4)
};



                Database.CacheParameters("Delete_Tran_PaidSalaryDetail", parameters);
            }



            parameters[0].Value = MonthNo;

            parameters[1].Value = YearNo;





            try
            {

                Database.ExecuteNonQuery(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete_Tran_PaidSalaryDetail", parameters);
                // Parsing happens after the call has completed, so a status that will not parse
                // throws even though the procedure itself ran.
                return int.Parse(parameters[2].Value.ToString());
            }
            catch (SqlException ex)
            {
                // Wraps only SqlException in a DatabaseException whose message names the
                // procedure; other exceptions pass through unchanged.
                throw new DatabaseException("Error in Delete_Tran_PaidSalaryDetail ", ex);
            }
        }




        #endregion
    }
}
