/*
 * Renders one of many reports in the ReportViewer1 control. The report is chosen by the string in
 * Session["ReportName"], and the work happens only on the first, non-postback load. Most branches
 * get a DataTable in one of two ways: from a TelreVo.BusinessObject method, or from SQL text run
 * through Database.ExecuteTextDataTable with the connection string in Session["con"]. The branch
 * then binds the table under a data source name, points LocalReport.ReportPath at an .rdlc file
 * and calls Refresh. Parameters such as rptfrdt, rpttodt, Year, Branch_per and Company_per must
 * already be in session. Two branches write the rows as an HTML table sent as an Excel download
 * and end the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TelreVo;
using AjaxControlToolkit;
using System.IO;
using System.Drawing;
using Microsoft.Reporting.WebForms;


public partial class Turkish_ReportViewer : System.Web.UI.Page
{


    string comp_name, comp_address, comp_phone;
    /// <summary>
    /// All report work sits inside the !IsPostBack test. A postback therefore does not rebuild the
    /// report or add more entries to LocalReport.DataSources; only the title and cache header are
    /// set again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "Report->:Report Viewer";
        // This runs before the postback test, so every response from this page, report output
        // included, is marked not to be cached by the browser or proxies.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
             // A missing uid ends the request with a redirect to Default.aspx before any report
             // key is read. Response.Redirect(string) ends the response itself, and the return
             // makes that exit explicit.
             if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // Each report is a separate if rather than an else-if chain, so every block whose test
            // matches runs in turn. The string on the right must match the stored report name
            // exactly.
            if (Session["ReportName"] == "Department")
            {


                // The master-table blocks share one pattern. Each fetches a DataTable, wraps it in
                // a DataSet, binds it under a name, sets the report path and refreshes.
                DataTable dtDept = TelreVo.BusinessObject.SelectMst_DepartmentPrint();
                DataSet dsDept = new DataSet();
                // DataSet.Tables.Add throws ArgumentException if the table already belongs to
                // another DataSet, so the returned table must not already be owned. Tables[0] on
                // the next line is this same table.
                dsDept.Tables.Add(dtDept);
                // The first argument must equal the DataSet name declared inside
                // DepartmentReport.rdlc. If the names differ, the local report stops with a
                // missing data source error when it renders.
                ReportDataSource rdsDept = new ReportDataSource("DepartmentReport", dsDept.Tables[0]);


                // A relative path to the report definition. Moving or renaming the .rdlc means
                // changing this string, and the data source name above is a separate string that
                // does not follow it.
                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DepartmentReport.rdlc";
                // Nothing clears DataSources first, so each matching block appends another entry
                // to the same collection.
                ReportViewer1.LocalReport.DataSources.Add(rdsDept);

                // Visible is set here and in the GPS blocks near the end; the other blocks leave
                // the control's visibility as it already is.
                ReportViewer1.Visible = true;
                // Refresh makes the viewer render again with the path and data source just set,
                // instead of whatever it held before.
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "Desgnation")
            {


                // The designation master follows the department pattern, with DesigReport as both
                // the data set name and the base name of the .rdlc file.
                DataTable dtDesg = TelreVo.BusinessObject.SelectMst_DesignationPrint();
                DataSet dsDesg = new DataSet();
                dsDesg.Tables.Add(dtDesg);
                ReportDataSource rdsDesg = new ReportDataSource("DesigReport", dsDesg.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DesigReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsDesg);

                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "Branch")
            {
                // Branch_per is read without a null check here, so a session without that key
                // throws NullReferenceException. The Employee block below defaults it instead.
                string branchIds = Session["Branch_per"].ToString();
                // An empty permission list becomes "0" because IN() with nothing inside is a SQL
                // syntax error. IN(0) is valid and matches only a branch whose id is 0.
                if (branchIds.Length <= 0) { branchIds = "0"; }
                // SqlIdList passes the list through only when it holds just digits, commas and
                // spaces. For example, "3, 7,12" gives IN(3, 7,12), while a value such as "3;7"
                // collapses to "0" and so to IN(0).
                DataTable dtBranch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + SqlIdList(branchIds) + ") Order by [Branch_Name]  ");

                DataSet dsBranch = new DataSet();
                dsBranch.Tables.Add(dtBranch);
                // The four selected columns, Branch_Name, Address, PhoneNo and EmailId, are the
                // fields available to ReportBranch.rdlc under the DataSetBranch name.
                ReportDataSource rdsBranch = new ReportDataSource("DataSetBranch", dsBranch.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportBranch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsBranch);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Grade")
            {
                // Grade master, using the same fetch-wrap-bind sequence as the department block.
                DataTable dtGrade = TelreVo.BusinessObject.SelectMst_GradePrint();

                DataSet dsGrade = new DataSet();
                dsGrade.Tables.Add(dtGrade);
                ReportDataSource rdsGrade = new ReportDataSource("DataSetGrade", dsGrade.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsGrade);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "EmploymentType")
            {
                // Employment type master; only the business method, the data set name and the
                // .rdlc differ from the blocks above.
                DataTable dtETypr = TelreVo.BusinessObject.SelectMst_EmploymentTypePrint();

                DataSet dsETypr = new DataSet();
                dsETypr.Tables.Add(dtETypr);
                ReportDataSource rdsETypr = new ReportDataSource("DataSetEmploymentType", dsETypr.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportEmploymentType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsETypr);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "ShiftDetail")
            {
                // Shift master, bound as DataSetShiftDetails to ReportShiftDetails.rdlc.
                DataTable dtShiftDetails = TelreVo.BusinessObject.SelectMst_ShiftPrint();
                DataSet dsShiftDetails = new DataSet();
                dsShiftDetails.Tables.Add(dtShiftDetails);
                ReportDataSource rdsShiftDetails = new ReportDataSource("DataSetShiftDetails", dsShiftDetails.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsShiftDetails);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Company")
            {
                string companyIds = "";
                // This is the branch block's empty-to-"0" rule written inline. A null Company_per
                // throws on ToString before the length test is reached.
                if (Session["Company_per"].ToString().Length > 0){  companyIds = Session["Company_per"].ToString();}else{companyIds="0";}

                // The ten column names here are what CompanyReport.rdlc refers to, so any alias or
                // column rename must be matched in the report. The company list is filtered with
                // SqlIdList, as the branch list is.
                DataTable companyRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + SqlIdList(companyIds) + ")  Order by [CompanyName] ");

                DataSet dsCompany = new DataSet();
                dsCompany.Tables.Add(companyRows);

                ReportDataSource rdsCompany = new ReportDataSource("CompanyReportDataset", dsCompany.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsCompany);
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "Holiday")
            {
                // Holiday master, bound as DataSetHoliDays.
                DataTable dt1 = TelreVo.BusinessObject.SelectMst_HolidayPrint();

                DataSet ds = new DataSet();
                ds.Tables.Add(dt1);
                ReportDataSource rds = new ReportDataSource("DataSetHoliDays", ds.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "LeaveType")
            {
                // Leave type master, bound as DataSetLeaveType.
                DataTable dtLeaveType = TelreVo.BusinessObject.SelectMst_LeaveTypePrint();
                DataSet dsLeaveType = new DataSet();
                dsLeaveType.Tables.Add(dtLeaveType);
                ReportDataSource rdsLeaveType = new ReportDataSource("DataSetLeaveType", dsLeaveType.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsLeaveType);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Employee")
            {
                // Starting at "0" means that a null and an empty Branch_per both end up as IN(0).
                string branchIds = "0";

                if (Session["Branch_per"] != null)
                {
                    // A present but empty permission string is also replaced by "0", keeping the
                    // IN list non-empty.
                    branchIds = Session["Branch_per"].ToString(); if (branchIds.Length == 0) { branchIds = "0"; }
                }
                else
                {
                    // Writes "0" back to the session. Later requests that read Branch_per without
                    // a null check, such as the Branch block, then find a value.
                    Session["Branch_per"] = "0";
                }
                // A comma join of seven tables with equality conditions. An employee missing a
                // matching company, department, designation, branch, office-time policy or shift
                // row is left out. Join and shift dates use CONVERT style 103 (dd/mm/yyyy), and
                // rows come back ordered by EmpCode.
                DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + SqlIdList(branchIds) + ") order by EmpCode   ");
                DataSet dsEmployee = new DataSet();
                dsEmployee.Tables.Add(employeeRows);
                ReportDataSource rdsEmployee = new ReportDataSource("DataSetEmployeeReport", dsEmployee.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsEmployee);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Emptimepolicy")
            {
                // Office time policy master; the method returns the rows already shaped for
                // ReporOfficeTimePolicy.rdlc.
                DataTable dt1 = TelreVo.BusinessObject.Selectmst_employeeTimePolicyPrint();

                DataSet ds = new DataSet();
                ds.Tables.Add(dt1);
                ReportDataSource rds = new ReportDataSource("DataSetOfficeTomePolicy", ds.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Dailyperfomence")          // Daily Performence
            {


                // rptfrdt is passed on as text. ToString throws NullReferenceException if the key
                // is missing from the session, which holds for every date-based block below.
                DataTable dtDaily = TelreVo.BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());

                DataSet dsDaily = new DataSet();

                dsDaily.Tables.Add(dtDaily);
                // ReportDailyperfomenceDs1 is also the data set name used by the
                // DailyEmpDateWiseSummary block further down.
                ReportDataSource rdsDaily = new ReportDataSource("ReportDailyperfomenceDs1", dsDaily.Tables[0]);




                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsDaily);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyAttendence")
            {

                // Daily attendance rows for the single day in rptfrdt, bound as
                // DataSetDailyAttendence.
                DataTable dtDailyAttendence = TelreVo.BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());

                DataSet dsDailyAttendence = new DataSet();

                dsDailyAttendence.Tables.Add(dtDailyAttendence);

                ReportDataSource rdsDailyAttendence = new ReportDataSource("DataSetDailyAttendence", dsDailyAttendence.Tables[0]);




                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsDailyAttendence);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "NytShiftReportWithDate")
            {

                // Keeps attendance rows whose dateoffice, written as dd/mm/yyyy text by style 103,
                // equals rptfrdt. rptfrdt must use that layout with leading zeros. SqlText doubles
                // any single quote so the value stays inside its literal. Employees are limited to
                // ids in Temp_EmpId, style 108 cut to five characters gives hh:mi, and temp1 to
                // temp6 carry the constant 't'.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)='" + SqlText(Session["rptfrdt"].ToString()) + "' order by e.empcode,e.cardno   ";

                // Database.ExecuteTextDataTable receives the session connection string and the
                // finished SQL text and returns the rows as a DataTable.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);

                DataSet ds1 = new DataSet();

                ds1.Tables.Add(dt);
                // The ranged variant below binds these same column names under
                // DailyNytReportDataSet to a different .rdlc.
                ReportDataSource rds1 = new ReportDataSource("DailyNytReportDataSet", ds1.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                // Both sides are converted to datetime with style 101, so the range is a real date
                // comparison and rptfrdt and rpttodt must parse as mm/dd/yyyy. dateoffice goes
                // through text first, which drops its time. A row at 18:30 on the end day counts
                // as midnight of that day and stays in range. Output dates use style 120, whose
                // first ten characters are yyyy-mm-dd.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode,e.cardno   ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);

                DataSet ds1 = new DataSet();

                ds1.Tables.Add(dt);
                ReportDataSource rds1 = new ReportDataSource("DailyNytReportDataSet", ds1.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
                // Uses the same range as above, but the aliases become the spreadsheet's header
                // cells, including ' First Name' with its leading space. ROW_NUMBER over empcode
                // fills S.N. with 1, 2, 3 in EmpCode order. Middle Name and Last Name are constant
                // empty columns.
                string query = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode   ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);

                DataSet ds1 = new DataSet();
                // No ReportViewer is used here. The DataGrid is bound to the rows only so it can
                // produce HTML table markup.
                DataGrid dg = new DataGrid();

                ds1.Tables.Add(dt);
                dg.DataSource = dt;
                dg.DataBind();

                // DateTime.Now.Date converts to text with the server culture and includes a time
                // part. The Replace removes slashes so the date cannot split the file name in the
                // header.
                string filename = "BooksList-" + DateTime.Now.Date + ".xls";
                filename = filename.Replace("/", "");
                // ClearContent throws away anything already buffered so the download holds only
                // the table. Buffer keeps output on the server until Response.End sends it.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition", "attachment; filename=" + filename);
                // The Excel content type and the attachment disposition make the browser save an
                // .xls file whose body is HTML, which Excel can open.
                Response.ContentType = "application/vnd.ms-excel";
                // Turning off view state keeps page state data out of the rendered output.
                this.EnableViewState = false;

                System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter oHtmlWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);



                // The header style must be set before RenderControl, because the markup is
                // produced at that call.
                dg.HeaderStyle.Font.Bold = true;
                dg.RenderControl(oHtmlWriter);
                // The style block is written ahead of the table so its dotted borders and centred
                // cells apply when the file is opened.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(oStringWriter.ToString());
                // Response.End stops the request by raising ThreadAbortException. No later report
                // block and no ReportViewer rendering run after the file is sent.
                Response.End();


            }

            if (Session["ReportName"] == "DailyPresent")
            {

                // The present report calls the method with the trailing 1 and binds
                // DataSetDailyPresent; the absent report below calls the one without the suffix.
                DataTable dtDailyAttendence = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());

                DataSet dsDailyAttendence = new DataSet();

                dsDailyAttendence.Tables.Add(dtDailyAttendence);

                ReportDataSource rdsDailyAttendence = new ReportDataSource("DataSetDailyPresent", dsDailyAttendence.Tables[0]);




                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdsDailyAttendence);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "dailyAbsent")
            {

                // Daily absent rows for rptfrdt, bound as DailyAbsentReportDataSet to
                // DailyAbsentReport.rdlc.
                DataTable dt1 = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());

                DataSet ds = new DataSet();

                ds.Tables.Add(dt1);
                ReportDataSource rds = new ReportDataSource("DailyAbsentReportDataSet", ds.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyPunhingreport")
            {

                // The date test compares dateoffice as mm/dd/yyyy text (style 101) with the
                // trimmed rptfrdt. This block therefore needs rptfrdt as mm/dd/yyyy, while the
                // night shift block above needs dd/mm/yyyy. The Manual column joins four flags
                // with +, and under SQL Server's default CONCAT_NULL_YIELDS_NULL setting, any one
                // NULL flag makes it NULL.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)='" + SqlText(Session["rptfrdt"].ToString().Trim()) + "'");

                DataSet ds12 = new DataSet();

                ds12.Tables.Add(dt12);
                // In this query, timeloss is the actual lunch minutes from out1 to in2 minus the
                // scheduled LUNCHSTARTTIME to LUNCHENDTIME minutes, passed to dbo.convertTime. Out
                // at 13:00 and in at 13:50 against a 45 minute slot gives 50 minus 45, so 5
                // minutes.
                ReportDataSource rds12 = new ReportDataSource("AllinOutDataSet2", ds12.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/AllInoutReportNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                // Swaps the first two slash-separated parts by taking characters 3-4, then 0-1,
                // then 6-9, so "AB/CD/EFGH" becomes "CD/AB/EFGH". Substring throws
                // ArgumentOutOfRangeException if the session value is shorter than ten characters.
                string fromDate = Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4);
                string toDate = Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4);

                // The reformatted dates are not used in the filter. They come back as literal text
                // in the OTAmount column (toDate) and the timeloss column (fromDate), which is how
                // the monthly .rdlc receives the period. The WHERE clause compares style-101 text
                // with the untouched rptfrdt and rpttodt, ordered by dateoffice.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], '" + SqlText(toDate) + "' AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,'" + SqlText(fromDate) + "' as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101) between '" + SqlText(Session["rptfrdt"].ToString().Trim()) + "'  and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by  dateoffice");


                DataSet ds12 = new DataSet();

                ds12.Tables.Add(dt12);

                // Both punching blocks bind as AllinOutDataSet2, so the two .rdlc files share one
                // set of field names.
                ReportDataSource rds12 = new ReportDataSource("AllinOutDataSet2", ds12.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Accessreportwithlocation")
            {

                // Punches are matched to employees by card number and to mst_machineType1 by
                // machine number, so a punch from a machine not listed there is left out. There is
                // no Temp_EmpId join, so every employee with a matching card appears. The range
                // compares style-101 text with the session dates.
                string query = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  '" + SqlText(Session["rptfrdt"].ToString()) + "' And   '" + SqlText(Session["rpttodt"].ToString()) + "' Order by Empcode , punchdatetime";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query);

                DataSet ds1 = new DataSet();

                ds1.Tables.Add(dt);
                ReportDataSource rds1 = new ReportDataSource("DailypunchingDataSet", ds1.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);

                ReportViewer1.LocalReport.Refresh();




            }

            if (Session["ReportName"] == "DailyOverTime")          // Daily Overtime
            {

                // The overtime detail and the overtime summary below call the same method for the
                // same day and differ only in data set name and report file.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDaily_ot_Time", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Dailyovertimesummay")          // Daily Overtime
            {

                DataTable dt11 = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDailyOT", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyDepartmentwisesummary")          // Daily'DepartmentwisesummaryDs
            {

                // Department-wise daily summary for rptfrdt, bound as
                // DataSetDailyDepartmentwisesummary.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "DailyLateArrival")          // Daily Late Arrival
            {
                // Late arrivals for the day in rptfrdt, bound under DataSetDailyLateArrival.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDailyLateArrival", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")          // Daily Early Departure
            {
                // Early departures for the day in rptfrdt, bound under DataSetDailyEarlyDeparture
                // to ReportDailyEarlyDeparture.rdlc.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")          // Daily Early Departure
            {

                DataTable dt11 = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "AllIn_OutReport")
            {
                // The SQL text runs a stored procedure by name with the day as a quoted argument.
                // The procedure name is the database object's name and must be kept letter for
                // letter.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  '" + SqlText(Session["rptfrdt"].ToString()) + "'");
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(dt);

                ReportDataSource rds1 = new ReportDataSource("DailyAll_InOutReportDataSet", ds1.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);

                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "OutDutyReport")
            {
                // rptfrdt is passed as both bounds, giving a one-day range. The DataTable goes
                // straight to ReportDataSource, which accepts it without a DataSet wrapper.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);


                // Four blocks bind TeaDailyReportDataSet from Select_BreakSummaryReport. They
                // differ only in the bounds, the third argument (1 or 3) and the .rdlc file.
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/OutDutyDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "LunchReport")
            {

                // The fromDate and todate columns both carry rptfrdt, and the filter keeps breaks
                // whose dateoffice as mm/dd/yyyy text equals it. dur1 and dur2 subtract break
                // times as datetimes, format them with style 120 and take characters 12-16, the
                // hh:mi part. A 1 hour 25 minute break gives "01:25", while a span of a day or
                // more keeps only its hours and minutes.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"].ToString()) + "' as fromDate,'" + SqlText(Session["rptfrdt"].ToString()) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'");

                ReportDataSource rds1 = new ReportDataSource("NewBreakWiseReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/NewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "TearReport")
            {

                // The daily tea view uses third argument 1 and one-day bounds from rptfrdt.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);


                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                // The monthly tea view uses the same argument as the daily one, bounded by rptfrdt
                // and rpttodt.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);


                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/TeaMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                // The monthly out-duty view uses argument 3 with the full session range.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);


                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyLunchReport")
            {

                // Same columns as the daily break query, but the filter is a BETWEEN on style-101
                // text and rows are ordered by dateoffice. The literal fromDate and todate columns
                // both still carry rptfrdt.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"].ToString()) + "' as fromDate,'" + SqlText(Session["rptfrdt"].ToString()) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101) BETWEEN '" + SqlText(Session["rptfrdt"].ToString()) + "'  AND '" + SqlText(Session["rpttodt"].ToString()) + "' ORDER BY  dateoffice");

                ReportDataSource rds1 = new ReportDataSource("NewBreakWiseReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Dailymanualpunch")
            {
                // The daily manual punch view reuses the monthly method and .rdlc with rptfrdt as
                // both bounds.
                DataTable dt11 = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt11);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyManualrawData")
            {

                // Machine punches for the day, using rptfrdt twice as the range, bound as
                // DailyMachinePunchDs.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();

                ds11.Tables.Add(dt11);

                ReportDataSource rds = new ReportDataSource("DailyMachinePunchDs", ds11.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyMissPunch")
            {


                // Missing punches for the single day in rptfrdt, bound as DailyMissingPunchDs.
                DataTable dt11 = TelreVo.BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());

                DataSet ds11 = new DataSet();


                ds11.Tables.Add(dt11);


                ReportDataSource rds = new ReportDataSource("DailyMissingPunchDs", ds11.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }
            #region Monthly performance
            if (Session["ReportName"] == "Monthlymainattendence")
            {
                // Reads rptfrdt as year-month-day by taking characters 5-6, 8-9 and 0-3, so
                // "EFGH-CD-AB" becomes "CD/AB/EFGH". The monthly punching block above expects a
                // different layout in the same session keys.
                string fromDate = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                string toDate = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);
                // The reformatted dates bound the range and come back as temp1 and temp2. The year
                // filter inserts the first four characters of rpttodt without quotes, so rpttodt
                // must start with a four-digit year or the statement will not parse. TotalEmp
                // repeats the Temp_EmpId row count on each row, Days gives the day number and
                // temp3 a three-letter weekday.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),'" + SqlText(fromDate) + "',103) as temp1,convert(char(10),'" + SqlText(toDate) + "',103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,'" + SqlText(fromDate) + "',101) and  convert(varchar,'" + SqlText(toDate) + "',101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=" + Session["rpttodt"].ToString().Substring(0, 4) + " order By me.empid,ta.dateoffice  ");

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

            }

            if (Session["ReportName"] == "Monthlymainperformencenewfile")          // Monthly Performance
            {

                // This business method returns rows for the period, bound under
                // Select_MonthlySubPerformanceReport_SmartimeDD.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);


                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")          // Monthly Performance
            {

                // The Single variant shares the data set name with the block above but calls its
                // own method and .rdlc.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);


                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Monthlymainperformence")          // Monthly Performance
            {

                // Select_monthlysubAttendenceReportPrint also feeds the vertical, Form25,
                // overtime-summary and salary statement blocks. Changing its columns affects all
                // five reports.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdVerticalPerformance")          // Monthly Performance
            {

                // Same rows and data set name as the block above, laid out by
                // VerticalMonthlyPerformanceReport.rdlc.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/VerticalMonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "Monthlymainperformencenewfile")          // Monthly Performance
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlyform25")
            {

                // Same rows as the monthly performance block, bound to Form25.rdlc.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Form25.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {

                // Same rows again, bound to MonthlyPerformanceotReport.rdlc.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {

                // The E-staff and W-staff blocks share the method, the data set name and the .rdlc
                // file; only the third argument differs.
                DataTable dt12 = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");//2 for Estaff

                ReportDataSource rds12 = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt12);




                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");// 1 for wstaff

                ReportDataSource rds12 = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }


            #endregion
            if (Session["ReportName"] == "monthlymainpresentreport")
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                // Renaming the table does not affect binding, because the report matches on the
                // ReportDataSource name, MonthlyPerformanceReportDataSet.
                dt12.TableName = "ss";

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "monthlymainabsentreport")
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                // Set the same way as in the present report, and bound under the same data set
                // name.
                dt12.TableName = "ss";

                ReportDataSource rds12 = new ReportDataSource("MonthlyPerformanceReportDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {

                // Early departures across the range, bound as
                // ReportsubmonthlyearlydepartureDataSet.
                DataTable dt12 = TelreVo.BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Reportsubmonthlyearlydeparture.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "monthlymainlatearrival")
            {

                // Late arrivals across rptfrdt to rpttodt, bound as
                // ReportsubmonthlylatearrivalDataSet.
                DataTable dt12 = TelreVo.BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds12 = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                // Slashes are removed so the value can be compared with style 112 (yyyymmdd) text.
                // It matches only when rptfrdt lists year, month and day in that order, so
                // "EFGH/CD/AB" becomes "EFGHCDAB".
                string formatedatefrom = Session["rptfrdt"].ToString().Replace("/", "");
                // The upper bound also comes from rptfrdt, so the BETWEEN covers a single day.
                string formatedateto = Session["rptfrdt"].ToString().Replace("/", "");

                // The CASE turns status 'P' into Present and any other value, NULL included, into
                // Absent. The remaining duration columns go through dbo.convertTime.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + SqlText(formatedatefrom) + "' and '" + SqlText(formatedateto) + "' ");

                DataSet ds12 = new DataSet();

                // With no rows nothing is written and the request carries on, so the page renders
                // normally without a download.
                if (dt12.Rows.Count > 0)
                {
                    string strFileName;
                    strFileName = "EmployeeLIst.xls";

                    System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                    System.Web.UI.HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

                    // As in the earlier export, the DataGrid exists only to turn the rows into
                    // HTML table markup for the file.
                    DataGrid dg = new DataGrid();
                    dg.DataSource = dt12;
                    dg.DataBind();

                    dg.RenderControl(htmlWrite);
                    // The header is set after the grid has been rendered into a string. Nothing
                    // reaches the client until Write, and End then stops the page.
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + strFileName + "");
                    this.EnableViewState = false;
                    Response.Write(stringWrite.ToString());
                    Response.End();
                }
            }
            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                // Same single-day, style 112 window as the Excel export above, built from rptfrdt
                // alone.
                string formatedatefrom = Session["rptfrdt"].ToString().Replace("/", "");
                string formatedateto = Session["rptfrdt"].ToString().Replace("/", "");

                // Some columns carry other values under field names the report already has: Leave
                // holds companyId, BreakTime holds the company name and LUNCHEARLYDEPARTURE holds
                // the branch name. isnull turns a missing OTDURATION into 0 for that column.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + SqlText(formatedatefrom) + "' and '" + SqlText(formatedateto) + "' ");

                DataSet ds12 = new DataSet();

                ds12.Tables.Add(dt12);

                // Binds under ReportDailyperfomenceDs1, the same name as the daily performance
                // block, while its .rdlc file is MonthlyDateWiseSummary.rdlc.
                ReportDataSource rds12 = new ReportDataSource("ReportDailyperfomenceDs1", ds12.Tables[0]);




                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);




                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {

                // Overtime across rptfrdt to rpttodt, bound as MonthlyOvertimeDataSet.
                DataTable dt12 = TelreVo.BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());


                ReportDataSource rds13 = new ReportDataSource("MonthlyOvertimeDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds13);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyMissPunch")
            {


                // Missing punches across the range, bound under MonthyMissPunchDs.
                DataTable dt11 = TelreVo.BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());


                ReportDataSource rds = new ReportDataSource("MonthyMissPunchDs", dt11);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyManualPunch")
            {

                // Same method and .rdlc as the daily manual punch block, but bounded by rpttodt
                // instead of a single day.
                DataTable dt11 = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt11);

                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyMachinePunch")
            {


                // Employees are limited by a subquery on Temp_EmpId and matched to punches by card
                // number. The range compares punchdatetime as mm/dd/yyyy text, and rows are
                // ordered by punch time.
                DataTable dt11 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between '" + SqlText(Session["rptfrdt"].ToString()) + "'   and '" + SqlText(Session["rpttodt"].ToString()) + "'   Order By  ta.punchdatetime  ");

                ReportDataSource rds = new ReportDataSource("MonthlyMachinePunchDs", dt11);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }



            if (Session["ReportName"] == "Select_LeaveDetail")
            {

                // rptfrdt is passed as both bounds, so this lists leave for one day. The monthly
                // block below passes rpttodt as the second bound.
                DataTable dter = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());

                ReportDataSource rdser = new ReportDataSource("Select_LeaveDetailReportDataSet", dter);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rdser);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {

                DataTable dt11 = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());


                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt11);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "YearlyAbsent")
            {

                // The year is passed as a string, while the leave balance block below converts it
                // to an int first.
                DataTable dt12 = TelreVo.BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());


                ReportDataSource rds12 = new ReportDataSource("YearlyAbsentDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {
                // Convert.ToInt32 throws FormatException if Year is not a whole number, so the
                // report fails before any query runs.
                DataTable dt12 = TelreVo.BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource rds12 = new ReportDataSource("YearlyLeave_BalReportDataSet", dt12);
                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "YearlyPresent")
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());


                ReportDataSource rds12 = new ReportDataSource("YearlyPresentDataSet", dt12);



                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);

                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "MonthlyStatement")
            {

                DataTable dt12 = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                // Shares the monthly performance rows but binds them as SalaryReportDataSet for
                // SalaryReport.rdlc.
                ReportDataSource rds12 = new ReportDataSource("SalaryReportDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdEsi")
            {

                // In the salary blocks rptfrdt and rpttodt hold whole numbers, not dates, and
                // Convert.ToInt32 throws FormatException otherwise. Seven blocks call this method
                // with the same pair. The first three bind SalaryMonthlyStatementDataSet and the
                // last four bind MonthlySalaryStatementsDataSet.
                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("SalaryMonthlyStatementDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Overtime")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("SalaryMonthlyStatementDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdPfStatement")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("SalaryMonthlyStatementDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdMonthlyStatement")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("MonthlySalaryStatementsDataSet", dt12);


                // The statement and payslip reports load their .rdlc files from the SalaryReports
                // folder instead of Turkish_Report.
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdMonthlyStatement1")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("MonthlySalaryStatementsDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Rdpayslip")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("MonthlySalaryStatementsDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdpayslipV")
            {

                DataTable dt12 = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));

                ReportDataSource rds12 = new ReportDataSource("MonthlySalaryStatementsDataSet", dt12);


                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds12);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RDTdsDetailsReport")
            {
                // The TDS report takes integer years from FYear and TYear; each conversion throws
                // FormatException on non-numeric text.
                DataTable dt = TelreVo.BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource rds = new ReportDataSource("TdsDetailsReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OptLeaveTran")
            {

                // The year goes through Convert.ToInt32, so only an integer is written into the
                // SQL. The date range is compared as style 112 text, so rptfrdt and rpttodt need
                // the yyyymmdd layout here. EmpCode comes back under the alias DeptId, and
                // LTypeCode shows the leave code and value separated by ' / '.
                string query = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=" + Convert.ToInt32(Session["year"].ToString()) + "   and Convert(char(10),T.dateOffice,112)  Between  '" + SqlText(Session["rptfrdt"].ToString()) + "' and  '" + SqlText(Session["rpttodt"].ToString()) + "'  ";
                DataTable dtl = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                ReportDataSource rds1 = new ReportDataSource("Monthly_Leave_TransactionDataSet", dtl);
                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);
                ReportViewer1.LocalReport.Refresh();


            }


            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                // Takes the first four characters of rptfrdt as the year and inserts them unquoted
                // in three places, so rptfrdt must begin with a four-digit year.
                string fromYear = Session["rptfrdt"].ToString().Substring(0, 4);
                // Consume sums LeaveValue for the employee's leave code in that year, and isnull
                // turns no rows into 0. Balance repeats the same subquery and subtracts it from
                // Opening, so an Opening of 12 with 4.5 used gives 7.5. Only openings for
                // employees in temp_empid with a non-empty leave code are listed, and Distinct
                // drops identical rows.
                string sql = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + fromYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + fromYear + ") as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=" + fromYear + "  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";

                DataTable dtl = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
                ReportDataSource rds1 = new ReportDataSource("YearlyLeaveBalanceReportDataSet", dtl);
                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                // The leave-aware performance rows come from a method named monthly but are bound
                // to DailyPerformanceLeaveReport.rdlc.
                DataTable dt1 = TelreVo.BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());


                ReportDataSource rds1 = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", dt1);
                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds1);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                // Runs the break report procedure through SQL text with the two session dates as
                // quoted arguments.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rpttodt"].ToString()) + "'");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/BreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "BreakwisePerformance")
            {
                // Same procedure as the monthly break block, with rptfrdt given for both arguments
                // so it covers one day.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rptfrdt"].ToString()) + "'");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Turkish_Report/DailyBreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);


                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "rdDistance")
            {
                // Returns every GprReportRowData column plus employee, department, designation,
                // branch and company details, matched by card number and limited to Temp_EmpId.
                // The day test compares Punchdatetime1 as mm/dd/yyyy text with rptfrdt, and t1 to
                // t5 are constants.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds12.Tables[0]);


                // The GPS reports load their .rdlc files from the Gpsreport folder.
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRouting.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdWorkinghrs")
            {
                // Same join as the distance report, but t1 is Punchdatetime1 as hh:mi and t2 is
                // Punchdatetime2 as hh:mi:ss, giving the report the two times.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdOtherReport")
            {
                // Uses located manual punches, keeping only rows with ImageData present. t1 is
                // dd/mm/yyyy plus hh:mi, t2 and t4 are the time, and t5 is the location.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                // Photo reports bind GpsPhotoReportDataSet rather than the GpsDataSet used by the
                // distance and duration reports.
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoReport.rdlc";



                ReportViewer1.LocalReport.DataSources.Add(rds);



                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }


            //monthly

            if (Session["ReportName"] == "rdmonthlyDistance")
            {
                // The monthly GPS queries have no temp_empid join, so they cover every employee
                // with a matching card. They filter Punchdatetime1 with a BETWEEN on mm/dd/yyyy
                // text and order by punch time, then card.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  '" + SqlText(Session["rptfrdt"].ToString()) + "'  and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRoutingmonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
                // Monthly version of the duration query, using the same t1 and t2 time columns
                // across the session range.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds12.Tables[0]);


                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                // Monthly photo query; like the daily one it requires ImageData but drops the
                // temp_empid filter and orders by Punchdatetime.
                DataTable dt12 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime,G.cardno");

                DataSet ds12 = new DataSet();


                ds12.Tables.Add(dt12);


                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds12.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoMonthlyReport.rdlc";



                ReportViewer1.LocalReport.DataSources.Add(rds);



                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
        }

    }
    /// <summary>
    /// The cancel button leaves the viewer for welcome.aspx without touching the session report
    /// keys.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {

        Response.Redirect("welcome.aspx");
    }



    /// <summary>
    /// The target page is read from Session["pagename"]. If that key is missing, ToString throws
    /// NullReferenceException instead of redirecting.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {

        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a '...' literal in T-SQL, so a'b
    /// becomes a''b. Other characters are returned unchanged, and a null value throws
    /// NullReferenceException.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Scans each character and returns "0" at the first one that is not a digit, comma or space.
    /// Otherwise the input comes back unchanged, so "4,9" stays "4,9" and "4-9" becomes "0". An
    /// empty string skips the loop and is returned empty, which is why callers replace empty lists
    /// with "0" first.
    /// </summary>
    private static string SqlIdList(string value)
    {
        foreach (char c in value)
        {
            if (!char.IsDigit(c) && c != ',' && c != ' ')
            {
                return "0";
            }
        }
        return value;
    }
}
