/*
 * Builds and shows HR and attendance reports on the first load of the page. The report is chosen
 * by the key in Session["ReportName"], and dates and other arguments come from keys such as
 * Session["rptfrdt"], Session["rpttodt"] and Session["Year"]. Each matching block gets one
 * DataTable, either from a BusinessObject method or from SQL run by Database.ExecuteTextDataTable
 * against the connection string in Session["con"]. It then binds the table under a dataset name to
 * an .rdlc layout in ReportViewer1 and refreshes the viewer. Many inline queries join Temp_EmpId,
 * so they return only employees whose ids were placed in that table beforehand. Two blocks send an
 * HTML table as a spreadsheet download instead, and a private routine emails one rendered payslip
 * PDF per staged employee.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TelreVo;
using Microsoft.Reporting.WebForms; 
using System.Drawing;
using System.Web;
using System.Drawing.Imaging;
using System.Web.UI;
using System.Web.UI.WebControls;
public partial class ReportViewer_Macedonian : System.Web.UI.Page 
{

    private string comp_name;
    private string comp_address;
    private string comp_phone; 
    
    /// <summary>
    /// First sets the layout class and checks the login, then runs every report block whose key
    /// equals Session["ReportName"]. The inline queries all read their connection string from
    /// Session["con"]; the business methods are called with session values converted to text or int
    /// at the call site.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
     {   
        this.Title = "Report->:Report Viewer";
        // Turns off caching of the response, so the browser asks the server again instead of
        // showing a report page it stored for an earlier choice of report or dates.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);  
        
        // Everything that follows runs only on the first request. A click on cancel or save posts
        // back without querying the database again and without adding a second data source to the
        // viewer.
        if (!IsPostBack)
        {
            // Database.menutype picks the CSS class for ReportViewer12. "H" gives the full-width
            // container-fluid class; any other value, null included, falls to the else branch and
            // gives the fixed-width container class.
            if


           (Database.menutype == "H")
            {
                ReportViewer12.Attributes.Add("class", "container-fluid");
            }

            else
            {

                ReportViewer12.Attributes.Add("class", "container");

            }
            // The login check comes after the layout class is set but before any query, so a
            // request without a uid never reaches the database. The return keeps the rest of
            // Page_Load from running once the redirect has been issued.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            #region Masters Reports
            // Each block below is a separate if statement rather than an else-if chain, and each
            // tests Session["ReportName"] against its own key. A key that matches none of them
            // leaves the viewer without a report. Most blocks follow one shape: get a DataTable,
            // optionally wrap it in a DataSet, create a ReportDataSource, set the layout path, add
            // the source and refresh.
            if (Session["ReportName"] == "Department")
            {

                DataTable dt = BusinessObject.SelectMst_DepartmentPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // The first argument of ReportDataSource must equal the dataset name declared
                // inside the .rdlc file. If the names differ, LocalReport fails during processing
                // because no data was supplied for the dataset the layout declares. The same rule
                // holds for every block below, so renaming a dataset means changing the string
                // here and the layout together.
                ReportDataSource rds = new ReportDataSource("DepartmentReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DepartmentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                // Only this block and the six GPS blocks at the end set Visible explicitly. Every
                // other block relies on the viewer's existing Visible setting.
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Desgnation")
            {
                DataTable dt = BusinessObject.SelectMst_DesignationPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DesigReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DesigReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Branch")
            {
                // Session["Branch_per"] is pasted directly into an IN list, so it must hold
                // comma-separated numeric branch ids. For example, "3,7" yields BranchId in(3,7).
                // An empty string is replaced by "0", which keeps the SQL valid and matches only a
                // branch whose id is 0.
                string branchname = Session["Branch_per"].ToString();
                if (branchname.Length <= 0)
                {
                    branchname = "0";
                }
                // Lists name, address, phone and e-mail for the permitted branches only, sorted by
                // branch name.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + branchname + ") Order by [Branch_Name]  ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetBranch", ds.Tables[0]);

                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportBranch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Grade")
            {
                DataTable dt = BusinessObject.SelectMst_GradePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetGrade", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "EmploymentType")
            {
                DataTable dt = BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetEmploymentType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportEmploymentType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
 
            if (Session["ReportName"] == "ShiftDetail")
            {
                DataTable dt = BusinessObject.SelectMst_ShiftPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetShiftDetails", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Company")
            {
                string companyIds;
                // Uses the same fallback as the branch report: Company_per supplies a
                // comma-separated id list for the IN clause, and an empty value becomes "0" so the
                // statement still parses.
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Session["Company_per"].ToString();
                }
                else
                {
                    companyIds = "0";
                }
                // Returns the company's name, description, address, phone and its registration and
                // tax numbers for the permitted companies, ordered by company name. The layout
                // reads these columns by name.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + companyIds + ")  Order by [CompanyName] ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("CompanyReportDataset", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Holiday")
            {
                DataTable dt = BusinessObject.SelectMst_HolidayPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetHoliDays", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "LeaveType")
            {
                DataTable dt = BusinessObject.SelectMst_LeaveTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetLeaveType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Employee")
            {
                string branchname = "";
                // Unlike the branch report, this block tolerates an absent Branch_per entry. It
                // writes "0" back into session, so later reads of the key find a value. An empty
                // string also becomes "0" here.
                if (Session["Branch_per"] != null)
                {
                    branchname = Session["Branch_per"].ToString();
                    if (branchname.Length == 0)
                    {
                        branchname = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                    branchname = "0";
                }
                 

                // The comma joins act as inner joins. An employee appears only when matching
                // company, department, designation, branch, office-time policy and shift rows all
                // exist and the employee's branch is in the permitted list. Style 103 turns join
                // and shift-start dates into dd/mm/yyyy text, and rows are sorted by EmpCode.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + branchname + ") order by EmpCode   ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetEmployeeReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Emptimepolicy")
            {
                DataTable dt = BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetOfficeTomePolicy", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

             
			   
			   
		   
            
            
 			if (Session["ReportName"] == "Dailyperfomence")
            {
				// This query covers one day. cast(dateoffice as Date) drops the time part, so a
				// record stamped 2024-03-05 08:30 matches @fromDate 2024-03-05, with the trimmed
				// rptfrdt text converted by SQL Server under its own date settings. Times are cut
				// to hh:mm via NVARCHAR(5) with style 108. BreakTime carries the company names and
				// LUNCHEARLYDEPARTURE the branch names from Mst_Employee.
				DataTable dt =Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT  me.EmpCode AS PayCode, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(NVARCHAR(5),Ta.SHIFTSTARTTIME,108),7) AS [ShiftStartTime], Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(NVARCHAR(7), Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],dbo.convertTime(Ta.OTDURATION) AS [OTDuration],   me.Dept_Names as Department, convert(Nvarchar,ta.dateoffice,103)   as PerformanceDate,me.CompanyNames as BreakTime,   me.Branch_Names as LUNCHEARLYDEPARTURE,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,  ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE FROM dbo.Tran_Attendance AS Ta ,  dbo.Mst_Employee AS me, Temp_EmpId e where  me.EmpId = Ta.EmpId  and Ta.EmpId = e.EmpId  and cast(ta.dateoffice as Date)=@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()) });
		  DataSet ds=new DataSet();
		  ds.Tables.Add(dt);
		     ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
               ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyperfomence.rdlc";
               ReportViewer1.LocalReport.DataSources.Add(rds);
               ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyAttendence")
            {
                // The business method receives rptfrdt as text, so the date must be in whatever
                // layout that method expects.
                DataTable dt = BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyAttendence", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
          
        
            
            // Nyt Employee Data With Mannual Entry Report
           

            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                // Matches days by comparing convert(varchar(10),dateoffice,103), which is
                // dd/mm/yyyy text, with @fromDate. So "05/03/2024" matches 5 March 2024, but
                // "5/3/2024" matches nothing. DISTINCT collapses repeated employee, in and out
                // rows, and the columns temp1 to temp6 are filled with the letter t.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)=@fromDate order by e.empcode,e.cardno   ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            //Nyt Employee Data With Mannual Entry For Monthly Report..

            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                // This is the range form of the same listing. Both bounds are parsed with style
                // 101 (mm/dd/yyyy), so rptfrdt "03/01/2024" and rpttodt "03/31/2024" cover March
                // 2024, with both ends included by BETWEEN. In and out dates come out as
                // yyyy-mm-dd (style 120) rather than dd/mm/yyyy.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And cast(t.dateoffice as date)  Between  convert(date,@fromDate,101)  And  convert(date,@toDate,101) order by e.empcode,e.cardno   ";               
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            // Nyt Employee Data With Mannual Entry For Monthly Report By Excel
 


            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {

                // Builds a spreadsheet-style listing. ROW_NUMBER numbers rows in empcode order for
                // the S.N. column, the middle and last name columns are blank, and the full
                // employee name goes in the first-name column. Each dateoffice is reduced to
                // midnight by a round trip through style 101 text before BETWEEN. Records on the
                // last day therefore still fall inside a range whose end is also midnight.
                string query = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,@fromDate,101)  And  convert(datetime,@toDate,101) order by e.empcode   ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // The DataGrid is created in code and never added to the page; it only turns the
                // table into HTML markup. DataBind must run before RenderControl, otherwise the
                // grid renders no rows.
                System.Web.UI.WebControls.DataGrid GRD = new System.Web.UI.WebControls.DataGrid();
                GRD.DataSource = dt;
                GRD.DataBind();
                // DateTime.Now.Date is formatted with the server culture, which can contain
                // slashes. They are stripped from the suggested download name, so a date shown as
                // 05/03/2024 becomes 05032024, and any time text that follows stays as it is.
                string fileName = "BooksList-" + System.DateTime.Now.Date + ".xls";
                fileName = fileName.Replace("/", "");
                // ClearContent discards anything already buffered, and Buffer holds output until
                // the end. The download therefore contains only the style block and the grid
                // markup.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition", "attachment; filename=" + fileName);
                // The body is HTML labelled with a spreadsheet content type. The spreadsheet
                // program opens the table markup, so the file is not a native workbook format.
                Response.ContentType = "application/vnd.ms-excel";
                this.EnableViewState = false;
                System.IO.StringWriter tw = new System.IO.StringWriter();
                System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);

                GRD.HeaderStyle.Font.Bold = true;
                GRD.RenderControl(hw);
                // The style block is written ahead of the table, so the dotted borders and centred
                // cells apply when the file is opened.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(tw.ToString());
                // Response.End stops the request here. No later block runs, and the page markup
                // and viewer are never sent after the spreadsheet data.
                Response.End();
            }
           
            
			if (Session["ReportName"] == "DailyPresent")
            {
                // The present and absent daily reports call two different business methods, each
                // given the single date in rptfrdt, and bind to different layouts.
                DataTable dt = BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyPresent", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "dailyAbsent")
            {
                DataTable dt = BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAbsentReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "DailyPunhingreport")
            {
                // This query builds a per-day punch sheet. punch1 to punch18 are each cut to
                // hh:mm, and company and branch names come from correlated subqueries. timeloss is
                // the minutes between out1 and in2 minus the minutes between LUNCHSTARTTIME and
                // LUNCHENDTIME; for example, 13:00 to 13:50 against a 30-minute window gives 50 -
                // 30 = 20 before convertTime. The day filter compares mm/dd/yyyy text (style 101)
                // with rptfrdt, so rptfrdt must use that layout with leading zeros.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)=@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()) });
                DataSet ds=new DataSet();
                ds.Tables.Add(dt);
                // The daily and monthly punch sheets share the dataset name AllinOutDataSet2 but
                // load different layouts.
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/AllInoutReportNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                string year = Session["rptfrdt"].ToString().Substring(6, 4);

                string fromDate = Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4);
                string toDate = Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4);


                // This is the month-range punch sheet. A row is kept when the mm/dd/yyyy text of
                // dateoffice lies between @fromDate and @toDate as strings. Because that text
                // orders by month, then day, then year, year(dateoffice)=@year pins the year so
                // the text range selects the intended days. Rows are ordered by dateoffice.
                string query = "SELECT     me.EmpCode AS PayCode, me.CardNo, dept_names as Department , me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,me.CompanyNames as CompanyName,me.Branch_Names as Branch_Name, Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks] , Ta.STATUS AS Status, me.Dept_Names as Department,convert(varchar,ta.dateoffice,103) as PerformanceDate, ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOURSWORKED,me.Desig_Names,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11, 108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7)  as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),  Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18   FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me,   dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and  year(ta.dateoffice)=@year and  convert(varchar(10),ta.dateoffice,101) between @fromDate  and @toDate order by  dateoffice";
                 
                // @year is characters 6 to 9 of rptfrdt, so the value must end with a four-digit
                // year: "03/01/2024" gives "2024". A string shorter than ten characters makes
                // Substring throw ArgumentOutOfRangeException. The two date parameters pass the
                // session text unchanged.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query, new SqlParameter[] { new SqlParameter("@year", Session["rptfrdt"].ToString().Substring(6, 4)), new SqlParameter("@fromDate", Session["rptfrdt"].ToString().Trim()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds=new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
            
             
            if (Session["ReportName"] == "Accessreportwithlocation")
            {


                // Reads raw machine punches rather than processed attendance. Punches are matched
                // to employees by card number, and the employee's branch is shown as Location. The
                // join to mst_machineType1 on machine number keeps only punches from machines
                // listed there. The window compares mm/dd/yyyy text, and there is no Temp_EmpId
                // join, so every employee with punches in the range appears, ordered by code and
                // punch time.
                string query = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  @fromDate And   @toDate Order by Empcode , punchdatetime";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailypunchingDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
	
			if (Session["ReportName"] == "DailyOverTime")
            {
                DataTable dt = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDaily_ot_Time", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

              // Both overtime keys call Select_DailyOverTimeReportPrint with the same single date;
              // they differ only in the dataset name and the layout.
              if (Session["ReportName"] == "Dailyovertimesummay")
            {
                DataTable dt = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyOT", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                DataTable dt = BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyLateArrival")
            {
                // The late-arrival and early-departure reports each pass the single rptfrdt date
                // to their own business method.
                DataTable dt = BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyLateArrival", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable dt = BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "AllIn_OutReport")
            {
              
                // Runs a stored procedure through a text command. The batch names the procedure
                // and passes @fromDate positionally, so only that one parameter needs to be
                // supplied, and its value reaches the procedure's first argument.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Seelct_In_Out_Table_Print  @fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAll_InOutReportDataSet", ds.Tables[0]); 
                
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
            
            
			if (Session["ReportName"] == "OutDutyReport")
            {
                // The same date is passed as start and end, so the break summary covers one day.
                // The monthly out-duty block passes the full range with the same third argument 3,
                // while the two tea blocks pass 1.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                // This block and many later ones pass the DataTable straight to ReportDataSource
                // without a DataSet wrapper. ReportDataSource accepts either, so the wrapper
                // elsewhere changes nothing the layout sees.
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/OutDutyDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
             
			
			if (Session["ReportName"] == "LunchReport")
            {
                // Break durations come from subtracting datetimes, which gives an offset from
                // 1900-01-01. Style 120 renders that as yyyy-mm-dd hh:mi:ss, and
                // SUBSTRING(...,12,5) keeps hh:mi: Break1in 13:00 and Break1out 13:45 give
                // 1900-01-01 00:45:00 and so "00:45". A span of 24 hours or more loses its day
                // part. The day filter compares mm/dd/yyyy text, and @fromDate is echoed in both
                // the fromDate and todate columns.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@fromDate as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)=@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/NewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
			
			if (Session["ReportName"] == "TearReport")
            {
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);

                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                // Monthly tea and monthly out-duty differ from their daily forms only by passing
                // rpttodt as the end date and loading the monthly layouts.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/TeaMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                // This monthly break listing uses the same duration arithmetic as the daily lunch
                // report. Branch, company, department and designation names are read from the name
                // columns stored on mst_employee instead of joined master tables. The range is a
                // BETWEEN on mm/dd/yyyy text, rows are ordered by dateoffice, and the todate
                // column still echoes @fromDate.
                string query = "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,e.Branch_Names as branch_name,e.CompanyNames as companyname,e.Dept_Names as dept_name,e.Desig_Names as desig_name ,convert(char(10),dateoffice,103) as dateoffice, @fromDate as fromDate,@fromDate as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t where e.empid=b.empid   and t.empid=e.empid and convert(char(10),dateoffice,101) BETWEEN @fromDate  AND @toDate ORDER BY  dateoffice";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh(); 
            }
           
		    if (Session["ReportName"] == "Dailymanualpunch")
            {
                // The daily manual-punch report reuses the monthly method and layout with rptfrdt
                // as both bounds, so it covers a single day.
                DataTable dt = BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyManualrawData")
            {
                // Select_DailyMachinePunch likewise receives the same date for both of its
                // arguments.
                DataTable dt = BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyMachinePunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyMissPunch")
            {
            
                DataTable dt = BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyMissingPunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                // The Smartime monthly report and its Single variant take the same range and bind
                // under the same dataset name. They differ in the business method called and the
                // layout loaded.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")
            {
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }



			
			if (Session["ReportName"] == "Monthlymainattendence")
            {

                // This block expects yyyy-mm-dd style text. Characters 5–6 give the month, 8–9 the
                // day and 0–3 the year, which are rebuilt as mm/dd/yyyy, so "2024-03-05" becomes
                // "03/05/2024". The end date is rebuilt the same way.
                string fromDate = Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4);
 
                DataTable dt = null;



                string toDate = Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4);

                // The range compares mm/dd/yyyy text of dateoffice with the rebuilt strings, which
                // orders by month, then day, then year. year(dateoffice)=@year, taken from the
                // first four characters of rpttodt, keeps only rows from the end date's year.
                // TotalEmp repeats the Temp_EmpId count on every row, and Days plus the
                // three-letter weekday name in temp3 feed per-day columns.
                dt = Database.ExecuteTextDataTable(

                    HttpContext.Current.Session["con"].ToString()
                    , "SELECT   me.EmpCode   AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.leaveValue as Leave,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status, Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount],  ta.dateoffice  as PerformanceDate,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, Temp_EmpId as e,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and  convert(varchar,ta.dateoffice,101) between convert(varchar,@fromDate,101) and  convert(varchar,@toDate,101)  And me.CompanyId=c.CompanyID  and  year(dateoffice)=@year order By me.empid,ta.dateoffice  ", new SqlParameter[] { new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate), new SqlParameter("@year", Session["rpttodt"].ToString().Substring(0, 4)) });
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);

                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
            } 
            
            
			if (Session["ReportName"] == "Monthlymainperformence")
            {
                // LateArrival shows '00:00' whenever convertTime returns an empty string or null:
                // NULLIF turns '' into null and ISNULL replaces the null. The range casts
                // dateoffice to a date and compares it with the raw session strings, which SQL
                // Server converts under its own date settings, so the whole end day is included.
                string query = "SELECT     me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  ISNULL(nullif(dbo.convertTime(LATEARRIVAL) ,'' ),'00:00')  AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate,ta.LEAVEVALUE as Cleave,  ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme, c.address as CompanyAddress, @fromDate as temp1,@toDate as temp2,left(DATENAME(dw,dateoffice),3)  as temp3, me.Desig_Names as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, Temp_EmpId as e,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid And me.CompanyId=c.CompanyID and  cast(ta.dateoffice as date) between @fromDate and @toDate  order By me.empid,ta.dateoffice";



                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdVerticalPerformance1")
            {


                 


                // This is the vertical layout of the monthly performance data. In and out times
                // are cut to hh:mm with style 108, and LEAVECODE and the lunch window are added.
                // The dataset name stays MonthlyPerformanceReportDataSet.
                string query = "SELECT     me.EmpCode AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.presentvalue, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO, convert(char(5), Ta.IN1,108) AS [InTime],convert(char(5), Ta.OUT2,108) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],Ta.STATUS AS Status,dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],  ta.otduration as [cotduration],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],   Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],    dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount],   ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 ,   dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,  Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.LEAVEVALUE as Cleave,   ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,  me.Branch_Names as Branch_Name    ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,  @fromDate as temp1,@toDate as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,   me.Desig_Names as temp4,   't1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me,Temp_EmpId as e,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and   cast(ta.dateoffice as date) between @fromDate and @toDate  And me.CompanyId=c.CompanyID order By me.empid,ta.dateoffice";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/VerticalMonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Monthlyform25")
            {
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Form25.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds); 
                ReportViewer1.LocalReport.Refresh();
            }
            // Form 25, the overtime summary and the monthly statement further down all bind the
            // result of Select_monthlysubAttendenceReportPrint for the same range. They differ
            // only in dataset name or layout.
            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {
                // Both staff working-duration keys use one method and one layout. The E- key
                // passes "2" as the third argument and the W- key passes "1".
                DataTable dt = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");
                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {
                DataTable dt = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");
                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
            
            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                // Lists present days only, meaning rows whose presentvalue is above zero. The
                // parameters are already text, so convert(varchar,...,112) leaves them as given;
                // rptfrdt and rpttodt must therefore be in a form SQL Server reads as a date when
                // compared with cast(dateoffice as date). The inner join to Mst_Department drops
                // employees without a department row, and rows are sorted by name, then date.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.presentvalue,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime],Ta.STATUS AS Status,ta.dateoffice  as PerformanceDate,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name , me.CompanyNames as CompanyNAme,c.address as CompanyAddress, convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) And me.Branchid=b.branchID And me.CompanyId=c.CompanyID And ta.presentvalue>0.0   order By me.empname,ta.dateoffice", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                dt.TableName = "ss";
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                // Lists absent days: absentvalue above zero and WO_VALUE below 1. A day with
                // WO_VALUE of 1 is left out even when it carries absence, while a day with
                // WO_VALUE 0.5 stays. Rows are sorted by employee id, then date.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name, ta.absentvalue, Ta.SHIFTATTENDED AS Shift,Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], Ta.STATUS AS Status,  Ta.OTAMOUNT AS [OTAmount],ta.dateoffice  as PerformanceDate,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress, convert(char(10),@fromDate,103) as temp1,convert(char(10),@toDate,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6  FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid  and  cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID And ta.absentvalue>0  and ta.WO_VALUE<1   order By me.empid,ta.dateoffice     ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                dt.TableName = "ss";
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                // Keeps only rows whose EARLYDEPARTURE is non-zero, for staged employees joined
                // through explicit INNER JOINs. PerformanceDate is returned as mm/dd/yyyy text
                // (style 101), and no company or branch columns are returned.
                string query = "SELECT  me.EmpCode AS PayCode,me.Empname, me.Dept_Names as Dept_name,Ta.SHIFTSTARTTIME AS [ShiftStartTime],Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime],Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture], CONVERT(NVARCHAR(10),ta.dateoffice,101)  as PerformanceDate, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL      , ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent   FROM dbo.Tran_Attendance AS Ta INNER JOIN dbo.Mst_Employee AS me ON Ta.EmpId = me.EmpId  join Temp_EmpId as e on e.empid=ta.empid  where cast(ta.dateoffice as date) between convert(varchar,@fromDate,112) and  convert(varchar,@toDate,112) and Ta.EARLYDEPARTURE<>00.00 ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Reportsubmonthlyearlydeparture.rdlc";
 
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                string query = "";
                string fromDate = "";
                string toDate = "";

                // Slashes are removed so the strings compare with
                // convert(Nvarchar,dateoffice,112), which is yyyymmdd text. A session value
                // "2024/03/05" becomes "20240305", and text order then matches date order. A
                // dd/mm/yyyy value would become "05032024", which does not line up with that
                // layout.
                fromDate = Session["rptfrdt"].ToString().Replace("/","");
                toDate = Session["rpttodt"].ToString().Replace("/", "");


                query = "SELECT     me.EmpCode AS PayCode,me.Empname,me.Dept_Names as Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as  Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(NVARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],            convert(Nchar(5), Ta.IN1,108) AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,            Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival],dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],      dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime, dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(NVARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,        Ta.OUT2 AS OutTime1,me.Branch_Names as Branch_Name ,me.CompanyNames as CompanyNAme,c.address as CompanyAddress,convert(Nchar(10),@fromDate,103) as temp1,convert(Nchar(10),@toDate,103) as temp2,'t1' as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6       FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c  WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(Nvarchar,ta.dateoffice,112) between @fromDate and  @toDate   And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID   order By me.empid,ta.dateoffice      ";
          
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate) });
                ReportDataSource rds = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
           
                 string fromDate = Session["rptfrdt"].ToString().Replace("/","");
                string toDate = Session["rpttodt"].ToString().Replace("/", "");
               
                // Status becomes 'Present' only when the stored Status is exactly 'P'; any other
                // value, null included, becomes 'Absent'. Shift codes are cut to three characters.
                // The filter compares yyyymmdd text (style 112) with the slash-stripped session
                // dates.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @fromDate and @toDate ", new SqlParameter[] { new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate) });
                DataSet ds = new DataSet();
                 // The download happens only when rows were found. With no rows nothing is
                 // written, and the page goes on through the remaining blocks and renders
                 // normally.
                 if (dt.Rows.Count > 0)
                    {
                       string filename = "EmployeeLIst.xls";
                       System.IO.StringWriter tw = new System.IO.StringWriter();
                       System.Web.UI.HtmlTextWriter hw = new System.Web.UI.HtmlTextWriter(tw);
                       DataGrid dtg = new DataGrid();
                       dtg.DataSource = dt;
                       dtg.DataBind();
                       // The grid is rendered into a string first, so the content type and
                       // attachment header are set before anything from the table reaches the
                       // response.
                       dtg.RenderControl(hw);
                       Response.ContentType = "application/vnd.ms-excel";
                       Response.AppendHeader("Content-Disposition", "attachment; filename=" + filename.ToString());
                       this.EnableViewState = false;
                       Response.Write(tw.ToString());

                        
                       // Ending the response keeps the page from appending its own markup after
                       // the table.
                       Response.End();
            }
            
            }
            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
				string fromDate = Session["rptfrdt"].ToString().Replace("/","");
                // Both bounds come from rptfrdt, so this summary covers a single day. Slashes are
                // stripped to match the yyyymmdd text produced by style 112.
                string toDate = Session["rptfrdt"].ToString().Replace("/", "");


                // Several columns carry other data under reused names: Leave holds the company id,
                // BreakTime the company name, and LUNCHEARLYDEPARTURE the branch name. Anything
                // reading those fields receives that data. OTDuration is returned as raw minutes
                // with null turned into 0 instead of going through convertTime.
                DataTable dt =Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between @fromDate and @toDate ", new SqlParameter[] { new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate) });
                DataSet ds=new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                DataTable dt = BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyOvertimeDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                // The monthly miss-punch and manual-punch reports hand the range in rptfrdt and
                // rpttodt to their business methods unchanged.
                DataTable dt = BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthyMissPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyManualPunch")
            {
                DataTable dt = BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                string year = Session["rpttodt"].ToString().Substring(6, 4);
                // Returns raw punches for staged employees, matched by card number. @year is
                // characters 6 to 9 of rpttodt, and the range compares mm/dd/yyyy text. A range
                // that crosses a year boundary therefore returns only rows from the end date's
                // year. Rows are sorted by punch time.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno   and  year(ta.punchdatetime)=@year  and convert(varchar,ta.punchdatetime,101)  between @fromDate   and @toDate   Order By  ta.punchdatetime  ", new SqlParameter[] { new SqlParameter("@year", year), new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("MonthlyMachinePunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
            
            
			if (Session["ReportName"] == "Tempraturereport")
            {
            
                // Converts each reading to Fahrenheit after removing the letter C: "36.6C" gives
                // 36.6 * 9 / 5 + 32 = 97.88. The condition len(temp) > 1 sits in the inner join's
                // ON clause, so punches with no reading or a one-character reading drop out even
                // though Temprature_data is left-joined. A reading that is not numeric once C is
                // removed makes the cast fail for the whole query. Dates compare as yyyymmdd text,
                // and rows come newest first.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select    a.Machineno as Manual, b.CardNo as CardNo,EmpName as EmployeeName, b.CompanyNames as timeloss ,bs.branch_Name as TOTALLOSSHRS, EmpCode as paycode, Dept_Names as Shift, Desig_names as Leave, convert(char(10), PunchDatetime, 103) as Remark, convert(char(8), PunchDatetime, 108) as latearrival1, temp as InTime,(cast(REPLACE(temp, 'C', '') as float) * 9) / 5 + 32 as OutTime, Tran_MachineRawPunchid, ImageData as Out_imageData  from Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo = b.CardNo left join Temprature_data c on a.Tran_MachineRawPunchid = c.Tran_MachineRawPunch  inner join Mst_Branch bs on b.Branchid = bs.branchid and  len(temp) > 1 and convert(char(10), a.punchdatetime, 112) between @fromDate    and @toDate  " +

            "      order by  PunchDatetime desc", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"]), new SqlParameter("@toDate", Session["rpttodt"]) });
                ReportDataSource rds = new ReportDataSource("DailyAttendnace_PhotoReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/TempratureReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Select_LeaveDetail")
            {
                // Leave detail for one day, with the same rptfrdt value given as both bounds.
                DataTable dt = BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                string rptfrdt1 = Session["rptfrdt"].ToString().Replace("/","");
                string rptfrdt2 = Session["rptfrdt"].ToString().Replace("/", "");
                  
                // Lists approved leave applications whose from date or to date falls between the
                // two session dates. LeaveDays counts both ends, so a leave from the 3rd to the
                // 5th of a month gives datediff 2 + 1 = 3 days. The from and to dates and the
                // joining date print as dd/mm/yyyy (style 103).
                DataTable dt =Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"select empcode,empname,convert(Nchar(10),dateofjoin,103) as dtjoin,dept_name,desig_name, convert(Nchar(10),fromdate,103) fromdate,convert(Nchar(10),todate,103) todate,d.ltypecode as leavename,datediff(d,fromdate,todate)+1 as LeaveDays,reason from mst_employee a,mst_department b,mst_designation c,mst_LeaveType d,Temp_EmpId e,mst_leaveapplication f where a.deptid=b.deptid and a.desigid=c.desigid and a.empid=e.empid and a.empid=f.empid  and f.leaveid=d.leavetypeid and approvedstatus='Approved'  and ( fromdate between @fromDate and @toDate or todate between @fromDate and @toDate)  ", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds=new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
         
            
            
            if (Session["ReportName"] == "YearlyAbsent")
            {
                DataTable dt = BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyAbsentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {
                // The yearly reports read Session["Year"]. Select_YearlyLeaveBal needs it as an
                // int, so a non-numeric value makes Convert.ToInt32 throw FormatException, and an
                // absent key makes ToString throw NullReferenceException.
                DataTable dt = BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource rds = new ReportDataSource("YearlyLeave_BalReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "YearlyPresent")
            {
                DataTable dt = BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyPresentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            
            
            
            
			if (Session["ReportName"] == "MonthlyStatement")
            {
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("SalaryReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdEsi")
            {
                // For the salary reports, rptfrdt and rpttodt must hold whole numbers rather than
                // dates, because both go through Convert.ToInt32. Date text such as "05/03/2024"
                // throws FormatException. The ESI, overtime-salary and PF-statement layouts all
                // read this same paid-salary result under SalaryMonthlyStatementsDataSet.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Overtime")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdPfStatement")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdMonthlyStatement")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                // Payroll statements and payslips load their layouts from the SalaryReports folder
                // instead of Report_Macedonian. They share the dataset name
                // MonthlySalaryStatementsDataSet, which the mailing routine also uses for its
                // payslip.
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RdMonthlyStatement1")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/MonthlySalaryStatements1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "Rdpayslip")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "RdpayslipV")
            {
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "RDTdsDetailsReport")
            {
                // The TDS details report takes its two bounds from FYear and TYear, both converted
                // to int with the same FormatException rule.
                DataTable dt = BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource rds = new ReportDataSource("TdsDetailsReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "OptLeaveTran")
            {

                // Lists attendance rows whose LeaveCode matches a leave type code. LTypeCode shows
                // the code and the day's leave value joined by " / ", and the employee code is
                // returned under the alias DeptId. Dates are parsed as dd/mm/yyyy (style 103), and
                // year(dateoffice) must also equal Session["year"].
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=@year   and cast(T.dateOffice as date)  Between  convert(date,@fromDate,103) and  convert(date,@toDate,103)  ", new SqlParameter[] { new SqlParameter("@year", Session["year"].ToString()), new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                ReportDataSource rds = new ReportDataSource("Monthly_Leave_TransactionDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            } 
            
            
			if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                // The year is the first four characters of rptfrdt, so this key expects the date
                // text to start with yyyy.
                string year = Session["rptfrdt"].ToString().Substring(0, 4);
                // Balance is each leave code's opening minus the leave consumed in that year in
                // Tran_Attendance. ISNULL counts a code with no usage as 0, so an opening of 12
                // with 2.5 days taken gives Consume 2.5 and Balance 9.5. Openings with an empty
                // code are skipped, and DISTINCT removes repeated rows.
                string query = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=@year) as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=@year  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query, new SqlParameter[] { new SqlParameter("@year", year) });
                ReportDataSource rds = new ReportDataSource("YearlyLeaveBalanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                DataTable dt = BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();

            }
            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                // Calls Select_BreakReport_Print with the range. The daily break key below passes
                // @fromDate in both positions, so a single SqlParameter serves both of them.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@toDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/BreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "BreakwisePerformance")
            {
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Select_BreakReport_Print   @fromDate,@fromDate", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Report_Macedonian/DailyBreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
 
            
            
			if (Session["ReportName"] == "rdDistance")
            {
                // Builds the daily GPS routing report for staged employees: every GprReportRowData
                // column plus employee, department, designation, branch and company details. The
                // day matches when the style 112 text of Punchdatetime1 equals rptfrdt, so rptfrdt
                // must be yyyymmdd. The trailing spaces char(10) adds are ignored by the string
                // comparison, and t1 to t5 are fixed placeholder text.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,112)=@fromDate  order by G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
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
                // Same as the routing query, except t1 carries the hh:mm of Punchdatetime1 and t2
                // the hh:mm:ss of Punchdatetime2.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,112)=@fromDate  order by G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()) });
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
                // Reads photo punches from Tran_ManualPunch_loc that have an image (ImageData not
                // null) within a yyyymmdd range. t1 joins the date and the time, t3 carries
                // remark1, and t5 carries the location.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2, remark1 as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,112)  between @fromDate and  @toDate order by G.Punchdatetime,  G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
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
                // Monthly routing has no temp_empid join, so it covers every employee whose card
                // matches, between two yyyymmdd dates, sorted by time and then card.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,112) between  @fromDate  and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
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
                // This monthly duration query filters on mm/dd/yyyy text (style 101), unlike the
                // yyyymmdd filter in monthly routing. Its session dates therefore need the
                // mm/dd/yyyy layout with leading zeros.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between @fromDate and @toDate  order by Punchdatetime1,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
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
                // The monthly photo report also uses mm/dd/yyyy text and no temp_empid join. t3
                // holds the fixed text 't3' instead of remark1.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between @fromDate and @toDate  order by Punchdatetime,G.cardno", new SqlParameter[] { new SqlParameter("@fromDate", Session["rptfrdt"].ToString()), new SqlParameter("@toDate", Session["rpttodt"].ToString()) });
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport/GpsPhotoMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
            }

              
            
           
            
			#endregion
        }
    }
    /// <summary>
    /// Cancel goes to the welcome page and changes no session state.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Returns to the page stored in Session["pagename"]. If that key is absent, ToString throws
    /// NullReferenceException.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Emails a payslip PDF to each staged employee who has an address, but only when
    /// Session["checkmail"] holds "yes". It first redefines
    /// Select_Tran_PaidSalaryDetailPrint1sendmail with an ALTER statement, then walks Temp_EmpId
    /// joined to Mst_Employee. For each employee it binds a data source to the payslip layout,
    /// renders a PDF through ExportReportToPDF, attaches the file and sends it. Failures are caught
    /// per employee, so one bad address does not stop the loop.
    /// </summary>
    private void sendmail()
    {
        if (Session["checkmail"] == "yes")
        {
            try
            {
                // The procedure text returns one employee's paid-salary row for a month and year,
                // joined with designation, department, salary detail, company and Temp_EmpId. It
                // adds filler columns c1 to c14, where c11 is the loan name and c14 today's date
                // as dd/mm/yyyy. ALTER needs the procedure to exist already; any failure is
                // swallowed by the empty catch, and mailing goes on.
                string procedureSql = "alter    PROCEDURE [dbo].[Select_Tran_PaidSalaryDetailPrint1sendmail]        \r\n         \r\n          @MonthNo int,            \r\n          @YearNo int,  \r\n          @empid int            \r\n            \r\n AS            \r\n            \r\n  SET NOCOUNT ON            \r\n  BEGIN             \r\n            \r\n   SELECT a.empid,a.empname,fathername,empcode,desig_name,dept_name,e.pfno,e.esino,f.companyname,            \r\n   [MonthNo],[YearNo],[MonthDay],[Present],[Absent],[WeeklyOff],[Holidays],[PaidLeave],[PayDays],[Addtion1_Rate]         \r\n,[Addition2_Rate] ,[Addition3_Rate] ,[Addition4_Rate],[Addition5_Rate] ,[Addition6_Rate],[Addition7_Rate],        \r\n[Addition8_Rate],[Addition9_Rate],[Addition10_Rate] ,       \r\n  Addition1_paid as [Addition1_Paid] ,[Addition2_Paid] ,[Addition3_Paid] ,[Addition4_Paid] , Addition5_Paid ,Addition6_Paid ,Addition7_Paid ,        \r\nAddition8_Paid ,Addition9_Paid ,Addition10_Paid ,[PF_Ded],[EPF_Ded],[ESI_Ded], [PPF_Ded],        \r\n[Ded1_Rate] ,[Ded2_Rate] ,[Ded3_Rate] ,[Ded4_Rate],[Ded5_Rate],[Ded1_Ded] ,[Ded2_Ded] ,[Ded3_Ded] ,[Ded4_Ded],[Ded5_Ded] ,        \r\nb.FDed1,b.FDed2,b.FDed3,b.FDed4,b.FDed5        \r\n,[OTHours],b.[OTRate],[OTAmount],[Tota_Earning],[Total_Ded],[NetPay] , AmtInWord ,          \r\nf.Addition1,f.Addition2,f.Addition3,f.Addition4,f.Addition5,f.Addition6,f.Addition7,f.Addition8,f.Addition9,f.Addition10,        \r\nf.Ded1,f.Ded2,f.Ded3, f.Ded4,f.Ded5 ,F.FDed1,F.FDed2,F.FDed3,F.FDed4,F.FDed5,TdsAmountVal,TdsRate,b.TdsAmt,        \r\n        \r\n'e'as c1 ,'e' as c2,'s' as c3,'s' as c4,'e' as c5,'c' as c6,'c' as c7  ,'c' as c8,'c' as c9, 'c' as c10, b.Loanname as c11,        \r\n'c' as c12, 'c' as c13  ,convert(Nchar(10),getdate(),103) as c14        \r\n   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f ,dbo.temp_empid  te         \r\n   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid  and a.empid=  te.empid        \r\n   and [MonthNo] = @MonthNo And [YearNo] = @YearNo and a.EmpId=@empid and e.empid=@empid and b.empid=@empid and te.empid=@empid order by a.empcode            \r\n            \r\n  END            \r\n   \r\n    ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), procedureSql);

                 
            }

            catch
            { }
            DataTable employees;
            // e.* brings every staged column, and EmailAddress comes from Mst_Employee. The inner
            // join drops staged ids that have no employee row.
            employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select e.*,EmailAddress from Temp_EmpId e inner join Mst_Employee b on  e.empid=b.empid");
            if (employees.Rows.Count > 0)
            {
                for (int i = 0; i < employees.Rows.Count; i++)
                {
                    DataTable dt = null;
                    dt = null;
                    ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                    ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                    // Each pass adds a data source to the one shared ReportViewer1, so every path
                    // through the loop body ends by clearing the collection. Without that, sources
                    // would pile up from one employee to the next.
                    ReportViewer1.LocalReport.DataSources.Add(rds);

                    
                  

                    try
                    {

                        // Rows whose address is blank after trimming are skipped without sending,
                        // but they still go through the file cleanup and clearing below.
                        if (employees.Rows[i]["EmailAddress"].ToString().Trim() != "")
                        {
                            using (System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage("payslips@mailer.example", employees.Rows[i]["EmailAddress"].ToString().Trim()))
                            {


                                mm.Subject = "Pay slip";
                                mm.Body = "Please find the attachments";
                                // ExportReportToPDF renders the report currently bound to
                                // ReportViewer1, saves it as Payslip.pdf and returns the saved
                                // path, which the attachment then reads.
                                mm.Attachments.Add(new System.Net.Mail.Attachment(ExportReportToPDF(Server.MapPath("~/Files/"), "Payslip.pdf")));
                                mm.IsBodyHtml = true;
                                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                                smtp.Host = "smtp.gmail.com";
                                System.Net.NetworkCredential NetworkCred = new System.Net.NetworkCredential();
                                NetworkCred.UserName = "payslips@mailer.example";
                                NetworkCred.Password = "SMTP_PASSWORD_PLACEHOLDER";
                                // Credentials is assigned after UseDefaultCredentials is set, so
                                // the explicit NetworkCredential is the one sent. Swapping the two
                                // lines would leave the process's default credentials in place
                                // instead.
                                smtp.UseDefaultCredentials = true;
                                smtp.Credentials = NetworkCred;
                                // Port 587 with EnableSsl makes SmtpClient upgrade the connection
                                // with STARTTLS before it authenticates.
                                smtp.Port = 587;
                                smtp.EnableSsl = true;
                                smtp.Send(mm);

                            }
                        }
                    }
                    catch
                    {
                        // On any failure while building or sending, the PDF in the photo folder is
                        // removed and the viewer's data sources are cleared. The next employee
                        // then starts from an empty viewer.
                        if (System.IO.File.Exists(System.IO.Path.Combine(Server.MapPath("photo"), "Payslip.pdf")))
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(Server.MapPath("photo"), "Payslip.pdf"));
                        }
                        ReportViewer1.LocalReport.DataSources.Clear();
                        ReportViewer1.LocalReport.Refresh();
                    }
                    try
                    {
                        // The file is deleted after every employee, sent or not, so the next
                        // render writes a fresh Payslip.pdf. Disposing the MailMessage at the end
                        // of the using block also disposes its attachment, which releases the file
                        // for this delete.
                        if (System.IO.File.Exists(System.IO.Path.Combine(Server.MapPath("photo"), "Payslip.pdf")))
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(Server.MapPath("photo"), "Payslip.pdf"));
                        }
                    }
                    catch
                    {
                        ReportViewer1.LocalReport.DataSources.Clear();
                        ReportViewer1.LocalReport.Refresh();
                    }
                    // Clearing and refreshing here runs on every pass, including when the clears
                    // in the catch blocks already ran; clearing an empty collection does nothing.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.Refresh();
                }
                
             }


        }
    }
    /// <summary>
    /// Renders whatever layout and data sources ReportViewer1.LocalReport holds as PDF, writes the
    /// bytes to reportName inside the site's Photo folder, and returns that full path.
    /// FileMode.Create overwrites an existing file of the same name, so each call with
    /// "Payslip.pdf" replaces the previous payslip.
    /// </summary>
    private string ExportReportToPDF(string path, string reportName)
    {
    
        
        Warning[] warnings;
        string[] streamids;
        string mimeType, encoding, extension;
         // Rendering with the "PDF" format and null device info uses the PDF renderer's default
         // page settings. The whole document comes back as one byte array, and the out parameters
         // receive its mime type, encoding, extension, stream ids and warnings.
         byte[] bytes = ReportViewer1.LocalReport.Render(
"PDF", null, out mimeType, out encoding, out extension, out streamids, out warnings);

        String serverSaveLocation;
        serverSaveLocation = Server.MapPath("~/Photo/") + reportName;
        using (System.IO.FileStream fs = new System.IO.FileStream(serverSaveLocation, System.IO.FileMode.Create))
        {
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }
        return serverSaveLocation;
    }
}
