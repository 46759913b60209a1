/*
 * Computes monthly payroll for active employees from attendance, salary-structure, loan and
 * conveyance tables, and exposes two GET web methods that return a month's figures as XML text.
 * MonthlySalary picks a connection string from the login name and reads the caller's branch and
 * department permissions. It then calls ProcessSalary to delete and rebuild that month's
 * Tran_PaidSalaryDetail rows and selects the stored results. MonthlyPresent reads the same
 * permissions but totals Tran_Attendance directly, without rebuilding payroll. In MonthlySalary, a
 * username with no Mst_User row is treated as one employee's code.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.IO;
using System.Data;

using System.Globalization;


using TelreVo;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;


using FirebaseAdmin.Messaging;
using Newtonsoft.Json;

public partial class Android : System.Web.Services.WebService
{



    /// <summary>
    /// Rebuilds Tran_PaidSalaryDetail for one month: deletes the month's rows, then for each active
    /// employee totals attendance and applies the pay mode in IsDayRate ("1" per day, "2" monthly
    /// prorated by days, "3" rate over 60 times HoursWorked). It then works out PF, ESI, overtime,
    /// TDS and loan deductions and inserts one row per employee. Month and year arrive as numeric
    /// strings spliced into SQL. An exception for one employee skips only that employee; an
    /// exception outside the loop ends the run silently.
    /// </summary>
    private void ProcessSalary(string constr, string Monthino, string yearNo)
    {

        // First day of the salary month as year-month-01 text, parsed later with DateTime.Parse in
        // each pay-mode block; a month of "3" gives year + "-3-01".
        string ConDate = "";
        try
        {

            // The UPDATE sits in the same try as the ALTER, so it runs only when the ALTER
            // succeeds; if the ALTER throws, as when TourAmt already exists, existing TourAmt
            // values are kept.
            try
            {
                Database.ExecuteText(constr, "alter  table  MSt_employee Add TourAmt varchar(10)  ");
                Database.ExecuteText(constr, "update  MSt_employee set  TourAmt=0 ");

            }
            catch (Exception ex)
            { }



            string monthText = "", yearText = "";
            try
            {
                monthText = Monthino;
                yearText = yearNo;
                ConDate = yearNo + "-" + Monthino + "-" + "01";

            }
            catch (Exception ex)
            {
                monthText = DateTime.Now.Month.ToString();
                yearText = DateTime.Now.Year.ToString();
            }


            // Clearing the month first makes the run repeatable; an employee whose processing
            // later throws ends up with no row for the month. Non-numeric month or year text makes
            // Convert.ToInt32 throw before the delete runs, and the outer catch ends the run.
            Database.ExecuteText(constr, "Delete  from [Tran_PaidSalaryDetail] Where   Monthno=" + Convert.ToInt32(monthText) + " ANd YEarno=" + Convert.ToInt32(yearText) + "");
            // Inner joins mean only active employees having both a Mst_SalaryDetail row and a
            // shift are paid; shiftduration is the hours divisor for the overtime rate in modes 1
            // and 2.
            DataTable salaryDetails = Database.ExecuteTextDataTable(constr, "" +
            " select b.*,c.shiftduration ,a.TourAmt  from Mst_Employee a,dbo.Mst_SalaryDetail b,Mst_Shift C  where a.active=1 and a.EmpId=b.Empid and a.shiftid=c.shiftid   order by a.empcode   ");
            for (int rowIndex = 0; rowIndex < salaryDetails.Rows.Count; rowIndex++)
            {
                // Per-employee try: a parse error, missing column or division by zero skips just
                // this employee and the loop moves on.
                try
                {
                DataTable attendanceTotals = null;
                DataTable tourLeaveTotals = null;

                // An aggregate with no GROUP BY returns exactly one row, so the count check below
                // passes even with no attendance, and ISNULL turns the empty sums into 0.
                attendanceTotals = Database.ExecuteTextDataTable(constr, " select isnull(sum(HoursWorked),0) as HoursWorked,isnull(sum(otduration),0) as OTMintus,isnull(sum(Presentvalue),0) as Present,isnull(sum(absentvalue),0) as Absent, isnull(sum(Wo_Value),0) as Weekoff,isnull(sum(Holiday_Value),0) as Holiday,isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where empid =" + decimal.Parse(salaryDetails.Rows[rowIndex]["empid"].ToString()) + "  and  month(dateoffice)=" + Monthino + "  and   Year(dateoffice)=" + yearNo + "   ");
                // Sums only leave coded TR; this day count is multiplied by the employee's TourAmt
                // rate below.
                tourLeaveTotals = Database.ExecuteTextDataTable(constr, " select isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where  LeaveCOde= 'TR' and  empid =" + decimal.Parse(salaryDetails.Rows[rowIndex]["empid"].ToString()) + " and month(dateoffice)=" + Convert.ToInt32(monthText) + " and year(dateoffice) =" + Convert.ToInt32(yearText) + "  ");
                if (attendanceTotals.Rows.Count > 0)
                {

                    // Loan instalments dated in the salary month; when any exist, their total
                    // replaces the fixed FDed5 deduction and they are marked paid after the salary
                    // row is written.
                    DataTable LoanDt = Database.ExecuteTextDataTable(constr, "Select TranID,COnvert(char(10),t.On_Date,101) as Date,t.Amount ,t.LoanId ,l.loan_Name,l.loan_type from Loan_Transaction t ,mst_loan l Where l.loanid=t.loanId ANd  t.Empid=" + salaryDetails.Rows[rowIndex]["empid"].ToString().Trim() + " And Month(t.On_Date)=" + monthText + "  And year(t.On_Date)=" + yearText + " ");

                    int UseMonthNo = 0;
                    int Useyear = 0;
                    int NoOfDays = 0;

                    string loanName = "";


                    // pf, esi and Epf start as percentage rates from the salary row; pf and esi
                    // are overwritten with amounts in the IsDayRate blocks, and for any other
                    // IsDayRate value they are stored as the raw rates.
                    decimal Empid, presenty, absentDays, weeklyOffDays, Holiday, Leave, TotalPresent, additionRate1, additionRate2, additionRate3, additionRate4, additionRate5, additionRate6, additionRate7, additionRate8, additionRate9, additionRate10, OTMintus, deductionRate1, deductionRate2, deductionRate3, deductionRate4, deductionRate5, FDed1, FDed2, FDed3, FDed4, FDed5, pf, esi, OtAmount, GrossPay, Deduction, NetPay, Epf, HoursWorked;
                    OtAmount = 0;
                    Deduction = 0;
                    decimal TourAmt = 0;
                    decimal ConvenceAmt = 0;
                    try
                    {

                        // Conveyance is paid one month behind: for a January run AddMonths(-1)
                        // gives December of the previous year. Only entries with isImage=1 are
                        // counted.
                        DateTime lastMonth = new DateTime(int.Parse(yearText), int.Parse(monthText), 1).AddMonths(-1);
                        DataTable dtconvence = Database.ExecuteTextDataTable(constr, "select  sum(amount) as total   from mst_convence_Register   where  isImage =1   and     Empid=" + salaryDetails.Rows[rowIndex]["empid"].ToString().Trim() + " And Month(Convincedate)=" + lastMonth.Month + "  And year(Convincedate)=" + lastMonth.Year + " ");
                        if (dtconvence.Rows.Count > 0)
                        {
                            // SUM always returns one row; over no entries its value is NULL, whose
                            // ToString is empty, so decimal.Parse throws and the catch sets
                            // ConvenceAmt to 0.
                            ConvenceAmt = decimal.Parse(dtconvence.Rows[0]["total"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        ConvenceAmt = 0;
                    }

                    UseMonthNo = Convert.ToInt32(monthText);
                    Useyear = Convert.ToInt32(yearText);

                    // Calendar length of the salary month: the divisor for proration in modes 2
                    // and 3 and the base for mode 1 absences.
                    NoOfDays = System.DateTime.DaysInMonth(Useyear, UseMonthNo);

                    Empid = decimal.Parse(salaryDetails.Rows[rowIndex]["empid"].ToString());

                    try
                    {

                        // Tour pay is the rate times TR days plus last month's conveyance: a rate
                        // of 200 with 3 TR days and 500 conveyance gives 1100. If the TourAmt
                        // column is empty the parse throws, TourAmt stays 0, and the conveyance is
                        // not added either.
                        TourAmt = decimal.Parse(salaryDetails.Rows[rowIndex]["TourAmt"].ToString()) * decimal.Parse(tourLeaveTotals.Rows[0]["Leave"].ToString());
                        TourAmt = TourAmt + ConvenceAmt;

                    }
                    catch (Exception ex)
                    {


                    }

                    try
                    {
                        // DataTable column lookup is case-insensitive when no exact-case match
                        // exists, so "present" finds the Present alias. Each attendance figure
                        // falls back to 0 if it cannot be parsed.
                        presenty = decimal.Parse(attendanceTotals.Rows[0]["present"].ToString());
                    }
                    catch (Exception ex)
                    {
                        presenty = 0;
                    }


                    try
                    {
                        absentDays = decimal.Parse(attendanceTotals.Rows[0]["Absent"].ToString());
                    }
                    catch (Exception ex)
                    {
                        absentDays = 0;
                    }


                    try
                    {
                        weeklyOffDays = decimal.Parse(attendanceTotals.Rows[0]["WeekOff"].ToString());
                    }
                    catch (Exception ex)
                    {
                        weeklyOffDays = 0;
                    }

                    try
                    {
                        Holiday = decimal.Parse(attendanceTotals.Rows[0]["Holiday"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Holiday = 0;
                    }



                    try
                    {
                        HoursWorked = decimal.Parse(attendanceTotals.Rows[0]["HoursWorked"].ToString());
                    }
                    catch (Exception ex)
                    {
                        HoursWorked = 0;
                    }
                    try
                    {
                        OTMintus = decimal.Parse(attendanceTotals.Rows[0]["otmintus"].ToString());
                    }
                    catch (Exception ex)
                    {
                        OTMintus = 0;
                    }



                    try
                    {
                        Leave = decimal.Parse(attendanceTotals.Rows[0]["Leave"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Leave = 0;
                    }



                    // Paid days for modes 2 and 3: present plus weekly off, holiday and leave.
                    TotalPresent = presenty + weeklyOffDays + Holiday + Leave;

                    // Addition, sub and FDed values have no fallback; an empty or non-numeric
                    // value throws and skips the employee.
                    additionRate1 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition1"].ToString());
                    additionRate2 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition2"].ToString());
                    additionRate3 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition3"].ToString());
                    additionRate4 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition4"].ToString());
                    additionRate5 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition5"].ToString());
                    additionRate6 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition6"].ToString());
                    additionRate7 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition7"].ToString());
                    additionRate8 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition8"].ToString());
                    additionRate9 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition9"].ToString());
                    additionRate10 = decimal.Parse(salaryDetails.Rows[rowIndex]["Addition10"].ToString());

                    // A positive tour amount replaces the tenth addition rate, so it is also what
                    // OTAdd picks up when IsOt10 is set and what modes 2 and 3 pay as the flat
                    // Payable10.
                    if (TourAmt > 0)
                    {
                        additionRate10 = TourAmt;
                    }

                    deductionRate1 = decimal.Parse(salaryDetails.Rows[rowIndex]["sub1"].ToString());
                    deductionRate2 = decimal.Parse(salaryDetails.Rows[rowIndex]["sub2"].ToString());
                    deductionRate3 = decimal.Parse(salaryDetails.Rows[rowIndex]["sub3"].ToString());
                    deductionRate4 = decimal.Parse(salaryDetails.Rows[rowIndex]["sub4"].ToString());
                    deductionRate5 = decimal.Parse(salaryDetails.Rows[rowIndex]["sub5"].ToString());

                    FDed1 = decimal.Parse(salaryDetails.Rows[rowIndex]["FDed1"].ToString());
                    FDed2 = decimal.Parse(salaryDetails.Rows[rowIndex]["FDed2"].ToString());
                    FDed3 = decimal.Parse(salaryDetails.Rows[rowIndex]["FDed3"].ToString());
                    FDed4 = decimal.Parse(salaryDetails.Rows[rowIndex]["FDed4"].ToString());

                    // FDed5 becomes the total of all loan instalments this month; the loan name
                    // stored later comes from the first loan row only.
                    if (LoanDt.Rows.Count > 0)
                    {
                        FDed5 = 0;
                        foreach (DataRow loanrow in LoanDt.Rows)
                        { FDed5 = FDed5 + decimal.Parse(loanrow["Amount"].ToString()); }
                        int loanType = int.Parse(LoanDt.Rows[0]["loan_type"].ToString());
                        loanName = LoanDt.Rows[0]["loan_Name"].ToString();
                    }
                    else
                    { FDed5 = decimal.Parse(salaryDetails.Rows[rowIndex]["FDed5"].ToString()); }

                    pf = decimal.Parse(salaryDetails.Rows[rowIndex]["pf"].ToString());

                    Epf = decimal.Parse(salaryDetails.Rows[rowIndex]["Epf"].ToString());


                    esi = decimal.Parse(salaryDetails.Rows[rowIndex]["esi"].ToString());
                    decimal ShiftDurationHrs = decimal.Parse(salaryDetails.Rows[rowIndex]["Shiftduration"].ToString());


                    // PayableN are the earned amounts of each addition, FPayableN those of each
                    // sub rate. If IsDayRate is none of "1", "2" or "3", these all stay 0, and so
                    // do Deduction, PfAmount and OtAmount.
                    decimal Payable1 = 0, Payable2 = 0, Payable3 = 0, Payable4 = 0, Payable5 = 0, Payable6 = 0, Payable7 = 0, Payable8 = 0, Payable9 = 0, Payable10 = 0;


                    decimal FPayable1 = 0, FPayable2 = 0, FPayable3 = 0, FPayable4 = 0, FPayable5 = 0;







                    // Mode 1 treats rates as per-day amounts. The net effect of the next lines is
                    // TotalPresent = present + holiday, with weekly offs and leave unpaid and
                    // their stored counts zeroed; Holiday is zeroed before its subtraction, so
                    // that subtraction leaves TotalPresent as is. Example: 20 present, 4 weekly
                    // off, 1 holiday, 2 leave in a 30-day month gives TotalPresent 21 and
                    // absentDays 10.
                    if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "1")
                    {

                        TotalPresent = TotalPresent - (weeklyOffDays + Leave);



                        weeklyOffDays = 0;
                        Holiday = 0;
                        Leave = 0;

                        TotalPresent = TotalPresent - Holiday;
                        absentDays = NoOfDays - (presenty + Holiday + Leave);

                        Payable1 = ((additionRate1 * TotalPresent));
                        Payable2 = additionRate2 * TotalPresent;
                        Payable3 = additionRate3 * TotalPresent;
                        Payable4 = additionRate4 * TotalPresent;
                        Payable5 = additionRate5 * TotalPresent;

                        Payable6 = additionRate6 * TotalPresent;
                        Payable7 = additionRate7 * TotalPresent;
                        Payable8 = additionRate8 * TotalPresent;
                        Payable9 = additionRate9 * TotalPresent;


                        // A positive tour amount is paid as a flat sum, not per day.
                        if (TourAmt > 0)
                        { Payable10 = TourAmt; }
                        else
                        { Payable10 = additionRate10 * TotalPresent; }


                        FPayable1 = deductionRate1 * TotalPresent;
                        FPayable2 = deductionRate2 * TotalPresent;
                        FPayable3 = deductionRate3 * TotalPresent;
                        FPayable4 = deductionRate4 * TotalPresent;
                        FPayable5 = deductionRate5 * TotalPresent;
                    }


                    else if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "2")
                    {

                        // Mode 2 treats rates as monthly amounts prorated by paid days over the
                        // calendar month: 30000 in a 30-day month with 27 paid days gives 27000.
                        // Additions 8 to 10 are paid flat whatever the attendance.
                        Payable1 = additionRate1 / NoOfDays * TotalPresent;
                        Payable2 = additionRate2 / NoOfDays * TotalPresent;
                        Payable3 = additionRate3 / NoOfDays * TotalPresent;
                        Payable4 = additionRate4 / NoOfDays * TotalPresent;
                        Payable5 = additionRate5 / NoOfDays * TotalPresent;

                        Payable6 = additionRate6 / NoOfDays * TotalPresent;
                        Payable7 = additionRate7 / NoOfDays * TotalPresent;
                        Payable8 = additionRate8;
                        Payable9 = additionRate9;
                        Payable10 = additionRate10;

                        // Sub rates are prorated the same way, so a monthly deduction shrinks with
                        // absences.
                        FPayable1 = deductionRate1 / NoOfDays * TotalPresent;
                        FPayable2 = deductionRate2 / NoOfDays * TotalPresent;
                        FPayable3 = deductionRate3 / NoOfDays * TotalPresent;
                        FPayable4 = deductionRate4 / NoOfDays * TotalPresent;
                        FPayable5 = deductionRate5 / NoOfDays * TotalPresent;
                    }

                    // Hours
                    else if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "3")
                    {

                        // Each of the first seven rates is divided by 60 and multiplied by the
                        // summed HoursWorked; additions 8 to 10 are flat, and the sub rates below
                        // are still prorated by days as in mode 2.
                        Payable1 = (additionRate1 / 60) * HoursWorked;
                        Payable2 = (additionRate2 / 60) * HoursWorked;
                        Payable3 = (additionRate3 / 60) * HoursWorked;
                        Payable4 = (additionRate4 / 60) * HoursWorked;
                        Payable5 = (additionRate5 / 60) * HoursWorked;

                        Payable6 = (additionRate6 / 60) * HoursWorked;
                        Payable7 = (additionRate7 / 60) * HoursWorked;
                        Payable8 = additionRate8;
                        Payable9 = additionRate9;

                        Payable10 = additionRate10;


                        FPayable1 = deductionRate1 / NoOfDays * TotalPresent;
                        FPayable2 = deductionRate2 / NoOfDays * TotalPresent;
                        FPayable3 = deductionRate3 / NoOfDays * TotalPresent;
                        FPayable4 = deductionRate4 / NoOfDays * TotalPresent;
                        FPayable5 = deductionRate5 / NoOfDays * TotalPresent;

                    }


                    // Wage bases for ESI and PF: the total of those payables whose IsEsiN or IsPfN
                    // flag is set. A bit column reads back as "True"; a null flag reads as empty
                    // and counts as off.
                    decimal EarningEsi = 0, Earningpf = 0;
                    decimal PfAmount = 0, PfEmployer = 0, OtHourRate = 0;

                    if (salaryDetails.Rows[rowIndex]["IsEsi1"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable1; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi2"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable2; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi3"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable3; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi4"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable4; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi5"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable5; }

                    if (salaryDetails.Rows[rowIndex]["IsEsi6"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable6; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi7"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable7; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi8"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable8; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi9"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable9; }
                    if (salaryDetails.Rows[rowIndex]["IsEsi10"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable10; }




                    if (salaryDetails.Rows[rowIndex]["IsPf1"].ToString() == "True")
                    { Earningpf = Earningpf + Payable1; }
                    if (salaryDetails.Rows[rowIndex]["IsPf2"].ToString() == "True")
                    { Earningpf = Earningpf + Payable2; }
                    if (salaryDetails.Rows[rowIndex]["IsPf3"].ToString() == "True")
                    { Earningpf = Earningpf + Payable3; }
                    if (salaryDetails.Rows[rowIndex]["IsPf4"].ToString() == "True")
                    { Earningpf = Earningpf + Payable4; }
                    if (salaryDetails.Rows[rowIndex]["IsPf5"].ToString() == "True")
                    { Earningpf = Earningpf + Payable5; }

                    if (salaryDetails.Rows[rowIndex]["IsPf6"].ToString() == "True")
                    { Earningpf = Earningpf + Payable6; }
                    if (salaryDetails.Rows[rowIndex]["IsPf7"].ToString() == "True")
                    { Earningpf = Earningpf + Payable7; }
                    if (salaryDetails.Rows[rowIndex]["IsPf8"].ToString() == "True")
                    { Earningpf = Earningpf + Payable8; }
                    if (salaryDetails.Rows[rowIndex]["IsPf9"].ToString() == "True")
                    { Earningpf = Earningpf + Payable9; }
                    if (salaryDetails.Rows[rowIndex]["IsPf10"].ToString() == "True")
                    { Earningpf = Earningpf + Payable10; }

                    // When IsPfamount is true, the fixed PfAmount column replaces the flag-based
                    // PF base; a null or unparsable flag keeps the computed base.
                    try
                    {
                        if (bool.Parse(salaryDetails.Rows[rowIndex]["IsPfamount"].ToString()))
                        {
                            Earningpf = decimal.Parse(salaryDetails.Rows[rowIndex]["PfAmount"].ToString());
                        }
                    }
                    catch { }


                    // Unlike the ESI and PF bases, the overtime base sums the configured rates,
                    // not the earned payables, so absences do not lower the overtime rate.
                    decimal OTAdd = 0;

                    if (salaryDetails.Rows[rowIndex]["IsOt1"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate1; }

                    if (salaryDetails.Rows[rowIndex]["IsOt2"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate2; }

                    if (salaryDetails.Rows[rowIndex]["IsOt3"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate3; }

                    if (salaryDetails.Rows[rowIndex]["IsOt4"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate4; }

                    if (salaryDetails.Rows[rowIndex]["IsOt5"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate5; }

                    if (salaryDetails.Rows[rowIndex]["IsOt6"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate6; }

                    if (salaryDetails.Rows[rowIndex]["IsOt7"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate7; }

                    if (salaryDetails.Rows[rowIndex]["IsOt8"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate8; }

                    if (salaryDetails.Rows[rowIndex]["IsOt9"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate9; }

                    if (salaryDetails.Rows[rowIndex]["IsOt10"].ToString() == "True")
                    { OTAdd = OTAdd + additionRate10; }



                    // OtRate multiplies the per-minute overtime rate; at 1, overtime minutes are
                    // paid at the base rate.
                    decimal OtPayableRate = decimal.Parse(salaryDetails.Rows[rowIndex]["OtRate"].ToString());






                    // Each mode block turns the bases into amounts. PfAmount uses the Pf percent,
                    // pf and PfEmployer both use the Epf percent, and esi uses the esi percent.
                    // The block then derives the per-minute overtime rate and totals the
                    // deductions.
                    if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "1") // * All Are Pay On Date Method
                    {

                        System.DateTime salaryMonthStart = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(salaryMonthStart.Year, salaryMonthStart.Month);


                        PfAmount = ((Earningpf * decimal.Parse(salaryDetails.Rows[rowIndex]["Pf"].ToString())) / 100);
                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(salaryDetails.Rows[rowIndex]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;


                        // Mode 1 rates are per day, so dividing by shift hours and 60 gives a
                        // per-minute rate: a daily base of 480 over an 8-hour shift is 1 per
                        // minute. A zero shift duration throws and skips the employee.
                        OtHourRate = OTAdd / ShiftDurationHrs / 60;

                        // ESI is rounded up to a whole unit: the invariant-culture text is split
                        // at the decimal point, and if the value exceeds its integer part, 1 is
                        // added, so 123.40 becomes 124 while 123.00 stays 123.
                        string esiText = esi.ToString(CultureInfo.InvariantCulture);

                        string[] esiParts;
                        esiParts = esiText.Split('.');
                        int esivalue = int.Parse(esiParts[0]);

                        try
                        {
                            if (esi > esivalue)
                            {
                                esi = esivalue + 1;
                            }

                        }
                        catch (Exception ex)
                        {
                            esi = esivalue;
                        }
                        // Math.Round to 0 digits rounds halves to even, so 2.5 becomes 2 and 3.5
                        // becomes 4; each deduction is rounded before the sum.
                        PfAmount = Math.Round(PfAmount, 0);

                        FPayable1 = Math.Round(FPayable1, 0);
                        FPayable2 = Math.Round(FPayable2, 0);
                        FPayable3 = Math.Round(FPayable3, 0);
                        FPayable4 = Math.Round(FPayable4, 0);
                        FPayable5 = Math.Round(FPayable5, 0);
                        FDed1 = Math.Round(FDed1, 0);
                        FDed2 = Math.Round(FDed2, 0);
                        FDed3 = Math.Round(FDed3, 0);
                        FDed4 = Math.Round(FDed4, 0);
                        FDed5 = Math.Round(FDed5, 0);


                        // TDS is not yet included; it is added after net pay is known.
                        Deduction = FPayable1 + FPayable2 + FPayable3 + FPayable4 + FPayable5 + FDed1 + FDed2 + FDed3 + FDed4 + FDed5 + PfAmount + esi;

                        OtAmount = OTMintus * OtHourRate * OtPayableRate;
                    }

                    // Normal
                    if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "2")
                    {

                        System.DateTime salaryMonthStart = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(salaryMonthStart.Year, salaryMonthStart.Month);

                        // Mode 2 PF has no further proration, since the payables in its base are
                        // already prorated by days.
                        PfAmount = ((Earningpf * decimal.Parse(salaryDetails.Rows[rowIndex]["Pf"].ToString())) / 100);


                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(salaryDetails.Rows[rowIndex]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;

                        // Mode 2 rates are monthly, so the overtime base is divided by days in the
                        // month, shift hours and 60: 28800 in a 30-day month with an 8-hour shift
                        // gives 2 per minute.
                        OtHourRate = OTAdd / NoOfDays / ShiftDurationHrs / 60;


                        string esiText = esi.ToString(CultureInfo.InvariantCulture);

                        string[] esiParts;
                        esiParts = esiText.Split('.');
                        int esivalue = int.Parse(esiParts[0]);

                        try
                        {
                            if (esi > esivalue)
                            {
                                esi = esivalue + 1;
                            }

                        }
                        catch (Exception ex)
                        {
                            esi = esivalue;
                        }

                        PfAmount = Math.Round(PfAmount, 0);
                        PfAmount = Math.Round(PfAmount, 0);
                        FPayable1 = Math.Round(FPayable1, 0);
                        FPayable2 = Math.Round(FPayable2, 0);
                        FPayable3 = Math.Round(FPayable3, 0);
                        FPayable4 = Math.Round(FPayable4, 0);
                        FPayable5 = Math.Round(FPayable5, 0);
                        FDed1 = Math.Round(FDed1, 0);
                        FDed2 = Math.Round(FDed2, 0);
                        FDed3 = Math.Round(FDed3, 0);
                        FDed4 = Math.Round(FDed4, 0);
                        FDed5 = Math.Round(FDed5, 0);
                        Deduction = FPayable1 + FPayable2 + FPayable3 + FPayable4 + FPayable5 + FDed1 + FDed2 + FDed3 + FDed4 + FDed5 + PfAmount + esi;
                        OtAmount = OTMintus * OtHourRate * OtPayableRate;
                    }
                    else if (salaryDetails.Rows[rowIndex]["IsDayRate"].ToString().Trim() == "3")
                    {

                        System.DateTime salaryMonthStart = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(salaryMonthStart.Year, salaryMonthStart.Month);


                        // Mode 3 also prorates the PF amount by paid days over the calendar month:
                        // a computed 1800 with 20 of 30 days paid becomes 1200.
                        PfAmount = ((Earningpf * decimal.Parse(salaryDetails.Rows[rowIndex]["Pf"].ToString())) / 100) / NoMOnthDays * TotalPresent;
                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(salaryDetails.Rows[rowIndex]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;

                        // Mode 3 overtime uses the base divided by 60 only, with no day or shift
                        // divisor.
                        OtHourRate = OTAdd / 60;

                        string esiText = esi.ToString(CultureInfo.InvariantCulture);

                        string[] esiParts;
                        esiParts = esiText.Split('.');
                        int esivalue = int.Parse(esiParts[0]);

                        try
                        {
                            if (esi > esivalue)
                            {
                                esi = esivalue + 1;
                            }

                        }
                        catch (Exception ex)
                        {
                            esi = esivalue;
                        }
                        PfAmount = Math.Round(PfAmount, 0);
                        FPayable1 = Math.Round(FPayable1, 0);
                        FPayable2 = Math.Round(FPayable2, 0);
                        FPayable3 = Math.Round(FPayable3, 0);
                        FPayable4 = Math.Round(FPayable4, 0);
                        FPayable5 = Math.Round(FPayable5, 0);
                        FDed1 = Math.Round(FDed1, 0);
                        FDed2 = Math.Round(FDed2, 0);
                        FDed3 = Math.Round(FDed3, 0);
                        FDed4 = Math.Round(FDed4, 0);
                        FDed5 = Math.Round(FDed5, 0);
                        Deduction = FPayable1 + FPayable2 + FPayable3 + FPayable4 + FPayable5 + FDed1 + FDed2 + FDed3 + FDed4 + FDed5 + PfAmount + esi;

                        OtAmount = OTMintus * OtHourRate * OtPayableRate;

                    }





                    // Overtime is dropped only when the flag reads exactly "False"; a null flag
                    // keeps the computed overtime. OTMintus is zeroed too, so the stored hours
                    // text shows no overtime minutes.
                    if (salaryDetails.Rows[rowIndex]["IsOverTime"].ToString() == "False")
                    {
                        OtAmount = 0;
                        OTMintus = 0;
                    }

                    // Payables are rounded half-to-even before summing, so GrossPay is a total of
                    // whole units.
                    Payable1 = Math.Round(Payable1);
                    Payable2 = Math.Round(Payable2);
                    Payable3 = Math.Round(Payable3);
                    Payable4 = Math.Round(Payable4);
                    Payable5 = Math.Round(Payable5);
                    Payable6 = Math.Round(Payable6);
                    Payable7 = Math.Round(Payable7);
                    Payable8 = Math.Round(Payable8);
                    Payable9 = Math.Round(Payable9);
                    Payable10 = Math.Round(Payable10);
                    OtAmount = Math.Round(OtAmount);




                    GrossPay = Payable1 + Payable2 + Payable3 + Payable4 + Payable5 + Payable6 + Payable7 + Payable8 + Payable9 + Payable10 + OtAmount;
                    GrossPay = Math.Round(GrossPay);
                    Deduction = Math.Round(Deduction);
                    NetPay = GrossPay - Deduction;
                    NetPay = Math.Round(NetPay);


                    // TDS applies when net pay reaches a twelfth of tdsamt. TdsOnMOnth then starts
                    // at the full tdsamt, and NetPay times TdsPer percent is added to it further
                    // down. Example: tdsamt 1200, TdsPer 10 and NetPay 20000 pass the threshold of
                    // 100 and give TdsOnMOnth 1200 + 2000 = 3200.
                    decimal TdsOnMOnth = 0, Setpper = 0, TdsAmt = 0;
                    if (NetPay >= decimal.Parse(salaryDetails.Rows[rowIndex]["tdsamt"].ToString()) / 12)
                    {
                        TdsOnMOnth = decimal.Parse(salaryDetails.Rows[rowIndex]["tdsamt"].ToString());
                        Setpper = decimal.Parse(salaryDetails.Rows[rowIndex]["TdsPer"].ToString());
                        TdsAmt = (NetPay * decimal.Parse(salaryDetails.Rows[rowIndex]["TdsPer"].ToString())) / 100;


                    }
                    else
                    {
                        TdsAmt = 0;
                    }
                    // Overtime is written as hours, a dot and unpadded minutes: 125 minutes gives
                    // "2.5", meaning 2 h 5 min, and 150 gives "2.30".
                    int otRemainderMinutes = (int)OTMintus % 60;

                    string otHoursMinutes = (((int)OTMintus) / 60) + "." + otRemainderMinutes;

                    string netPayText = NetPay.ToString();

                    Int64 ss = Convert.ToInt64(Convert.ToDouble(netPayText));
                    string netPayInWords = NUmtoWord(Convert.ToInt32(Convert.ToDouble(netPayText)));

                    // Stored as OTHours by the UPDATE after the insert: HoursWorked and overtime
                    // minutes joined by a comma.
                    string OtHoursText = "";
                    try
                    {
                        OtHoursText = HoursWorked.ToString() + "," + OTMintus.ToString();
                    }
                    catch (Exception ex)
                    {
                        OtHoursText = "0";
                    }
                    // TDS is added after the first net pay so that its threshold and percentage
                    // are based on pay before TDS; NetPay and its wording are then worked out
                    // again.
                    TdsOnMOnth = TdsOnMOnth + TdsAmt;
                    Deduction = Deduction + TdsOnMOnth;
                    NetPay = Math.Round(GrossPay - Deduction);
                    netPayInWords = NUmtoWord(Convert.ToInt32(NetPay));


                    // Arguments go by position. TdsOnMOnth fills two slots, and the rate after the
                    // hours text is the hourly overtime rate: the per-minute rate times OtRate
                    // times 60.
                    TelreVo.BusinessObject.InsertTran_PaidSalaryDetailMobile(Empid, UseMonthNo, Useyear, NoOfDays, presenty, absentDays, weeklyOffDays, Holiday, Leave, TotalPresent, additionRate1, additionRate2, additionRate3, additionRate4, additionRate5, additionRate6, additionRate7, additionRate8, additionRate9, additionRate10, Payable1, Payable2, Payable3, Payable4, Payable5, Payable6, Payable7, Payable8, Payable9, Payable10, deductionRate1, deductionRate2, deductionRate3, deductionRate4, deductionRate5, FPayable1, FPayable2, FPayable3, FPayable4, FPayable5, FDed1, FDed2, FDed3, FDed4, FDed5, PfAmount, pf, PfEmployer, esi, TdsOnMOnth, Setpper, TdsOnMOnth, otHoursMinutes, OtHourRate * OtPayableRate * 60, OtAmount, GrossPay, Deduction, NetPay, netPayInWords, constr);
                    // OTHours and the loan name are set by this follow-up UPDATE, keyed on
                    // employee, month and year; quotes in the loan name are doubled.
                    Database.ExecuteText(constr, "Update Tran_PaidSalaryDetail Set OTHours='" + OtHoursText + "' ,Loanname='" + loanName.Replace("'", "''") + "' Where Empid=" + Empid + " And monthno=" + UseMonthNo + " And yearno=" + Useyear + "");
                    loanName = "";
                    // Loans are marked paid only for employees who had instalments this month, and
                    // only after the salary row is written; a failure here is ignored and the
                    // salary row stays.
                    if (LoanDt.Rows.Count > 0)
                        try
                        {
                            Database.ExecuteText(constr, "update   Loan_Transaction Set IsPaid='1'  Where Empid=" + salaryDetails.Rows[rowIndex]["empid"].ToString() + " And Month(On_Date)=" + monthText + " And Year(On_Date)=" + yearText + "");
                        }
                        catch (Exception ex)
                        { }
                }
                }
                catch (Exception ex)
                { }
            }




        }
        catch (Exception ex)
        { }
    }



    /// <summary>
    /// Recomputes payroll for the month of Date1 and returns it as XML. Date1 is split on '/' and
    /// must have at least three parts. Each call rebuilds the whole month for every active employee
    /// before reading, whatever the caller's permissions; the permissions or the employee code then
    /// limit which rows are returned.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlySalary(string loginname, string username, string Date1)
    {
        string xmlResult = "";


        string branch = "";
        string Depart = "";

        DataTable resultTable = null;

        string[] getdate = null;
        getdate = Date1.Split('/');


        // Tries Date1 as month/day/year first, building the text from parts 2, 0 and 1; if that
        // does not parse, the next line retries with parts 2, 1 and 0, reading it as
        // day/month/year.
        Date1 = sReplicate(getdate[2].ToString(), 2) + "-" + sReplicate(getdate[0].ToString(), 2) + "-" + getdate[1].ToString();

        try { DateTime parsedDate = DateTime.Parse(Date1); } catch (Exception ex) { Date1 = sReplicate(getdate[2].ToString(), 2) + "-" + sReplicate(getdate[1].ToString(), 2) + "-" + getdate[0].ToString(); }


        string SelectDatabase = "";
        // One fixed login value uses setcon(); every other login is trimmed and passed to
        // setcon_Multiuser to choose the connection string.
        if (loginname == "5550100100")
        {
            SelectDatabase = setcon();
        }
        else
        {
            SelectDatabase = setcon_Multiuser(loginname.Trim());
        }

        // Permissions are read from the selected database; quotes in the username are doubled and
        // a null username becomes empty.
        DataTable userPermissions = Database.ExecuteTextDataTable(SelectDatabase, " Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");
        if (userPermissions.Rows.Count > 0)
        {
            // Empty permission text becomes "0". The value is placed as-is inside the IN (...)
            // lists of the query below, so it must be a comma-separated list of ids for that SQL
            // to run.
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branch = userPermissions.Rows[0]["Branch_per"].ToString().Trim();

                if (branch.Length == 0)
                {
                    branch = "0";
                }
            }
            else
            {
                branch = "0";
            }


            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Depart = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Depart.Length == 0)
                {
                    Depart = "0";
                }
            }
            else
            {
                Depart = "0";
            }


            // ProcessSalary must run before the select, because it deletes and rewrites the
            // Tran_PaidSalaryDetail rows this query reads.
            ProcessSalary(SelectDatabase, DateTime.Parse(Date1).Month.ToString(), DateTime.Parse(Date1).Year.ToString());
            // Aliases In1, Out1, Status and HoursWorks carry present days, absent days, weekly
            // off, holiday and paid leave joined by commas, and net pay; MonthlyPresent returns
            // the same alias set.
            resultTable = Database.ExecuteTextDataTable(SelectDatabase, "" +
            "  SELECT empcode,a.empname,[Present] as In1,[Absent] as Out1, ''+CONVERT(varchar(10),[WeeklyOff])+','+CONVERT(varchar(10),[Holidays])  +','+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid        and [MonthNo] = " + DateTime.Parse(Date1).Month + " And [YearNo] = " + DateTime.Parse(Date1).Year + "  and  a.Branchid in (" + branch + ")   and  a.Deptid in (" + Depart + ") order by a.empcode");
        }
        else
        {
            long EmpCodeNo;
            ProcessSalary(SelectDatabase, DateTime.Parse(Date1).Month.ToString(), DateTime.Parse(Date1).Year.ToString());
            // For one employee the Status text is labeled WO-, HLD- and Leave-. A username that is
            // not a whole number becomes empcode=NULL, which matches no rows, so an empty table is
            // returned.
            resultTable = Database.ExecuteTextDataTable(SelectDatabase, "" +
            " SELECT empcode,a.empname,[Present] as In1,[Absent] as Out1, 'WO-'+CONVERT(varchar(10),[WeeklyOff])+' HLD-'+CONVERT(varchar(10),[Holidays]) +' Leave-'+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid      and [MonthNo] = " + DateTime.Parse(Date1).Month + " And [YearNo] = " + DateTime.Parse(Date1).Year + "  and  empcode=" + (long.TryParse(username, out EmpCodeNo) ? EmpCodeNo.ToString() : "NULL") + " ");
        }



        // WriteXml needs a table name, and that name also becomes the element name of each row in
        // the returned XML.
        resultTable.TableName = "norlelix";
        resultTable.TableName = "norlelix";


        // The XML text is returned as a string, which the JSON response format carries as a JSON
        // string value.
        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            resultTable.WriteXml(writer);
            xmlResult = writer.ToString();
        }

        return xmlResult;

    }




    /// <summary>
    /// Returns per-employee attendance totals for a month as XML, read straight from
    /// Tran_Attendance without recomputing payroll. Callers with a Mst_User row get every active
    /// employee in their permitted branches and departments; all others are passed to
    /// MonthlyAttendanceForEmployee.
    /// </summary>
    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlyPresent(string loginname, string username, string Date1)
    {
        string xmlResult = "";


        string branch = "";
        string Depart = "";

        DataTable resultTable = null;


        string[] getdate = null;
        getdate = Date1.Split('/');


        // Keeps the given part order and passes the first two parts through sReplicate with 2; the
        // fixed substring positions below need both to come out two characters long and the year
        // four.
        Date1 = sReplicate(getdate[0].ToString(), 2) + "/" + sReplicate(getdate[1].ToString(), 2) + "/" + getdate[2].ToString();

        string SelectDatabase = "";
        if (loginname == "5550100100")
        {
            SelectDatabase = setcon();
        }
        else
        {
            SelectDatabase = setcon_Multiuser(loginname.Trim());
        }

        DataTable userPermissions = Database.ExecuteTextDataTable(SelectDatabase, " Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");
        if (userPermissions.Rows.Count > 0)
        {
            if (userPermissions.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branch = userPermissions.Rows[0]["Branch_per"].ToString().Trim();

                if (branch.Length == 0)
                {
                    branch = "0";
                }
            }
            else
            {
                branch = "0";
            }


            if (userPermissions.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Depart = userPermissions.Rows[0]["Department_per"].ToString().Trim();
                if (Depart.Length == 0)
                {
                    Depart = "0";
                }
            }
            else
            {
                Depart = "0";
            }
            string usDate = Date1;
            // Swaps the first two fields, so Date1 is read as day/month/year: "05/03/yyyy" becomes
            // "03/05/yyyy", and the month taken from the first two characters is 3.
            usDate = usDate.Substring(3, 2) + "/" + usDate.Substring(0, 2) + "/" + usDate.Substring(6, 4);
            int PresentYearNo = int.Parse(usDate.Substring(6, 4), CultureInfo.InvariantCulture);
            int PresentMonthNo = int.Parse(usDate.Substring(0, 2), CultureInfo.InvariantCulture);
            // Groups attendance by employee code, with present and absent rounded to one decimal.
            // Status is leave, weekly off and holiday joined by dashes, and HoursWorks adds those
            // three to present days. Only active employees are included.
            resultTable = Database.ExecuteTextDataTable(SelectDatabase, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + PresentYearNo + " and MONTH(dateoffice)=" + PresentMonthNo + " and  e.Branchid in(" + branch + ")   and  e.Deptid in(" + Depart + ") And e.Active=1  group by  EmpCode  ");
        }
        else
        {

            // The reformatted Date1 is passed on, not the caller's original text.
            resultTable = MonthlyAttendanceForEmployee(loginname, username,Date1); 
            
        }



        // Serialized the same way as in MonthlySalary, so both methods return rows under the same
        // element name.
        resultTable.TableName = "norlelix";
        resultTable.TableName = "norlelix";


        using (System.IO.TextWriter writer = new System.IO.StringWriter())
        {
            resultTable.WriteXml(writer);
            xmlResult = writer.ToString();
        }

        return xmlResult;

    }







}
