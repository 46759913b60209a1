using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Reporting.WebForms;
using System.Web.Profile;
using System.Data;
using Aspose.Excel;
using System.Drawing;
using iTextSharp.text.html.simpleparser ;
using System.IO;
using System.Web.SessionState;
using TelreVo;
using BusinessObject = TelreVo.BusinessObject;

public partial class ReportViewer_Chinese : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                ReportViewer13.Attributes.Add("class", "container-fluid");

            }
            else
            {
                ReportViewer13.Attributes.Add("class", "container");

            }
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            if (Session["ReportName"] == "Department")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_DepartmentPrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource ReportDataSource = new ReportDataSource("DepartmentReport", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DepartmentReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(ReportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();

            }


            if (Session["ReportName"] == "Desgnation")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_DesignationPrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("DesigReport", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DesigReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Branch")
            {
                string branchid = Convert.ToString(Session["Branch_per"]);
                if (branchid.Length <= 0)
                    branchid = "0";
                string SQL = " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + branchid + ") Order by [Branch_Name]  ";
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetBranch", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportBranch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Grade")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_GradePrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetGrade", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "EmploymentType")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetEmploymentType", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportEmploymentType.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "ShiftDetail")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_ShiftPrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetShiftDetails", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Company")
            {

                string companyid = "";
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyid = Session["Company_per"].ToString();
                }
                else
                {
                    companyid = "0";
                }
                string SQL = " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + companyid + ")  Order by [CompanyName] ";

                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("CompanyReportDataset", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Holiday")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_HolidayPrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetHoliDays", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "LeaveType")
            {
                DataTable ds = TelreVo.BusinessObject.SelectMst_LeaveTypePrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetLeaveType", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Employee")
            {
                string branchid = "";

                if (Session["Branch_per"] != null)
                {
                    branchid = Session["Branch_per"].ToString();
                    if (branchid.Length == 0)
                        branchid = "0";
                }
                else
                {
                    Session["Branch_per"] = "0";
                }
                string SQL = @"   select empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in("+branchid+") order by EmpCode   ";
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetEmployeeReport", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Emptimepolicy")
            {
                DataTable ds = TelreVo.BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetOfficeTomePolicy", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Dailyperfomence")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("ReportDailyperfomenceDs1", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                 this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyAttendence")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyAttendence", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyAttendence.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                string SQL = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)='" + Session["rptfrdt"].ToString() + "' order by e.empcode,e.cardno   ";
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DailyNytReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
	             string SQL = @"select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + Session["rptfrdt"].ToString() + "',101)  And  convert(datetime,'" + Session["rpttodt"].ToString() + "',101) order by e.empcode,e.cardno   ";
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
              
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DailyNytReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyNytReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
	         string SQL = @"select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + Session["rptfrdt"].ToString() + "',101)  And  convert(datetime,'" + Session["rpttodt"].ToString() + "',101) order by e.empcode   ";
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), SQL);
                DataSet ds1 = new DataSet();

                ds1.Tables.Add(ds);
                DataGrid dg1 = new DataGrid();
                dg1.DataSource = ds;
                dg1.DataBind();

                string fileName = "BooksList-" + DateTime.Now.Date + ".xls";
                fileName = fileName.Replace("/", "");
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition"
                , "attachment; filename=" + fileName);
                Response.ContentType = "application/vnd.ms-excel";
                this.EnableViewState = false;
                System.IO.StringWriter oStringWriter = new System.IO.StringWriter(); System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter); 
                dg1.HeaderStyle.Font.Bold = true;

                dg1.RenderControl(oHtmlTextWriter);  Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>"); 
                Response.Write(oStringWriter.ToString()); 
                Response.End();
            }
            if (Session["ReportName"] == "DailyPresent")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyPresent", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyPresent.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "dailyAbsent")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DailyAbsentReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyAbsentReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "DailyPunhingreport")
            {
                DataTable ds = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)='" + Session["rptfrdt"].ToString().Trim() + "'");
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("AllinOutDataSet2", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/AllInoutReportNew.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                string fromdate = "'" + Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4) + "'";
                string todate = "'" + Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4) + "'";
                DataTable ds1 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], " + todate + " AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName," + fromdate + " as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101) between '" + Session["rptfrdt"].ToString().Trim() + "'  and '" + Session["rpttodt"].ToString() + "'  order by  dateoffice");
                DataSet ds2 = new DataSet();

                ds2.Tables.Add(ds1);
                ReportDataSource reportDataSource1 = new ReportDataSource("AllinOutDataSet2", ds2.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);

                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Accessreportwithlocation")
            {
                string SQL = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  '" + Session["rptfrdt"].ToString() + "' And   '" + Session["rpttodt"].ToString() + "' Order by Empcode , punchdatetime";

                DataTable ds = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), SQL);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource1 = new ReportDataSource("DailypunchingDataSet", ds1.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyOverTime")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());

                DataSet ds = new DataSet();
                ds.Tables.Add(ds1);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDaily_ot_Time", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDaily_ot_Time.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "Dailyovertimesummay")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(ds1);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyOT", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyOTSummary.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
            this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyDepartmentwisesummary.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
               this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyLateArrival")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyLateArrival", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyLateArrival.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
               this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyEarlyDeparture", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyEarlyDeparture.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
               this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DataSetDailyEarlyDeparture", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyEarlyDeparture.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "AllIn_OutReport")
            {
                DataTable ds = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  '" + Session["rptfrdt"].ToString() + "'");
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("DailyAll_InOutReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyAll_InOutReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OutDutyReport")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                ReportDataSource reportDataSource1 = new ReportDataSource("TeaDailyReportDataSet", ds1);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/OutDutyDailyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "LunchReport")
            {
                DataTable dt2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + Session["rptfrdt"].ToString() + "' as fromDate,'" + Session["rptfrdt"].ToString() + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)='" + Session["rptfrdt"].ToString() + "'");

                ReportDataSource ReportDataSource = new ReportDataSource("NewBreakWiseReportDataSet", dt2);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/NewBreakWiseReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(ReportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "TearReport")
            {

                DataTable ds1 = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);
                ReportDataSource reportDataSource1 = new ReportDataSource("TeaDailyReportDataSet", ds1);

                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }



            if (Session["ReportName"] == "MonthlyTeaReport")
            {

                DataTable ds1 = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource reportDataSource1 = new ReportDataSource("TeaDailyReportDataSet", ds1);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/TeaMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource reportDataSource1 = new ReportDataSource("TeaDailyReportDataSet", ds1);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/OutDutyMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }



            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                DataTable dt2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + Session["rptfrdt"].ToString() + "' as fromDate,'" + Session["rptfrdt"].ToString() + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101) BETWEEN '" + Session["rptfrdt"].ToString() + "'  AND '" + Session["rpttodt"].ToString() + "' ORDER BY  dateoffice");

                ReportDataSource ReportDataSource = new ReportDataSource("NewBreakWiseReportDataSet", dt2);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/monthlyNewBreakWiseReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(ReportDataSource);
               this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Dailymanualpunch")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource reportDataSource1 = new ReportDataSource("MonthlyManualPunchDs", ds1);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyManualPunchReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyManualrawData")
            {
                DataTable ds1 = TelreVo.BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(ds1);
                ReportDataSource reportDataSource1 = new ReportDataSource("DailyMachinePunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportDailyMachinePunch.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource1);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyMissPunch")
            {
                DataTable ds = TelreVo.BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource ReportDataSource = new ReportDataSource("DailyMissingPunchDs", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyMissingPunchReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(ReportDataSource);
               this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Monthlymainattendence")
            {
                string frmdt = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                string todt = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);
                DataTable ds = null;

                ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime], convert(char(5), Ta.IN1,108) AS [InTime],  Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , convert(char(5), Ta.OUT2,108) AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),'" + frmdt + "',103) as temp1,convert(char(10),'" + todt + "',103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,'" + frmdt + "',101) and  convert(varchar,'" + todt + "',101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=" + Session["rpttodt"].ToString().Substring(0, 4) + " order By me.empid,ta.dateoffice  ");
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyAttendanceReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
            }


            if (Session["ReportName"] == "Monthlymainperformence")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyPerformanceReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

 if (Session["ReportName"] == "RdVerticalPerformance")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
              
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/VerticalMonthlyPerformanceReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
              
                ReportDataSource reportDataSource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDataset", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Select_MonthlySubPerformanceReport_Smartime.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlyform25")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Form25.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            } 

            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(),"2");
                ReportDataSource reportDataSource = new ReportDataSource("ReportSubMonthlyperformenceDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(),"1");
                ReportDataSource reportDataSource = new ReportDataSource("ReportSubMonthlyperformenceDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ds.TableName = "ss";

                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportMonthlyPresent.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ds.TableName = "ss";
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ReportMonthlyAbsent.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Reportsubmonthlyearlydeparture.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }



            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                DataTable ds = TelreVo.BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Reportsubmonthlylatearrival.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                string Frdt = Session["rptfrdt"].ToString().Replace("/", "");
                string todt = Session["rptfrdt"].ToString().Replace("/", "");

                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + Frdt + "' and '" + todt + "' ");
                DataSet ds1 = new DataSet();


                if (dt.Rows.Count > 0)
                {
                    string attachment = "EmployeeLIst.xls";
                    System.IO.StringWriter stw = new System.IO.StringWriter();
                    HtmlTextWriter htextw = new HtmlTextWriter(stw);
                    System.Web.UI.WebControls.DataGrid dg = new System.Web.UI.WebControls.DataGrid();
                    dg.DataSource = dt;
                    dg.DataBind();
                    dg.RenderControl(htextw);

                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + attachment + "");
                    this.EnableViewState = false;
                    Response.Write(stw.ToString());

                    Response.End();
                }
            }

            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                string Frdt = Session["rptfrdt"].ToString().Replace("/", "");
                string todt = Session["rptfrdt"].ToString().Replace("/", "");
                DataTable ds1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + Frdt + "' and '" + todt + "' ");
                DataSet ds = new DataSet();
                ds.Tables.Add(ds1);
                ReportDataSource reportDataSource = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyDateWiseSummary.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
            this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("MonthlyOvertimeDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyOvertimeReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("MonthyMissPunchDs", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthyMissPunchReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyManualPunch")
            {
                DataTable ds = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyManualPunchDs", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyManualPunchReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between '" + Session["rptfrdt"].ToString() + "'   and '" + Session["rpttodt"].ToString() + "'   Order By  ta.punchdatetime  ");
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyMachinePunchDs", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/MonthlyMachinePunchReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Select_LeaveDetail")
            {
                DataTable ds = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("Select_LeaveDetailReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Select_LeaveDetailReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                DataTable ds = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("Select_LeaveDetailReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Monthly_LeaveDetailReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "YearlyAbsent")
            {
                DataTable ds = TelreVo.BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("YearlyAbsentDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/YearlyAbsentReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
              this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {

                DataTable ds = TelreVo.BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource reportDataSource = new ReportDataSource("YearlyLeave_BalReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/YearlyLeave_BalReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();

            }


            if (Session["ReportName"] == "YearlyPresent")
            {
                DataTable ds = TelreVo.BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("YearlyPresentDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/YearlyPresentReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "MonthlyStatement")
            {
                DataTable ds = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource reportDataSource = new ReportDataSource("SalaryReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/SalaryReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdEsi")
            {
                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/ESIReport1.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Overtime")
            {
                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/OtSalaryReport1.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdPfStatement")
            {
                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/PfStatementReport1.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdMonthlyStatement")
            {

                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Chinese_Chinese/MonthlySalaryStatements.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();


            }

            if (Session["ReportName"] == "RdMonthlyStatement1")
            {

                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Chinese/MonthlySalaryStatements1.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();


            }



            if (Session["ReportName"] == "Rdpayslip")
            {

                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Chinese/Monthly_PaySlip.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "RdpayslipV")
            {

                DataTable ds = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Chinese/Monthly_PaySlipV.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "RDTdsDetailsReport")
            {

                DataTable ds = TelreVo.BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));

                ReportDataSource reportDataSource = new ReportDataSource("TdsDetailsReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Chinese/TdsDetailsReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "OptLeaveTran")
            {
                string SQL = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId  and Convert(char(10),T.dateOffice,112)  Between  '" +Session["rptfrdt"].ToString()+ "' and  '"+Session["rpttodt"].ToString()+"'  " ;

                DataTable dt=Database.ExecuteTextDataTable(Session["con"].ToString(),SQL);
                ReportDataSource reportDataSource = new ReportDataSource("Monthly_Leave_TransactionDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/Monthly_Leave_Transaction.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                string fromYear = Session["rptfrdt"].ToString().Substring(0, 4);

                string SQL = @"Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + fromYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + fromYear + ") as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=" + fromYear + "  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";

                DataTable ds = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), SQL);
                ReportDataSource reportDataSource = new ReportDataSource("YearlyLeaveBalanceReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/YearlyLeaveBalanceReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }               

               if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {

                DataTable ds = TelreVo.BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource reportDataSource = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", ds);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyPerformanceLeaveReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            { 
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select_BreakReport_Print   '" + Session["rptfrdt"].ToString() + "','" + Session["rpttodt"].ToString() + "'");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("BreaksReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/BreaksReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
             this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "BreakwisePerformance")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select_BreakReport_Print   '" + Session["rptfrdt"].ToString() + "','" + Session["rptfrdt"].ToString() + "'");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);
                ReportDataSource reportDataSource = new ReportDataSource("BreaksReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Chinese/DailyBreaksReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
             this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "rdDistance")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=e.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + Session["rptfrdt"].ToString() + "'  order by G.cardno");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GPSRouting.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdWorkinghrs")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=e.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + Session["rptfrdt"].ToString() + "'  order by G.cardno");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GPSDurationReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdOtherReport")
            {

                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)='" + Session["rptfrdt"].ToString() + "'  order by G.cardno");
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsPhotoReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GpsPhotoReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "rdmonthlyDistance")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=e.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  '" + Session["rptfrdt"].ToString() + "'  and '" + Session["rpttodt"].ToString() + "'  order by Punchdatetime1,G.cardno");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GPSRoutingmonthly.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=e.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between '" + Session["rptfrdt"].ToString() + "' and '" + Session["rpttodt"].ToString() + "'  order by Punchdatetime1,G.cardno");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GPSDurationMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                DataTable ds = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=e.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between '" + Session["rptfrdt"].ToString() + "' and '" + Session["rpttodt"].ToString() + "'  order by Punchdatetime,G.cardno");

                DataSet ds1 = new DataSet();
                ds1.Tables.Add(ds);

                ReportDataSource reportDataSource = new ReportDataSource("GpsPhotoReportDataSet", ds1.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Chinese/GpsPhotoMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(reportDataSource);
                ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
        }
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
}
