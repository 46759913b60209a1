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



    private void ProcessSalary(string constr, string Monthino, string yearNo)
    {

        string ConDate = "";
        try
        {

            try
            {
                Database.ExecuteText(constr, "alter  table  MSt_employee Add TourAmt varchar(10)  ");
                Database.ExecuteText(constr, "update  MSt_employee set  TourAmt=0 ");

            }
            catch (Exception ex)
            { }



            string Dt1 = "", Dt2 = "";
            try
            {
                Dt1 = Monthino;
                Dt2 = yearNo;
                ConDate = yearNo + "-" + Monthino + "-" + "01";

            }
            catch (Exception ex)
            {
                Dt1 = DateTime.Now.Month.ToString();
                Dt2 = DateTime.Now.Year.ToString();
            }


            Database.ExecuteText(constr, "Delete  from [Tran_PaidSalaryDetail] Where   Monthno=" + Convert.ToInt32(Dt1) + " ANd YEarno=" + Convert.ToInt32(Dt2) + "");
            DataTable dTTT = Database.ExecuteTextDataTable(constr, "" +
            " select b.*,c.shiftduration ,a.TourAmt  from Mst_Employee a,dbo.Mst_SalaryDetail b,Mst_Shift C  where a.active=1 and a.EmpId=b.Empid and a.shiftid=c.shiftid   order by a.empcode   ");
            for (int IJK = 0; IJK < dTTT.Rows.Count; IJK++)
            {
                try
                {
                DataTable SDSDSD2 = null;
                DataTable SDSDSD3 = null;

                SDSDSD2 = Database.ExecuteTextDataTable(constr, " select isnull(sum(HoursWorked),0) as HoursWorked,isnull(sum(otduration),0) as OTMintus,isnull(sum(Presentvalue),0) as Present,isnull(sum(absentvalue),0) as Absent, isnull(sum(Wo_Value),0) as Weekoff,isnull(sum(Holiday_Value),0) as Holiday,isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where empid =" + decimal.Parse(dTTT.Rows[IJK]["empid"].ToString()) + "  and  month(dateoffice)=" + Monthino + "  and   Year(dateoffice)=" + yearNo + "   ");
                SDSDSD3 = Database.ExecuteTextDataTable(constr, " select isnull(sum(LeaveAmount),0) as Leave      from Tran_Attendance where  LeaveCOde= 'TR' and  empid =" + decimal.Parse(dTTT.Rows[IJK]["empid"].ToString()) + " and month(dateoffice)=" + Convert.ToInt32(Dt1) + " and year(dateoffice) =" + Convert.ToInt32(Dt2) + "  ");
                if (SDSDSD2.Rows.Count > 0)
                {

                    DataTable LoanDt = Database.ExecuteTextDataTable(constr, "Select TranID,COnvert(char(10),t.On_Date,101) as Date,t.Amount ,t.LoanId ,l.loan_Name,l.loan_type from Loan_Transaction t ,mst_loan l Where l.loanid=t.loanId ANd  t.Empid=" + dTTT.Rows[IJK]["empid"].ToString().Trim() + " And Month(t.On_Date)=" + Dt1 + "  And year(t.On_Date)=" + Dt2 + " ");

                    int UseMonthNo = 0;
                    int Useyear = 0;
                    int NoOfDays = 0;

                    string LoanGrid = "";


                    decimal Empid, presenty, often, Rest, Holiday, Leave, TotalPresent, Shift1, Shift2, Shift3, Shift4, Shift5, Shift6, Shift7, Shift8, Shift9, Shift10, OTMintus, Fshift1, Fshift2, Fshift3, Fshift4, Fshift5, FDed1, FDed2, FDed3, FDed4, FDed5, pf, esi, OtAmount, GrossPay, Deduction, NetPay, Epf, HoursWorked;
                    OtAmount = 0;
                    Deduction = 0;
                    decimal TourAmt = 0;
                    decimal ConvenceAmt = 0;
                    try
                    {

                        DateTime lastMonth = new DateTime(int.Parse(Dt2), int.Parse(Dt1), 1).AddMonths(-1);
                        DataTable dtconvence = Database.ExecuteTextDataTable(constr, "select  sum(amount) as total   from mst_convence_Register   where  isImage =1   and     Empid=" + dTTT.Rows[IJK]["empid"].ToString().Trim() + " And Month(Convincedate)=" + lastMonth.Month + "  And year(Convincedate)=" + lastMonth.Year + " ");
                        if (dtconvence.Rows.Count > 0)
                        {
                            ConvenceAmt = decimal.Parse(dtconvence.Rows[0]["total"].ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        ConvenceAmt = 0;
                    }

                    UseMonthNo = Convert.ToInt32(Dt1);
                    Useyear = Convert.ToInt32(Dt2);

                    NoOfDays = System.DateTime.DaysInMonth(Useyear, UseMonthNo);

                    Empid = decimal.Parse(dTTT.Rows[IJK]["empid"].ToString());

                    try
                    {

                        TourAmt = decimal.Parse(dTTT.Rows[IJK]["TourAmt"].ToString()) * decimal.Parse(SDSDSD3.Rows[0]["Leave"].ToString());
                        TourAmt = TourAmt + ConvenceAmt;

                    }
                    catch (Exception ex)
                    {


                    }

                    try
                    {
                        presenty = decimal.Parse(SDSDSD2.Rows[0]["present"].ToString());
                    }
                    catch (Exception ex)
                    {
                        presenty = 0;
                    }


                    try
                    {
                        often = decimal.Parse(SDSDSD2.Rows[0]["Absent"].ToString());
                    }
                    catch (Exception ex)
                    {
                        often = 0;
                    }


                    try
                    {
                        Rest = decimal.Parse(SDSDSD2.Rows[0]["WeekOff"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Rest = 0;
                    }

                    try
                    {
                        Holiday = decimal.Parse(SDSDSD2.Rows[0]["Holiday"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Holiday = 0;
                    }



                    try
                    {
                        HoursWorked = decimal.Parse(SDSDSD2.Rows[0]["HoursWorked"].ToString());
                    }
                    catch (Exception ex)
                    {
                        HoursWorked = 0;
                    }
                    try
                    {
                        OTMintus = decimal.Parse(SDSDSD2.Rows[0]["otmintus"].ToString());
                    }
                    catch (Exception ex)
                    {
                        OTMintus = 0;
                    }



                    try
                    {
                        Leave = decimal.Parse(SDSDSD2.Rows[0]["Leave"].ToString());
                    }
                    catch (Exception ex)
                    {
                        Leave = 0;
                    }



                    TotalPresent = presenty + Rest + Holiday + Leave;

                    Shift1 = decimal.Parse(dTTT.Rows[IJK]["Addition1"].ToString());
                    Shift2 = decimal.Parse(dTTT.Rows[IJK]["Addition2"].ToString());
                    Shift3 = decimal.Parse(dTTT.Rows[IJK]["Addition3"].ToString());
                    Shift4 = decimal.Parse(dTTT.Rows[IJK]["Addition4"].ToString());
                    Shift5 = decimal.Parse(dTTT.Rows[IJK]["Addition5"].ToString());
                    Shift6 = decimal.Parse(dTTT.Rows[IJK]["Addition6"].ToString());
                    Shift7 = decimal.Parse(dTTT.Rows[IJK]["Addition7"].ToString());
                    Shift8 = decimal.Parse(dTTT.Rows[IJK]["Addition8"].ToString());
                    Shift9 = decimal.Parse(dTTT.Rows[IJK]["Addition9"].ToString());
                    Shift10 = decimal.Parse(dTTT.Rows[IJK]["Addition10"].ToString());

                    if (TourAmt > 0)
                    {
                        Shift10 = TourAmt;
                    }

                    Fshift1 = decimal.Parse(dTTT.Rows[IJK]["sub1"].ToString());
                    Fshift2 = decimal.Parse(dTTT.Rows[IJK]["sub2"].ToString());
                    Fshift3 = decimal.Parse(dTTT.Rows[IJK]["sub3"].ToString());
                    Fshift4 = decimal.Parse(dTTT.Rows[IJK]["sub4"].ToString());
                    Fshift5 = decimal.Parse(dTTT.Rows[IJK]["sub5"].ToString());

                    FDed1 = decimal.Parse(dTTT.Rows[IJK]["FDed1"].ToString());
                    FDed2 = decimal.Parse(dTTT.Rows[IJK]["FDed2"].ToString());
                    FDed3 = decimal.Parse(dTTT.Rows[IJK]["FDed3"].ToString());
                    FDed4 = decimal.Parse(dTTT.Rows[IJK]["FDed4"].ToString());

                    if (LoanDt.Rows.Count > 0)
                    {
                        FDed5 = 0;
                        foreach (DataRow loanrow in LoanDt.Rows)
                        { FDed5 = FDed5 + decimal.Parse(loanrow["Amount"].ToString()); }
                        int LoanTrcTypoe = int.Parse(LoanDt.Rows[0]["loan_type"].ToString());
                        LoanGrid = LoanDt.Rows[0]["loan_Name"].ToString();
                    }
                    else
                    { FDed5 = decimal.Parse(dTTT.Rows[IJK]["FDed5"].ToString()); }

                    pf = decimal.Parse(dTTT.Rows[IJK]["pf"].ToString());

                    Epf = decimal.Parse(dTTT.Rows[IJK]["Epf"].ToString());


                    esi = decimal.Parse(dTTT.Rows[IJK]["esi"].ToString());
                    decimal ShiftDurationHrs = decimal.Parse(dTTT.Rows[IJK]["Shiftduration"].ToString());


                    decimal Payable1 = 0, Payable2 = 0, Payable3 = 0, Payable4 = 0, Payable5 = 0, Payable6 = 0, Payable7 = 0, Payable8 = 0, Payable9 = 0, Payable10 = 0;


                    decimal FPayable1 = 0, FPayable2 = 0, FPayable3 = 0, FPayable4 = 0, FPayable5 = 0;







                    if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "1")
                    {

                        TotalPresent = TotalPresent - (Rest + Leave);



                        Rest = 0;
                        Holiday = 0;
                        Leave = 0;

                        TotalPresent = TotalPresent - Holiday;
                        often = NoOfDays - (presenty + Holiday + Leave);

                        Payable1 = ((Shift1 * TotalPresent));
                        Payable2 = Shift2 * TotalPresent;
                        Payable3 = Shift3 * TotalPresent;
                        Payable4 = Shift4 * TotalPresent;
                        Payable5 = Shift5 * TotalPresent;

                        Payable6 = Shift6 * TotalPresent;
                        Payable7 = Shift7 * TotalPresent;
                        Payable8 = Shift8 * TotalPresent;
                        Payable9 = Shift9 * TotalPresent;


                        if (TourAmt > 0)
                        { Payable10 = TourAmt; }
                        else
                        { Payable10 = Shift10 * TotalPresent; }


                        FPayable1 = Fshift1 * TotalPresent;
                        FPayable2 = Fshift2 * TotalPresent;
                        FPayable3 = Fshift3 * TotalPresent;
                        FPayable4 = Fshift4 * TotalPresent;
                        FPayable5 = Fshift5 * TotalPresent;
                    }


                    else if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "2")
                    {

                        Payable1 = Shift1 / NoOfDays * TotalPresent;
                        Payable2 = Shift2 / NoOfDays * TotalPresent;
                        Payable3 = Shift3 / NoOfDays * TotalPresent;
                        Payable4 = Shift4 / NoOfDays * TotalPresent;
                        Payable5 = Shift5 / NoOfDays * TotalPresent;

                        Payable6 = Shift6 / NoOfDays * TotalPresent;
                        Payable7 = Shift7 / NoOfDays * TotalPresent;
                        Payable8 = Shift8;
                        Payable9 = Shift9;
                        Payable10 = Shift10;

                        FPayable1 = Fshift1 / NoOfDays * TotalPresent;
                        FPayable2 = Fshift2 / NoOfDays * TotalPresent;
                        FPayable3 = Fshift3 / NoOfDays * TotalPresent;
                        FPayable4 = Fshift4 / NoOfDays * TotalPresent;
                        FPayable5 = Fshift5 / NoOfDays * TotalPresent;
                    }

                    // Hours
                    else if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "3")
                    {

                        Payable1 = (Shift1 / 60) * HoursWorked;
                        Payable2 = (Shift2 / 60) * HoursWorked;
                        Payable3 = (Shift3 / 60) * HoursWorked;
                        Payable4 = (Shift4 / 60) * HoursWorked;
                        Payable5 = (Shift5 / 60) * HoursWorked;

                        Payable6 = (Shift6 / 60) * HoursWorked;
                        Payable7 = (Shift7 / 60) * HoursWorked;
                        Payable8 = Shift8;
                        Payable9 = Shift9;

                        Payable10 = Shift10;


                        FPayable1 = Fshift1 / NoOfDays * TotalPresent;
                        FPayable2 = Fshift2 / NoOfDays * TotalPresent;
                        FPayable3 = Fshift3 / NoOfDays * TotalPresent;
                        FPayable4 = Fshift4 / NoOfDays * TotalPresent;
                        FPayable5 = Fshift5 / NoOfDays * TotalPresent;

                    }


                    decimal EarningEsi = 0, Earningpf = 0;
                    decimal PfAmount = 0, PfEmployer = 0, OtHourRate = 0;

                    if (dTTT.Rows[IJK]["IsEsi1"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable1; }
                    if (dTTT.Rows[IJK]["IsEsi2"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable2; }
                    if (dTTT.Rows[IJK]["IsEsi3"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable3; }
                    if (dTTT.Rows[IJK]["IsEsi4"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable4; }
                    if (dTTT.Rows[IJK]["IsEsi5"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable5; }

                    if (dTTT.Rows[IJK]["IsEsi6"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable6; }
                    if (dTTT.Rows[IJK]["IsEsi7"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable7; }
                    if (dTTT.Rows[IJK]["IsEsi8"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable8; }
                    if (dTTT.Rows[IJK]["IsEsi9"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable9; }
                    if (dTTT.Rows[IJK]["IsEsi10"].ToString() == "True")
                    { EarningEsi = EarningEsi + Payable10; }




                    if (dTTT.Rows[IJK]["IsPf1"].ToString() == "True")
                    { Earningpf = Earningpf + Payable1; }
                    if (dTTT.Rows[IJK]["IsPf2"].ToString() == "True")
                    { Earningpf = Earningpf + Payable2; }
                    if (dTTT.Rows[IJK]["IsPf3"].ToString() == "True")
                    { Earningpf = Earningpf + Payable3; }
                    if (dTTT.Rows[IJK]["IsPf4"].ToString() == "True")
                    { Earningpf = Earningpf + Payable4; }
                    if (dTTT.Rows[IJK]["IsPf5"].ToString() == "True")
                    { Earningpf = Earningpf + Payable5; }

                    if (dTTT.Rows[IJK]["IsPf6"].ToString() == "True")
                    { Earningpf = Earningpf + Payable6; }
                    if (dTTT.Rows[IJK]["IsPf7"].ToString() == "True")
                    { Earningpf = Earningpf + Payable7; }
                    if (dTTT.Rows[IJK]["IsPf8"].ToString() == "True")
                    { Earningpf = Earningpf + Payable8; }
                    if (dTTT.Rows[IJK]["IsPf9"].ToString() == "True")
                    { Earningpf = Earningpf + Payable9; }
                    if (dTTT.Rows[IJK]["IsPf10"].ToString() == "True")
                    { Earningpf = Earningpf + Payable10; }

                    try
                    {
                        if (bool.Parse(dTTT.Rows[IJK]["IsPfamount"].ToString()))
                        {
                            Earningpf = decimal.Parse(dTTT.Rows[IJK]["PfAmount"].ToString());
                        }
                    }
                    catch { }


                    decimal OTAdd = 0;

                    if (dTTT.Rows[IJK]["IsOt1"].ToString() == "True")
                    { OTAdd = OTAdd + Shift1; }

                    if (dTTT.Rows[IJK]["IsOt2"].ToString() == "True")
                    { OTAdd = OTAdd + Shift2; }

                    if (dTTT.Rows[IJK]["IsOt3"].ToString() == "True")
                    { OTAdd = OTAdd + Shift3; }

                    if (dTTT.Rows[IJK]["IsOt4"].ToString() == "True")
                    { OTAdd = OTAdd + Shift4; }

                    if (dTTT.Rows[IJK]["IsOt5"].ToString() == "True")
                    { OTAdd = OTAdd + Shift5; }

                    if (dTTT.Rows[IJK]["IsOt6"].ToString() == "True")
                    { OTAdd = OTAdd + Shift6; }

                    if (dTTT.Rows[IJK]["IsOt7"].ToString() == "True")
                    { OTAdd = OTAdd + Shift7; }

                    if (dTTT.Rows[IJK]["IsOt8"].ToString() == "True")
                    { OTAdd = OTAdd + Shift8; }

                    if (dTTT.Rows[IJK]["IsOt9"].ToString() == "True")
                    { OTAdd = OTAdd + Shift9; }

                    if (dTTT.Rows[IJK]["IsOt10"].ToString() == "True")
                    { OTAdd = OTAdd + Shift10; }



                    decimal OtPayableRate = decimal.Parse(dTTT.Rows[IJK]["OtRate"].ToString());






                    if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "1") // * All Are Pay On Date Method
                    {

                        System.DateTime oldestDateInApril = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(oldestDateInApril.Year, oldestDateInApril.Month);


                        PfAmount = ((Earningpf * decimal.Parse(dTTT.Rows[IJK]["Pf"].ToString())) / 100);
                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(dTTT.Rows[IJK]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;


                        OtHourRate = OTAdd / ShiftDurationHrs / 60;

                        string Strnoo = esi.ToString(CultureInfo.InvariantCulture);

                        string[] arryesI;
                        arryesI = Strnoo.Split('.');
                        int esivalue = int.Parse(arryesI[0]);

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

                    // Normal
                    if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "2")
                    {

                        System.DateTime oldestDateInApril = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(oldestDateInApril.Year, oldestDateInApril.Month);

                        PfAmount = ((Earningpf * decimal.Parse(dTTT.Rows[IJK]["Pf"].ToString())) / 100);


                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(dTTT.Rows[IJK]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;

                        OtHourRate = OTAdd / NoOfDays / ShiftDurationHrs / 60;


                        string Strnoo = esi.ToString(CultureInfo.InvariantCulture);

                        string[] arryesI;
                        arryesI = Strnoo.Split('.');
                        int esivalue = int.Parse(arryesI[0]);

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
                    else if (dTTT.Rows[IJK]["IsDayRate"].ToString().Trim() == "3")
                    {

                        System.DateTime oldestDateInApril = System.DateTime.Parse(ConDate);
                        int NoMOnthDays = System.DateTime.DaysInMonth(oldestDateInApril.Year, oldestDateInApril.Month);


                        PfAmount = ((Earningpf * decimal.Parse(dTTT.Rows[IJK]["Pf"].ToString())) / 100) / NoMOnthDays * TotalPresent;
                        pf = (Earningpf * Epf) / 100;
                        esi = (EarningEsi * decimal.Parse(dTTT.Rows[IJK]["esi"].ToString())) / 100;
                        PfEmployer = (Earningpf * Epf) / 100;

                        OtHourRate = OTAdd / 60;

                        string Strnoo = esi.ToString(CultureInfo.InvariantCulture);

                        string[] arryesI;
                        arryesI = Strnoo.Split('.');
                        int esivalue = int.Parse(arryesI[0]);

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





                    if (dTTT.Rows[IJK]["IsOverTime"].ToString() == "False")
                    {
                        OtAmount = 0;
                        OTMintus = 0;
                    }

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


                    decimal TdsOnMOnth = 0, Setpper = 0, TdsAmt = 0;
                    if (NetPay >= decimal.Parse(dTTT.Rows[IJK]["tdsamt"].ToString()) / 12)
                    {
                        TdsOnMOnth = decimal.Parse(dTTT.Rows[IJK]["tdsamt"].ToString());
                        Setpper = decimal.Parse(dTTT.Rows[IJK]["TdsPer"].ToString());
                        TdsAmt = (NetPay * decimal.Parse(dTTT.Rows[IJK]["TdsPer"].ToString())) / 100;


                    }
                    else
                    {
                        TdsAmt = 0;
                    }
                    int N1 = (int)OTMintus % 60;

                    string oTminuts = (((int)OTMintus) / 60) + "." + N1;

                    string strAnwar = NetPay.ToString();

                    Int64 ss = Convert.ToInt64(Convert.ToDouble(strAnwar));
                    string ssL = NUmtoWord(Convert.ToInt32(Convert.ToDouble(strAnwar)));

                    string OtHoursText = "";
                    try
                    {
                        OtHoursText = HoursWorked.ToString() + "," + OTMintus.ToString();
                    }
                    catch (Exception ex)
                    {
                        OtHoursText = "0";
                    }
                    TdsOnMOnth = TdsOnMOnth + TdsAmt;
                    Deduction = Deduction + TdsOnMOnth;
                    NetPay = Math.Round(GrossPay - Deduction);
                    ssL = NUmtoWord(Convert.ToInt32(NetPay));


                    TelreVo.BusinessObject.InsertTran_PaidSalaryDetailMobile(Empid, UseMonthNo, Useyear, NoOfDays, presenty, often, Rest, Holiday, Leave, TotalPresent, Shift1, Shift2, Shift3, Shift4, Shift5, Shift6, Shift7, Shift8, Shift9, Shift10, Payable1, Payable2, Payable3, Payable4, Payable5, Payable6, Payable7, Payable8, Payable9, Payable10, Fshift1, Fshift2, Fshift3, Fshift4, Fshift5, FPayable1, FPayable2, FPayable3, FPayable4, FPayable5, FDed1, FDed2, FDed3, FDed4, FDed5, PfAmount, pf, PfEmployer, esi, TdsOnMOnth, Setpper, TdsOnMOnth, oTminuts, OtHourRate * OtPayableRate * 60, OtAmount, GrossPay, Deduction, NetPay, ssL, constr);
                    Database.ExecuteText(constr, "Update Tran_PaidSalaryDetail Set OTHours='" + OtHoursText + "' ,Loanname='" + LoanGrid.Replace("'", "''") + "' Where Empid=" + Empid + " And monthno=" + UseMonthNo + " And yearno=" + Useyear + "");
                    LoanGrid = "";
                    if (LoanDt.Rows.Count > 0)
                        try
                        {
                            Database.ExecuteText(constr, "update   Loan_Transaction Set IsPaid='1'  Where Empid=" + dTTT.Rows[IJK]["empid"].ToString() + " And Month(On_Date)=" + Dt1 + " And Year(On_Date)=" + Dt2 + "");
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



    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlySalary(string loginname, string username, string Date1)
    {
        string JSONString1 = "";


        string branch = "";
        string Depart = "";

        DataTable dtatatble = null;

        string[] getdate = null;
        getdate = Date1.Split('/');


        Date1 = sReplicate(getdate[2].ToString(), 2) + "-" + sReplicate(getdate[0].ToString(), 2) + "-" + getdate[1].ToString();

        try { DateTime TTT = DateTime.Parse(Date1); } catch (Exception ex) { Date1 = sReplicate(getdate[2].ToString(), 2) + "-" + sReplicate(getdate[1].ToString(), 2) + "-" + getdate[0].ToString(); }


        string SelectDatabase = "";
        if (loginname == "5550100100")
        {
            SelectDatabase = setcon();
        }
        else
        {
            SelectDatabase = setcon_Multiuser(loginname.Trim());
        }

        DataTable dTTT = Database.ExecuteTextDataTable(SelectDatabase, " Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");
        if (dTTT.Rows.Count > 0)
        {
            if (dTTT.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branch = dTTT.Rows[0]["Branch_per"].ToString().Trim();

                if (branch.Length == 0)
                {
                    branch = "0";
                }
            }
            else
            {
                branch = "0";
            }


            if (dTTT.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Depart = dTTT.Rows[0]["Department_per"].ToString().Trim();
                if (Depart.Length == 0)
                {
                    Depart = "0";
                }
            }
            else
            {
                Depart = "0";
            }


            ProcessSalary(SelectDatabase, DateTime.Parse(Date1).Month.ToString(), DateTime.Parse(Date1).Year.ToString());
            dtatatble = Database.ExecuteTextDataTable(SelectDatabase, "" +
            "  SELECT empcode,a.empname,[Present] as In1,[Absent] as Out1, ''+CONVERT(varchar(10),[WeeklyOff])+','+CONVERT(varchar(10),[Holidays])  +','+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid        and [MonthNo] = " + DateTime.Parse(Date1).Month + " And [YearNo] = " + DateTime.Parse(Date1).Year + "  and  a.Branchid in (" + branch + ")   and  a.Deptid in (" + Depart + ") order by a.empcode");
        }
        else
        {
            long EmpCodeNo;
            ProcessSalary(SelectDatabase, DateTime.Parse(Date1).Month.ToString(), DateTime.Parse(Date1).Year.ToString());
            dtatatble = Database.ExecuteTextDataTable(SelectDatabase, "" +
            " SELECT empcode,a.empname,[Present] as In1,[Absent] as Out1, 'WO-'+CONVERT(varchar(10),[WeeklyOff])+' HLD-'+CONVERT(varchar(10),[Holidays]) +' Leave-'+CONVERT(varchar(10),[PaidLeave]) as Status ,[NetPay]  as HoursWorks   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid      and [MonthNo] = " + DateTime.Parse(Date1).Month + " And [YearNo] = " + DateTime.Parse(Date1).Year + "  and  empcode=" + (long.TryParse(username, out EmpCodeNo) ? EmpCodeNo.ToString() : "NULL") + " ");
        }



        dtatatble.TableName = "norlelix";
        dtatatble.TableName = "norlelix";


        using (System.IO.TextWriter XW = new System.IO.StringWriter())
        {
            dtatatble.WriteXml(XW);
            JSONString1 = XW.ToString();
        }

        return JSONString1;

    }




    [WebMethod]
    [System.Web.Script.Services.ScriptMethod(UseHttpGet = true, ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
    public string MonthlyPresent(string loginname, string username, string Date1)
    {
        string JSONString1 = "";


        string branch = "";
        string Depart = "";

        DataTable dtatatble = null;


        string[] getdate = null;
        getdate = Date1.Split('/');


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

        DataTable dTTT = Database.ExecuteTextDataTable(SelectDatabase, " Select Branch_per,Department_per,Company_per from Mst_User Where user_Login_Id='" + (username ?? "").Replace("'", "''") + "'");
        if (dTTT.Rows.Count > 0)
        {
            if (dTTT.Rows[0]["Branch_per"].ToString().Trim() != "")
            {
                branch = dTTT.Rows[0]["Branch_per"].ToString().Trim();

                if (branch.Length == 0)
                {
                    branch = "0";
                }
            }
            else
            {
                branch = "0";
            }


            if (dTTT.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Depart = dTTT.Rows[0]["Department_per"].ToString().Trim();
                if (Depart.Length == 0)
                {
                    Depart = "0";
                }
            }
            else
            {
                Depart = "0";
            }
            string NewDate1 = Date1;
            NewDate1 = NewDate1.Substring(3, 2) + "/" + NewDate1.Substring(0, 2) + "/" + NewDate1.Substring(6, 4);
            int PresentYearNo = int.Parse(NewDate1.Substring(6, 4), CultureInfo.InvariantCulture);
            int PresentMonthNo = int.Parse(NewDate1.Substring(0, 2), CultureInfo.InvariantCulture);
            dtatatble = Database.ExecuteTextDataTable(SelectDatabase, "Select e.EmpCode,(Select   Empname  from mst_employee  Where Empcode=e.empcode ) as EmployeeName ,ROUND(sum(PRESENTVALUE),1) as In1,ROUND(SUM(absentvalue),1) as Out1,convert(varchar,sum(LEAVEVALUE))+'-'+convert(varchar,SUm(WO_VALUE))+'-'+convert(varchar,sum(Holiday_value)) as Status ,sum(LEAVEVALUE)+SUm(WO_VALUE)+sum(PRESENTVALUE)+sum(Holiday_value) as HoursWorks from Tran_Attendance t,Mst_Employee e,mst_department d Where t.EmpId=e.Empid and e.deptid=d.deptid and year(DateOFFICE)=" + PresentYearNo + " and MONTH(dateoffice)=" + PresentMonthNo + " and  e.Branchid in(" + branch + ")   and  e.Deptid in(" + Depart + ") And e.Active=1  group by  EmpCode  ");
        }
        else
        {

            dtatatble = MonthlyAttendanceForEmployee(loginname, username,Date1); 
            
        }



        dtatatble.TableName = "norlelix";
        dtatatble.TableName = "norlelix";


        using (System.IO.TextWriter XW = new System.IO.StringWriter())
        {
            dtatatble.WriteXml(XW);
            JSONString1 = XW.ToString();
        }

        return JSONString1;

    }







}
