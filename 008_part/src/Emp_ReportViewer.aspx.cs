/*
 * Renders one of many attendance, master-data, payroll and GPS reports in a ReportViewer, choosing
 * the report by the text stored in Session["ReportName"] on the first, non-postback load. Each
 * branch reads its filters from session keys such as rptfrdt, rpttodt, Branch_per and con. It
 * fills a DataTable, either through a BusinessObject helper or through inline SQL run by
 * Database.ExecuteTextDataTable. It then binds that table to ReportViewer1 under the dataset name
 * the chosen .rdlc layout expects, and resets ReportName to empty. Two branches stream an HTML
 * table as an .xls download instead of using the viewer. A separate private path rewrites a
 * payslip procedure, renders one payslip PDF per employee through ExportReportToPDF and mails it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WebForms;
using TelreVo;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.IO;
using System.Net;

public partial class Emp_ReportViewer : System.Web.UI.Page
{
    private string comp_name;
    private string comp_address;
    private string comp_phone;

    /// <summary>
    /// All report selection happens inside the !IsPostBack block. A postback leaves this method
    /// with nothing to do beyond setting the title and the cache header.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "Report->:Report Viewer";
        // Marks the response as not cacheable, so a browser returning to this page asks the server
        // again instead of showing an earlier report's output.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // A Database.menutype of "H" gives the outer viewer control ReportViewer12 the
            // full-width container-fluid class. Any other value gets the fixed-width container
            // class.
            if (Database.menutype == "H")
            {
                ReportViewer12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                ReportViewer12.Attributes.Add("class", "container");
            }
            // A request with no uid in session goes to Default.aspx before any report query runs
            // or any session filter is read.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            //-------------------- Branch Master Department Master
            if (Session["ReportName"] == "Department")
            {

                // Master-data branches share one pattern: fetch a table, wrap it in a DataSet,
                // register it under the dataset name declared in the layout, set ReportPath,
                // refresh, then clear ReportName.
                DataTable dt = BusinessObject.SelectMst_DepartmentPrint();
                DataSet DS = new DataSet();
                // Tables.Add takes this DataTable instance itself and throws if the table already
                // belongs to another DataSet. Tables[0] below is therefore the same object that
                // was fetched.
                DS.Tables.Add(dt);
                // The first argument must equal the dataset name inside DepartmentReport.rdlc.
                // With a mismatch, the local report has no instance for its dataset and fails to
                // process.
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DepartmentReport", DS.Tables[0]);
               ReportViewer1.LocalReport.ReportPath = "report/DepartmentReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                // Clearing the name means a later plain load of this page, and the remaining
                // checks in this method, match no report, so nothing is bound twice.
                Session["ReportName"] = "";
            }
            // The key is compared with the exact text the caller stored, including this spelling
            // of the word.
            if (Session["ReportName"] == "Desgnation")
            {

                DataTable dt = BusinessObject.SelectMst_DesignationPrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DesigReport", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/DesigReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);

                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Branch")
            {
                // Branch_per holds the user's permitted branch ids as comma-separated text, which
                // is pasted straight into the IN list. ToString throws if the key is absent.
                string branchIds = Session["Branch_per"].ToString();
                // An empty permission string becomes "0". This keeps the IN list non-empty so the
                // statement stays valid SQL, and the report then lists only a branch whose id is
                // 0, if there is one.
                if (branchIds.Length <= 0)
                {
                    branchIds = "0";
                }
                // Returns name, address, phone and email of the permitted branches, sorted by
                // branch name.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + branchIds + ")" + " Order by [Branch_Name]  ");


                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetBranch", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/ReportBranch.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Grade")
            {
                DataTable dt = BusinessObject.SelectMst_GradePrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetGrade", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/ReportGrade.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "EmploymentType")
            {

                DataTable dt = BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetEmploymentType", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportEmploymentType.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "ShiftDetail")
            {
                DataTable dt = BusinessObject.SelectMst_ShiftPrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetShiftDetails", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/ReportShiftDetails.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            //----------------Master Ended Here--------------
            //-------------------Reports--------
            if (Session["ReportName"] == "Company")
            {
                // Company_per follows the same rule as Branch_per: comma-separated ids, with empty
                // text replaced by "0".
                string companyIds = "";

                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Session["Company_per"].ToString();
                }
                else { companyIds = "0"; }

                // The ids are inlined into the IN clause, so Company_per must hold numeric ids
                // separated by commas. For example, "3,7" yields Companyid in(3,7).
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                   " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]" +
                   " FROM dbo.Mst_Company  Where Companyid in(" + companyIds + "" + ")" +
                    " Order by [CompanyName] ");


                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("CompanyReportDataset", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/CompanyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Holiday")
            {
                DataTable dt = BusinessObject.SelectMst_HolidayPrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetHoliDays", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/ReportHoliDays.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "LeaveType")
            {

                DataTable dt = BusinessObject.SelectMst_LeaveTypePrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetLeaveType", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportLeaveType.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Employee")
            {
                string branchIds = "";
                // When Branch_per exists, its text is used, with empty text replaced by "0". When
                // the key is absent, the session is seeded with "0" for later requests.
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
                }

                // dt stays null until one of the three emptype checks below assigns it.
                DataTable dt = null;
               
               
                // emptype selects one of three queries that differ only in the ReginDate filter
                // and one column. It must be one of the three strings handled here, otherwise dt
                // is still null when it is added to DS1.
                if (Session["emptype"].ToString() == "ALL Employee")
                {
                    // The seven tables are joined with WHERE equalities, so an employee lacking a
                    // company, department, designation, branch, office-time policy or shift row is
                    // dropped. PhoneNo is returned under the alias ShiftName alongside
                    // g.ShiftName. Department_per is inlined into a second IN list and must hold
                    // at least one id.
                    dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                   "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays " +
                    " From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId " +
                    " and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + branchIds + ") " + " and  a.Deptid in(" + Session["Department_per"].ToString() + ") order by EmpCode   ");
                }

                // Active employees are those whose ReginDate text is shorter than 7 characters;
                // the column list is unchanged from the ALL query.
                if (Session["emptype"].ToString() == "Active Employee")
                {
                    dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                   "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays " +
                    " From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId " +
                    " and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and LEN(ReginDate)<7 and a.branchid in(" + branchIds + ") " + " and  a.Deptid in(" + Session["Department_per"].ToString() + ") order by EmpCode   ");
                }
                // Inactive employees have ReginDate text longer than 7 characters. Here ReginDate,
                // formatted with style 101 (mm/dd/yyyy), is returned in the FirstOffDay column in
                // place of the shift's first off day.
                if (Session["emptype"].ToString() == "InActive Employee")
                {
                    dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                   "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType, convert(char(10),ReginDate,101) as  FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays " +
                    " From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId " +
                    " and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and LEN(ReginDate)>7 and a.branchid in(" + branchIds + ") " + " and  a.Deptid in(" + Session["Department_per"].ToString() + ") order by EmpCode   ");
                }
                DataSet DS1 = new DataSet();
                DS1.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetEmployeeReport", DS1.Tables[0]);
                // The inactive list uses InActiveReportEmployee.rdlc. The ALL and Active choices
                // share ReportEmployee.rdlc, and all three use the dataset name
                // DataSetEmployeeReport.
                if (Session["emptype"].ToString() == "InActive Employee")
                {
                    ReportViewer1.LocalReport.ReportPath = "report/InActiveReportEmployee.rdlc";
                }
                else
                {
                    ReportViewer1.LocalReport.ReportPath = "report/ReportEmployee.rdlc";
                }

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Emptimepolicy")
            {
                DataTable dt = BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetOfficeTomePolicy", DS.Tables[0]);
                // The dataset name DataSetOfficeTomePolicy and the file name
                // ReporOfficeTimePolicy.rdlc are used as spelled, and both must match the layout.
                ReportViewer1.LocalReport.ReportPath = "report/ReporOfficeTimePolicy.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "Dailyperfomence")
            {
                // Attendance rows are limited to employees listed in Temp_EmpId and to one office
                // date. Desig_Names comes back as Manual, CompanyNames as BreakTime and
                // Branch_Names as LUNCHEARLYDEPARTURE, so layout fields with those names show the
                // re-used values. Shift-start and in times use style 108 cut to hh:mi by
                // NVARCHAR(5), and durations pass through dbo.convertTime.
                string query = "SELECT Desig_Names as  [Manual] ,me.EmpCode AS PayCode, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(NVARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime], Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(NVARCHAR(7), Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],dbo.convertTime(Ta.OTDURATION) AS [OTDuration],   me.Dept_Names as Department, convert(Nvarchar,ta.dateoffice,103)   as PerformanceDate,me.CompanyNames as BreakTime,   me.Branch_Names as LUNCHEARLYDEPARTURE,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,  ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE FROM dbo.Tran_Attendance AS Ta ,  dbo.Mst_Employee AS me, Temp_EmpId e where  me.EmpId = Ta.EmpId  and Ta.EmpId = e.EmpId  and cast(ta.dateoffice as Date)=@fromDate";

                // The date arrives as a string parameter. cast(dateoffice as Date)=@fromDate
                // relies on SQL Server converting that string to a date, so rptfrdt must be in a
                // form the server's date settings accept.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()) });

                DataSet DS = new DataSet();

                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("ReportDailyperfomenceDs1", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);

                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            // Runs the same query as Dailyperfomence with a different dataset name and layout. A
            // column change must be made in both places to keep the two reports alike.
            if (Session["ReportName"] == "DailyAttendence")
            {              
                DataSet DS = new DataSet();
                string strSql = "SELECT Desig_Names as  [Manual] ,me.EmpCode AS PayCode, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(NVARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime], Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(NVARCHAR(7), Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],dbo.convertTime(Ta.OTDURATION) AS [OTDuration],   me.Dept_Names as Department, convert(Nvarchar,ta.dateoffice,103)   as PerformanceDate,me.CompanyNames as BreakTime,   me.Branch_Names as LUNCHEARLYDEPARTURE,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,  ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE FROM dbo.Tran_Attendance AS Ta ,  dbo.Mst_Employee AS me, Temp_EmpId e where  me.EmpId = Ta.EmpId  and Ta.EmpId = e.EmpId  and cast(ta.dateoffice as Date)=@fromDate";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), strSql, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()) });
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetDailyAttendence", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            

            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                #region daily night shift

                // Night-shift rows split the in and out stamps into date columns (style 103,
                // dd/mm/yyyy) and time columns (style 108 cut to hh:mi). DISTINCT removes
                // duplicate rows produced by the joins, and temp1 to temp6 are constant 't'
                // placeholders.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut" + 
                    ",'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd " +
                    " e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)=@fromDate order by e.empcode,e.cardno   ";
                    // convert(varchar(10),dateoffice,103)=@fromDate compares text, so rptfrdt must
                    // be exactly dd/mm/yyyy with two-digit day and month.
                    DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet DS=new DataSet();
                    DS.Tables.Add(dt);
                    ReportDataSource  rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyNytReportDataSet", DS.Tables[0]);
                    ReportViewer1.LocalReport.ReportPath = "report/DailyNytReport.rdlc";
                    ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                    ReportViewer1.LocalReport.Refresh();
                    Session["ReportName"] = "";

                
                #endregion
            }

            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                #region monthly night shift

                    // The monthly query formats dates with style 120 (yyyy-mm-dd). It turns
                    // dateoffice into mm/dd/yyyy text and back into datetime to drop the time
                    // part, so the BETWEEN includes the whole to-date day. Both parameters are
                    // parsed with style 101, so rptfrdt and rpttodt must be mm/dd/yyyy.
                    string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name," +
                    "  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut" + 
                    ",'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd " +
                    " e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,@fromDate,101)  And  convert(datetime,@toDate,101) " +
                    "order by e.empcode,e.cardno   ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                
                DataSet DS = new DataSet();
                    DS.Tables.Add(dt);
                    // Reuses the daily dataset name DailyNytReportDataSet with the monthly layout,
                    // so both layouts must declare that name.
                    ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyNytReportDataSet", DS.Tables[0]);
                    ReportViewer1.LocalReport.ReportPath = "report/MonthlyNytReport.rdlc";
                    ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                    ReportViewer1.LocalReport.Refresh();
                    Session["ReportName"] = "";
                #endregion
            }

            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
                #region monthly night shift

                    // Builds a spreadsheet-shaped result. ROW_NUMBER numbers the rows by empcode,
                    // Middle Name and Last Name are empty constants, and aliases with spaces
                    // become the sheet's column headers. The date filter is the same one used by
                    // the monthly night-shift query.
                    string query = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',"+
                    "convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1," +
                    "Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  " +
                    " e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,@fromDate,101)  And  convert(datetime,@toDate,101) " +
                    "order by e.empcode   ";
                    DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                    DataSet DS = new DataSet();
                    DS.Tables.Add(dt);

                    // A DataGrid created in code, and never added to the page, serves only to turn
                    // the table into HTML rows.
                    DataGrid reportMonthlyoverheads = new DataGrid();
                    reportMonthlyoverheads.DataSource = dt;
                    reportMonthlyoverheads.DataBind();

                    // DateTime.Now.Date becomes text through the current culture. Replace removes
                    // any slashes, which cannot appear in a download file name.
                    string filename = "BooksList-" + DateTime.Now.Date + ".xls";
                    filename = filename.Replace("/", "");



                    
           
                       // ClearContent discards anything already buffered, so the download holds
                       // only the style block and the table. The content-disposition header makes
                       // the browser save the response as a file, and the Excel content type lets
                       // spreadsheet programs open the HTML table.
                       Response.ClearContent();
                       Response.Buffer = true;
                       Response.AddHeader("content-disposition", "attachment; filename=" + filename);
                       Response.ContentType = "application/vnd.ms-excel";

                       this.EnableViewState = false;
                       System.IO.StringWriter sw = new System.IO.StringWriter();
                       System.Web.UI.HtmlTextWriter htw = new System.Web.UI.HtmlTextWriter(sw);
                       reportMonthlyoverheads.HeaderStyle.Font.Bold = true;
                       // RenderControl writes the grid's HTML table into the StringWriter through
                       // the HtmlTextWriter. The bold header style must be set before this call to
                       // appear in the output.
                       reportMonthlyoverheads.RenderControl(htw);

                       // The inline style gives every cell a dotted border and centred text when
                       // the file is opened.
                       Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                       Response.Write(sw.ToString());

                       // Response.End finishes the request, so none of the page's own markup is
                       // appended after the table.
                       Response.End();
                    
                    Session["ReportName"] = "";
                #endregion
            }
            if (Session["ReportName"] == "DailyPresent")
            {
                // Removes the slashes and writes the result back into session, so any report
                // chosen later in the session reads the compact value. The query compares the
                // first 8 characters with dateoffice in style 112 (yyyymmdd), so rptfrdt must have
                // been yyyy/mm/dd, which becomes yyyymmdd.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                // A row counts as present when IN1's text is longer than 10 characters; a null IN1
                // fails the test. timeloss is the minutes between OUT1 and IN2 minus the scheduled
                // lunch minutes. For example, 50 minutes out against a 30-minute lunch gives 20
                // before convertTime formats it.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT  Desig_Names as [Manual] ,   me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(20),Ta.OUT2,100),7)  AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],  Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate ,Ta.LEAVECODE as leave,remark,'' onduty,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime, dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE FROM  Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and  len(ta.in1)>10 and convert(varchar(8),ta.dateoffice,112)=convert(varchar(8),@fromDate,112)", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetDailyPresent", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "dailyAbsent")
            {
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                // Uses the same column list and date handling as DailyPresent. Here absence means
                // IN1 is null on that office date.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT  Desig_Names as [Manual] ,   me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(20),Ta.OUT2,100),7)  AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],  Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate ,Ta.LEAVECODE as leave,remark,'' onduty,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime, dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE FROM  Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and  ta.in1 is null  and convert(varchar(8),ta.dateoffice,112)=convert(varchar(8),@fromDate,112)", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyAbsentReportDataSet", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyPunhingreport")
            {
                // Returns up to 18 punches for one date, each as hh:mi, with missing punches left
                // null. The first four are aliased temp1 to temp4 and the rest punch5 to punch18.
                // The date test is a text match on style 101, so rptfrdt must be mm/dd/yyyy with
                // leading zeros.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT    Desig_Names as [Manual], me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)=@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("AllinOutDataSet2", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/AllInoutReportNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdMonthlyInOutwithBreak")
            {

                #region monthly break

                // rptfrdt and rpttodt are expected as dd/mm/yyyy, so Substring(6,4) takes the
                // year. These Substring calls throw ArgumentOutOfRangeException when the text is
                // shorter than ten characters.
                string yearText = Session["rptfrdt"].ToString().Substring(6, 4);
                string fromDateMdy = Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4);
                string toDateMdy = Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4);

                // Missing punches appear as '00:00' through ISNULL. OTDuration falls back to
                // '00:00' when convertTime yields one character or fewer, and IN1MANNUAL is
                // returned under the name TOTALLOSSHRS.
                string query = "SELECT Desig_Names as [Desig_name], convert(char(10), DateOFFICE,103) as  PerformanceDate,  me.EmpCode AS PayCode, me.CardNo, dept_names as Department , me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift," +
                                "me.CompanyNames as CompanyName,me.Branch_Names as Branch_Name, ISNULL(convert(char(5),ta.Punch1,108) ,'00:00' ) as temp1,  ISNULL(convert(char(5),ta.Punch2,108),'00:00')  as temp2,ISNULL(convert(char(5),ta.Punch3,108),'00:00') " +
                                "    as temp3, ISNULL(convert(char(5),ta.Punch4,108),'00:00')   as temp4,ISNULL(convert(char(5),ta.Punch5,108),'00:00')  as punch5, ISNULL(convert(char(5),ta.Punch6,108),'00:00')   as punch6, ISNULL(convert(char(5),ta.Punch7,108),'00:00') " +
                                "  as punch7, ISNULL(convert(char(5),ta.Punch8,108),'00:00')  as punch8, ISNULL( convert(char(5),ta.Punch9,108),'00:00')   as punch9,ISNULL( convert(char(5),ta.Punch10,108),'00:00')   as punch10, ISNULL( convert(char(5),ta.Punch11,108),'00:00')   as punch11,ISNULL(convert(char(5),ta.Punch12,108),'00:00')  as punch12, " +
                                "ISNULL(convert(char(5),ta.Punch13,108),'00:00')  as punch13,ISNULL(convert(char(5),ta.Punch14,108),'00:00')  as punch14,ISNULL(convert(char(5),ta.Punch15,108) ,'00:00')  as punch15,ISNULL(convert(char(5),ta.Punch16,108),'00:00')  as punch16, " +
                                "ISNULL( convert(char(5),ta.Punch17,108),'00:00')  as punch17,ISNULL(convert(char(5),ta.Punch18,108) ,'00:00') as punch18 , CASE WHEN len(dbo.convertTime(OTDuration)) > 1 THEN dbo.convertTime(ta.OTDuration) ELSE '00:00' END   AS [OTDuration],IN1MANNUAL as TOTALLOSSHRS " +
                                ",dbo.convertTime(ta.HOURSWORKED) as HoursWorks,status  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me,   dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId " +
                                "and Ta.EmpId = e.EmpId and des.desigid=me.desigid and  year(ta.dateoffice)=@year and  convert(varchar(10),ta.dateoffice,101) between @fromDate  and @toDate " +
                                "order by  dateoffice";
                // The BETWEEN compares style-101 text, which orders mm/dd/yyyy strings by month
                // and then day, but only correctly inside one year. The year(dateoffice)=@year
                // condition keeps rows inside the from-date's year.
                DataTable punchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query, new SqlParameter[] { new SqlParameter("@year", yearText), new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(punchRows);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("AllinOutDataSet2", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/AllInout_WithBreak.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";

                #endregion
            }

            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                string yearText = Session["rptfrdt"].ToString().Substring(6, 4);
                string fromDateMdy = Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4);
                string toDateMdy = Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4);

                // Uses the same date handling as the break report above. Missing punches are left
                // null instead of '00:00', in and out time columns are added, and Department
                // appears twice in the select list.
                string query = "SELECT   Desig_Names as   Desig_name ,  me.EmpCode AS PayCode, me.CardNo, dept_names as Department , me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift"+
                ",me.CompanyNames as CompanyName,me.Branch_Names as Branch_Name, Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks] " +
               " , Ta.STATUS AS Status, me.Dept_Names as Department,convert(varchar,ta.dateoffice,103) as PerformanceDate, ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOURSWORKED," +
               " me.Desig_Names,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)  " +
               "  as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) " +
               " as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11, 108),7) " +
                " as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7)  as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7)" +
               " as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),  Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18   " +
               "FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me,   dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and  year(ta.dateoffice)=@year and " +
                " convert(varchar(10),ta.dateoffice,101) between @fromDate  and @toDate order by  dateoffice";

                DataTable punchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query, new SqlParameter[] { new SqlParameter("@year", yearText), new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(punchRows);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("AllinOutDataSet2", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Accessreportwithlocation")
            {
                // Raw machine punches are matched to employees by card number and to
                // mst_machineType1 by machine number, so punches from machines missing from that
                // table are left out. Location is the employee's branch name.
                string query = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName," +
                                  "convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from " +
                                  " tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid " +
                                  " And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  @fromDate And   @toDate Order by Empcode , punchdatetime";

                // This query does not join Temp_EmpId, so every employee with a matching card
                // appears. The BETWEEN runs on style-101 text, so both session dates must be
                // mm/dd/yyyy and are compared as strings.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();

                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailypunchingDataSet", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "DailyOverTime")
            {
                // The business call receives the raw rptfrdt text. Dailyovertimesummay below
                // fetches the same table, and only the dataset name and layout differ.
                DataTable dt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new ReportDataSource("DataSetDaily_ot_Time", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "Dailyovertimesummay")
            {

                DataTable dt = TelreVo.BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new ReportDataSource("DataSetDailyOT", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                // The department-wise summary gets its rows from the business layer for the single
                // date in rptfrdt.
                DataTable dt = TelreVo.BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetDailyDepartmentwisesummary", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyLateArrival")
            {
                // Uses the same slash stripping and yyyymmdd match as DailyPresent, keeping only
                // rows with a nonzero LATEARRIVAL. BreakTime here is the scheduled lunch length,
                // whereas in the DailyPresent query it carries the company name.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"SELECT    Desig_Names as [Manual], me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime],  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn], Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and Ta.LATEARRIVAL<>00.00 and convert(varchar(8),ta.dateoffice,112)=convert(varchar(8),@fromDate,112)  ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetDailyLateArrival", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                // Keeps rows with a nonzero EARLYDEPARTURE. OutTime is style 108 cut to 8
                // characters (hh:mi:ss), and ShiftEndTime is formatted as hh:mi.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"SELECT   Desig_Names as [Manual],  me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime],    Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn], Right(CONVERT(VARCHAR(20),Ta.OUT2,108),8) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],    Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],   Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,convert(varchar(5),ta.ShiftEndTime,108) [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and Ta.EARLYDEPARTURE<>00.00   and convert(varchar(8),ta.dateoffice,112)=convert(varchar(8),@fromDate,112)  ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSetDailyEarlyDeparture", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "AllIn_OutReport")
            {
                // Sends a text batch that calls the procedure Seelct_In_Out_Table_Print with
                // @fromDate as its only positional argument. The name is used exactly as spelled.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  @fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyAll_InOutReportDataSet", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "OutDutyReport")
            {
                


                // Select_BreakSummaryReport takes a from date, a to date and a numeric type. The
                // daily out-duty report passes rptfrdt as both ends and 3 as the type, and the
                // table goes to the data source directly, with no DataSet wrapper.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);

                // The out-duty and tea layouts all declare the dataset name TeaDailyReportDataSet.
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("TeaDailyReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Report/OutDutyDailyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "LunchReport")
            {
                // Break durations come from subtracting the in stamp from the out stamp. In style
                // 120 the time part of that difference starts at character 12, so
                // SUBSTRING(...,12,5) yields hh:mi; a 45-minute gap gives 00:45. fromDate and
                // todate both echo @fromDate, and the date match uses style-101 text.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name" +
                    " ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@fromDate as todate," +
                    "CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as " +
                    "Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, " +
                    "SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 " +
                    " from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   " +
                    " and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)=@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/NewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "TearReport")
            {
                // The tea reports pass type 1. The daily variant uses rptfrdt as both ends, and
                // the monthly ones below use rptfrdt and rpttodt.
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("TeaDailyReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Report/TeaDailyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("TeaDailyReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Report/TeaMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("TeaDailyReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Report/OutDutyMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                // The monthly lunch query reads names from the *_Names columns of mst_employee
                // instead of joining the company, branch, department and designation tables.
                // todate echoes @fromDate as in the daily query, and the BETWEEN runs on
                // mm/dd/yyyy text.
                string query = "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,e.Branch_Names as branch_name,e.CompanyNames as companyname,e.Dept_Names as dept_name,e.Desig_Names as desig_name" +
                                   " ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@fromDate as todate," +
                                   "CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as " +
                                   "Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, " +
                                   "SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 " +
                                   " from BreakDetails  b , mst_employee e ,temp_empid t where e.empid=b.empid   " +
                                   " and t.empid=e.empid and convert(char(10),dateoffice,101) BETWEEN @fromDate  AND @toDate ORDER BY  dateoffice";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Dailymanualpunch")
            {
                // Strips the slashes from rptfrdt and copies the result into rpttodt. The monthly
                // manual-punch query below then covers a one-day range, and both session values
                // stay changed afterwards.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                Session["rpttodt"] = Session["rptfrdt"];

                // Only punches flagged isManual = 'y' are listed. Converting the string parameters
                // with style 112 leaves them as given, so the slash-free dates must read yyyymmdd
                // to compare with the punch date. Department and designation names are returned as
                // P_Day and isManual.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId, b.EmpName, b.CardNo, convert(Nvarchar, ta.punchdatetime, 103) as [PunchDate], b.Dept_Names as P_Day, b.EmpCode as Paycode, ta.MachineNo, b.Desig_Names as  isManual From Tran_MachineRawPunch ta, Mst_Employee b where ta.isManual = 'y' and b.cardno = ta.cardno " +
                                " and b.empid in (select empid from Temp_EmpId) " +
                                " and convert(Nvarchar, ta.punchdatetime,112)  between convert(Nvarchar, @fromDate,112) and convert(Nvarchar, @toDate, 112) " +
                                " Order By  ta.punchdatetime", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "DailyManualrawData")
            {
                // Passing rptfrdt as both range ends makes this a one-day machine-punch report.
                DataTable dt = TelreVo.BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyMachinePunchDs", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyMissPunch")
            {
                // With the slashes removed, rptfrdt is used as both ends of a BETWEEN on style-112
                // text, so only that date is read. A row counts as a missed punch when OUT2 is
                // null but IN1's text is longer than 12 characters, and it is marked with '*'.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select cardno,convert(char(10),dateoffice,103) as  punchdate , '*' as misspunch,empname,e.Dept_Names as  dept_name  from   mst_employee e, tran_attendance t  , temp_empid te    where te.empid=t.empid   and   t.empid = e.empid  and  convert(varchar(10), dateoffice, 112)  between  @fromDate  and   @fromDate  and OUT2 is null  and len(in1) > 12", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyMissingPunchDs", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                // The Single variant below calls a separate business method and layout but
                // declares the same dataset name.
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "RDAvrage")
            {
                // fromYmd and toYmd are slash-free copies used to filter dateoffice as yyyymmdd
                // text, which requires the session dates to be yyyy/mm/dd. The original rptfrdt
                // and rpttodt are only echoed in temp1 and temp2, and the session values are left
                // unchanged.
                string fromYmd = Session["rptfrdt"].ToString(), toYmd = Session["rpttodt"].ToString();
                fromYmd = fromYmd.Replace("/", "");
                toYmd = toYmd.Replace("/", "");
                // Groups attendance per employee over the range; presentvalue adds the present,
                // weekly-off and holiday values. WO is the total HoursWorked over 60, divided by
                // the present count and cut to four characters; NULLIF turns a zero count into
                // NULL instead of a divide error. For example, 9600 and 20 give 160 / 20 = 8.
                // Hours_Worked pads the minutes, so 9605 gives "160 : 05", and OtHrs pads hours
                // and minutes, so 125 gives 02:05.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select @fromDate as  temp1 ,@toDate as temp2,CompanyNames as CompanyNAme,Branch_Names as Branch_Name ,  " +
                 "b.empcode as PayCode,b.Empname as Empname, b.Desig_Names as Dept_name , sum(presentvalue)+sum(WO_VALUE) +sum( HOLIDAY_VALUE) as presentvalue, left((sum(isnull(HoursWorked,0))/60 ) / NULLIF(sum(presentvalue) ,0),4) as  WO, CAST((sum(HoursWorked) / 60) AS NVARCHAR(8)) + ' : ' +    RIGHT('0' + CAST((sum(HoursWorked) % 60)  AS NVARCHAR(2)), 2) as Hours_Worked , isnull(replicate('0',2-len(sum(otduration) /60))+ cast(sum(otduration) /60 as Nvarchar(2)),'00') +':'+isnull(replicate('0',2-len(sum(otduration)%60))+cast(sum(otduration)%60 as Nvarchar(2)),'00')  as OtHrs,  ((select top 1   CONVERT(char(10), IN1,108) from tran_attendance where empid=a.empid and PRESENTVALUE=1 and LATEARRIVAL =0 AND convert(char(10),dateoffice,112) between  @fromYmd and @toYmd)) AS InTime,  ((select top 1  CONVERT(char(10), OUT2,108) from tran_attendance where empid=a.empid and PRESENTVALUE=1 and LATEARRIVAL =0 AND convert(char(10),dateoffice,112) between   @fromYmd and @toYmd)) AS OutTime,  ISNULL((select count(IN1) from tran_attendance where empid=a.empid   AND OUT2 is null  and LEN(in1)>10  and  convert(char(10),dateoffice,112) between  @fromYmd and @toYmd),0)  as Misspunch,  " +
                 " ISNULL((select sum(LEAVEVALUE) from tran_attendance where empid=a.empid  and  convert(char(10),dateoffice,112) between  @fromYmd and @toYmd),0)  as Leave, ISNULL((select count(IN1) from tran_attendance where empid=a.empid and HOLIDAY_VALUE>0   and LEN(in1)>10  and  convert(char(10),dateoffice,112) between  @fromYmd and @toYmd),0)  AS Holiday  " +
                 " From dbo.tran_attendance a, dbo.Mst_Employee b,dbo.Temp_EmpId c where a.empid=c.empid and  a.empid=b.empid and  convert(char(10),dateoffice,112) between  @fromYmd and @toYmd   group by a.empid,b.empcode ,b.Empname,b.Desig_Names, CompanyNames  ,Branch_Names  ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()), new SqlParameter("@fromYmd", fromYmd), new SqlParameter("@toYmd", toYmd) });
                // Correlated subqueries per employee count missed punches (IN1 present, OUT2
                // null), total leave, and holiday days with an in-punch, each defaulting to 0
                // through ISNULL. The table is bound directly under
                // MonthlyPerformanceReportDataSet.
                ReportDataSource rptDatasource = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyAvrageReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "Monthlymainattendence")
            {

                string fromYmd = Session["rptfrdt"].ToString();
                string toYmd = Session["rpttodt"].ToString();
                fromYmd = fromYmd.Replace("/", "");
                toYmd = toYmd.Replace("/", "");
                // Fdt and Tdt reorder yyyy/mm/dd session text into mm/dd/yyyy: Substring(0,4) is
                // the year, (5,2) the month and (8,2) the day. They only fill the temp1 and temp2
                // columns, while fromYmd and toYmd drive the date filter.
                string Fdt = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
                string Tdt = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);
                DataTable dt = null;
                
                    // Returns one row per employee per day, ordered by employee and then date.
                    // TotalEmp counts the Temp_EmpId rows, temp3 holds the three-letter weekday,
                    // and the company address comes from the Mst_Company join.
                    dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.leaveValue as Leave,ta.HoursWorked as Hours_Worked," +
                    "Holiday_Value as Holiday , Wo_Value as WO ,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status, Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount],  ta.dateoffice  as PerformanceDate,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue ,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,convert(char(10),@Fdt,103) as temp1,convert(char(10),@Tdt,103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5, Desig_Names as   temp6 " +
                    " FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, Temp_EmpId as e,Mst_Company as c " +
                    " WHERE me.empid =ta.empid and  me.empid =e.empid and  convert(varchar,ta.dateoffice,112) between  @fromYmd  and   @toYmd   And me.CompanyId=c.CompanyID   order By me.empid,ta.dateoffice  ", new SqlParameter[] { new SqlParameter("@Fdt", Fdt), new SqlParameter("@Tdt", Tdt), new SqlParameter("@fromYmd", fromYmd), new SqlParameter("@toYmd", toYmd) });
                
                ReportDataSource rptDatasource = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Monthlymainperformence")
            {
                // The range uses cast(dateoffice as date) against string parameters, so SQL Server
                // converts rptfrdt and rpttodt and they must be in a form it accepts. LateArrival
                // shows '00:00' when convertTime returns an empty string, through NULLIF and then
                // ISNULL.
                string query = "SELECT me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked," +
                               "Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,"+
                               "  ISNULL(nullif(dbo.convertTime(LATEARRIVAL) ,'' ),'00:00')  AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival]," +
                                "Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], "+
                                "Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate,ta.LEAVEVALUE as Cleave,  ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,"+
                                "(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,"+
                                "me.CompanyNames as CompanyNAme, c.address as CompanyAddress, @fromDate as temp1,@toDate as temp2,left(DATENAME(dw,dateoffice),3)  as temp3, me.Desig_Names as temp4,'t1' as temp5,Desig_Names  as temp6 " +
                                "FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, Temp_EmpId as e,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid And me.CompanyId=c.CompanyID and  cast(ta.dateoffice as date) between @fromDate and @toDate  order By me.empid,ta.dateoffice";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "RdVerticalPerformance1")
            {
                // The vertical layout reads the same kind of per-day rows, with in and out times
                // given as hh:mi through char(5) and style 108.
                string query = "SELECT     me.EmpCode AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.presentvalue, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO, convert(char(5), Ta.IN1,108) AS [InTime],convert(char(5), Ta.OUT2,108) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],  ta.otduration as [cotduration],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],   Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],    dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount],   ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 ,   dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,  Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.LEAVEVALUE as Cleave,   ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,  me.Branch_Names as Branch_Name    ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,  @fromDate as temp1,@toDate as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,   me.Desig_Names as temp4,   't1' as temp5, Desig_Names as   temp6 " +
               " FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me,Temp_EmpId as e,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and " +
               "  cast(ta.dateoffice as date) between @fromDate and @toDate  And me.CompanyId=c.CompanyID order By me.empid,ta.dateoffice";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });


                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/VerticalMonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "RD_yearholiday_wo")
            {
                // Keeps only holiday or weekly-off days that have an in-punch, with AND binding
                // before OR inside the parentheses. presentvalue holds HOURSWORKED capped at 480,
                // so 530 shows 480, and absentvalue holds its convertTime text. LunchIn holds
                // HOURSWORKED minus OTDURATION, cotduration the weekday name, and TotalEmp the
                // holiday name whose date matches dateoffice.
                string query = " SELECT   DATENAME(DW,CONVERT(VARCHAR(20),dateoffice,101)) as cotduration,  me.EmpCode AS PayCode,me.Empname,me.Dept_Names as Dept_name, (CASE WHEN Ta.HOURSWORKED>480 THEN 480 ELSE Ta.HOURSWORKED END) as presentvalue, dbo.convertTime( CASE WHEN Ta.HOURSWORKED>480 THEN 480 ELSE Ta.HOURSWORKED END) AS absentvalue ,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO, convert(char(5), Ta.IN1,108) AS [InTime],convert(char(5), Ta.OUT2,108) AS [OutTime],dbo.convertTime(Ta.HOURSWORKED-ta.OTDURATION) AS [LunchIn], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],   Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],    dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount],   ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 ,   dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,  Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.LEAVEVALUE as Cleave,   ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,( select  HolidayName   from Mst_Holiday  where CONVERT(char(10), HolidayDate ,112)=ta.DateOFFICE) as TotalEmp , Day(dateoffice) as Days,  me.Branch_Names as Branch_Name    ,me.CompanyNames as CompanyNAme,  @fromDate as temp1,@toDate as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,   me.Desig_Names as temp4,   't1' as temp5, Desig_Names as   temp6 " +
               " FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me,Temp_EmpId as e  WHERE me.empid =ta.empid and  me.empid =e.empid and " +
               "  cast(ta.dateoffice as date) between @fromDate and @toDate      and len(in1)>10   " +
               " and(ta.empid=ta.empid  and    HOLIDAY_VALUE>0  or   WO_VALUE>0  ) and len(in1)>10 order By me.empid,ta.dateoffice";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });


                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Yearly_Holiday_WO.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Monthlyform25")
            {
                // Form 25 and the MonthlyStatement salary layout further down both take their rows
                // from Select_monthlysubAttendenceReportPrint.
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Form25.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                // Both session dates lose their slashes permanently. The style-112 conversion of
                // the string parameters leaves them as they are, so they must read yyyymmdd for
                // the text BETWEEN on dateoffice.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                Session["rpttodt"] = Session["rpttodt"].ToString().Replace("/", "");

                // Joins the master tables for department, branch, company and designation names,
                // so an employee lacking any of these links is left out. temp1 and temp2 echo the
                // range as given.
                string query = "SELECT     me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,"+
                                "Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival]," +
                                " dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],convert(char(05),Ta.OUT1,108) AS [LunchOut],convert(char(5), Ta.IN2,108) AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], " +
                                "ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate," +
                                " Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.LEAVEVALUE as Cleave," +
                                "ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, convert(char(10),@fromDate, 103) as temp1,convert(char(10),@toDate, 103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,dg.desig_name as temp4,'t1' as temp5,Desig_Names as   temp6 " +
                                " FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and " +
                                " convert(varchar,ta.dateoffice,112) between convert(varchar,@fromDate, 112) and  convert(varchar,@toDate, 112)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

              
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {

                // Both staff working-duration reports share one layout. The third argument picks
                // the group: "2" for the E- report and "1" for the W- report.
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");
                ReportDataSource rptDatasource = new ReportDataSource("ReportSubMonthlyperformenceDataSet",  dt);
                ReportViewer1.LocalReport.ReportPath = "report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");
                ReportDataSource rptDatasource = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                // Keeps only days with presentvalue above zero, ordered by employee name and then
                // date. The Mst_Department and Mst_Branch joins only filter rows; their columns
                // are not selected.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.presentvalue,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime],Ta.STATUS AS Status,ta.dateoffice  as PerformanceDate,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name , me.CompanyNames as CompanyNAme,c.address as CompanyAddress, convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5, Desig_Names as   temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) And me.Branchid=b.branchID And me.CompanyId=c.CompanyID And ta.presentvalue>0.0   order By me.empname,ta.dateoffice", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                dt.TableName = "ss";
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                // A day counts as absent when absentvalue is above zero and WO_VALUE is below 1,
                // so weekly offs are excluded.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.absentvalue, Ta.SHIFTATTENDED AS Shift,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], Ta.STATUS AS Status,  Ta.OTAMOUNT AS [OTAmount],ta.dateoffice  as PerformanceDate,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress, convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5, Desig_Names as   temp6  FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid  and  cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID And ta.absentvalue>0  and ta.WO_VALUE<1   order By me.empid,ta.dateoffice     ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                dt.TableName = "ss";
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                   // Keeps rows with a nonzero EARLYDEPARTURE, using explicit joins, with
                   // Temp_EmpId limiting the employees. PerformanceDate is mm/dd/yyyy text.
                   string query = "SELECT  me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name,Ta.SHIFTSTARTTIME AS [ShiftStartTime],Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime],Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture], CONVERT(NVARCHAR(10),ta.dateoffice,101)  as PerformanceDate, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL      , ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent   FROM dbo.Tran_Attendance AS Ta INNER JOIN dbo.Mst_Employee AS me ON Ta.EmpId = me.EmpId  join Temp_EmpId as e on e.empid=ta.empid  where cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) and Ta.EARLYDEPARTURE<>00.00 ";

                   DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                   ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("ReportsubmonthlyearlydepartureDataSet", dt);
                   ReportViewer1.LocalReport.ReportPath = "report/Reportsubmonthlyearlydeparture.rdlc";
                   ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                   ReportViewer1.LocalReport.Refresh();
                   Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                 // fromYmd and toYmd are slash-free copies for the style-112 text range; the
                 // session values stay as they were.
                 string fromYmd = Session["rptfrdt"].ToString();
                 string toYmd = Session["rpttodt"].ToString(); 
                fromYmd = fromYmd.Replace("/", "");
                toYmd = toYmd.Replace("/", "");
                // Returns every attendance row in the range, with its late-arrival and other
                // columns. temp1 and temp2 echo the yyyymmdd strings.
                string query = @"SELECT     me.EmpCode AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as  Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(NVARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],   
                      convert(Nchar(5), Ta.IN1,108) AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,     
                       Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival],dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],      dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime, dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,        Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,convert(Nchar(10),@fromYmd,103) as temp1,convert(Nchar(10),@toYmd,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6       FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(Nvarchar,ta.dateoffice,112) between @fromYmd and  @toYmd   And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID   order By me.empid,ta.dateoffice      ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromYmd", fromYmd), new SqlParameter("@toYmd", toYmd) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("ReportsubmonthlylatearrivalDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                // Both ends come from rptfrdt, so the export covers a single day.
                string fromYmd = Session["rptfrdt"].ToString().Replace("/", "");
                string toYmd = Session["rptfrdt"].ToString().Replace("/", "");
                
                // Status becomes 'Present' for 'P' and 'Absent' for every other code, including
                // leave or holiday codes.
                DataTable table = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @fromYmd and @toYmd ", new SqlParameter[] { new SqlParameter("@fromYmd", fromYmd), new SqlParameter("@toYmd", toYmd) });
                // With no rows the export is skipped, and the page renders normally with no report
                // bound.
                if (table.Rows.Count > 0)
                {
                    string attachment = "EmployeeLIst.xls";
                    StringWriter stringWrite = new StringWriter();
                    System.Web.UI.HtmlTextWriter htmlWrite = new System.Web.UI.HtmlTextWriter(stringWrite);
                    DataGrid dg = new DataGrid();
                    dg.DataSource = table;
                    dg.DataBind();
                    // The grid is rendered to a string first. The response then carries that HTML
                    // table as an attachment with an Excel content type, and Response.End stops
                    // any further output.
                    dg.RenderControl(htmlWrite);
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + attachment);
                    this.EnableViewState = false;
                    Response.Write(stringWrite.ToString());
                    Response.End();
                }
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                // Like the Excel export, this reads a single day, since both ends come from
                // rptfrdt.
                string fromYmd = Session["rptfrdt"].ToString().Replace("/", "");
                string toYmd = Session["rptfrdt"].ToString().Replace("/", "");
                // The Leave column carries companyId, and OTDuration is the raw value with null
                // replaced by 0. The layout uses the dataset name ReportDailyperfomenceDs1, the
                // same name the Dailyperfomence report uses.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], " +
                    "Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, " +
                    " me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime, " +
                    " dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, " +
                    " Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED " +
                    " FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId " +
                    "and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @fromYmd and @toYmd ", new SqlParameter[] { new SqlParameter("@fromYmd", fromYmd), new SqlParameter("@toYmd", toYmd) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("ReportDailyperfomenceDs1", DS.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                DataTable dt = TelreVo.BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyOvertimeDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                DataTable dt = TelreVo.BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new ReportDataSource("MonthyMissPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "MonthlyManualPunch")
            {

                // Uses the same slash stripping and yyyymmdd rule as Dailymanualpunch, but keeps
                // the separate to date.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                Session["rpttodt"] = Session["rpttodt"].ToString().Replace("/", "");

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId, b.EmpName, b.CardNo, convert(Nvarchar, ta.punchdatetime, 103) as [PunchDate], b.Dept_Names as P_Day, b.EmpCode as Paycode, ta.MachineNo, b.Desig_Names as  isManual From Tran_MachineRawPunch ta, Mst_Employee b where ta.isManual = 'y' and b.cardno = ta.cardno " +
                                " and b.empid in (select empid from Temp_EmpId) " +
                                " and convert(Nvarchar, ta.punchdatetime,112)  between convert(Nvarchar, @fromDate,112) and convert(Nvarchar, @toDate, 112) " +
                                " Order By  ta.punchdatetime", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });



                ReportDataSource rptDatasource = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                // DateTime.Parse reads the session dates with the server's current culture, so
                // their text must match that culture's date format; otherwise FormatException is
                // thrown.
                DateTime frmdate = DateTime.Parse(Session["rptfrdt"].ToString());
            DateTime Todate = DateTime.Parse(Session["rpttodt"].ToString());
            // The dates are reformatted in code: yyyyMMdd for the style-112 range, and the to date
            // as dd-MM-yyyy text placed in the OTAmount and timeloss columns. temp1 carries
            // allpunchs instead of the first punch, and rows are ordered by date and then employee
            // code.
            DataTable dtExcel = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   left(Datename(weekday, dateoffice),3)  as Remark,  me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], @toDate AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,101) as PerformanceDate, Ta.LEAVECODE as[Leave] , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,@toDate as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,allpunchs    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar, ta.dateoffice,112)   between    convert(varchar,@fromYmd,112)    and   convert(varchar,@toYmd,112)  order by  dateoffice,me.EmpCode", new SqlParameter[] { new SqlParameter("@toDate", Todate.ToString("dd-MM-yyyy")), new SqlParameter("@fromYmd", frmdate.ToString("yyyyMMdd")), new SqlParameter("@toYmd", Todate.ToString("yyyyMMdd")) });
            ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("AllinOutDataSet2", dtExcel);
            ReportViewer1.LocalReport.ReportPath = "Report/AllInoutReportNewMonthly1.rdlc";
            ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
            ReportViewer1.LocalReport.Refresh();
            Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "oldAllIn_OutReport")
            {

                // Lists all raw punches, manual or not, for employees in Temp_EmpId, with P_Day
                // holding the punch time as hh:mi. The range compares style-112 text, so both
                // session dates must already be yyyymmdd.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day " +
                                                              " ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId)" +
                                                              " and  b.cardno=ta.cardno      and convert(varchar,ta.punchdatetime,112)  between @fromDate   and @toDate   Order By  ta.punchdatetime  ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyMachinePunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "Tempraturereport")
            {

                // Temperature rows come through a left join, but the len(temp) > 1 test inside the
                // Mst_Branch join drops rows without a reading. The C is removed and the value is
                // turned into Fahrenheit: 36.6 × 9 / 5 + 32 = 97.88. The cast throws if other
                // non-numeric text remains, and rows are listed newest first.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select    a.Machineno as Manual, b.CardNo as CardNo,EmpName as EmployeeName, b.CompanyNames as timeloss ,bs.branch_Name as TOTALLOSSHRS, EmpCode as paycode, Dept_Names as Shift, Desig_names as Leave, convert(char(10), PunchDatetime, 103) as  Remark, convert(char(8), PunchDatetime, 108) as latearrival1, temp as InTime,(cast(REPLACE(temp, 'C', '') as float) * 9) / 5 + 32 as OutTime , Tran_MachineRawPunchid, ImageData as Out_imageData  from Tran_MachineRawPunch a   inner join Mst_Employee b on a.CardNo = b.CardNo left join Temprature_data c on a.Tran_MachineRawPunchid = c.Tran_MachineRawPunch  inner join Mst_Branch bs on b.Branchid=bs.branchid and   len(temp) > 1  and convert(char(10), a.punchdatetime, 112) between @fromDate    and @toDate        order by  PunchDatetime desc", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });


                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("DailyAttendnace_PhotoReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/TempratureReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "Select_LeaveDetail")
            {
                // A one-day leave detail: rptfrdt is passed as both bounds.
                DataTable dt = TelreVo.BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                // Lists approved leave applications that start or end inside the range. LeaveDays
                // counts both end dates, so leave from day 3 to day 5 gives datediff 2 + 1 = 3.
                string query = "select empcode,empname,convert(Nchar(10),dateofjoin,103) as dtjoin,dept_name,desig_name, convert(Nchar(10),fromdate,103) fromdate,convert(Nchar(10),todate,103) todate,d.ltypecode as leavename,datediff(d,fromdate,todate)+1 as LeaveDays,reason from mst_employee a,mst_department b,mst_designation c,mst_LeaveType d,Temp_EmpId e,mst_leaveapplication f where a.deptid=b.deptid and a.desigid=c.desigid and a.empid=e.empid and a.empid=f.empid" +
                " and f.leaveid=d.leavetypeid and approvedstatus='Approved' " +
                " and ( fromdate between @fromDate and @toDate or todate between @fromDate and @toDate)  ";

                DataTable DsMstleaveopen = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
              
                DataSet DS = new DataSet();
                DS.Tables.Add(DsMstleaveopen);
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("Select_LeaveDetailReportDataSet", DsMstleaveopen);
                ReportViewer1.LocalReport.ReportPath = "Report/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "YearlyAbsent")
            {
                // The yearly reports read Session["Year"]. Select_YearlyLeaveBal needs it as an
                // integer, and Convert.ToInt32 throws on non-numeric text.
                DataTable dt = TelreVo.BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("YearlyAbsentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {
                DataTable dt = TelreVo.BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("YearlyLeave_BalReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "YearlyPresent")
            {
                DataTable dt = TelreVo.BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("YearlyPresentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "MonthlyStatement")
            {
                // Uses the same data as Form25 above, shown with the salary layout.
                DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("SalaryReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdEsi")
            {

                // For the salary reports, rptfrdt and rpttodt hold whole numbers converted with
                // Convert.ToInt32, and date text here throws FormatException. The same paid-salary
                // table feeds the ESI, overtime, PF, statement and payslip layouts.
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Overtime")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdPfStatement")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdMonthlyStatement")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                // The salary statement and payslip layouts live under SalaryReports and share the
                // dataset name MonthlySalaryStatementsDataSet.
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdMonthlyStatement1")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "Rdpayslip")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "RdpayslipV")
            {
                DataTable dt = TelreVo.BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "RDTdsDetailsReport")
            {
                // FYear and TYear are converted to integers for the TDS query, and each throws
                // FormatException on non-numeric text.
                DataTable dt = TelreVo.BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("TdsDetailsReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";

            }

            if (Session["ReportName"] == "OptLeaveTran")
            {
                // Session["year"] is appended to the SQL text, so it must be a plain number, and
                // the range compares style-112 text. EmpCode is returned as DeptId and Desig_Names
                // as LTypeName. LTypeCode is built as code, " / ", leave value, then the leave
                // type name.
                string query = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue)  + '     '+ LTypeName as LTypeCode , Desig_Names as LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and " +
                                "  C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=" + Session["year"].ToString() + "   and Convert(char(10),T.dateOffice,112)  Between  @fromDate and  @toDate  ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("Monthly_Leave_TransactionDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                // The year is the first four characters of rptfrdt, so that value must begin with
                // yyyy.
                string Year = Session["rptfrdt"].ToString().Substring(0, 4);
                // For each employee and non-empty leave type, Opening sums that year's opening
                // rows, and Consume sums the LeaveValue taken under that code in the year, with
                // ISNULL giving 0 when there is none. Balance is Opening minus Consume, so 12
                // opening and 3.5 used gives 8.5. temp1 to temp4 are constant text.
                string query = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,sum(m.Opening) as Opening ,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  " +
"from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  " +
 ",Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=@year  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId " +
 " and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid group by  m.LTypeCode , Emp.EmpCode,Emp.CardNo,emp.EmpName,Emp.empid,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name  ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@year", Year) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("YearlyLeaveBalanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                // rptfrdt loses its slashes in session, and the same value is both ends of the
                // range.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                // Sums present, absent and overtime per employee for the date, over all employees,
                // since Temp_EmpId is not joined. The parameter is a string, so the style-101
                // conversions leave it as given, and it is compared as text with the mm/dd/yyyy
                // office date. Fordate and Todate both echo it.
                string query = @"select e.EmpCode as PayCode,e.CardNo ,e.EmpName as [EmployeeName],d.Dept_Name as Department,b.Branch_Name,     sum(presentvalue) as Present,sum(absentvalue) as Absent,SUM(t.OTDuration) AS cOTDuration ,    dbo.convertTime(sum(t.OTDuration)) as OverTime,convert(char(10),max(@fromDate),103) as [Fordate],convert(char(10),max(@fromDate),103) as [Todate] ,'temp1' as temp1,  'temp2' as temp2, 'temp3' as temp3, 'temp4' as temp4,      'temp5' as temp5,Desig_Names as  [temp6]  from Tran_Attendance t , mst_employee e,Mst_Branch b,Mst_Department d where t.EmpId=e.EmpId    and b.BranchId=e.BranchId and d.DeptId=e.DeptId and convert(varchar(10),t.dateoffice,101)     between convert(varchar,@fromDate,101)      and convert(varchar(10),@fromDate,101)   group by t.EmpId ,e.EmpCode,e.CardNo ,e.EmpName ,d.Dept_Name,b.Branch_Name ,Desig_Names   ";

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlyPerformanceLeaveReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";


            }

            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                // Calls the procedure Select_BreakReport_Print with the range as two positional
                // arguments. The daily variant below passes rptfrdt twice.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@toDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });


                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("BreaksReportDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/BreaksReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "BreakwisePerformance")
            {
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("BreaksReportDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "report/DailyBreaksReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            if (Session["ReportName"] == "rdDistance")
            {
                // GPS rows from GprReportRowData are matched to employees by card number and
                // limited by Temp_EmpId. Punchdatetime1 in style 112 must equal rptfrdt, so that
                // value must be yyyymmdd; t1 to t5 are constant text.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5
                from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1
                Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid
                And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID
                And Convert(char(10),Punchdatetime1,112)=@fromDate  order by G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRouting.rdlc";
               
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "RdWorkinghrs")
            {
                // Returns the same rows as the distance report, with t1 the first timestamp as
                // hh:mi and t2 the second as hh:mi:ss.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name
,c.companyName 
,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5
 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1
Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid
And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID
And Convert(char(10),Punchdatetime1,112)=@fromDate  order by G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsDataSet", DS.Tables[0]);

               ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationReport.rdlc";

               ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
               ReportViewer1.Visible = true;
               ReportViewer1.LocalReport.Refresh();
               Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "RdOtherReport")
            {
                // The application's physical root folder is put into the SQL as text to build file
                // URLs for the images.
                string appPath = Request.PhysicalApplicationPath.ToString();

                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.Cardno,G.PunchDatetime,G.location,G.lan,G.long,'file:///'+ '" + appPath + @"'  + replace(g.imagepath,'~/','')  
   as ImageData,G.ImeiNo,G.temp1,G.temp2,G.AttendanceType,G.Remark1,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName 
, convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2, remark1 as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 
from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1
Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid
And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID 
   And Convert(char(10),Punchdatetime,112)  between @fromDate and  @toDate order by G.Punchdatetime desc ,  G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                // The local report loads images from such file URLs only when external images are
                // enabled, so this is set before the report is processed.
                ReportViewer1.LocalReport.EnableExternalImages = true;
                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsPhotoReportDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoReport.rdlc";
                
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "rdmonthlyDistance")
            {
                // The monthly distance report has no Temp_EmpId join, so every employee with
                // matching cards in the style-112 text range appears, ordered by time and then
                // card.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5
                from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c 
                Where e.cardno=G.cardno And e.deptid=d.deptid
                And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID
                And Convert(char(10),Punchdatetime1,112) between  @fromDate  and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSRoutingmonthly.rdlc";
               
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }


            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
                // Works like RdWorkinghrs over a range, with no Temp_EmpId join. The range
                // compares style-101 mm/dd/yyyy text.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name
,c.companyName 
,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5
 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c 
Where e.cardno=G.cardno And e.deptid=d.deptid
And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID
And Convert(char(10),Punchdatetime1,101) between @fromDate and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GPSDurationMonthlyReport.rdlc";

                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }

            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                // The monthly photo list covers all employees and excludes rows without ImageData,
                // with the range compared as style-101 text. Unlike RdOtherReport, no file URL is
                // built, and every column of Tran_ManualPunch_loc is returned.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), @"select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName 
, convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 
from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c 
Where e.cardno=G.cardno And e.deptid=d.deptid
And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID
  And ImageData is not null
  And Convert(char(10),Punchdatetime,101) between @fromDate and @toDate  order by Punchdatetime,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });

                DataSet DS = new DataSet();
                DS.Tables.Add(dt);
                Microsoft.Reporting.WebForms.ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("GpsPhotoReportDataSet", DS.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoMonthlyReport.rdlc";
               
                ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
        }
    }

    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("EmployeeProfile.aspx");
    }
    /// <summary>
    /// Goes back to whatever page name is stored in Session["pagename"]; ToString throws if the key
    /// is missing.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Runs only when Session["checkmail"] is "yes". It rewrites the procedure
    /// Select_Tran_PaidSalaryDetailPrint1sendmail, then for each employee in Temp_EmpId fetches
    /// that employee's paid-salary rows. It renders Monthly_PaySlip.rdlc to PDF and mails the file
    /// to the employee's EmailAddress.
    /// </summary>
    private void sendmail()
    {
        if (Session["checkmail"] == "yes")
        {
            try
            {
                // The ALTER text defines the procedure with @MonthNo, @YearNo and @empid. Its
                // WHERE clause pins the employee, salary, salary-detail and Temp_EmpId rows to the
                // one @empid, so each call returns a single employee's rows for that month and
                // year.
                string alterProcedureSql = "alter    PROCEDURE [dbo].[Select_Tran_PaidSalaryDetailPrint1sendmail]        "+
         "          "+
          "          @MonthNo int,            "+
          "          @YearNo int,  "+
          "          @empid int            "+
            " "+
        " AS            "+
        "  SET NOCOUNT ON            "+
        "  BEGIN             "+
        "   SELECT a.empid,a.empname,fathername,empcode,desig_name,dept_name,e.pfno,e.esino,f.companyname,            "+
        "   [MonthNo],[YearNo],[MonthDay],[Present],[Absent],[WeeklyOff],[Holidays],[PaidLeave],[PayDays],[Addtion1_Rate]         "+
         ",[Addition2_Rate] ,[Addition3_Rate] ,[Addition4_Rate],[Addition5_Rate] ,[Addition6_Rate],[Addition7_Rate],        "+
        "[Addition8_Rate],[Addition9_Rate],[Addition10_Rate] ,       "+
        "  Addition1_paid as [Addition1_Paid] ,[Addition2_Paid] ,[Addition3_Paid] ,[Addition4_Paid] , Addition5_Paid ,Addition6_Paid ,Addition7_Paid ,        "+
        "Addition8_Paid ,Addition9_Paid ,Addition10_Paid ,[PF_Ded],[EPF_Ded],[ESI_Ded], [PPF_Ded],        "+
        "[Ded1_Rate] ,[Ded2_Rate] ,[Ded3_Rate] ,[Ded4_Rate],[Ded5_Rate],[Ded1_Ded] ,[Ded2_Ded] ,[Ded3_Ded] ,[Ded4_Ded],[Ded5_Ded] ,        "+
        "b.FDed1,b.FDed2,b.FDed3,b.FDed4,b.FDed5        "+
        ",[OTHours],b.[OTRate],[OTAmount],[Tota_Earning],[Total_Ded],[NetPay] , AmtInWord ,          "+
        "f.Addition1,f.Addition2,f.Addition3,f.Addition4,f.Addition5,f.Addition6,f.Addition7,f.Addition8,f.Addition9,f.Addition10,        "+
         "f.Ded1,f.Ded2,f.Ded3, f.Ded4,f.Ded5 ,F.FDed1,F.FDed2,F.FDed3,F.FDed4,F.FDed5,TdsAmountVal,TdsRate,b.TdsAmt,        "+
            " "+
        "'e'as c1 ,'e' as c2,'s' as c3,'s' as c4,'e' as c5,'c' as c6,'c' as c7  ,'c' as c8,'c' as c9, 'c' as c10, b.Loanname as c11,        "+
        "'c' as c12, 'c' as c13  ,convert(Nchar(10),getdate(),103) as c14        "+
        "   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f ,dbo.temp_empid  te         "+
      "    WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid  and a.empid=  te.empid        "+
        "   and [MonthNo] = @MonthNo And [YearNo] = @YearNo and a.EmpId=@empid and e.empid=@empid and b.empid=@empid and te.empid=@empid order by a.empcode            "+
            " "+
        "  END     "      ;
                // The empty catch swallows errors from the ALTER, so mailing goes on with the
                // procedure as it already stands in the database.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), alterProcedureSql);

            }
            catch { }
            // Returns every Temp_EmpId column plus EmailAddress; an entry with no Mst_Employee row
            // is dropped by the inner join.
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select e.*,EmailAddress from Temp_EmpId e inner join Mst_Employee b on  e.empid=b.empid");
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The procedure is called through a text batch with positional arguments.
                    // rptfrdt becomes @MonthNo and rpttodt becomes @YearNo, both as integers, and
                    // the row's empid is appended as the third argument.
                    DataTable dtReport = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select_Tran_PaidSalaryDetailPrint1sendmail @fromDate,@toDate," + Convert.ToInt32(dt.Rows[i]["empid"].ToString()), new SqlParameter[] { new SqlParameter("@fromDate", Convert.ToInt32(Session["rptfrdt"].ToString())), new SqlParameter("@toDate", Convert.ToInt32(Session["rpttodt"].ToString())) });
                    ReportDataSource rptDatasource = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dtReport);
                    ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                    // Each pass adds one data source. The Clear calls at the end of the loop stop
                    // the next employee's source from stacking onto this one.
                    ReportViewer1.LocalReport.DataSources.Add(rptDatasource);
                    try
                    {
                        // An employee with a blank EmailAddress gets no mail, though the report
                        // source is still added and then cleared.
                        if (dt.Rows[i]["EmailAddress"].ToString().Trim() != "")
                        {
                            MailAddress fromAddress = new MailAddress("payslip@mailer.example");
                            // MailAddress throws FormatException on a malformed address. The catch
                            // below handles it, and the loop moves on to the next employee.
                            MailAddress toAddress = new MailAddress(dt.Rows[i]["EmailAddress"].ToString().Trim());
                            // Disposing the message also disposes its attachments, which releases
                            // the PDF file so the later delete can remove it.
                            using (MailMessage message = new MailMessage(fromAddress, toAddress))
                            {

                                message.Subject = "Pay slip";
                                message.Body = "Please find the attachments";
                                // ExportReportToPDF renders the payslip bound just above and
                                // returns the path of the written file, which the attachment
                                // opens.
                                message.Attachments.Add(new System.Net.Mail.Attachment(ExportReportToPDF(Server.MapPath("~/Files/"), "Payslip.pdf")));

                                message.IsBodyHtml = true;
                                SmtpClient server = new SmtpClient();
                                server.Host =  "smtp.gmail.com";
                                NetworkCredential Credentials = new NetworkCredential();
                                Credentials.UserName = "payslip@mailer.example";
                                Credentials.Password = "<SMTP_PASSWORD>";
                                // Credentials is assigned after UseDefaultCredentials is set to
                                // true, so the explicit NetworkCredential replaces the default
                                // one. Port 587 with EnableSsl upgrades the connection through
                                // STARTTLS before the login.
                                server.UseDefaultCredentials = true;
                                server.Credentials = Credentials;
                                server.Port = 587;
                                server.EnableSsl = true;
                                server.Send(message);
                            }
                        }
                    }
                    catch
                    {
                        // On any failure while building or sending the mail, a leftover
                        // Payslip.pdf under the photo folder is removed and the viewer's data
                        // sources are cleared.
                        if (System.IO.File.Exists(Path.Combine(Server.MapPath("photo"), "Payslip.pdf")))
                        {
                            System.IO.File.Delete(Path.Combine(Server.MapPath("photo"), "Payslip.pdf"));
                        }
                        ReportViewer1.LocalReport.DataSources.Clear();
                        ReportViewer1.LocalReport.Refresh();
                    }
                    try
                    {
                        // The file is deleted after every employee, whether or not a mail was
                        // sent.
                        if (System.IO.File.Exists(Path.Combine(Server.MapPath("photo"), "Payslip.pdf")))
                        {
                            System.IO.File.Delete(Path.Combine(Server.MapPath("photo"), "Payslip.pdf"));
                        }
                    }
                    catch
                    {
                        ReportViewer1.LocalReport.DataSources.Clear();
                        ReportViewer1.LocalReport.Refresh();
                    }
                    // Clearing and refreshing resets the viewer, so the next employee's single
                    // data source is the only one bound.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.Refresh();
                }
            }
        }
    }

    /// <summary>
    /// Renders whatever data sources are bound to ReportViewer1 as PDF bytes and writes them to
    /// reportName under the application's ~/Photo/ folder. FileMode.Create overwrites an existing
    /// file, and the method returns the full physical path.
    /// </summary>
    private string ExportReportToPDF(string path, string reportName)
    {
        Microsoft.Reporting.WebForms.Warning[] warnings;
        string[] streamids;
        string mimeType;
        string encoding;
        string extension;

        // A null device-info argument makes the PDF renderer use its default settings.
        byte[] arrayReport = ReportViewer1.LocalReport.Render("PDF", null, out mimeType, out encoding, out extension, out streamids, out warnings);

        // The same reportName always maps to the same file, so each call replaces the previous
        // output.
        string filepath = Server.MapPath("~/Photo/") + reportName;

        using (FileStream fs = new FileStream(filepath, FileMode.Create))
        {
            fs.Write(arrayReport, 0, arrayReport.Length);
            fs.Close();
        }

        //return the file path to send it in attachment mail
        return filepath;
    }
}
