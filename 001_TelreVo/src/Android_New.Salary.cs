/*
 * Computes a month's payroll for every active employee and serves two mobile web methods that
 * return monthly salary and attendance tables as XML text. ProcessSalary first clears the month's
 * Tran_PaidSalaryDetail rows. For each employee it then reads salary setup, attendance totals,
 * loan instalments and conveyance, and computes earnings and deductions under one of three rate
 * modes. It inserts one detail row per employee, patches that row and marks the loans paid.
 * MonthlySalary picks a connection from the login name and reads the caller's branch and
 * department permissions. For a listed user it reruns ProcessSalary before reading the detail rows
 * back, so the data it returns is freshly regenerated. MonthlyPresent sums Tran_Attendance
 * directly and does not touch payroll.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Microsoft.VisualBasic;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Sql;
using System.Security.Cryptography;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AjaxControlToolkit;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Security;
using System.Drawing.Imaging;
using System.Globalization;
using System.Web.Script.Services;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using RestSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Google.Apis.Auth.OAuth2;
using FirebaseAdmin;
using FirebaseAdmin.Messaging;


public partial class Android_New : System.Web.Services.WebService
{
    /// <summary>
    /// Month and year arrive as numeric strings and are spliced into SQL and parsed with
    /// Convert.ToInt32. Every exception is caught and discarded at three levels: the schema step,
    /// each employee, and the whole run. An employee whose data fails to parse therefore simply
    /// gets no detail row for the month, and the caller sees no error. A failure before the loop
    /// ends the run with no rows written.
    /// </summary>
    void ProcessSalary(string constr, string Monthino, string yearNo)
    {
        // Built as year-month-01 without zero padding, for example "<year>-3-01" for month 3.
        // DateTime.Parse reads it back inside the rate-mode branches to get the month length.
        string fromdate = "";
        try
        {

            // If the ALTER throws, for instance because the column already exists, control jumps
            // to the catch. The UPDATE is then skipped, so existing TourAmt values are reset to 0
            // only on the run that adds the column.
            try
            {
                Database.ExecuteText(constr, "alter  table  MSt_employee Add TourAmt varchar(10)  ");
                Database.ExecuteText(constr, "update  MSt_employee set  TourAmt=0 ");

            }
            catch (Exception ex)
            {
            }


            string month = ""; string Year = "";
            try
            {
                month = Monthino;
                Year = yearNo;
                fromdate = yearNo + "-" + Monthino + "-01";
            }
            catch (Exception ex)
            {
                month = System.DateTime.Now.Month.ToString();
                Year = System.DateTime.Now.Year.ToString();
            }

            // Removes the month's existing rows before regenerating them. Each run therefore
            // leaves exactly the rows inserted below, and the per-employee UPDATE at the end
            // matches a single row.
            Database.ExecuteText(constr, "Delete  from [Tran_PaidSalaryDetail] Where   Monthno=" + Convert.ToInt32(month) + " ANd YEarno=" + Convert.ToInt32(Year) + "");


            System.Data.DataTable dtempsalary = null;
            // One row per active employee joined to its salary setup and shift. The row carries
            // the per-component rates (Addition1-10, sub1-5, FDed1-5), the PF/ESI/OT inclusion
            // flags, the rate mode IsDayRate, and the shift length used in the overtime rate.
            dtempsalary = Database.ExecuteTextDataTable(constr, " select b.*,c.shiftduration ,a.TourAmt  from Mst_Employee a,dbo.Mst_SalaryDetail b,Mst_Shift C  where a.active=1 and a.EmpId=b.Empid and a.shiftid=c.shiftid   order by a.empcode   ");

            for (int ii = 0; ii < dtempsalary.Rows.Count; ii++)
            {
                // Per-employee guard: a parse failure anywhere below abandons only this employee
                // and moves on to the next.
                try
                {
                System.Data.DataTable dtempatten = null; System.Data.DataTable dtempatten1 = null;
                // An aggregate with no GROUP BY returns exactly one row even when the employee has
                // no attendance in the month. The isnull wrappers turn that case into zeros rather
                // than nulls.
                dtempatten = Database.ExecuteTextDataTable(constr, " select isnull(sum(HoursWorked),0) as HoursWorked,isnull(sum(otduration),0) as OTMintus,isnull(sum(Presentvalue),0) as Present,isnull(sum(absentvalue),0) as Absent, isnull(sum(Wo_Value),0) as Weekoff,isnull(sum(Holiday_Value),0) as Holiday,isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where empid =" + decimal.Parse(dtempsalary.Rows[ii]["empid"].ToString()) + "  and  month(dateoffice)=" + Monthino + "  and   Year(dateoffice)=" + yearNo + "   ");

                // Counts only leave marked with code TR. This count is multiplied by the
                // employee's TourAmt to form the tenth earning.
                dtempatten1 = Database.ExecuteTextDataTable(constr, " select isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where  LeaveCOde= 'TR' and  empid =" + decimal.Parse(dtempsalary.Rows[ii]["empid"].ToString()) + " and month(dateoffice)=" + Convert.ToInt32(month) + " and year(dateoffice) =" + Convert.ToInt32(Year) + "  ");


                if (dtempatten.Rows.Count > 0)
                {
                    // The month's loan instalments for this employee. When any exist, their sum
                    // replaces the fixed fifth deduction, and the same rows are flagged IsPaid
                    // once the salary row is written.
                    System.Data.DataTable dtloan = Database.ExecuteTextDataTable(constr, "Select TranID,COnvert(char(10),t.On_Date,101) as Date,t.Amount ,t.LoanId ,l.loan_Name,l.loan_type from Loan_Transaction t ,mst_loan l Where l.loanid=t.loanId ANd  t.Empid=" + dtempsalary.Rows[ii]["empid"].ToString().Trim() + " And Month(t.On_Date)=" + month + "  And year(t.On_Date)=" + Year + " ");

                    int monthnos; int yearnos; int totaldays;
                    string employeename = "";
                    decimal EmplId; decimal present; decimal absent; decimal Weekoff; decimal Holiday; decimal Leave; decimal Total;
                    present = 0; absent = 0; Weekoff = 0; Holiday = 0; Leave = 0;
                    decimal Add1; decimal Add2; decimal Add3; decimal Add4; decimal Add5;

                    decimal Earning; decimal Deduction = 0;
                    decimal NetSalary;
                    decimal Sub1; decimal Sub2; decimal Sub3; decimal Sub4; decimal Sub5;
                    decimal Fded1; decimal Fded2; decimal Fded3; decimal Fded4; decimal Fded5;
                    decimal Pfamt; decimal EPfamt; decimal Esiamt; decimal shiftduration;
                    decimal add6 = 0, add7 = 0, add8 = 0, add9 = 0, add10 = 0;
                    decimal Earning6 = 0, Earning7 = 0, Earning8 = 0, Earning9 = 0, Earning10 = 0;
                    decimal Deduct1 = 0, Deduct2 = 0, Deduct3 = 0, Deduct4 = 0, Deduct5 = 0;
                    // These accumulators are declared inside the loop, so each employee starts
                    // from zero and nothing carries over between employees.
                    decimal pfbase = 0, esibase = 0, otbase = 0;
                    decimal pfdeduction = 0, epfcontribution = 0, epfdeduction = 0, esideduction = 0;
                    decimal tdsdeduction = 0, tdsper = 0;
                    decimal convence = 0;

                    decimal tempearn10 = 0;



                    try
                    {
                        // Conveyance comes from the previous calendar month; AddMonths(-1) on the
                        // 1st of January rolls back to December of the prior year. SUM over no
                        // matching rows returns NULL, which ToString makes empty. decimal.Parse
                        // then throws, and the catch leaves conveyance at 0.
                        System.DateTime lastMonth = new System.DateTime(int.Parse(Year), int.Parse(month), 1).AddMonths(-1);
                        System.Data.DataTable conven = Database.ExecuteTextDataTable(constr, "select  sum(amount) as total   from mst_convence_Register   where  isImage =1   and     Empid=" + dtempsalary.Rows[ii]["empid"].ToString().Trim() + " And Month(Convincedate)=" + lastMonth.Month + "  And year(Convincedate)=" + lastMonth.Year + " ");
                        if (conven.Rows.Count > 0)
                        {
                            convence = decimal.Parse(conven.Rows[0]["total"].ToString());
                        }
                    }
                    catch (System.Exception ex)
                    {
                        convence = 0;
                    }
                    monthnos = Convert.ToInt32(month); yearnos = Convert.ToInt32(Year);
                    totaldays = System.DateTime.DaysInMonth(yearnos, monthnos);

                    EmplId = decimal.Parse(dtempsalary.Rows[ii]["empid"].ToString());

                    try
                    {
                        // Tour pay is TourAmt times the TR leave days, plus last month's
                        // conveyance. For example, 200 × 3 + 450 = 1050. Because both lines share
                        // one try, a failure in the multiplication also drops the conveyance, and
                        // tempearn10 stays 0.
                        tempearn10 = (decimal.Parse(dtempsalary.Rows[ii]["TourAmt"].ToString()) * decimal.Parse(dtempatten1.Rows[0]["Leave"].ToString()));
                        tempearn10 = tempearn10 + convence;

                    }
                    catch (System.Exception ex)
                    {
                    }

                    try
                    {
                        // Each attendance figure is parsed in its own try. A bad value therefore
                        // zeroes only that figure instead of abandoning the employee.
                        present = decimal.Parse(dtempatten.Rows[0]["present"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        present = 0;
                    }
                    try
                    {
                        absent = decimal.Parse(dtempatten.Rows[0]["Absent"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        absent = 0;
                    }
                    try
                    {
                        Weekoff = decimal.Parse(dtempatten.Rows[0]["WeekOff"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        Weekoff = 0;
                    }

                    try
                    {
                        Holiday = decimal.Parse(dtempatten.Rows[0]["Holiday"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        Holiday = 0;
                    }


                    decimal hoursworked=0;
                    try
                    {
                        // Hours worked feed the earnings only in rate mode 3.
                        hoursworked = decimal.Parse(dtempatten.Rows[0]["HoursWorked"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        hoursworked = 0;
                    }
                    decimal mintuesworked = 0;
                    try
                    {
                        // The summed otduration. It drives the overtime amount and the
                        // "hours.minutes" text built later.
                        mintuesworked = decimal.Parse(dtempatten.Rows[0]["otmintus"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        mintuesworked = 0;
                    }

                    try
                    {
                        Leave = decimal.Parse(dtempatten.Rows[0]["Leave"].ToString());
                    }
                    catch (System.Exception ex)
                    {
                        Leave = 0;
                    }



                    // Paid days. For example, 20 present + 4 week-off + 1 holiday + 1 leave gives
                    // 26. Rate modes 2 and 3 prorate against this figure; mode 1 reshapes it
                    // first.
                    Total = present + Weekoff + Holiday + Leave;
                    // These setup columns are parsed without a guard. A blank or non-numeric value
                    // throws and skips the whole employee.
                    Add1 = decimal.Parse(dtempsalary.Rows[ii]["Addition1"].ToString());
                    Add2 = decimal.Parse(dtempsalary.Rows[ii]["Addition2"].ToString());
                    Add3 = decimal.Parse(dtempsalary.Rows[ii]["Addition3"].ToString());
                    Add4 = decimal.Parse(dtempsalary.Rows[ii]["Addition4"].ToString());
                    Add5 = decimal.Parse(dtempsalary.Rows[ii]["Addition5"].ToString());
                    add6 = decimal.Parse(dtempsalary.Rows[ii]["Addition6"].ToString());
                    add7 = decimal.Parse(dtempsalary.Rows[ii]["Addition7"].ToString());
                    add8 = decimal.Parse(dtempsalary.Rows[ii]["Addition8"].ToString());
                    add9 = decimal.Parse(dtempsalary.Rows[ii]["Addition9"].ToString());
                    add10 = decimal.Parse(dtempsalary.Rows[ii]["Addition10"].ToString());
                    // A positive tour and conveyance amount overrides the configured tenth
                    // addition. That override also carries into the overtime base when IsOt10 is
                    // set.
                    if (tempearn10 > 0)
                    {
                        add10 = tempearn10;
                    }
                    Sub1 = decimal.Parse(dtempsalary.Rows[ii]["sub1"].ToString());
                    Sub2 = decimal.Parse(dtempsalary.Rows[ii]["sub2"].ToString());
                    Sub3 = decimal.Parse(dtempsalary.Rows[ii]["sub3"].ToString());
                    Sub4 = decimal.Parse(dtempsalary.Rows[ii]["sub4"].ToString());
                    Sub5 = decimal.Parse(dtempsalary.Rows[ii]["sub5"].ToString());

                    Fded1 = decimal.Parse(dtempsalary.Rows[ii]["FDed1"].ToString());
                    Fded2 = decimal.Parse(dtempsalary.Rows[ii]["FDed2"].ToString());
                    Fded3 = decimal.Parse(dtempsalary.Rows[ii]["FDed3"].ToString());
                    Fded4 = decimal.Parse(dtempsalary.Rows[ii]["FDed4"].ToString());

                    // With loans present, the fifth fixed deduction becomes the month's total
                    // instalments. The first loan's name is kept in employeename and later written
                    // to the Loanname column.
                    if (dtloan.Rows.Count > 0)
                    {
                        Fded5 = 0;
                        foreach (System.Data.DataRow loanrow in dtloan.Rows)
                        { Fded5 = Fded5 + decimal.Parse(loanrow["Amount"].ToString()); }
                        int loantype = int.Parse(dtloan.Rows[0]["loan_type"].ToString());
                        employeename = dtloan.Rows[0]["loan_Name"].ToString();
                    }
                    else

                        Fded5 = decimal.Parse(dtempsalary.Rows[ii]["FDed5"].ToString());

                    Pfamt = decimal.Parse(dtempsalary.Rows[ii]["pf"].ToString());
                    EPfamt = decimal.Parse(dtempsalary.Rows[ii]["Epf"].ToString());
                    Esiamt = decimal.Parse(dtempsalary.Rows[ii]["esi"].ToString());

                    shiftduration = decimal.Parse(dtempsalary.Rows[ii]["Shiftduration"].ToString());

                    Earning = 0;
                    decimal Earning1 = 0; decimal Earning2 = 0; decimal Earning3 = 0; decimal Earning4 = 0; decimal Earning5 = 0;
                    Earning6 = 0; Earning7 = 0; Earning8 = 0; Earning9 = 0; Earning10 = 0;
                    decimal ot = 0; decimal otamount = 0;

                    // Mode 1 pays per day. Total drops week-offs and leave and keeps present plus
                    // holiday days, while Weekoff, Holiday and Leave are reported as 0.
                    // Subtracting Holiday after zeroing it leaves Total unchanged. For example, 22
                    // present and 2 holidays give Total 24, and each earning is its rate × 24.
                    if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "1")
                    {
                        Total = Total - Weekoff - Leave;
                        Weekoff = 0;
                        Holiday = 0;
                        Leave = 0;
                        Total = Total - Holiday;

                        // With Holiday and Leave already zero, this is totaldays minus present.
                        // For example, 30 − 22 = 8 absent days, even though holidays were paid.
                        absent = totaldays - (present + Holiday + Leave);

                        Earning1 = Add1 * Total;
                        Earning2 = Add2 * Total;
                        Earning3 = Add3 * Total;
                        Earning4 = Add4 * Total;
                        Earning5 = Add5 * Total;
                        Earning6 = add6 * Total;
                        Earning7 = add7 * Total;
                        Earning8 = add8 * Total;
                        Earning9 = add9 * Total;
                        if (tempearn10 > 0)
                        {
                            Earning10 = tempearn10;
                        }
                        else
                        {
                            Earning10 = add10 * Total;
                        }

                        Deduct1 = Sub1 * Total;
                        Deduct2 = Sub2 * Total;
                        Deduct3 = Sub3 * Total;
                        Deduct4 = Sub4 * Total;
                        Deduct5 = Sub5 * Total;
                    }
                    else if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "2")
                    {

                        // Mode 2 prorates monthly amounts by paid days. For example, 30000 / 30 ×
                        // 26 = 26000. Earnings 8-10 are paid in full regardless of attendance.
                        Earning1 = Add1 / totaldays * Total;
                        Earning2 = Add2 / totaldays * Total;
                        Earning3 = Add3 / totaldays * Total;
                        Earning4 = Add4 / totaldays * Total;
                        Earning5 = Add5 / totaldays * Total;
                        Earning6 = add6 / totaldays * Total;
                        Earning7 = add7 / totaldays * Total;
                        Earning8 = add8;
                        Earning9 = add9;
                        Earning10 = add10;

                        Deduct1 = Sub1 / totaldays * Total;
                        Deduct2 = Sub2 / totaldays * Total;
                        Deduct3 = Sub3 / totaldays * Total;
                        Deduct4 = Sub4 / totaldays * Total;
                        Deduct5 = Sub5 / totaldays * Total;
                    }
                    else if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "3")
                    {
                        // Mode 3 scales components 1-7 by hours worked divided by 60. For example,
                        // 120 / 60 × 480 = 960. Deductions are still prorated by days.
                        Earning1 = Add1 / 60 * hoursworked;
                        Earning2 = Add2 / 60 * hoursworked;
                        Earning3 = Add3 / 60 * hoursworked;
                        Earning4 = Add4 / 60 * hoursworked;
                        Earning5 = Add5 / 60 * hoursworked;
                        Earning6 = add6 / 60 * hoursworked;
                        Earning7 = add7 / 60 * hoursworked;
                        Earning8 = add8;
                        Earning9 = add9;
                        Earning10 = add10;

                        Deduct1 = Sub1 / totaldays * Total;
                        Deduct2 = Sub2 / totaldays * Total;
                        Deduct3 = Sub3 / totaldays * Total;
                        Deduct4 = Sub4 / totaldays * Total;
                        Deduct5 = Sub5 / totaldays * Total;
                    }
                    // The ESI base adds the unrounded earnings whose IsEsi flag reads "True". A
                    // bit column converts to that exact string. Any IsDayRate value other than 1-3
                    // leaves all earnings, and so this base, at 0.
                    if (dtempsalary.Rows[ii]["IsEsi1"].ToString() == "True")
                    {

                        esibase = esibase + Earning1;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi2"].ToString() == "True")
                    {
                        esibase = esibase + Earning2;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi3"].ToString() == "True")
                    {
                        esibase = esibase + Earning3;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi4"].ToString() == "True")
                    {
                        esibase = esibase + Earning4;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi5"].ToString() == "True")
                    {
                        esibase = esibase + Earning5;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi6"].ToString() == "True")
                    {
                        esibase = esibase + Earning6;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi7"].ToString() == "True")
                    {
                        esibase = esibase + Earning7;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi8"].ToString() == "True")
                    {
                        esibase = esibase + Earning8;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi9"].ToString() == "True")
                    {
                        esibase = esibase + Earning9;
                    }
                    if (dtempsalary.Rows[ii]["IsEsi10"].ToString() == "True")
                    {
                        esibase = esibase + Earning10;
                    }

                    // The PF base is built the same way from the IsPf flags.
                    if (dtempsalary.Rows[ii]["IsPf1"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning1;
                    }
                    if (dtempsalary.Rows[ii]["IsPf2"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning2;
                    }
                    if (dtempsalary.Rows[ii]["IsPf3"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning3;
                    }
                    if (dtempsalary.Rows[ii]["IsPf4"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning4;
                    }
                    if (dtempsalary.Rows[ii]["IsPf5"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning5;
                    }
                    if (dtempsalary.Rows[ii]["IsPf6"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning6;
                    }
                    if (dtempsalary.Rows[ii]["IsPf7"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning7;
                    }
                    if (dtempsalary.Rows[ii]["IsPf8"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning8;
                    }
                    if (dtempsalary.Rows[ii]["IsPf9"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning9;
                    }
                    if (dtempsalary.Rows[ii]["IsPf10"].ToString() == "True")
                    {
                        pfbase = pfbase + Earning10;
                    }

                    try
                    {
                        // When IsPfamount is true, a fixed PfAmount replaces the summed base. If
                        // either parse fails, the computed base stands.
                        if (bool.Parse(dtempsalary.Rows[ii]["IsPfamount"].ToString()))
                        { pfbase = decimal.Parse(dtempsalary.Rows[ii]["PfAmount"].ToString()); }
                    }
                    catch
                    {
                    }

                    // The overtime base sums the configured rates (Add1..add10), not the prorated
                    // earnings. It is therefore independent of attendance.
                    if (dtempsalary.Rows[ii]["IsOt1"].ToString() == "True")
                    {
                        otbase = otbase + Add1;
                    }
                    if (dtempsalary.Rows[ii]["IsOt2"].ToString() == "True")
                    {
                        otbase = otbase + Add2;
                    }
                    if (dtempsalary.Rows[ii]["IsOt3"].ToString() == "True")
                    {
                        otbase = otbase + Add3;
                    }
                    if (dtempsalary.Rows[ii]["IsOt4"].ToString() == "True")
                    {
                        otbase = otbase + Add4;
                    }
                    if (dtempsalary.Rows[ii]["IsOt5"].ToString() == "True")
                    {
                        otbase = otbase + Add5;
                    }

                    if (dtempsalary.Rows[ii]["IsOt6"].ToString() == "True")
                    {
                        otbase = otbase + add6;
                    }
                    if (dtempsalary.Rows[ii]["IsOt7"].ToString() == "True")
                    {
                        otbase = otbase + add7;
                    }
                    if (dtempsalary.Rows[ii]["IsOt8"].ToString() == "True")
                    {
                        otbase = otbase + add8;
                    }
                    if (dtempsalary.Rows[ii]["IsOt9"].ToString() == "True")
                    {
                        otbase = otbase + add9;
                    }
                    if (dtempsalary.Rows[ii]["IsOt10"].ToString() == "True")
                    {
                        otbase = otbase + add10;
                    }

                    decimal otrateperhour = decimal.Parse(dtempsalary.Rows[ii]["OtRate"].ToString());
                    // Mode 1 deductions. PF, EPF and ESI are percentages of their bases. The
                    // overtime rate per minute is otbase / shiftduration / 60. For example, with
                    // otbase 600 and shift 8 it is 1.25.
                    if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "1")
                    {
                        System.DateTime getdate = System.DateTime.Parse(fromdate);
                        int hh = System.DateTime.DaysInMonth(getdate.Year, getdate.Month);
                        pfdeduction = pfbase * Pfamt / 100;
                        epfcontribution = pfbase * EPfamt / 100;
                        esideduction = esibase * Esiamt / 100;

                        epfdeduction = pfbase * EPfamt / 100;

                        ot = otbase / shiftduration / new decimal(60);

                        // Rounds ESI up to the next whole unit. For example, 337.5 splits at the
                        // invariant '.' into "337", and since 337.5 > 337 it becomes 338. An exact
                        // 337.00 stays 337.
                        string[] arrEsiAmt = esideduction.ToString(CultureInfo.InvariantCulture).Split('.');
                        int intEsiAmt = int.Parse(arrEsiAmt[0]);
                        try
                        {
                            if (esideduction > intEsiAmt)
                            { esideduction = intEsiAmt + 1; }
                        }
                        catch (Exception ex)
                        {
                            esideduction = intEsiAmt;
                        }

                        // Math.Round without a mode uses banker's rounding, so 2.5 becomes 2 and
                        // 3.5 becomes 4. This applies to every component rounded here.
                        pfdeduction = Math.Round(pfdeduction, 0);
                        Deduct1 = Math.Round(Deduct1, 0);
                        Deduct2 = Math.Round(Deduct2, 0);
                        Deduct3 = Math.Round(Deduct3, 0);
                        Deduct4 = Math.Round(Deduct4, 0);
                        Deduct5 = Math.Round(Deduct5, 0);
                        Fded1 = Math.Round(Fded1, 0);
                        Fded2 = Math.Round(Fded2, 0);
                        Fded3 = Math.Round(Fded3, 0);
                        Fded4 = Math.Round(Fded4, 0);
                        Fded5 = Math.Round(Fded5, 0);


                        // Total deductions include PF and ESI but not the two EPF figures, which
                        // are only stored.
                        Deduction = Deduct1 + Deduct2 + Deduct3 + Deduct4 + Deduct5 + Fded1 + Fded2 + Fded3 + Fded4 + Fded5 + pfdeduction + esideduction;
                        // Overtime pay is minutes × per-minute rate × OtRate.
                        otamount = mintuesworked * ot * otrateperhour;

                    }

                    // Mode 2 divides the overtime base by the month's days as well, because its
                    // components are monthly amounts.
                    if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "2")
                    {
                        System.DateTime getdate = System.DateTime.Parse(fromdate);
                        int hh = System.DateTime.DaysInMonth(getdate.Year, getdate.Month);
                        pfdeduction = pfbase * Pfamt / 100;
                        epfcontribution = pfbase * EPfamt / 100;
                        esideduction = esibase * Esiamt / 100;

                        epfdeduction = pfbase * EPfamt / 100;

                        ot = otbase / totaldays / shiftduration / new decimal(60);

                        string[] arrEsiAmt = esideduction.ToString(CultureInfo.InvariantCulture).Split('.');
                        int intEsiAmt = int.Parse(arrEsiAmt[0]);
                        try
                        {
                            if (esideduction > intEsiAmt)
                            { esideduction = intEsiAmt + 1; }
                        }
                        catch (Exception ex)
                        {
                            esideduction = intEsiAmt;
                        }

                        pfdeduction = Math.Round(pfdeduction, 0);
                        pfdeduction = Math.Round(pfdeduction, 0);
                        Deduct1 = Math.Round(Deduct1, 0);
                        Deduct2 = Math.Round(Deduct2, 0);
                        Deduct3 = Math.Round(Deduct3, 0);
                        Deduct4 = Math.Round(Deduct4, 0);
                        Deduct5 = Math.Round(Deduct5, 0);
                        Fded1 = Math.Round(Fded1, 0);
                        Fded2 = Math.Round(Fded2, 0);
                        Fded3 = Math.Round(Fded3, 0);
                        Fded4 = Math.Round(Fded4, 0);
                        Fded5 = Math.Round(Fded5, 0);

                        Deduction = Deduct1 + Deduct2 + Deduct3 + Deduct4 + Deduct5 + Fded1 + Fded2 + Fded3 + Fded4 + Fded5 + pfdeduction + esideduction;
                        otamount = mintuesworked * ot * otrateperhour;
                    }
                    else if (dtempsalary.Rows[ii]["IsDayRate"].ToString().Trim() == "3")
                    {
                        System.DateTime getdate = System.DateTime.Parse(fromdate);
                        int hh = System.DateTime.DaysInMonth(getdate.Year, getdate.Month);
                        // Mode 3 prorates the PF deduction by paid days. For example, 15000 × 12 /
                        // 100 / 30 × 25 = 1500.
                        pfdeduction = pfbase * Pfamt / 100 / hh * Total;
                        epfcontribution = pfbase * EPfamt / 100;
                        esideduction = esibase * Esiamt / 100;

                        epfdeduction = pfbase * EPfamt / 100;

                        // For mode 3 the overtime rate is the base divided only by 60, since
                        // components are already hourly.
                        ot = otbase / new decimal(60);

                        string[] arrEsiAmt = esideduction.ToString(CultureInfo.InvariantCulture).Split('.');
                        int intEsiAmt = int.Parse(arrEsiAmt[0]);
                        try
                        {
                            if (esideduction > intEsiAmt)
                            { esideduction = intEsiAmt + 1; }
                        }
                        catch (Exception ex)
                        {
                            esideduction = intEsiAmt;
                        }

                        pfdeduction = Math.Round(pfdeduction, 0);
                        Deduct1 = Math.Round(Deduct1, 0);
                        Deduct2 = Math.Round(Deduct2, 0);
                        Deduct3 = Math.Round(Deduct3, 0);
                        Deduct4 = Math.Round(Deduct4, 0);
                        Deduct5 = Math.Round(Deduct5, 0);
                        Fded1 = Math.Round(Fded1, 0);
                        Fded2 = Math.Round(Fded2, 0);
                        Fded3 = Math.Round(Fded3, 0);
                        Fded4 = Math.Round(Fded4, 0);
                        Fded5 = Math.Round(Fded5, 0);
                        Deduction = Deduct1 + Deduct2 + Deduct3 + Deduct4 + Deduct5 + Fded1 + Fded2 + Fded3 + Fded4 + Fded5 + pfdeduction + esideduction;
                        otamount = mintuesworked * ot * otrateperhour;
                    }
                    // Turns overtime off for employees not flagged IsOverTime. Zeroing the minutes
                    // also makes the stored minutes text "0.0".
                    if (dtempsalary.Rows[ii]["IsOverTime"].ToString() == "False")
                    {
                        otamount = 0; mintuesworked = 0;
                    }
                    // Each earning is rounded before summing, so the gross equals the sum of the
                    // stored component values.
                    Earning1 = Math.Round(Earning1, 0);
                    Earning2 = Math.Round(Earning2, 0);
                    Earning3 = Math.Round(Earning3, 0);
                    Earning4 = Math.Round(Earning4, 0);
                    Earning5 = Math.Round(Earning5, 0);
                    Earning6 = Math.Round(Earning6, 0);
                    Earning7 = Math.Round(Earning7, 0);
                    Earning8 = Math.Round(Earning8, 0);
                    Earning9 = Math.Round(Earning9, 0);
                    Earning10 = Math.Round(Earning10, 0);
                    otamount = Math.Round(otamount, 0);

                    Earning = (Earning1 + Earning2 + Earning3 + Earning4 + Earning5 + Earning6 + Earning7 + Earning8 + Earning9 + Earning10 + otamount);
                    Earning = Math.Round(Earning, 0);
                    Deduction = Math.Round(Deduction, 0);
                    NetSalary = Earning - Deduction;
                    NetSalary = Math.Round(NetSalary, 0); decimal tdsamt;
                    // Tax applies only when net pay reaches one-twelfth of tdsamt. For example,
                    // with tdsamt 12000 the threshold is 1000. With net 25000 and TdsPer 10, the
                    // deduction is the fixed 12000 plus 2500 = 14500. Below the threshold both
                    // stay 0.
                    if (NetSalary >= decimal.Parse(dtempsalary.Rows[ii]["tdsamt"].ToString()) / 12)
                    {
                        tdsdeduction = decimal.Parse(dtempsalary.Rows[ii]["tdsamt"].ToString());
                        tdsper = decimal.Parse(dtempsalary.Rows[ii]["TdsPer"].ToString());
                        tdsamt = NetSalary * decimal.Parse(dtempsalary.Rows[ii]["TdsPer"].ToString()) / 100;

                    }
                    else
                    { tdsamt = 0; }

                    // Minutes become "hours.minutes" text, not decimal hours. For example, 135
                    // minutes gives "2.15", and 5 minutes gives "0.5" because the remainder is not
                    // padded.
                    int mins = ((int)mintuesworked % 60);
                    string mintues = ((int)mintuesworked / 60) + "." + mins;
                    string primNum = NetSalary.ToString();
                    Int64 num = Convert.ToInt64(Convert.ToDouble(primNum));
                    string numInWords = NUmtoWord(Convert.ToInt32(Convert.ToDouble(primNum)));
                    if (Pfamt > 1800)
                    {
                        Pfamt = 1800;
                    }
                    string otmintues = "";
                    try
                    {
                        // Stored in OTHours as "hours worked,overtime minutes" by the UPDATE after
                        // the insert.
                        otmintues = hoursworked.ToString() + "," + mintuesworked.ToString();
                    }

                    catch (Exception ex)
                    {
                        otmintues = "0";
                    }
                    // Net pay is recomputed after tax and re-expressed in words. Convert.ToInt32
                    // requires the net to fit in an int.
                    tdsdeduction = tdsdeduction + tdsamt;
                    Deduction = Deduction + tdsdeduction;
                    NetSalary = Math.Round(Earning - Deduction, 0);
                    numInWords = NUmtoWord(Convert.ToInt32(NetSalary));
                    // Writes the employee's row. The tax total is passed in two argument
                    // positions, and the overtime rate is passed scaled back up by 60.
                    TelreVo.BusinessObject.InsertTran_PaidSalaryDetailMobile(EmplId, monthnos, yearnos, totaldays, present, absent, Weekoff, Holiday, Leave, Total, Add1, Add2, Add3, Add4, Add5, add6, add7, add8, add9, add10, Earning1, Earning2, Earning3, Earning4, Earning5, Earning6, Earning7, Earning8, Earning9, Earning10, Sub1, Sub2, Sub3, Sub4, Sub5, Deduct1, Deduct2, Deduct3, Deduct4, Deduct5, Fded1, Fded2, Fded3, Fded4, Fded5, pfdeduction, epfcontribution, epfdeduction, esideduction, tdsdeduction, tdsper, tdsdeduction, mintues, ot * otrateperhour * new decimal(60), otamount, Earning, Deduction, NetSalary, numInWords, constr);
                    // Patches the row just inserted, matched on employee, month and year, with the
                    // overtime text and loan name. Quotes in the loan name are doubled so it stays
                    // inside the SQL literal.
                    Database.ExecuteText(constr, "Update Tran_PaidSalaryDetail Set OTHours='" + otmintues + "' ,Loanname='" + employeename.Replace("'", "''") + "' Where Empid=" + EmplId + " And monthno=" + monthnos + " And yearno=" + yearnos + "");
                    employeename = "";
                    try
                    {
                        // Marks the month's loan instalments paid, so the amounts already deducted
                        // are recorded as settled.
                        if (dtloan.Rows.Count > 0)
                        { Database.ExecuteText(constr, "update   Loan_Transaction Set IsPaid='1'  Where Empid=" + dtempsalary.Rows[ii]["empid"].ToString() + " And Month(On_Date)=" + month + " And year(On_Date)=" + Year + ""); }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                }
                catch (Exception ex)
                {
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Served as a GET script method. The table is returned as XML text in the Json variable. When
    /// username matches a Mst_User login, the method recomputes the month's payroll for all active
    /// employees and returns rows limited to the user's branches and departments. Otherwise
    /// username is treated as an employee code, and that employee's stored row is returned without
    /// recomputation. An unparsable Date1 is ignored at the first parse but throws at the later
    /// DateTime.Parse calls.
    /// </summary>
    [WebMethod]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json, UseHttpGet = true)]
    public string MonthlySalary(string loginname, string username, string Date1)
    {
        string Json = "";
        string depname = "";
        System.Data.DataTable dt = null;
        DateTime dfrom;
        try
        {
            dfrom = DateTime.Parse(Date1);
        }
        catch (Exception ex)
        {
        }
        string constr = "";
        // One fixed login value selects the default connection. Every other login resolves its own
        // connection by name.
        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }
        // Quotes in the username are doubled so it stays inside the SQL literal. A null username
        // becomes an empty string.
        System.Data.DataTable dtpers = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");

        if (dtpers.Rows.Count > 0)
        {

            string branchid = "";
            // Branch_per is pasted into IN (...), so it must hold a comma-separated list of ids. A
            // blank value becomes "0".
            if (dtpers.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchid = dtpers.Rows[0]["Branch_per"].ToString().Trim();
                if (branchid.Length == 0)
                    branchid = "0";
            }
            else
            {
                branchid = "0";
            }

            if (dtpers.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                depname = dtpers.Rows[0]["Department_per"].ToString().Trim();
                if (depname.Length == 0)
                    depname = "0";
            }
            else
            {
                depname = "0";
            }
            // Regenerates the month for every active employee, not just the caller's scope, before
            // the read below.
            ProcessSalary(constr, DateTime.Parse(Date1).Month.ToString(), DateTime.Parse(Date1).Year.ToString());
            // Status packs week-offs, holidays and paid leave as "WO,HLD,Leave", and NetPay is
            // aliased HoursWorks. These column names match MonthlyPresent, so the client reads one
            // table shape.
            dt = Database.ExecuteTextDataTable(constr, "  SELECT empcode,a.empname,[Present] as Present,[Absent] as Absent, ''+CONVERT(varchar(10),[WeeklyOff])+','+CONVERT(varchar(10),[Holidays])  +','+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid        and [MonthNo] = " + DateTime.Parse(Date1).Month.ToString() + " And [YearNo] = " + DateTime.Parse(Date1).Year.ToString() + "  and  a.Branchid in (" + branchid + ")   and  a.Deptid in (" + depname + ") order by a.empcode");
        }
        else
        {
            // The employee view formats Status with labels ("WO-x HLD-y Leave-z") instead of the
            // bare comma list.
            dt = Database.ExecuteTextDataTable(constr, " SELECT empcode,a.empname,[Present] as Present,[Absent] as Absent, 'WO-'+CONVERT(varchar(10),[WeeklyOff])+' HLD-'+CONVERT(varchar(10),[Holidays]) +' Leave-'+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid      and [MonthNo] = " + DateTime.Parse(Date1).Month.ToString() + " And [YearNo] = " + DateTime.Parse(Date1).Year.ToString() + "  and  empcode='" + (username ?? "").Replace("'", "''") + "'");
        }
        // WriteXml uses the table name as the element that wraps each row in the output.
        dt.TableName = "norlelix";
        dt.TableName = "norlelix";

        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            Json = writer.ToString();
        }
        return Json;
    }

    /// <summary>
    /// Returns one month's attendance totals as XML text. A listed user gets a grouped summary for
    /// their branches and departments. Any other username is passed to MonthlyAttendanceForEmployee
    /// with the normalized date. Date1 is split on '/' as day/month/year, so input without three
    /// parts throws.
    /// </summary>
    [WebMethod]
    [ScriptMethod(ResponseFormat = ResponseFormat.Json, UseHttpGet = true)]
    public string MonthlyPresent(string loginname, string username, string Date1)
    {
        string Json = "";
        string depname = "";
        System.Data.DataTable dt = null;
        string[] fdate = null;

        fdate = Date1.Split('/');
        // The fixed offsets used below (0, 3, 6) require the day and month parts to come out two
        // characters long.
        Date1 = sReplicate(fdate[0].ToString(), 2) + "/" + sReplicate(fdate[1].ToString(), 2) + "/" + fdate[2].ToString();
        string constr = "";
        if (loginname == "5550100100")
        {
            constr = setcon();
        }
        else
        {
            constr = setcon_Multiuser(loginname.Trim());
        }
        System.Data.DataTable dtpers = Database.ExecuteTextDataTable(constr, "Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");

        if (dtpers.Rows.Count > 0)
        {

            string branchid = "";
            if (dtpers.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branchid = dtpers.Rows[0]["Branch_per"].ToString().Trim();
                if (branchid.Length == 0)
                    branchid = "0";
            }
            else
            {
                branchid = "0";
            }

            if (dtpers.Rows[0]["Department_per"].ToString().Trim() != "")
            {
                depname = dtpers.Rows[0]["Department_per"].ToString().Trim();
                if (depname.Length == 0)
                    depname = "0";
            }
            else
            {
                depname = "0";
            }
            string datefrom = Date1;
            // Swaps day and month into month/day/year. For example, "05/03/<year>" becomes
            // "03/05/<year>", so the month read from position 0 is 3 and the year from position 6.
            datefrom = datefrom.Substring(3, 2) + "/" + datefrom.Substring(0, 2) + "/" + datefrom.Substring(6, 4);

            // Groups attendance by employee code. In1 and Out1 carry present and absent days.
            // Status packs leave-weekoff-holiday, and HoursWorks is the paid-day total. Only
            // active employees in the permitted branches and departments are included.
            dt = Database.ExecuteTextDataTable(constr, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + int.Parse(datefrom.Substring(6, 4)) + " and MONTH(dateoffice)=" + int.Parse(datefrom.Substring(0, 2)) + " and  e.Branchid in(" + branchid + ")   and  e.Deptid in(" + depname + ") And e.Active=1  group by  EmpCode  ");
        }
        else
        {
            // This path takes the padded day/month/year string rather than the swapped form.
            dt = MonthlyAttendanceForEmployee(loginname, username, Date1);
        }
        dt.TableName = "norlelix";
        dt.TableName = "norlelix";

        using (TextWriter writer = new StringWriter())
        {
            dt.WriteXml(writer);
            Json = writer.ToString();
        }
        return Json;
    }
    
}
