/*
 * Chooses a report from the text in Session["ReportName"], fetches its rows and binds them to a
 * ReportViewer local report. In a few cases it streams the rows to the browser as an Excel file
 * instead. Page_Load does all the work on the first request, after checking that Session["uid"] is
 * set. It runs a long run of independent if blocks, each filling a DataTable from a
 * TelreVo.BusinessObject method or from SQL text sent through Database.ExecuteTextDataTable with
 * the connection string in Session["con"]. Filters come from other session entries, mainly rptfrdt
 * and rpttodt, and values put inside quoted SQL literals pass through SqlText. The two button
 * handlers only redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
public class Arabic_Emp_ReportViewer : System.Web.UI.Page
{

    string comp_name;
    string comp_address;
    string comp_phone;

    protected Button cmdsave;
    protected Button cmdcancel;
    /// <summary>
    /// Renders the reports in local mode. A block sets LocalReport.ReportPath to an .rdlc file and
    /// adds a ReportDataSource whose name must equal a dataset name declared inside that file, or
    /// the report cannot bind it.
    /// </summary>
    protected ReportViewer ReportViewer1;
    protected ObjectDataSource ObjectDataSource1;

    /// <summary>
    /// Doubles every single quote so the value can sit between quotes in a T-SQL string literal.
    /// For example, it's becomes it''s, which SQL Server reads back as it's. Only quotes are
    /// changed. The method is applied to values placed between quotes, not to the id lists built
    /// for the IN clauses. A null argument throws NullReferenceException, but callers pass ToString
    /// results.
    /// </summary>
    private static string SqlText(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Builds the requested report. The blocks below are separate if statements, not an else-if
    /// chain, so every condition is tested on each first load. When ReportName matches no block,
    /// the viewer keeps whatever path and data sources the page started with. Blocks that export to
    /// Excel end the response themselves, so blocks after them do not run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so a browser or proxy asks the server again instead
        // of showing a stored copy of a report built from earlier session values.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Reports are built only on the initial request. Postbacks, such as the cmdsave and
        // cmdcancel clicks, skip this whole block and run just their handlers.
        if (!IsPostBack)
        {
            // With no uid in session the user goes to Default.aspx. The return keeps the report
            // code from running if the redirect lets the request continue.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Blocks from here on mostly share one pattern. They fetch a DataTable, put it in a
            // new DataSet (ds.Tables[0] is that same table), register it under a dataset name,
            // point the viewer at an .rdlc file and call Refresh so the report is processed again
            // with the new source.
            if (Session["ReportName"] == "Department")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_DepartmentPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // "DepartmentReport" must match the dataset name inside DepartmentReport.rdlc,
                // because LocalReport pairs data sources with report datasets by name.
                ReportDataSource rds = new ReportDataSource("DepartmentReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DepartmentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                // This block and the GPS blocks at the end set Visible to true; the other blocks
                // leave the viewer's visibility as it is.
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();

            }
            // The key is spelled "Desgnation" here, so the value stored in ReportName must use the
            // same spelling for this block to run.
            if (Session["ReportName"] == "Desgnation")
            {

                DataTable dt = TelreVo.BusinessObject.SelectMst_DesignationPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DesigReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DesigReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Branch_per is placed as-is inside the IN list and is expected to be comma-separated
            // ids. For example, 3,7 produces in(3,7). An empty value becomes 0, producing in(0),
            // so the statement never contains in(), which SQL Server rejects. A missing Branch_per
            // throws NullReferenceException on ToString here, whereas the Employee block tolerates
            // it.
            if (Session["ReportName"] == "Branch")
            {
                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length <= 0)
                {
                    branchIds = "0";
                }

                // The ids are neither quoted nor passed through SqlText, so the session text has
                // to already be a valid numeric list. The rows come back sorted by Branch_Name.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + branchIds + ") Order by [Branch_Name]  ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetBranch", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportBranch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }


            // Grade, employment type, shift, holiday and leave type follow the same master-data
            // pattern: a parameterless business call, then the matching dataset name and .rdlc
            // file.
            if (Session["ReportName"] == "Grade")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_GradePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetGrade", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "EmploymentType")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetEmploymentType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportEmploymentType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            // The shift report takes no date filter. The rows are whatever SelectMst_ShiftPrint
            // returns.
            if (Session["ReportName"] == "ShiftDetail")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_ShiftPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetShiftDetails", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // Uses the same id-list rule as Branch, but with Company_per. A non-empty value such
            // as 1,2 produces in(1,2), and an empty one produces in(0). A null Company_per throws
            // on ToString before the length test is reached.
            if (Session["ReportName"] == "Company")
            {
                string companyIds = "";
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Session["Company_per"].ToString();
                }
                else
                {
                    companyIds = "0";
                }
                // Returns company details, including the registration number columns, for the
                // permitted ids, ordered by CompanyName.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + companyIds + ")  Order by [CompanyName] ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("CompanyReportDataset", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "Holiday")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_HolidayPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetHoliDays", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "LeaveType")
            {
                DataTable dt = TelreVo.BusinessObject.SelectMst_LeaveTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetLeaveType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // Unlike the Branch block, a missing Branch_per is handled here: the code writes "0"
            // back into the session, so later requests in the same session also read 0 instead of
            // null.
            if (Session["ReportName"] == "Employee")
            {
                string branchIds = "";
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    if (branchIds.Length == 0)
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                    branchIds = "0";
                }
                // Comma joins tie each employee to its company, department, designation, branch,
                // office time policy and shift. They act as inner joins, so an employee lacking
                // any of these rows is left out. Join dates and shift start dates use style 103,
                // giving dd/mm/yyyy text, and the rows are ordered by EmpCode.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "   select empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + branchIds + ") order by EmpCode   ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetEmployeeReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            // The dataset name DataSetOfficeTomePolicy and the file ReporOfficeTimePolicy.rdlc are
            // used exactly as spelled. The source name has to equal the dataset name inside the
            // .rdlc for the report to bind.
            if (Session["ReportName"] == "Emptimepolicy")
            {
                DataTable dt = TelreVo.BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetOfficeTomePolicy", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            // Daily reports from here pass rptfrdt as a string. Any parsing of its format happens
            // inside the business method, not in this page.
            if (Session["ReportName"] == "Dailyperfomence")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // The daily attendance report follows the same pattern with its own method, dataset
            // name and file.
            if (Session["ReportName"] == "DailyAttendence")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyAttendence", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // Selects one day of in/out times. The office date is turned into style 103 text
            // (dd/mm/yyyy) and compared as text with rptfrdt, so rptfrdt must be in that same
            // layout. The join with Temp_empid limits the rows to employee ids listed in that
            // table. IN1 and OUT2 are each split into a date and an hh:mm time, the time being
            // char(5) of style 108. temp1 to temp6 are constant 't' columns.
            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                string query = ("select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)='" + SqlText(Session["rptfrdt"].ToString()) + "' order by e.empcode,e.cardno   ");
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the night-shift query. dateoffice is cut to its mm/dd/yyyy text
            // (style 101) and converted back to datetime, which drops any time part, so BETWEEN
            // includes both end days in full. rptfrdt and rpttodt are parsed with style 101 too.
            // Output dates use style 120 truncated to char(10), which gives yyyy-mm-dd.
            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                string query = ("select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode,e.cardno   ");
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Instead of using the viewer, this block sends the rows as a download. ROW_NUMBER
            // numbers them by empcode as S.N. The Middle Name and Last Name columns are empty
            // constants, and dbo.convertTime formats the worked hours. The column aliases become
            // the header row of the exported sheet.
            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
                string query = ("select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode   ");
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);

                // A DataGrid created in code is used only to turn the DataTable into an HTML
                // table. It is never added to the page.
                DataGrid DgReport = new DataGrid();
                DgReport.DataSource = dt;
                DgReport.DataBind();

                // DateTime.Now.Date is turned into text using the server culture, which can
                // contain slashes and also carries the midnight time that Date keeps. Slashes are
                // removed so the header holds a single file name, not something read as a path.
                string filename = "BooksList-" + DateTime.Now.Date + ".xls";
                filename = filename.Replace("/", "");
                // Clears anything already buffered and buffers the rest, so the download contains
                // only the style block and the table.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition", "attachment; filename=" + filename);
                // The Excel content type and the attachment header make the browser offer the HTML
                // table as an .xls file, which Excel opens as a sheet.
                Response.ContentType = "application/vnd.ms-excel";
                this.EnableViewState = false;
                System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
                HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);
                DgReport.HeaderStyle.Font.Bold = true;
                DgReport.RenderControl(oHtmlTextWriter);
                // The inline style gives tables and cells dotted borders and centres the cell text
                // when Excel reads the HTML.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(oStringWriter.ToString());
                // Response.End stops the page by aborting the request, so no page markup follows
                // the table in the file and the remaining if blocks do not run.
                Response.End();
            }
            // DailyPresent calls Select_DailyAbsetismReportPrint1, and dailyAbsent below calls the
            // method without the trailing 1. The two blocks differ in the method called, the
            // dataset name and the .rdlc file.
            if (Session["ReportName"] == "DailyPresent")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyPresent", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "dailyAbsent")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAbsentReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // The command text runs the stored procedure with Exec. Its single argument is the
            // trimmed rptfrdt, escaped by SqlText and quoted. The connection string is trimmed
            // before use as well.
            if (Session["ReportName"] == "DailyPunhingreport")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), " Exec dbo.Select_DailyPunchingReport '" + SqlText(Session["rptfrdt"].ToString().Trim()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailypunchingDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyPunchingReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // The date filter compares text. dateoffice as style 101 (mm/dd/yyyy) is tested with
            // BETWEEN against the two session strings, so the order is character by character and
            // both bounds must use the mm/dd/yyyy layout. Rows are limited to employees in
            // Temp_EmpId and sorted by PayCode, then DateOffice. timeloss subtracts the scheduled
            // lunch minutes from the minutes between out1 and in2.
            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                // Manual joins the four manual-flag columns with commas, for example four flags
                // become a,b,c,d. temp1 to temp4 hold the hh:mm of punch1 to punch4.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), "SELECT      me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],  dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED, des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2, Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,'temp1' as temp5 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)  Between '" + SqlText(Session["rptfrdt"].ToString()) + "' And   '" + SqlText(Session["rpttodt"].ToString()) + "' order BY Paycode,DateOffice");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailypunchingDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MOnthlyPunchingReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }



            // DailyOverTime and Dailyovertimesummay call the same method with the same date. Only
            // the dataset name and the .rdlc file differ, so both reports are fed the same rows.
            if (Session["ReportName"] == "DailyOverTime")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDaily_ot_Time", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "Dailyovertimesummay")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyOT", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // The department-wise summary passes the single date rptfrdt to its own business
            // method.
            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Late arrival and early departure each use a dedicated method that takes the single
            // rptfrdt date.
            if (Session["ReportName"] == "DailyLateArrival")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyLateArrival", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // The command text is the procedure name followed by the quoted date. SQL Server runs
            // a batch whose first statement is a procedure name as a call to that procedure, even
            // without Exec.
            if (Session["ReportName"] == "AllIn_OutReport")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  '" + SqlText(Session["rptfrdt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAll_InOutReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // The break reports call Select_BreakSummaryReport with a trailing integer. The value
            // is 3 here with the out-duty files, 2 with the lunch files and 1 with the tea files.
            // All six break blocks register the name TeaDailyReportDataSet and pass dt directly
            // without a DataSet.
            if (Session["ReportName"] == "OutDutyReport")
            {
                // For the daily break reports, rptfrdt is passed as both the start and the end, so
                // the range covers one day.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/OutDutyDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "LunchReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 2);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/LunchDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "TearReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // The monthly break reports differ from the daily ones only by passing rpttodt as the
            // upper bound and by using the monthly .rdlc files.
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/TeaMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 2);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/LunchMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Reuses the monthly manual-punch method and MonthlyManualPunchReport.rdlc with
            // rptfrdt as both bounds, giving a one-day version of the MonthlyManualPunch block
            // further down.
            if (Session["ReportName"] == "Dailymanualpunch")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Asks the machine-punch method for the single day rptfrdt, passing it as both bounds.
            if (Session["ReportName"] == "DailyManualrawData")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);

                ReportDataSource rds = new ReportDataSource("DailyMachinePunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            // Missing punches for the day come from Select_DailyMissPunch, which takes only
            // rptfrdt.
            if (Session["ReportName"] == "DailyMissPunch")
            {
                DataTable dt = TelreVo.BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyMissingPunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Reads rptfrdt as yyyy?MM?dd with any one-character separators and rebuilds it as
            // MM/dd/yyyy. For example, yyyy-MM-dd takes characters 5-6 as the month, 8-9 as the
            // day and 0-3 as the year. A string shorter than ten characters throws
            // ArgumentOutOfRangeException.
            if (Session["ReportName"] == "Monthlymainattendence")
            {
                string startdate = "" + Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                string todate = "" + Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);


                // @year is sent as a real parameter: the first four characters of rpttodt.
                // startdate and todate are inserted as quoted literals after SqlText. The BETWEEN
                // compares style 101 text of dateoffice with them as text, and
                // year(dateoffice)=@year limits the rows to the to-date's year. TotalEmp repeats
                // the Temp_EmpId row count on every row, Days is the day of the month, and temp3
                // holds the first three letters of the weekday name.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),'" + SqlText(startdate) + "',103) as temp1,convert(char(10),'" + SqlText(todate) + "',103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,'" + SqlText(startdate) + "',101) and  convert(varchar,'" + SqlText(todate) + "',101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=@year order By me.empid,ta.dateoffice  ", new SqlParameter[] { new SqlParameter("@year", Session["rpttodt"].ToString().Substring(0, 4)) });

                // This block registers its source under MonthlyPerformanceReportDataSet for
                // MonthlyAttendanceReport.rdlc and makes no Refresh call of its own.
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);

            }

            // Monthly performance, the monthly overtime summary and MonthlyStatement further down
            // all use Select_monthlysubAttendenceReportPrint over rptfrdt..rpttodt. Each binds the
            // rows to a different .rdlc file.
            if (Session["ReportName"] == "Monthlymainperformence")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // The E- and W- staff reports both use Select_MonthlyPerformanceReport_Wstaff and the
            // same .rdlc. They differ only in the last argument, "2" here and "1" in the next
            // block.
            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");
                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");
                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                // Renaming the returned table to "ss" leaves the binding untouched, because the
                // viewer matches the source by the ReportDataSource name, not by the table name.
                dt.TableName = "ss";
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                dt.TableName = "ss";
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }


            // The early-departure and late-arrival monthly reports pass rptfrdt and rpttodt to
            // their own methods and use their own dataset names.
            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Reportsubmonthlyearlydeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                DataTable dt = TelreVo.BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Removing the slashes turns a yyyy/MM/dd value into yyyyMMdd, which is the form of
            // style 112 used for dateoffice below. Both bounds are built from rptfrdt, so the
            // range spans that one day.
            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                string fromYmd = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));
                string toYmd = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));
                // Status shows Present when ta.Status is P and Absent for any other value. Company
                // Code carries me.companyId. The text comparison on style 112 works because
                // yyyyMMdd sorts in date order.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name', me.companyId as 'Company Code',convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + fromYmd + "' and '" + toYmd + "' ");
                DataSet ds = new DataSet();


                // A file is sent only when there are rows. With an empty result nothing is
                // written, and the page goes on to the remaining blocks with the viewer
                // unconfigured.
                if (dt.Rows.Count > 0)
                {
                    string fileName = "EmployeeLIst.xls";
                    System.IO.StringWriter tw = new System.IO.StringWriter();
                    HtmlTextWriter hw = new HtmlTextWriter(tw);
                    DataGrid dgGrid = new DataGrid();
                    dgGrid.DataSource = dt;
                    dgGrid.DataBind();

                    //Get the HTML for the control.
                    dgGrid.RenderControl(hw);

                    //Write the HTML back to the browser.
                    Response.ContentType = "application/vnd.ms-excel";
                    // The fixed name EmployeeLIst.xls is offered for download, and the rendered
                    // DataGrid HTML is sent as the Excel content.
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName + "");
                    this.EnableViewState = false;
                    Response.Write(tw.ToString());
                    // Ends the response right after the table, so no page markup is added to the
                    // download.
                    Response.End();

                }
            }
            // Uses the same yyyyMMdd handling as the block above, with both bounds taken from
            // rptfrdt. OTDuration is wrapped in isnull so a missing value arrives as 0. Some
            // aliases do not match their contents: Leave holds me.companyId, BreakTime holds the
            // company name and LUNCHEARLYDEPARTURE holds the branch name.
            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                string fromYmd = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));
                string toYmd = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));

                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + fromYmd + "' and '" + toYmd + "' ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // Binds under ReportDailyperfomenceDs1, the same dataset name as the
                // Dailyperfomence block, but uses MonthlyDateWiseSummary.rdlc.
                ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            // Overtime, missed-punch and manual-punch monthly reports each pass rptfrdt and
            // rpttodt to a dedicated business method.
            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyOvertimeDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthyMissPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            if (Session["ReportName"] == "MonthlyManualPunch")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Punches are matched to employees by card number and limited to empids in Temp_EmpId.
            // Converting text to text ignores the style argument, so the BETWEEN compares the
            // style 101 text of punchdatetime with the session strings as given. P_Day holds the
            // hh:mm of the punch, and rows are ordered by punch time.
            if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between convert(varchar,'" + SqlText(Session["rptfrdt"].ToString()) + "',103)and convert(varchar,'" + SqlText(Session["rpttodt"].ToString()) + "',103)   Order By  ta.punchdatetime  ");
                ReportDataSource rds = new ReportDataSource("MonthlyMachinePunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }

            // Select_LeaveDetail gets rptfrdt as both bounds here for a single day.
            // RdMonthlyLeaveDetails below passes rptfrdt and rpttodt and uses the monthly file.
            if (Session["ReportName"] == "Select_LeaveDetail")
            {
                DataTable dt = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                DataTable dt = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }


            // The yearly reports read Session["Year"]. The absent and present methods take it as a
            // string.
            if (Session["ReportName"] == "YearlyAbsent")
            {
                DataTable dt = TelreVo.BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyAbsentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {
                // Convert.ToInt32 needs Year to hold whole-number text, for example 2 parses to 2.
                // Other text throws FormatException, and a null entry throws on ToString.
                DataTable dt = TelreVo.BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));

                ReportDataSource rds = new ReportDataSource("YearlyLeave_BalReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }


            if (Session["ReportName"] == "YearlyPresent")
            {
                DataTable dt = TelreVo.BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyPresentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // The same monthly attendance rows feed SalaryReport.rdlc under the name
            // SalaryReportDataSet.
            if (Session["ReportName"] == "MonthlyStatement")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("SalaryReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // From here on, the salary reports parse rptfrdt and rpttodt as integers with
            // Convert.ToInt32, so these entries must hold whole-number text or FormatException is
            // raised. Six blocks share SelectTran_PaidSalaryDetailPrint and differ only in the
            // dataset name and the file. Files from RdMonthlyStatement onward are loaded from the
            // SalaryReports folder instead of Arabic_Report.
            if (Session["ReportName"] == "RdEsi")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()),Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Overtime")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdPfStatement")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdMonthlyStatement")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Rdpayslip")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdpayslipV")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // The TDS report reads FYear and TYear, converted to integers, and loads its file from
            // SalaryReports.
            if (Session["ReportName"] == "RDTdsDetailsReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource rds = new ReportDataSource("TdsDetailsReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OptLeaveTran")
            {
                // Leave transactions for rptfrdt..rpttodt are bound under
                // Monthly_Leave_TransactionDataSet.
                DataTable dt = TelreVo.BusinessObject.Select_LeaveTran(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Monthly_Leave_TransactionDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                // Takes characters 6 to 9 of rptfrdt as the year, which matches a dd/MM/yyyy
                // layout. This differs from Monthlymainattendence, which reads the year from the
                // first four characters of rpttodt.
                string yearText = Session["rptfrdt"].ToString().Substring(6, 4);
                // @year filters both the opening balance (YearNo) and the attendance rows used in
                // the sums. Consume sums LeaveAmount, while Balance is Opening minus the sum of
                // LeaveValue. isnull turns an empty sum into 0, so an unused leave type shows its
                // full opening balance. Rows whose LTypeCode is blank are dropped.
                string balanceQuery = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from " +
                 " Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig where  YearNo=@year  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId order by emp.EmpCode  ";
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), balanceQuery, new SqlParameter[] { new SqlParameter("@year", yearText) });
                ReportDataSource rds = new ReportDataSource("YearlyLeaveBalanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Performance with leave calls MonthlyPerformanceWithLeaveReport over rptfrdt..rpttodt
            // and uses the daily file name.
            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                DataTable dt = TelreVo.BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            // Calls Select_BreakReport_Print with two quoted, escaped dates. The monthly block
            // passes rptfrdt and rpttodt, and BreakwisePerformance below passes rptfrdt twice and
            // uses DailyBreaksReport.rdlc.
            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rpttodt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/BreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "BreakwisePerformance")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rptfrdt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Arabic_Report/DailyBreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }


            // GPS rows from GprReportRowData are joined to employee, department, designation,
            // branch and company by card number and ids. The day filter compares style 101 text of
            // Punchdatetime1 with rptfrdt, so rptfrdt must be in mm/dd/yyyy layout. G.* brings
            // every GPS column, and t1 to t5 are constant placeholders here.
            if (Session["ReportName"] == "rdDistance")
            {
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRouting.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "RdWorkinghrs")
            {
                // Same rows as the distance report, but t1 is the hh:mm of Punchdatetime1 and t2
                // the hh:mm:ss of Punchdatetime2 for the duration layout.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdOtherReport")
            {
                // Photo punches come from Tran_ManualPunch_loc, limited to rows with ImageData
                // present. t1 combines the dd/mm/yyyy date with the hh:mm time, and t5 carries the
                // location.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "rdmonthlyDistance")
            {
                // Monthly distance uses BETWEEN on style 101 text with rptfrdt and rpttodt, so the
                // bounds compare character by character. The rows are ordered by Punchdatetime1,
                // then card number.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  '" + SqlText(Session["rptfrdt"].ToString()) + "'  and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRoutingmonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
                // Monthly duration report: the same time columns as the daily one over the
                // rptfrdt..rpttodt text range.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                // Monthly photo report: the same columns and ImageData condition as the daily one,
                // over the text range and ordered by punch time, then card.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
        }
    }
    /// <summary>
    /// Leaves the viewer for EmployeeProfile.aspx.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }
    /// <summary>
    /// Goes back to the page named in Session["pagename"]. If that entry is missing, ToString
    /// throws NullReferenceException.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
}
