/*
 * Builds one report per request from session state: on a first, non-postback load with a signed-in
 * session, Page_Load reads Session["ReportName"], and each branch whose name matches loads a
 * DataTable and hands it to ReportViewer1 with an RDLC path and a data source name. The rows come
 * either from BusinessObject methods or from SQL run through ExecuteTextDataTable against the
 * connection string in Session["con"]. Date bounds, years and id lists also come from the session
 * (rptfrdt, rpttodt, Year, FYear, TYear, Branch_per, Company_per), so the page that fills them
 * must write them in the exact text form each query compares against. Two branches can instead
 * stream the rows as an HTML table served as an Excel download and end the response. IdList
 * screens the id lists spliced into IN clauses, and the two button handlers leave the page by
 * redirect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

using Microsoft.Reporting.WebForms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Aspose.Excel;
using TelreVo;



/// <summary>
/// The page keeps no report state of its own between requests. Every input arrives through Session
/// keys filled by other pages, and the only session write is the Branch_per default in the Employee
/// branch.
/// </summary>
public class Thai_ReportViewer : System.Web.UI.Page
{
    private string comp_name;
    private string comp_address;
    private string comp_phone;
    /// <summary>
    /// The protected control fields are filled in by ASP.NET from the page markup, matched by
    /// control ID. Each field name here has to stay the same as the ID of its control, or the field
    /// is left null and the first use throws.
    /// </summary>
    protected Button cmdsave;
    protected Button cmdcancel;
    /// <summary>
    /// ReportViewer1 shows reports in local processing mode. Each viewer branch below gives it an
    /// RDLC file path and one named data source, and the viewer renders that file against the
    /// supplied rows.
    /// </summary>
    protected ReportViewer ReportViewer1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl frmPrint; // Mono has no HtmlIframe
    protected ObjectDataSource ObjectDataSource1;
    /// <summary>
    /// Runs once per request before the page renders. The report checks are separate if statements,
    /// not an else-if chain, so every condition is evaluated in order unless an export branch ends
    /// the response first. Any branch whose name matches adds its data source to the same
    /// LocalReport. A name that matches no branch leaves the viewer without a report.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "Report->:Thai_Report Viewer";
        // Marks the response as not cacheable. Going back to this page, or opening it again after
        // the session values have changed, then asks the server for a fresh report instead of
        // showing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Report setup happens only on the initial request. Postbacks, such as the clicks handled
        // below, skip it, so the data sources are not added a second time to the same LocalReport.
        if (!Page.IsPostBack)
        {
            // A missing uid entry counts as not signed in. The user is sent to Default.aspx before
            // any other session key is read or any database call is made.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                // The return makes the exit explicit, so none of the report branches below can run
                // for a request that has been redirected.
                return;
            }
            // Department master list from BusinessObject.SelectMst_DepartmentPrint. The name
            // DepartmentReport must equal the dataset name declared inside DepartmentReport.rdlc,
            // or the viewer cannot find the data when it renders.
            if (Session["ReportName"] == "Department")
            {
                DataTable reportTable = BusinessObject.SelectMst_DepartmentPrint();
                DataSet reportData = new DataSet();
                // A DataTable can belong to only one DataSet, so this Add throws if the returned
                // table is already in another set. Only reportData.Tables[0], the table just added,
                // is handed to the viewer.
                reportData.Tables.Add(reportTable);
                // The first constructor argument is the dataset name the RDLC file refers to. The
                // second is the row source, here the table just placed in reportData.
                ReportDataSource RepDataSource = new ReportDataSource("DepartmentReport", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DepartmentReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                // Visible is set explicitly here and in the GPS branches at the end. The other
                // branches keep whatever visibility the markup gives the viewer.
                this.ReportViewer1.Visible = true;
                // Refresh makes the viewer process the report again with the data source just
                // added, instead of keeping anything it already had.
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Matches only the exact text "Desgnation". The rows from SelectMst_DesignationPrint
            // are bound under the name DesigReport, which DesigReport.rdlc has to declare.
            if (Session["ReportName"] == "Desgnation")
            {
                DataTable reportTable = BusinessObject.SelectMst_DesignationPrint();
                
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DesigReport", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DesigReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Lists the branches the user may see. Branch_per holds the permitted branch ids as
            // text and must be present here: ToString on a missing entry throws
            // NullReferenceException. The Employee branch below checks for null first.
            if (Session["ReportName"] == "Branch")
            {
                string branchIds = Session["Branch_per"].ToString();
                int idsLength = branchIds.Length;
                // An empty permission list becomes "0". The IN clause then still holds one value,
                // and the query matches at most a branch with id 0 instead of failing on empty
                // parentheses.
                if (idsLength == 0)
                {
                    branchIds = "0";
                }
                else
                {
                    branchIds = Session["Branch_per"].ToString();
                }
                // The ids are spliced into the SQL text rather than passed as parameters, so they
                // go through IdList first. For example, Branch_per = "2,5" gives in(2,5), and any
                // text IdList rejects gives in(0). Rows are sorted by branch name.
                DataTable reportTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + IdList(branchIds) + ") Order by [Branch_Name]  ");
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // DataSetBranch must match the dataset name in ReportBranch.rdlc. The four
                // selected columns, name, address, phone and email, are the fields that report
                // reads.
                ReportDataSource RepDataSource = new ReportDataSource("DataSetBranch", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportBranch.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Grade master list from SelectMst_GradePrint, shown with ReportGrade.rdlc under the
            // data source name DataSetGrade.
            if (Session["ReportName"] == "Grade")
            {
                DataTable reportTable = BusinessObject.SelectMst_GradePrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetGrade", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportGrade.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Employment types from SelectMst_EmploymentTypePrint, bound as DataSetEmploymentType
            // to ReportEmploymentType.rdlc.
            if (Session["ReportName"] == "EmploymentType")
            {
                DataTable reportTable = BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetEmploymentType", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportEmploymentType.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The ShiftDetail name loads SelectMst_ShiftPrint and binds it as DataSetShiftDetails.
            // The RDLC file name uses "ShiftDetails" with a trailing s, while the report name
            // compared here has none.
            if (Session["ReportName"] == "ShiftDetail")
            {
                DataTable reportTable = BusinessObject.SelectMst_ShiftPrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetShiftDetails", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportShiftDetails.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Companies the user may see, taken from Company_per the same way Branch_per is used
            // above. An empty list becomes "0", and a missing key throws at the ToString call in
            // the if condition.
            if (Session["ReportName"] == "Company")
            {
                string companyIds="";
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Session["Company_per"].ToString();
                }
                else
                { 
                    companyIds = "0"; 
                }
                // IdList guards the spliced id list. The ten selected columns, from company name
                // down to the registration numbers, are the fields CompanyReport.rdlc expects,
                // sorted by CompanyName.
                DataTable reportTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + IdList(companyIds) + ")  Order by [CompanyName] ");
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("CompanyReportDataset", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/CompanyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Holiday list from SelectMst_HolidayPrint, bound as DataSetHoliDays to
            // ReportHoliDays.rdlc.
            if (Session["ReportName"] == "Holiday")
            {
                DataTable reportTable = BusinessObject.SelectMst_HolidayPrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetHoliDays", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportHoliDays.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Leave types from SelectMst_LeaveTypePrint, bound as DataSetLeaveType to
            // ReportLeaveType.rdlc.
            if (Session["ReportName"] == "LeaveType")
            {
                DataTable reportTable = BusinessObject.SelectMst_LeaveTypePrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetLeaveType", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportLeaveType.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Employee")
            {
                // branchIds starts empty. When the permission key is missing, the session is seeded with
                // "0" for later pages, but branchIds stays "". IdList then turns "" into "0", so the
                // query still runs and matches at most branch id 0.
                string branchIds = "";
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    int idsLength = branchIds.Length;
                    if (idsLength == 0)
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                    
                }
                // Listing the tables with commas and joining them through equality conditions acts
                // as inner joins. An employee whose company, department, designation, branch,
                // office-time policy or shift row is missing is therefore left out. The phone
                // number is returned under the alias ShiftName, and the shift table's ShiftName
                // follows it. A DataTable cannot hold two columns with the same name, so the fill
                // gives the second a numbered name. Join and shift start dates use style 103,
                // dd/mm/yyyy, and rows are ordered by employee code.
                DataTable reportTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + IdList(branchIds) + ") order by EmpCode   ");
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // DataSetEmployeeReport is the dataset name ReportEmployee.rdlc must declare for
                // these columns.
                ReportDataSource RepDataSource = new ReportDataSource("DataSetEmployeeReport", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportEmployee.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Office time policies from Selectmst_employeeTimePolicyPrint. The data source name
            // DataSetOfficeTomePolicy and the file name ReporOfficeTimePolicy.rdlc are matched
            // exactly as written.
            if (Session["ReportName"] == "Emptimepolicy")
            {
                DataTable reportTable = BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetOfficeTomePolicy", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReporOfficeTimePolicy.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Daily reports from here on take their day from Session["rptfrdt"]. Here the string
            // is passed unchanged to the business method, so its format is whatever that method
            // expects. A missing key throws at ToString.
            if (Session["ReportName"] == "Dailyperfomence")
            {
                DataTable reportTable = BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("ReportDailyperfomenceDs1", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyperfomence.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // One day's attendance from Select_DailyAttendenceReportPrint, bound as
            // DataSetDailyAttendence.
            if (Session["ReportName"] == "DailyAttendence")
            {
                DataTable reportTable = BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());     
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyAttendence", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyAttendence.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // In and out times for one day, limited to employees whose ids are in Temp_EmpId. The
            // office date is turned into style 103 text, dd/mm/yyyy, and compared for equality
            // with rptfrdt. rptfrdt must therefore have exactly that form, with two-digit day and
            // month, or nothing matches. IN1 and OUT2 are each split into a date and an hh:mi time
            // (style 108 cut to five characters). The constant 't' columns fill fields the report
            // definition declares.
            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                string sql = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)=@fromDate order by e.empcode,e.cardno   ";

                // The date goes in as a parameter rather than spliced text. ExecuteTextDataTable
                // adds it to the command as given, typed from the string value.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql, new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailyNytReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyNytReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                // Both session dates are read as mm/dd/yyyy (style 101) and compared with the
                // office date as dates. Dates in the result are written
                // yyyy-mm-dd (style 120).
                string sql = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,@fromDate,101)  And  convert(datetime,@toDate,101) order by e.empcode,e.cardno   ";
                // The data source name is the same one the daily branch above uses, so
                // MonthlyNytReport.rdlc reads these rows under DailyNytReportDataSet. If rptfrdt
                // or rpttodt is not valid mm/dd/yyyy text, the style 101 conversion raises an SQL
                // error and the query fails.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql, new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailyNytReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyNytReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Sends the attendance rows for a date range as an Excel download instead of a viewer
            // report. The query numbers rows by employee code in S.N., returns empty middle and
            // last name columns, and gives arrival and departure as hh:mi. The aliased column
            // names become the spreadsheet headers.
            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
                string sql = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,@fromDate,101)  And  convert(datetime,@toDate,101) order by e.empcode   ";
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql, new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // A DataGrid created in code turns the rows into an HTML table.
                // AutoGenerateColumns is left at its default of true, so each DataTable column
                // becomes one grid column.
                DataGrid dg = new DataGrid();
                dg.DataSource = reportTable;
                dg.DataBind();
                // The file name embeds DateTime.Now.Date in its culture-dependent text form, which
                // includes a midnight time part. Only slashes are removed, so any spaces or colons
                // from that text stay in the name.
                string excelfilename = "BooksList-" + DateTime.Now.Date + ".xls";
                excelfilename = excelfilename.Replace("/", "");
                // ClearContent drops anything already buffered, and Buffer holds the output until
                // End. The download therefore carries only the style block and the table.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition",
                 "attachment; filename=" + excelfilename);
                // The Excel content type together with the attachment header makes the browser
                // save or open the HTML table as a spreadsheet file.
                Response.ContentType = "application/vnd.ms-excel";
                EnableViewState = false;
                System.IO.StringWriter tw = new System.IO.StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(tw);
                // The bold header style is set before RenderControl, because the table markup is
                // produced at that call.
                dg.HeaderStyle.Font.Bold = true;
                dg.RenderControl(hw);
                // The style block is written ahead of the table and gives the sheet dotted borders
                // and centred cells.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(tw.ToString());
                // Response.End stops the request here. No later branch runs, and the page itself
                // is not rendered after the spreadsheet.
                Response.End();
            }
            // Present list for one day, loaded through Select_DailyAbsetismReportPrint1. The
            // absent branch below calls the method of the same name without the trailing 1.
            if (Session["ReportName"] == "DailyPresent")
            {
                DataTable reportTable = BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyPresent", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyPresent.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Absent list for one day from Select_DailyAbsetismReportPrint, bound as
            // DailyAbsentReportDataSet to DailyAbsentReport.rdlc.
            if (Session["ReportName"] == "dailyAbsent")
            {
                DataTable reportTable = BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailyAbsentReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyAbsentReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // All punches for one day, one row per attendance record, joined to employee,
            // department, designation and Temp_EmpId. The filter converts the office date to style
            // 101, mm/dd/yyyy, and compares it for equality with the trimmed rptfrdt. rptfrdt must
            // therefore be that text with leading zeros.
            if (Session["ReportName"] == "DailyPunhingreport")
            {
                // Times come out as hh:mi: style 108 is cut to five characters, and Right(...,7)
                // then returns the whole shorter string. timeloss is actual lunch minutes minus
                // scheduled lunch minutes. For example, out1 at 13:00 and in2 at 13:45 give 45,
                // and a scheduled 13:00 to 13:30 gives 30, so 15 is passed to dbo.convertTime.
                // Company and branch names come from correlated subqueries on the employee's ids.
                // The punch1 to punch4 times go out as temp1 to temp4, and punch5 to punch18 under
                // their own names.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)=@fromDate", new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // AllinOutDataSet2 is also the name the monthly branch below uses for rows with
                // the same column set, bound to a different RDLC.
                ReportDataSource RepDataSource = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/AllInoutReportNew.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same column set as the daily punch report, over a range of office dates instead of a
            // single day.
            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                // Swaps the first two two-character fields of rptfrdt: characters 3-4 come first,
                // then 0-1, then the four characters from position 6. For input AA/BB/CCCC the
                // result is BB/AA/CCCC. Input shorter than ten characters throws
                // ArgumentOutOfRangeException.
                string date1 = Session["rptfrdt"].ToString().Substring(3, 2) + "/" + (Session["rptfrdt"].ToString().Substring(0, 2)) + "/" + Session["rptfrdt"].ToString().Substring(6, 4);
                // date2 rearranges rpttodt the same way.
                string date2 = (Session["rpttodt"].ToString().Substring(3, 2)) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4);
                // The swapped dates do not filter anything. They come back as constant columns,
                // @date2 in OTAmount and @date1 in timeloss, for the report to print. The range
                // filter uses rptfrdt and rpttodt directly against style 101 text, so those must
                // be mm/dd/yyyy. BETWEEN on text compares character by character, month first.
                // Rows come out in office date order.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], @date2 AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,@date1 as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101) between @fromDate  and @toDate  order by  dateoffice", new SqlParameter("@date1", date1), new SqlParameter("@date2", date2), new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);
                // Bound under the shared name AllinOutDataSet2 to the monthly layout
                // AllInoutReportNewMonthly.rdlc.
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/AllInoutReportNewMonthly.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Raw machine punches for a range. They are joined to employees by card number and to
            // the machine type table by machine number, with the branch name shown as Location.
            if (Session["ReportName"] == "Accessreportwithlocation")
            {
                // The punch date is compared as style 101 text with BETWEEN, so the bounds are
                // mm/dd/yyyy strings compared character by character. There is no Temp_EmpId join
                // here, so every employee whose card matches a punch is included. Visit date and
                // time come out as dd/mm/yyyy and hh:mi, ordered by employee code and punch time.
                string sql = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  @fromDate And   @toDate Order by Empcode , punchdatetime";
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), sql, new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailypunchingDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/AccessReportwithlocation.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Daily overtime detail. The summary branch below calls the same
            // Select_DailyOverTimeReportPrint with the same date, and only the dataset name and
            // RDLC file differ.
            if (Session["ReportName"] == "DailyOverTime")
            {
                DataTable reportTable = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDaily_ot_Time", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDaily_ot_Time.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The same rows as the detail branch, laid out by ReportDailyOTSummary.rdlc under the
            // name DataSetDailyOT.
            if (Session["ReportName"] == "Dailyovertimesummay")
            {
                DataTable reportTable = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyOT", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyOTSummary.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Department-wise summary for one day from Select_DailyDeptwiseReportPrint, bound as
            // DataSetDailyDepartmentwisesummary.
            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                DataTable reportTable = BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyDepartmentwisesummary", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyDepartmentwisesummary.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Late arrivals for one day from Select_DailyLateArrival, bound as
            // DataSetDailyLateArrival to ReportDailyLateArrival.rdlc.
            if (Session["ReportName"] == "DailyLateArrival")
            {
                DataTable reportTable = BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyLateArrival", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyLateArrival.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Early departures for one day from Select_DailyEarlyDeparture, bound as
            // DataSetDailyEarlyDeparture.
            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable reportTable = BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());

                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyEarlyDeparture", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyEarlyDeparture.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable reportTable = BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DataSetDailyEarlyDeparture", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyEarlyDeparture.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
           
            // The SQL text is a stored procedure name followed by its argument. SQL Server runs a
            // procedure named as the first statement of a batch without EXEC, so this text-mode
            // command calls the procedure with rptfrdt as its first argument.
            if (Session["ReportName"] == "AllIn_OutReport")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  @fromDate", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // DailyAll_InOutReportDataSet must match the dataset name declared in
                // DailyAll_InOutReport.rdlc.
                ReportDataSource RepDataSource = new ReportDataSource("DailyAll_InOutReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyAll_InOutReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Break summary for one day: rptfrdt is passed as both ends of the range, with 3 as
            // the third argument. The monthly out-duty branch below passes the same 3 with rpttodt
            // as the end. The table is bound directly, without first adding it to a DataSet.
            if (Session["ReportName"] == "OutDutyReport")
            {
                DataTable reportTable = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                // TeaDailyReportDataSet is the name all four break summary branches use, so their
                // RDLC files declare the same dataset.
                ReportDataSource RepDataSource = new ReportDataSource("TeaDailyReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/OutDutyDailyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Break in and out times for one day from BreakDetails, limited to employees in
            // Temp_EmpId. @fromDate is echoed into both the fromDate and todate columns for the
            // report header, and the filter compares style 101 text for equality.
            if (Session["ReportName"] == "LunchReport")
            {
                // dur1 and dur2 subtract the in datetime from the out datetime, format the
                // difference with style 120, and keep five characters from position 12, which is
                // hh:mi. A 40-minute break becomes 1900-01-01 00:40:00 and shows as 00:40. The day
                // part is dropped, so a difference of a day or more loses it. Break1out and
                // empname each appear twice, and the fill gives the second of each pair a numbered
                // name.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@fromDate as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)=@fromDate", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("NewBreakWiseReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/NewBreakWiseReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Matches the exact text TearReport. It calls the break summary with 1 as the third
            // argument over a single day and binds the result to TeaDailyReport.rdlc.
            if (Session["ReportName"] == "TearReport")
            {
                DataTable reportTable = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);
                ReportDataSource RepDataSource = new ReportDataSource("TeaDailyReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/TeaDailyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the 1 summary: rptfrdt to rpttodt, bound to TeaMonthlyReport.rdlc
            // under the shared name.
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                DataTable reportTable = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource RepDataSource = new ReportDataSource("TeaDailyReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/TeaMonthlyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the 3 summary, bound to OutDutyMonthlyReport.rdlc.
            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                DataTable reportTable = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource RepDataSource = new ReportDataSource("TeaDailyReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/OutDutyMonthlyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the lunch report. It has the same columns, with fromDate and todate
            // now carrying the two bounds. The filter is BETWEEN on style 101 text, and rows are
            // ordered by office date.
            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@toDate as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101) BETWEEN @fromDate  AND @toDate ORDER BY  dateoffice", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("NewBreakWiseReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/monthlyNewBreakWiseReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Uses the monthly manual punch method and RDLC with rptfrdt as both bounds, so the
            // monthly layout shows a single day.
            if (Session["ReportName"] == "Dailymanualpunch")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyManualPunchDs", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyManualPunchReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // One day of machine punches from Select_DailyMachinePunch, with rptfrdt passed as
            // both bounds.
            if (Session["ReportName"] == "DailyManualrawData")
            {
                DataTable reportTable = BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailyMachinePunchDs", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportDailyMachinePunch.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Missing punches for one day from Select_DailyMissPunch, bound as
            // DailyMissingPunchDs.
            if (Session["ReportName"] == "DailyMissPunch")
            {
                DataTable reportTable = BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("DailyMissingPunchDs", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyMissingPunchReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Monthly performance rows from Select_monthlysubAttendenceReportPrintSmartime over
            // rptfrdt to rpttodt. The data source name ends in DD and the RDLC file name ends in
            // NN.
            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            // Single variant of the branch above: a different business method and an RDLC file
            // with a Single suffix, but the same data source name.
            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "Monthlymainattendence")
            {
                string fromDate; string toDate;
                 // fromDate is assigned from rptfrdt twice; only the chained assignment's value is
                 // kept for it, and toDate is then overwritten from rpttodt. Both expect
                 // yyyy-MM-dd input and produce MM/dd/yyyy text. Characters 5-6 give the month,
                 // 8-9 the day and 0-3 the year. Inputs shorter than 10 characters throw.
                 fromDate = toDate = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                toDate = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);
                DataTable reportTable = null; 
                // Convert with a style has no effect on text already held as text, so the bounds
                // are the MM/dd/yyyy strings built above. These are compared character by
                // character with each office date's style 101 text. @year, the first four
                // characters of rpttodt, keeps rows to that calendar year. TotalEmp repeats the
                // Temp_EmpId row count on every row, Days is the day of the month, and temp3 is
                // the first three letters of the weekday name in the session's language.
                reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,@fromDate,101) and  convert(varchar,@toDate,101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=@year order By me.empid,ta.dateoffice  ", new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate), new SqlParameter("@year", Session["rpttodt"].ToString().Substring(0, 4)));           
                    
                // Bound under MonthlyPerformanceReportDataSet, the name the monthly performance
                // branches below also use, to MonthlyAttendanceReport.rdlc.
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyAttendanceReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
            }
            // Monthly performance rows from Select_monthlysubAttendenceReportPrint.
            // RdVerticalPerformance, Monthlyform25, Monthlymainovertimesummary and
            // MonthlyStatement call the same method with the same range. They differ only in the
            // RDLC file and, for MonthlyStatement, the data source name.
            if (Session["ReportName"] == "Monthlymainperformence")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyPerformanceReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same data as Monthlymainperformence, laid out by
            // VerticalMonthlyPerformanceReport.rdlc.
            if (Session["ReportName"] == "RdVerticalPerformance")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/VerticalMonthlyPerformanceReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same data as Monthlymainperformence, laid out by Form25.rdlc.
            if (Session["ReportName"] == "Monthlyform25")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Form25.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
           
            // Same data again, laid out by MonthlyPerformanceotReport.rdlc.
            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyPerformanceotReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The E- and W- branches call Select_MonthlyPerformanceReport_Wstaff with "2" and "1"
            // respectively. They share one RDLC file and one data source name, so the third
            // argument alone separates their rows.
            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");
                ReportDataSource RepDataSource = new ReportDataSource("ReportSubMonthlyperformenceDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Report_exe_Staff_monthlyperformence.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The "1" variant of the call above, shown with the same layout.
            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");
                ReportDataSource RepDataSource = new ReportDataSource("ReportSubMonthlyperformenceDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Report_exe_Staff_monthlyperformence.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Present days over the range from Select_MonthlyPersentReport. The table is renamed
            // "ss" before binding. The viewer finds the data by the ReportDataSource name given
            // next, not by the table name.
            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                reportTable.TableName = "ss";
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportMonthlyPresent.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Absent days over the range from Select_MonthlyAbsentReport, renamed and bound the
            // same way as the present report.
            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                reportTable.TableName = "ss";
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ReportMonthlyAbsent.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Early departures over the range, bound as ReportsubmonthlyearlydepartureDataSet.
            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Reportsubmonthlyearlydeparture.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Late arrivals over the range from Select_latearrival, bound as
            // ReportsubmonthlylatearrivalDataSet.
            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                DataTable reportTable = BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Reportsubmonthlylatearrival.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Excel export of one day's attendance per employee. date1 and date2 are both built
            // from rptfrdt with slashes removed, and the filter compares them with office dates as
            // style 112 text, yyyymmdd. rptfrdt therefore has to read yyyy/mm/dd, or already be
            // yyyymmdd, for rows to match. For YYYY/MM/DD both parameters become YYYYMMDD, a
            // one-day range.
            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                string date1 = Session["rptfrdt"].ToString().Replace("/", "");
                string date2 = Session["rptfrdt"].ToString().Replace("/", "");
                // Status shows Present only for code P. Every other status is written as Absent,
                // and Shift is cut to three characters. Times are hh:mi and the office date is
                // dd/mm/yyyy.
                DataTable dt = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @date1 and @date2 ", new SqlParameter("@date1", date1), new SqlParameter("@date2", date2));
                DataSet reportData = new DataSet();
               
                // The download happens only when rows exist. With no rows there is no
                // Response.End, the remaining branches are still checked, and the page renders as
                // usual.
                if (dt.Rows.Count > 0)
                {
                    // A fixed file name, unlike the date-stamped name of the other export.
                    string FileName = "EmployeeLIst.xls";
                    System.IO.StringWriter StringWriter = new System.IO.StringWriter();
                    HtmlTextWriter HtmlTextWriter = new HtmlTextWriter(StringWriter);
                    DataGrid DataGrid1 = new DataGrid();
                    DataGrid1.DataSource = dt;
                    DataGrid1.DataBind();
                    // RenderControl writes the grid's table markup into the StringWriter, with the
                    // column aliases as the header row.
                    DataGrid1.RenderControl(HtmlTextWriter);
                    // The content type and the attachment header make the browser save or open
                    // EmployeeLIst.xls as a spreadsheet.
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + FileName);
                    EnableViewState = false;
                   
                    Response.Write(StringWriter.ToString());
                    // Ends the request after the table, so no further branch runs and no page
                    // markup follows it.
                    Response.End();
                }
            }
            // Date-wise summary over one day, filtered like the export above: rptfrdt with slashes
            // removed, compared with style 112 text.
            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                string date1 = Session["rptfrdt"].ToString().Replace("/", "");
                string date2 = Session["rptfrdt"].ToString().Replace("/", "");
                // Several aliases carry values other than their names suggest, and the report
                // reads them under these names: Leave holds the company id, BreakTime the company
                // name, and LUNCHEARLYDEPARTURE the branch name. OTDuration has NULL replaced by
                // 0, and the raw attendance columns at the end give the report unformatted numbers
                // beside the converted ones.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @date1 and @date2 ", new SqlParameter("@date1", date1), new SqlParameter("@date2", date2));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                // Bound under ReportDailyperfomenceDs1, the same name the Dailyperfomence branch
                // uses, to MonthlyDateWiseSummary.rdlc.
                ReportDataSource RepDataSource = new ReportDataSource("ReportDailyperfomenceDs1", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyDateWiseSummary.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Overtime over the range from Select_monthlyovertimeReportPrint, bound as
            // MonthlyOvertimeDataSet.
            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                DataTable reportTable = BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyOvertimeDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyOvertimeReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Missing punches over the range, bound as MonthyMissPunchDs to
            // MonthyMissPunchReport.rdlc, both matched as written.
            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthyMissPunchDs", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthyMissPunchReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Manual punches over the full range. The Dailymanualpunch branch above uses the same
            // method and RDLC with one day.
            if (Session["ReportName"] == "MonthlyManualPunch")
            {
                DataTable reportTable = BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyManualPunchDs", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyManualPunchReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Raw machine punches over the range for employees whose id is in Temp_EmpId, matched
            // by card number. The punch date is filtered as style 101 text with BETWEEN and shown
            // as dd/mm/yyyy, with the time as hh:mi in P_Day. Rows are ordered by punch time.
            if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between @fromDate   and @toDate   Order By  ta.punchdatetime  ", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));                
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyMachinePunchDs", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/MonthlyMachinePunchReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Leave details for one day, with rptfrdt as both bounds. RdMonthlyLeaveDetails below
            // passes the full range to the same method and uses a monthly layout.
            if (Session["ReportName"] == "Select_LeaveDetail")
            {
                DataTable reportTable = BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("Select_LeaveDetailReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Select_LeaveDetailReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the leave detail report, bound under the same dataset name to
            // Monthly_LeaveDetailReport.rdlc.
            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                DataTable reportTable = BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("Select_LeaveDetailReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Monthly_LeaveDetailReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The yearly reports read Session["Year"]. Here it is passed as text, while
            // Select_YearlyLeaveBal below converts it with Convert.ToInt32, which throws
            // FormatException for non-numeric text.
            if (Session["ReportName"] == "YearlyAbsent")
            {
                DataTable reportTable = BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("YearlyAbsentDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/YearlyAbsentReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {
                DataTable reportTable = BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("YearlyLeave_BalReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/YearlyLeave_BalReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            // Yearly present counts from Select_YearlyPresentReport, with the year passed as text.
            if (Session["ReportName"] == "YearlyPresent")
            {
                DataTable reportTable = BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("YearlyPresentDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/YearlyPresentReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same monthly performance rows as above, bound under SalaryReportDataSet to
            // SalaryReport.rdlc.
            if (Session["ReportName"] == "MonthlyStatement")
            {
                DataTable reportTable = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("SalaryReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/SalaryReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            // The salary branches parse rptfrdt and rpttodt as integers rather than dates.
            // Convert.ToInt32 throws FormatException on non-numeric text, so the calling page has
            // to store whole numbers under these keys for these reports. RdEsi, Overtime and
            // RdPfStatement share SalaryMonthlyStatementDataSet. The statement and payslip
            // branches share MonthlySalaryStatementsDataSet and load from the SalaryReports
            // folder.
            if (Session["ReportName"] == "RdEsi")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/ESIReport1.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same paid salary rows, laid out by OtSalaryReport1.rdlc.
            if (Session["ReportName"] == "Overtime")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/OtSalaryReport1.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same paid salary rows, laid out by PfStatementReport1.rdlc.
            if (Session["ReportName"] == "RdPfStatement")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("SalaryMonthlyStatementDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/PfStatementReport1.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            // Paid salary rows under MonthlySalaryStatementsDataSet for the statement layout in
            // SalaryReports.
            if (Session["ReportName"] == "RdMonthlyStatement")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Second statement layout over the same rows and data source name.
            if (Session["ReportName"] == "RdMonthlyStatement1")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements1.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Payslip layout over the same paid salary rows.
            if (Session["ReportName"] == "Rdpayslip")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Payslip layout ending in V, over the same rows.
            if (Session["ReportName"] == "RdpayslipV")
            {
                DataTable reportTable = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("MonthlySalaryStatementsDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlipV.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Reads FYear and TYear, both parsed as integers, and binds the result to
            // TdsDetailsReport.rdlc from SalaryReports.
            if (Session["ReportName"] == "RDTdsDetailsReport")
            {
                DataTable reportTable = BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()),Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("TdsDetailsReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "SalaryReports/TdsDetailsReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "OptLeaveTran")
            {
                // The leave column joins the type code with the day value. For example, a half day
                // shows as "code / 0.5". The date filter compares style 112 text (yyyymmdd), the
                // form of rptfrdt and rpttodt, with BETWEEN. @year keeps the range inside one
                // calendar year.
                string sql = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=@year   and Convert(char(10),T.dateOffice,112)  Between  @fromDate and  @toDate  ";
                // Session["year"] supplies @year. ASP.NET session keys are compared without regard
                // to case, so this reads the same entry as Session["Year"]. The join on LeaveCode
                // keeps only days that carry a leave code present in Mst_LeaveType.
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql, new SqlParameter("@year", Session["year"].ToString()), new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                ReportDataSource RepDataSource = new ReportDataSource("Monthly_Leave_TransactionDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/Monthly_Leave_Transaction.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                // The year is the first four characters of rptfrdt, so this report expects rptfrdt
                // to start with a four-digit year.
                string year = Session["rptfrdt"].ToString().Substring(0, 4);
                string sql;
                // Consume sums LeaveValue for the employee, leave code and year, with isnull
                // turning "no rows" into 0. Balance is Opening minus that sum. For example, an
                // opening of 12 with 3.5 days taken gives Consume 3.5 and Balance 8.5, and an
                // employee with no leave taken shows Balance equal to Opening. Blank leave codes
                // are left out, and only employees in temp_empid appear.
                sql = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=@year  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql, new SqlParameter("@year", year));
                ReportDataSource RepDataSource = new ReportDataSource("YearlyLeaveBalanceReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/YearlyLeaveBalanceReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Passes both rptfrdt and rpttodt to MonthlyPerformanceWithLeaveReport and shows the
            // result with DailyPerformanceLeaveReport.rdlc.
            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                DataTable reportTable = BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource RepDataSource = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", reportTable);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyPerformanceLeaveReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Calls the Select_BreakReport_Print procedure as the first statement of a text batch,
            // with the two range bounds as its arguments.
            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@toDate", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("BreaksReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/BreaksReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // The same @fromDate parameter is named twice in the call, so the procedure receives
            // rptfrdt as both its first and second argument. One SqlParameter serves both
            // references.
            if (Session["ReportName"] == "BreakwisePerformance")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@fromDate", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("BreaksReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/DailyBreaksReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.LocalReport.Refresh();
            }
            // GPS routing for one day: every column of GprReportRowData plus employee, department,
            // designation, branch and company details, joined by card number. Rows are limited to
            // Temp_EmpId employees. Punchdatetime1 is matched as style 101 text for equality, and
            // rows are ordered by card.
            if (Session["ReportName"] == "rdDistance")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)=@fromDate  order by G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/GPSRouting.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Same rows as the routing report. Here t1 carries Punchdatetime1 as hh:mi and t2
            // carries Punchdatetime2 as hh:mi:ss (style 108 at five and eight characters).
            if (Session["ReportName"] == "RdWorkinghrs")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)=@fromDate  order by G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Thai_Report/GPSDurationReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Manual punches with a location from Tran_ManualPunch_loc, only where ImageData is
            // present, for one day and limited to Temp_EmpId. t1 joins the dd/mm/yyyy date and
            // hh:mi time, t2 and t4 hold the full time, and t5 holds the location. The RDLC file
            // sits in the Gpsreport folder.
            if (Session["ReportName"] == "RdOtherReport")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)=@fromDate  order by G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsPhotoReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the routing report. It has no temp_empid join, so every employee
            // whose card matches a row is included. Rows are ordered by Punchdatetime1, then card.
            if (Session["ReportName"] == "rdmonthlyDistance")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  @fromDate  and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRoutingmonthly.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the duration report, also without the temp_empid join, using the
            // same t1 and t2 time columns.
            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between @fromDate and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationMonthlyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
            // Range version of the photo report: punches with images between the two style 101
            // text bounds, ordered by punch time, then card.
            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                DataTable reportTable = ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between @fromDate and @toDate  order by Punchdatetime,G.cardno", new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()));
                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource RepDataSource = new ReportDataSource("GpsPhotoReportDataSet", reportData.Tables[0]);
                this.ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoMonthlyReport.rdlc";
                this.ReportViewer1.LocalReport.DataSources.Add(RepDataSource);
                this.ReportViewer1.Visible = true;
                this.ReportViewer1.LocalReport.Refresh();
            }
        }
    }

    /// <summary>
    /// Runs one text command and returns its first result set as a new DataTable. An empty result
    /// gives a table with columns and no rows, never null. The connection string is trimmed first.
    /// Fill opens the closed connection and closes it again, and the using blocks dispose command
    /// and connection even when Fill throws. SqlException propagates to Page_Load, which does not
    /// catch it.
    /// </summary>
    private static DataTable ExecuteTextDataTable(string connectionString, string sql, params SqlParameter[] parameters)
    {
        DataTable table = new DataTable();
        using (SqlConnection connection = new SqlConnection(connectionString.Trim()))
        using (SqlCommand command = new SqlCommand(sql, connection))
        {
            // Calling with no parameters passes an empty array, so AddRange adds nothing. Each
            // SqlParameter must be new to this command, because one already in another command's
            // collection makes AddRange throw.
            command.Parameters.AddRange(parameters);
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(table);
            }
        }
        return table;
    }

    /// <summary>
    /// Returns ids unchanged only when the whole text is a comma-separated list of integers, each
    /// optionally in single quotes, with spaces allowed around items and commas. Anything else,
    /// including null and empty text, becomes "0". For example, " 4, 12 " and "'4','12'" pass as
    /// they are, while "4;12" or "4-12" become "0". The result is placed inside IN ( ... ), so it
    /// must remain a plain list.
    /// </summary>
    private static string IdList(string ids)
    {
        if (ids != null && Regex.IsMatch(ids, @"^\s*'?\d+'?(\s*,\s*'?\d+'?)*\s*$"))
        {
            return ids;
        }
        return "0";
    }

    /// <summary>
    /// Leaves the viewer for welcome.aspx without reading or changing any session key.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Returns to the page stored in Session["pagename"]. If that key is missing, ToString throws
    /// NullReferenceException before the redirect.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {


    }
}
