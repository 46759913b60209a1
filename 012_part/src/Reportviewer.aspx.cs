/*
 * Turns a report choice kept in session state into a rendered local report, or for two choices
 * into an Excel download instead. On the first request the page sets the viewer's width class,
 * sends a request with no session uid back to Default.aspx, then compares Session["ReportName"]
 * with each known report name. The matching block fetches rows either from a
 * TelreVo.BusinessObject method or from a SQL text query, binds them to ReportViewer1 under the
 * dataset name its .rdlc layout expects, and refreshes the viewer. Date ranges, permissions, the
 * connection string, the year and the Temp_EmpId employee set all come from session or the
 * database, not from controls on this page. SqlText and SqlIdList shape values before they go into
 * SQL text, and the two button handlers redirect away.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Microsoft.Reporting.WebForms;
using TelreVo;
using System.IO;

public partial class ReportViewer_Spanish : System.Web.UI.Page
{
    private string comp_name, comp_address, comp_phone;

    #region Page Load Event
    //Page Load Event--Checking Postback and loading the selected report
    protected void Page_Load(object sender, System.EventArgs e)
    {
        Title = "Report->:Report Viewer";
        // Sending no-cache headers makes the browser ask the server again instead of replaying a
        // stored copy, since what this page shows depends on session values that can change
        // between visits.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // All report setup runs only on the first request for the page. Postbacks skip this whole
        // block, so a report name or date changed in session between postbacks is not picked up
        // until the page is requested fresh.
        if (IsPostBack == false)
        {
            // Database.menutype picks the CSS class of the viewer wrapper: "H" gives
            // container-fluid, and any other value, null included, gives container.
            if (Database.menutype == "H")
            {
                ReportViewer12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                ReportViewer12.Attributes.Add("class", "container");
            }

            // A missing uid means nobody is signed in for this session. Response.Redirect with one
            // argument ends the response; the return makes the early exit plain so no report code
            // runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }


            #region Shift Start
            // The report blocks below are separate if statements, not an else-if chain, so every
            // comparison runs. They all test the same session string, so at most one matches.
            // Convert.ToString turns a missing ReportName into an empty string, which matches
            // none, and the viewer is left with no report. Each block must pass the dataset name
            // declared inside its .rdlc file as the first ReportDataSource argument, or the viewer
            // reports a missing data source when it renders.
            if (Convert.ToString(Session["ReportName"]) == "Department")
            {
                DataTable departmentRows = TelreVo.BusinessObject.SelectMst_DepartmentPrint();
                // Wrapping the table in a DataSet and reading Tables[0] back yields the same
                // DataTable object. Other blocks pass the table straight to ReportDataSource,
                // which the viewer treats the same way. DataSet.Tables.Add throws if the table
                // already belongs to another DataSet.
                DataSet departmentSet = new DataSet();
                departmentSet.Tables.Add(departmentRows);
                ReportDataSource datasetd = new ReportDataSource("DepartmentReport", departmentSet.Tables[0]);
                // Layouts for this page come from the Report_Spanish, SalaryReports_Spanish and
                // Gpsreport_Spanish folders; the path must match the file name exactly, including
                // its spelling.
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DepartmentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                 // Only some blocks set Visible explicitly; the rest leave the control's
                 // visibility as the markup set it.
                 this.ReportViewer1.Visible = true;
                // Refresh makes the viewer process the layout again against the data sources just
                // added.
                ReportViewer1.LocalReport.Refresh();
            }

            // The comparison is exact and case-sensitive, so the session value must be
            // "Desgnation" letter for letter for this report to load.
            if (Convert.ToString(Session["ReportName"]) == "Desgnation")
            {
                DataTable designationRows = TelreVo.BusinessObject.SelectMst_DesignationPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(designationRows);
                ReportDataSource datasetd = new ReportDataSource("DesigReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DesigReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "Branch")
            {


                // Branch_per is expected to hold permitted branch ids separated by commas. This
                // block needs the key to exist, because ToString on a missing session entry
                // throws; an empty value is replaced by "0".
                string branchId_Permission = Session["Branch_per"].ToString();
                if ((branchId_Permission.Length) <= 0) { branchId_Permission = "0"; }

                // Session["con"] supplies the connection string for every direct query on this
                // page. SqlIdList keeps only digits and commas before the list goes into IN(...):
                // "3, 7;x" becomes "3,7", and a value with no digits at all becomes "0". Branches
                // come back sorted by name.
                DataTable tmpdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + SqlIdList(branchId_Permission) + ") Order by [Branch_Name]  ");
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetBranch", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportBranch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            // Master-data reports like this one take no session filter here; whatever row
            // selection applies is done inside the BusinessObject print method.
            if (Convert.ToString(Session["ReportName"]) == "Grade")
            {
                DataTable gradeRows = TelreVo.BusinessObject.SelectMst_GradePrint();
                DataSet gradeSet = new DataSet();
                gradeSet.Tables.Add(gradeRows);
                ReportDataSource datasetGT = new ReportDataSource("DataSetGrade", gradeSet.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetGT);
                ReportViewer1.LocalReport.Refresh();
            }
            // Same shape as the other master-data reports: fetch, bind under the layout's dataset
            // name, refresh.
            if (Convert.ToString(Session["ReportName"]) == "EmploymentType")
            {
                DataTable tmpdt = TelreVo.BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetEmploymentType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportEmploymentType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            // The shift details layout reads its rows under "DataSetShiftDetails"; renaming either
            // side alone breaks the binding.
            if (Convert.ToString(Session["ReportName"]) == "ShiftDetail")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_ShiftPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource datasetd = new ReportDataSource("DataSetShiftDetails", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Company Start
            if (Convert.ToString(Session["ReportName"]) == "Company")
            {
                string cmpid = "";
                // Company_per must be present in session, since ToString on a missing entry
                // throws. An empty value becomes "0", and SqlIdList then guarantees the IN list is
                // never empty.
                if (Session["Company_per"].ToString().Length > 0)
                {
                    cmpid = Session["Company_per"].ToString(); ;
                }
                else
                {
                    cmpid = "0";
                }



                // Returns the permitted companies sorted by name, with their address, phone and
                // registration number columns for the company layout.
                DataTable tmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + SqlIdList(cmpid) + ")  Order by [CompanyName] ");
                DataSet ds = new DataSet();
                ds.Tables.Add(tmp);
                ReportDataSource datasetd = new ReportDataSource("CompanyReportDataset", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Holiday Start

            // Holiday and leave-type reports follow the master-data pattern with no session
            // arguments.
            if (Convert.ToString(Session["ReportName"]) == "Holiday")
            {
                DataTable tmpdt = TelreVo.BusinessObject.SelectMst_HolidayPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetHoliDays", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Leave Type Start
            if (Convert.ToString(Session["ReportName"]) == "LeaveType")
            {
                DataTable tmpdt = TelreVo.BusinessObject.SelectMst_LeaveTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetLeaveType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Employee Start

            if (Convert.ToString(Session["ReportName"]) == "Employee")
            {
                string branchId_Permission = "";
                // Unlike the Branch report, a missing Branch_per is tolerated: "0" is stored into
                // session for later requests, but the local list stays empty here, and SqlIdList
                // turns "" into "0" for this query.
                if (Session["Branch_per"] != null)
                {
                    branchId_Permission = Session["Branch_per"].ToString();
                    if ((branchId_Permission.Length) == 0) { branchId_Permission = "0"; }
                }
                else { Session["Branch_per"] = "0"; }

                // Inner joins to company, department, designation, branch, office-time policy and
                // shift drop any employee whose link to one of these has no matching row. Dates
                // use style 103, giving dd/mm/yyyy text such as "05/03/2024". The employee's
                // PhoneNo is returned under the alias ShiftName, and a second ShiftName column
                // comes from the shift table; rows are sorted by employee code.
                DataTable tmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + SqlIdList(branchId_Permission) + ") order by EmpCode   ");
                DataSet ds = new DataSet();
                ds.Tables.Add(tmp);
                ReportDataSource datasetd = new ReportDataSource("DataSetEmployeeReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Emp Time Policy Start
            // The layout file name ReporOfficeTimePolicy.rdlc and the dataset name
            // DataSetOfficeTomePolicy must be kept as spelled, since both are matched by exact
            // text.
            if (Convert.ToString(Session["ReportName"]) == "Emptimepolicy")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetOfficeTomePolicy", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
            #region Daiiy Performance Start
            // Daily reports hand the session from-date text straight to the BusinessObject method,
            // so its format is whatever that method expects.
            if (Convert.ToString(Session["ReportName"]) == "Dailyperfomence")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource datasetd = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Daily Attendence Start

            // Same single-date pattern as the daily performance report, under its own dataset
            // name.
            if (Convert.ToString(Session["ReportName"]) == "DailyAttendence")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyAttendence", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion


            #region Nyt Start
            if (Convert.ToString(Session["ReportName"]) == "NytShiftReportWithDate")
            {
                // The office date is turned into dd/mm/yyyy text (style 103) and compared as text,
                // so rptfrdt must be in dd/mm/yyyy for rows to match, e.g. "05/03/2024". SqlText
                // doubles any single quote so the value stays inside one SQL literal. The
                // Temp_EmpId join limits rows to the employees listed there, DISTINCT removes
                // exact duplicate rows, times come out as hh:mi, and the six 't' columns are
                // constant fillers.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)='" + SqlText(Session["rptfrdt"]) + "' order by e.empcode,e.cardno   ";
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);

                ReportDataSource datasetd = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();

            }
            #endregion

            #region Monthly Nyt Start
            // Turning the office date into mm/dd/yyyy text and back into a datetime drops the time
            // of day, so BETWEEN includes both end days whole: a range of 03/01/2024 to 03/31/2024
            // keeps rows dated 31 March at any hour. Dates in the output are yyyy-mm-dd (style
            // 120) and times hh:mi.
            if (Convert.ToString(Session["ReportName"]) == "MNytShiftReportWithDate")
            {
                // rptfrdt and rpttodt are read as mm/dd/yyyy (style 101) and compared with the
                // office date as dates.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"]) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"]) + "',101)order by e.empcode,e.cardno   ";
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Convert.ToString(Session["ReportName"]) == "MNytShiftReportWithDate1")
            {
                // This branch skips the viewer and sends the rows as an Excel download. It uses
                // the same date range as the monthly night-shift report above.
                string query = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"]) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"]) + "',101)order by e.empcode   ";
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);

                // The DataGrid exists only to render the rows as an HTML table; served with the
                // ms-excel content type and an .xls name, that HTML opens in Excel. Column headers
                // come from the SQL aliases such as "Emp ID" and "Arrival Time", and S.N. numbers
                // the rows by employee code.
                DataGrid grd = new DataGrid();
                grd.DataSource = outdt;
                grd.DataBind();
                // DateTime.Now.Date is today at midnight, and concatenation formats it with the
                // server culture, time part included. Removing slashes turns, under en-US,
                // "BooksList-3/5/2024 12:00:00 AM.xls" into "BooksList-352024 12:00:00 AM.xls";
                // spaces and colons stay in the name.
                string fileName = "BooksList-" + System.DateTime.Now.Date + ".xls";
                fileName = fileName.Replace("/", "");
                // ClearContent drops anything already buffered, so the download holds only the
                // style block and the table written below.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition",
                 "attachment; filename=" + fileName);
                Response.ContentType = "application/vnd.ms-excel";
                this.EnableViewState = false;
                System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
                grd.HeaderStyle.Font.Bold = true;
                grd.RenderControl(htmlWrite);
                // The style block is written ahead of the table so Excel applies the dotted
                // borders and centred cells when it opens the HTML.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(stringWrite.ToString());
                // Response.End stops the request here, so no later report block runs and the page
                // itself is never rendered.
                Response.End();
            }
            #endregion

            #region Absent Present Start

            if (Convert.ToString(Session["ReportName"]) == "DailyPresent")
            {
                // The present report calls Select_DailyAbsetismReportPrint1 while the absent
                // report below calls Select_DailyAbsetismReportPrint; the two method names differ
                // only by the trailing 1.
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyPresent", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion


            #region Daily Absconding Start

            if (Convert.ToString(Session["ReportName"]) == "dailyAbsent")
            {
                // Daily absent rows come from the method without the trailing 1, under the dataset
                // name DailyAbsentReportDataSet.
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DailyAbsentReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion

            #region Daily Punching Report 
            // This report covers one day: the office date as mm/dd/yyyy text (style 101) must
            // equal the trimmed rptfrdt, so rptfrdt must use that form, e.g. "03/05/2024".
            if (Convert.ToString(Session["ReportName"]) == "DailyPunhingreport")
            {
                // Columns built with Right(CONVERT(VARCHAR(5),x,108),7) show hh:mi: style 108
                // gives hh:mi:ss, VARCHAR(5) cuts it to five characters and Right of seven returns
                // all five, so 09:07:33 becomes "09:07" and a null stays null. Manual joins four
                // flags with commas and, under SQL Server's default null handling, is null if any
                // flag is null. timeloss is lunch taken beyond schedule: out 13:00, in 13:50,
                // scheduled 13:00–13:30 gives 50 − 30 = 20 minutes, passed to dbo.convertTime.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)='" + SqlText(Session["rptfrdt"]).Trim() + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/AllInoutReportNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }


            if (Convert.ToString(Session["ReportName"]) == "MonthlyPunhingreport")
            {
                
                // rptfrdt and rpttodt are read here as dd/mm/yyyy: characters 3–4 are the month,
                // 0–1 the day, 6–9 the year. Convert.ToInt32 drops leading zeros, so "05/03/2024"
                // becomes "3/5/2024". A string shorter than ten characters makes Substring throw,
                // and non-digits in those positions make Convert.ToInt32 throw FormatException.
                string punchFromDate = Convert.ToInt32(Session["rptfrdt"].ToString().Substring(3, 2)) + "/" + Convert.ToInt32(Session["rptfrdt"].ToString().Substring(0, 2)) + "/" + Convert.ToInt32(Session["rptfrdt"].ToString().Substring(6, 4));
                string punchToDate = Convert.ToInt32(Session["rpttodt"].ToString().Substring(3, 2)) + "/" + Convert.ToInt32(Session["rpttodt"].ToString().Substring(0, 2)) + "/" + Convert.ToInt32(Session["rpttodt"].ToString().Substring(6, 4));

                // The rebuilt dates only appear as constant columns: punchToDate fills the
                // OTAmount column and punchFromDate fills timeloss. The WHERE clause uses the
                // session values as they are, compared with the office date as mm/dd/yyyy text,
                // and rows come back ordered by office date.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], '" + punchToDate + "' AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,'" + punchFromDate + "' as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101) between '" + SqlText(Session["rptfrdt"]).Trim() + "'  and '" + SqlText(Session["rpttodt"]) + "'  order by  dateoffice");

                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Daily Access Report start
            if (Convert.ToString(Session["ReportName"]) == "Accessreportwithlocation")
            {
                // Raw punches are matched to employees by card number and to the branch and
                // machine tables by inner joins, so a punch whose card or machine number has no
                // master row is left out. This query has no Temp_EmpId join, so it covers every
                // matched employee. The range test is on mm/dd/yyyy text (style 101), and rows are
                // sorted by employee code, then punch time.
                string accessQuery = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  '" + SqlText(Session["rptfrdt"]) + "' And   '" + SqlText(Session["rpttodt"]) + "' Order by Empcode , punchdatetime";
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), accessQuery);
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("DailypunchingDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
             
            #region Daily OverTime Report 
            // DailyOverTime and Dailyovertimesummay load the same rows from
            // Select_DailyOverTimeReportPrint and differ only in layout file and dataset name.
            if (Convert.ToString(Session["ReportName"]) == "DailyOverTime")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDaily_ot_Time", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion

            #region Daily Overtime Summary Report 
            if (Convert.ToString(Session["ReportName"]) == "Dailyovertimesummay")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyOT", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Daily Department Wise Summary Report
            // Department-wise, late-arrival and early-departure daily reports each pass only
            // rptfrdt to their own BusinessObject method.
            if (Convert.ToString(Session["ReportName"]) == "DailyDepartmentwisesummary")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Daily Late Arrival Report 
            if (Convert.ToString(Session["ReportName"]) == "DailyLateArrival")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyLateArrival", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Daily Early Departure Report 
            if (Convert.ToString(Session["ReportName"]) == "DailyEarlyDeparture")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region All In/Out Report 
            if (Convert.ToString(Session["ReportName"]) == "AllIn_OutReport")
            {
                // The command text is a procedure name followed by one quoted argument. SQL Server
                // runs a procedure named as the first statement of a batch even without EXEC, so
                // the name Seelct_In_Out_Table_Print must match the database exactly as spelled.
                DataTable DT = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  '" + SqlText(Session["rptfrdt"]) + "'");
                DataSet DS = new DataSet(); DS.Tables.Add(DT);
                ReportDataSource RDS = new ReportDataSource("DailyAll_InOutReportDataSet", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region OuttDuty Report
            if (Convert.ToString(Session["ReportName"]) == "OutDutyReport")
            {
                // Select_BreakSummaryReport takes a from-date, a to-date and an integer: the
                // out-duty layouts pass 3 and the tea layouts pass 1. Passing rptfrdt for both
                // dates limits the daily version to one day.
                DataTable DT = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                // The daily out-duty layout reads the same dataset name as the tea layouts,
                // "TeaDailyReportDataSet", so all four break-summary layouts share that name.
                ReportDataSource RDS = new ReportDataSource("TeaDailyReportDataSet", DT );
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/OutDutyDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Lunch Report21-Dec-11
            if (Convert.ToString(Session["ReportName"]) == "LunchReport")
            {

                // fromDate and todate are both filled from rptfrdt, and the office date must equal
                // it as mm/dd/yyyy text. dur1 and dur2 subtract break-in from break-out as
                // datetimes, format the result with style 120 (yyyy-mm-dd hh:mi:ss) and keep
                // characters 12–16, the hh:mi part: in at 13:00 and out at 13:45 gives "00:45". A
                // break of a day or more shows only the hours past the whole days, and a null time
                // gives null.
                DataTable DT = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"]) + "' as fromDate,'" + SqlText(Session["rptfrdt"]) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)='" + SqlText(Session["rptfrdt"]) + "'");
                ReportDataSource RDS = new ReportDataSource("NewBreakWiseReportDataSet", DT);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/NewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Tea Report
            if (Convert.ToString(Session["ReportName"]) == "TearReport")
            {
                DataTable DT = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);
                ReportDataSource RDS = new ReportDataSource("TeaDailyReportDataSet", DT);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
            #region Monthly Tea Report
            if (Convert.ToString(Session["ReportName"]) == "MonthlyTeaReport")
            {
                // The monthly tea report passes both session dates with the same integer 1 as the
                // daily tea report; the monthly out-duty report below does the same with 3.
                DataTable DT = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource RDS = new ReportDataSource("TeaDailyReportDataSet", DT);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/TeaMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly OutDuty Report
            if (Convert.ToString(Session["ReportName"]) == "MonthlyOutDutyReport")
            {
                DataTable DT = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource RDS = new ReportDataSource("TeaDailyReportDataSet", DT);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
            #region Monthly Lunch Report21-Dec-11
            if (Convert.ToString(Session["ReportName"]) == "MonthlyLunchReport")
            {

                // Same columns as the daily lunch query, but fromDate and todate carry the two
                // session dates, the office date must fall BETWEEN them as mm/dd/yyyy text, and
                // rows are ordered by office date.
                DataTable DT = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"]) + "' as fromDate,'" + SqlText(Session["rpttodt"]) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101) BETWEEN '" + SqlText(Session["rptfrdt"]) + "'  AND '" + SqlText(Session["rpttodt"]) + "' ORDER BY  dateoffice");
                ReportDataSource RDS = new ReportDataSource("NewBreakWiseReportDataSet", DT);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(RDS);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region DailyMannual punch Report 
            if (Convert.ToString(Session["ReportName"]) == "Dailymanualpunch")
            {

                // The daily manual-punch report reuses the monthly method, dataset name and
                // layout, with rptfrdt as both ends of the range.
                DataTable tmpdt = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyManualPunchDs", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region DailyManual rawdata  Report 
            if (Convert.ToString(Session["ReportName"]) == "DailyManualrawData")
            {
                // Select_DailyMachinePunch also gets rptfrdt twice, so it returns a single day's
                // machine punches.
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DailyMachinePunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region DailyMissing Punch Report 
            if (Convert.ToString(Session["ReportName"]) == "DailyMissPunch")
            {

                // Missing-punch rows for the day come from one argument, unlike the monthly
                // version, which takes a range.
                DataTable tmpdt = TelreVo.BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(tmpdt);
                ReportDataSource datasetd = new ReportDataSource("DailyMissingPunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly Performancesheet
            if (Convert.ToString(Session["ReportName"]) == "Monthlymainperformencenewfile")
            {
                // This and the Single variant below call separate methods and layouts but bind
                // under the same dataset name.
                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Performancesheet
            if (Convert.ToString(Session["ReportName"]) == "MonthlymainperformencenewfileSingle")
            {
                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region MonthlyAttendence


            if (Convert.ToString(Session["ReportName"]) == "Monthlymainattendence")
            {
                string monthFromDate;
                // rptfrdt and rpttodt are read here as yyyy-mm-dd (year at 0, month at 5, day at
                // 8) and rebuilt as mm/dd/yyyy. monthFromDate takes the from-date; monthToDate briefly holds it too
                // and is then overwritten with the to-date on the next line.
                string monthToDate = monthFromDate = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                monthToDate = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);
                DataTable outdt = null;
                // The office date, as mm/dd/yyyy text, must lie between the rebuilt dates, and its
                // year must equal the first four characters of rpttodt: "2024-03-01" to
                // "2024-03-31" gives 03/01/2024 to 03/31/2024 in 2024. TotalEmp repeats the row
                // count of Temp_EmpId on every row, Days is the day of the month, temp3 is the
                // first three letters of the weekday name in the server's language, and temp1 and
                // temp2 carry the rebuilt dates. Rows are ordered by employee id, then date.
                outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),'" + SqlText(monthFromDate) + "',103) as temp1,convert(char(10),'" + SqlText(monthToDate) + "',103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,'" + SqlText(monthFromDate) + "',101) and  convert(varchar,'" + SqlText(monthToDate) + "',101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=" + Convert.ToInt32(Session["rpttodt"].ToString().Substring(0, 4)) + " order By me.empid,ta.dateoffice  ");

                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
            }
            #endregion
            #region Monthly PerformancesheetA4.
            // Monthlymainperformence, RdVerticalPerformance, Monthlyform25 and
            // Monthlymainovertimesummary all fetch the same rows from
            // Select_monthlysubAttendenceReportPrint under one dataset name and differ only in
            // layout file. MonthlyStatement further down uses the same call under
            // SalaryReportDataSet.
            if (Convert.ToString(Session["ReportName"]) == "Monthlymainperformence")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
            #region Monthly Performancesheet rd vertical A3.
            if (Convert.ToString(Session["ReportName"]) == "RdVerticalPerformance")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/VerticalMonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Performancesheet A3.
            if (Convert.ToString(Session["ReportName"]) == "Monthlyform25")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Form25.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Over Time Summary Report
            if (Convert.ToString(Session["ReportName"]) == "Monthlymainovertimesummary")
            {
                DataTable performanceRows = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", performanceRows);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly W/staff E/Staff  Working  DurationAbsent
            if (Convert.ToString(Session["ReportName"]) == "E-StatffWorkingDurationreport")
            {
                // Both staff working-duration reports share one layout and dataset name; the third
                // argument, "2" here and "1" below, is the only difference in the call.
                DataTable performanceRows = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");
                ReportDataSource datasetd = new ReportDataSource("ReportSubMonthlyperformenceDataSet", performanceRows);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Convert.ToString(Session["ReportName"]) == "W-StatffWorkingDurationreport")
            {
                DataTable performanceRows = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");
                ReportDataSource datasetd = new ReportDataSource("ReportSubMonthlyperformenceDataSet", performanceRows);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly Present Report
            if (Convert.ToString(Session["ReportName"]) == "monthlymainpresentreport")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                // Renaming the table to "ss" does not affect binding, which goes by the
                // ReportDataSource name, not the table name.
                outdt.TableName = "ss";
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly Absent Report
            if (Convert.ToString(Session["ReportName"]) == "monthlymainabsentreport")
            {

                // The absent report follows the present report exactly, with its own method and
                // layout under the same dataset name.
                DataTable outdt = TelreVo.BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                outdt.TableName = "ss";
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly Early Departure Report
            if (Convert.ToString(Session["ReportName"]) == "Monthlymainearlydeparture")
            {
                // Early-departure and late-arrival monthly reports each take the two session dates
                // and bind under their own dataset names.
                DataTable outdt = TelreVo.BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Reportsubmonthlyearlydeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Late Arrival Report
            if (Convert.ToString(Session["ReportName"]) == "monthlymainlatearrival")
            {
                DataTable outdt = TelreVo.BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString()); ;
                ReportDataSource datasetd = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region OptionEmployeewise Attendance.
            if (Convert.ToString(Session["ReportName"]) == "OptEmpwiseinExcel")
            {

                // Slashes are removed and the text is compared with the office date in style 112
                // (yyyymmdd), so the session value must already be in year, month, day order:
                // "2024/03/05" becomes "20240305". Both ends of the range come from rptfrdt, so
                // the export covers one day.
                string qrfr = Session["rptfrdt"].ToString().Replace("/", "");
                string qrto = Session["rptfrdt"].ToString().Replace("/", "");
                // Status shows Present only for 'P'; any other status, null included, shows
                // Absent. The column aliases become the Excel headers.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + SqlText(qrfr) + "' and '" + SqlText(qrto) + "' ");

                DataSet ds = new DataSet();
                // With no rows nothing is written and the request carries on; no later report name
                // matches, so the page renders with an empty viewer.
                if (outdt.Rows.Count > 0)
                {


                    // The rows are rendered as an HTML table and sent with the Excel content type
                    // under the fixed name EmployeeLIst.xls; Response.End then stops the request.
                    string attachment = "EmployeeLIst.xls";
                    System.IO.StringWriter writer = new System.IO.StringWriter();
                    HtmlTextWriter htw = new HtmlTextWriter(writer);
                    DataGrid dg = new DataGrid();

                    dg.DataSource = outdt;
                    dg.DataBind();
                    dg.RenderControl(htw);
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + attachment);
                    this.EnableViewState = false;
                    Response.Write(writer.ToString());
                    Response.End();
                }
            }
            #endregion


            #region Daily Employee Date Wise Summary Report
            if (Convert.ToString(Session["ReportName"]) == "DailyEmpDateWiseSummary")
            {
                // Same date handling as the Excel export above: slashes removed, compared in style
                // 112, with rptfrdt at both ends of the range.
                string qrfr = Session["rptfrdt"].ToString().Replace("/", "");
                string qrto = Session["rptfrdt"].ToString().Replace("/", "");

                // Several columns carry values under names the layout binds to: Leave holds the
                // company id, BreakTime the company name and LUNCHEARLYDEPARTURE the branch name.
                // The first OTDuration column is isnull'ed to 0, so missing overtime shows as zero
                // rather than null.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + SqlText(qrfr) + "' and '" + SqlText(qrto) + "' ");

                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                // This layout reuses the dataset name of the daily performance report,
                // "ReportDailyperfomenceDs1".
                ReportDataSource datasetd = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly OverTimeReport
            if (Convert.ToString(Session["ReportName"]) == "MonthlyOvertimeReport")
            {
                // Monthly overtime, missing-punch and manual-punch reports each pass the two
                // session dates to their own BusinessObject method.
                DataTable outdt = TelreVo.BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyOvertimeDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly MissPunching
            if (Convert.ToString(Session["ReportName"]) == "MonthlyMissPunch")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthyMissPunchDs", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
            #region Monthly ManualPunching
            if (Convert.ToString(Session["ReportName"]) == "MonthlyManualPunch")
            {

                DataTable outdt = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyManualPunchDs", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Monthly MachinePunching
            if (Convert.ToString(Session["ReportName"]) == "MonthlyMachinePunch")
            {
                // Punches are tied to employees by card number and limited to ids listed in
                // Temp_EmpId. The range is tested on the punch time as mm/dd/yyyy text (style
                // 101), P_Day holds the punch's hh:mi, and rows are ordered by punch time.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between '" + SqlText(Session["rptfrdt"]) + "'   and '" + SqlText(Session["rpttodt"]) + "'   Order By  ta.punchdatetime  ");
                ReportDataSource datasetd = new ReportDataSource("MonthlyMachinePunchDs", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Leave Detail Report
            if (Convert.ToString(Session["ReportName"]) == "Select_LeaveDetail")
            {

                // The single-day leave detail passes rptfrdt twice; RdMonthlyLeaveDetails below
                // uses the same method and dataset name with the real range and its own layout.
                DataTable tmpdt = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("Select_LeaveDetailReportDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Convert.ToString(Session["ReportName"]) == "RdMonthlyLeaveDetails")
            {

                DataTable tmpdt = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("Select_LeaveDetailReportDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Yearly Absent Report
            if (Convert.ToString(Session["ReportName"]) == "YearlyAbsent")
            {
                // Yearly reports read Session["Year"]. The absent and present calls receive its
                // text, while the leave-balance call converts it to an int first, so a non-numeric
                // value throws FormatException there.
                DataTable tmpdt = TelreVo.BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource datasetd = new ReportDataSource("YearlyAbsentDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Yearly Leave Balance

            if (Convert.ToString(Session["ReportName"]) == "Select_YearlyLeaveBal")
            {

                DataTable tmpdt = TelreVo.BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("YearlyLeave_BalReportDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion

            #region Yearly Present Report

            if (Convert.ToString(Session["ReportName"]) == "YearlyPresent")
            {
                DataTable tmpdt = TelreVo.BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource datasetd = new ReportDataSource("YearlyPresentDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region SalaryReports

            if (Convert.ToString(Session["ReportName"]) == "MonthlyStatement")
            {

                // The monthly statement reuses the monthly attendance rows from
                // Select_monthlysubAttendenceReportPrint, bound as SalaryReportDataSet.
                DataTable outdt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("SalaryReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RdEsi")
            {

                // The paid-salary reports convert rptfrdt and rpttodt to integers, so for these
                // report names those keys must hold whole numbers rather than dates; a date string
                // makes Convert.ToInt32 throw FormatException.
                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("SalaryMonthlyStatementDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Convert.ToString(Session["ReportName"]) == "Overtime")
            {

                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("SalaryMonthlyStatementDataSet", tmpdt);
                // The overtime salary layout is loaded from the Report folder rather than
                // Report_Spanish.
                ReportViewer1.LocalReport.ReportPath = "Report/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RdPfStatement")
            {

                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("SalaryMonthlyStatementDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RdMonthlyStatement")
            {

                // RdMonthlyStatement, RdMonthlyStatement1, Rdpayslip and RdpayslipV share one data
                // call and the dataset name MonthlySalaryStatementsDataSet, and differ only in the
                // layout under SalaryReports_Spanish.
                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("MonthlySalaryStatementsDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Spanish/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RdMonthlyStatement1")
            {

                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("MonthlySalaryStatementsDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Spanish/MonthlySalaryStatements1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "Rdpayslip")
            {

                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("MonthlySalaryStatementsDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Spanish/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RdpayslipV")
            {

                DataTable tmpdt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("MonthlySalaryStatementsDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Spanish/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Convert.ToString(Session["ReportName"]) == "RDTdsDetailsReport")
            {

                // The TDS report reads FYear and TYear from session, both of which must convert to
                // integers.
                DataTable tmpdt = TelreVo.BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource datasetd = new ReportDataSource("TdsDetailsReportDataSet", tmpdt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_Spanish/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }


            #endregion


            #region Non HR Report
            #region Monthly Transaction Leave
            if (Convert.ToString(Session["ReportName"]) == "OptLeaveTran")
            {
                // Convert.ToInt32 of a missing "year" entry gives 0, which limits the rows to year
                // 0. The dates are compared as style 112 (yyyymmdd) text.
                string query = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=" + Convert.ToInt32(Session["year"]) + "   and Convert(char(10),T.dateOffice,112)  Between  '" + SqlText(Session["rptfrdt"]) + "' and  '" + SqlText(Session["rpttodt"]) + "'  ";
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);

                // The leave-transaction layout binds this query's rows under
                // "Monthly_Leave_TransactionDataSet"; the employee code is returned under the
                // alias DeptId.
                ReportDataSource datasetd = new ReportDataSource("Monthly_Leave_TransactionDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Yearly Leave Balance
            if (Convert.ToString(Session["ReportName"]) == "YearlyLeaveBalance")
            {
                // The year is the first four characters of rptfrdt, passed through Convert.ToInt32
                // so only a number reaches the query text: "2024-01-01" gives "2024", and
                // non-digits throw FormatException.
                string Year = Convert.ToInt32(Session["rptfrdt"].ToString().Substring(0, 4)).ToString();

                // Balance is the opening amount minus the leave values used that year under the
                // same leave code; isnull turns no matching rows into 0, so an opening of 12 with
                // 4.5 days used gives 7.5, and with nothing used the balance equals the opening.
                // Opening rows with a blank leave type code are left out, and Temp_EmpId limits
                // the employees.
                string balanceQuery = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + Year + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + Year + ") as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=" + Year + "  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";
                DataTable balanceRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), balanceQuery);
                ReportDataSource balanceSource = new ReportDataSource("YearlyLeaveBalanceReportDataSet", balanceRows);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(balanceSource);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Daily Performance with leavedetails Report start

            if (Convert.ToString(Session["ReportName"]) == "DailyRdPerformancewithLeave")
            {
                // The performance-with-leave report takes the two session dates and binds under
                // MonthlyPerformanceLeaveReportDataSet.
                DataTable outdt = TelreVo.BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource datasetd = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", outdt);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion
            #region Monthly Break Count
            if (Convert.ToString(Session["ReportName"]) == "MonthlyBreakwisePerformance")
            {
                // Same text-EXEC pattern as the in/out report: the procedure name followed by two
                // quoted dates. The daily break report below passes rptfrdt twice and uses a
                // different layout with the same dataset name.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"]) + "','" + SqlText(Session["rpttodt"]) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/BreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Daily Break Count
            if (Convert.ToString(Session["ReportName"]) == "BreakwisePerformance")
            {
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"]) + "','" + SqlText(Session["rptfrdt"]) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Spanish/DailyBreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion
             
            #region Non HR Report.

            #region rdDistance

            if (Convert.ToString(Session["ReportName"]) == "rdDistance")
            {
                // GPS rows are joined to employees by card number and limited to Temp_EmpId; the
                // first punch time as mm/dd/yyyy text must equal rptfrdt. G.* brings every
                // GprReportRowData column, so a column added to that table also appears in the
                // result; t1 to t5 are constant fillers.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"]) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GPSRouting.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Rd Workinghrs

            if (Convert.ToString(Session["ReportName"]) == "RdWorkinghrs")
            {
                // Same rows as the distance report, but t1 holds the first punch time as hh:mi and
                // t2 the second punch time as hh:mi:ss.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"]) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GPSDurationReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Rd Other Punching
            if (Convert.ToString(Session["ReportName"]) == "RdOtherReport")
            {
                // Only manual punches with ImageData present are returned. t1 joins dd/mm/yyyy and
                // hh:mi with a space, e.g. "05/03/2024 09:07"; t4 is the hh:mi:ss time padded to
                // ten characters, and t5 carries the stored location. Rows are ordered by punch
                // time, then card.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)  between '" + SqlText(Session["rptfrdt"]) + "' and  '" + SqlText(Session["rpttodt"]) + "' order by G.Punchdatetime,  G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GpsPhotoReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Distance

            if (Convert.ToString(Session["ReportName"]) == "rdmonthlyDistance")
            {
                // Unlike the daily GPS query, there is no Temp_EmpId join, so every matched
                // employee's rows in the range come back, ordered by first punch time, then card.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  '" + SqlText(Session["rptfrdt"]) + "'  and '" + SqlText(Session["rpttodt"]) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GPSRoutingmonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion

            #region Monthly Workinghrs

            if (Convert.ToString(Session["ReportName"]) == "RdmonthlyWorkinghrs")
            {
                // Monthly working hours use the same columns as the daily version over a range,
                // again without the Temp_EmpId join.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between '" + SqlText(Session["rptfrdt"]) + "' and '" + SqlText(Session["rpttodt"]) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GPSDurationMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            #endregion


            #region Rd Monthly Other Punching
            if (Convert.ToString(Session["ReportName"]) == "RdmonthlyOtherReport")
            {
 
                // Monthly photo punches keep the ImageData filter and column layout of the daily
                // query, over a mm/dd/yyyy text range and without the Temp_EmpId join.
                DataTable outdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between '" + SqlText(Session["rptfrdt"]) + "' and '" + SqlText(Session["rpttodt"]) + "'  order by Punchdatetime,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(outdt);
                ReportDataSource datasetd = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_Spanish/GpsPhotoMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(datasetd);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }

            #endregion


            #endregion
            #endregion

        }
    }
    #endregion
    #region Button Events


    protected void cmdcancel_Click(object sender, System.EventArgs e)
    {
        // Cancel leaves for welcome.aspx and leaves the session report settings as they are.
        Response.Redirect("welcome.aspx");
    }


    /// <summary>
    /// Session["pagename"] must be set before this button is used, since ToString on a missing
    /// entry throws.
    /// </summary>
    protected void cmdsave_Click(object sender, System.EventArgs e)
    {
        //Opens the screen from where the current screen was called 
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, System.EventArgs e)
    {

    }
    #endregion

    #region Helpers
    /// <summary>
    /// Converts the value to text and doubles each single quote so it stays inside one quoted SQL
    /// literal: "O'Neil" becomes "O''Neil". A null value becomes an empty string, so a missing
    /// session date gives '' in the query rather than failing here. Callers wrap the result in
    /// quotes themselves.
    /// </summary>
    private static string SqlText(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }

    /// <summary>
    /// Strips every character except digits and commas, then returns "0" if nothing is left, so an
    /// IN(...) list built from it is never empty: "12,15" stays as it is, "12; 15" becomes "12,15"
    /// and "abc" becomes "0".
    /// </summary>
    private static string SqlIdList(string ids)
    {
        string safeIds = Regex.Replace(ids, "[^0-9,]", "");
        return safeIds.Length > 0 ? safeIds : "0";
    }
    #endregion
}
