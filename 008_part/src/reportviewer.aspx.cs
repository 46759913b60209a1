/*
 * Serves a report page that, on its first non-postback request, reads Session["ReportName"] and
 * fills the ReportViewer1 control with one local .rdlc report, or for two keys streams an HTML
 * table as an .xls download instead. Each report block gets a DataTable in one of two ways: a
 * BusinessObject method, or SQL text run by Database.ExecuteTextDataTable against the connection
 * string held in Session["con"]. It then passes the table to ReportViewer1.LocalReport under a
 * named data source and sets the report path. Filter values such as rptfrdt, rpttodt, Year,
 * Branch_per and Company_per are read from session state, passed through SqlText or SqlNumbers and
 * spliced into the query text. The blocks are separate if statements, not an else-if chain, so
 * every block whose key test succeeds runs in order. The button handlers only redirect, to
 * welcome.aspx or to the page named in Session["pagename"].
 */
using System;
using TelreVo ;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelreVo;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;

public partial class ReportViewer_vietnamese : System.Web.UI.Page
{
    private string comp_name;
    private string comp_address;
    private string comp_phone;

    /// <summary>
    /// Only the title and the cache header are applied on every request; everything that queries
    /// data and loads a report runs only when IsPostBack is false, so a postback does not re-run
    /// any query or add data sources again.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "vietnameseReport->:vietnameseReport Viewer";
        // The no-cache header goes out on postbacks as well as on the first request, so the
        // browser is told not to reuse a stored copy of the rendered report page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // A request without Session["uid"] is sent to Default.aspx before any session filter
            // is read. Response.Redirect with a single argument ends the response, and the return
            // also makes sure no report block runs for an anonymous request.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // Each block follows the same order. It fetches a DataTable, wraps it in a
            // ReportDataSource whose name must equal the dataset name declared inside the .rdlc
            // file, sets ReportPath relative to the application, adds the source and calls
            // Refresh. If the names differ, the local report cannot bind the table and raises an
            // error while processing the report.
            if (Session["ReportName"] == "Department")
            {
                
                // No session filter is passed here. The department rows are whatever
                // SelectMst_DepartmentPrint returns, unlike the Branch and Company blocks, which
                // restrict rows by the permission lists in session.
                DataTable dt = BusinessObject.SelectMst_DepartmentPrint();
                DataSet ds = new DataSet();
                // DataSet.Tables.Add throws ArgumentException if the returned table already
                // belongs to another DataSet. ds.Tables[0] is the same dt object, so the viewer
                // receives the table itself.
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DepartmentReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DepartmentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                // Visible is set to true only in this block and in the GPS blocks further down.
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                   
            }

            if (Session["ReportName"] == "Desgnation")
            {
                DataTable dt = BusinessObject.SelectMst_DesignationPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // The data source name DesigReport and the file DesigReport.rdlc must stay paired;
                // renaming one without the other breaks the binding.
                ReportDataSource rds = new ReportDataSource("DesigReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DesigReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                
            }
            if (Session["ReportName"] == "Branch")
            {  
                 // This block requires Session["Branch_per"] to be present, since ToString on a
                 // missing entry throws NullReferenceException. The value is used as a
                 // comma-separated list of branch ids.
                 String BranchPermission = Session["Branch_per"].ToString();

                 // An empty permission string would produce "in()", which SQL Server rejects as a
                 // syntax error. Replacing it with "0" yields "in(0)", which returns only rows
                 // whose BranchId is 0.
                 if (BranchPermission.Length <=0)
                 {
                    BranchPermission = "0";
                 }
               
                 // SqlNumbers keeps the list only if every character is a digit, comma, slash or
                 // space. For example "3,7" gives "BranchId in(3,7)", while "3;7" collapses to
                 // "0". Rows come back sorted by Branch_Name and carry only name, address, phone
                 // and email.
                 DataTable dt =Database .ExecuteTextDataTable (   Session["con"].ToString() , " SELECT [Branch_Name],[Address],[PhoneNo],[EmailId]  FROM dbo.Mst_Branch where BranchId in(" + SqlNumbers(BranchPermission) + ") Order by [Branch_Name]  ");  
                 DataSet ds = new DataSet();  
                   ds.Tables.Add(dt);  
                   // DataSetBranch is the dataset name expected by ReportBranch.rdlc.
                   ReportDataSource rds = new ReportDataSource("DataSetBranch", ds.Tables[0]);  
                   ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportBranch.rdlc";  
                   ReportViewer1.LocalReport.DataSources.Add(rds);  
                   ReportViewer1.LocalReport.Refresh();
            }
           
            if (Session["ReportName"] == "Grade")
            {
                DataTable dt = BusinessObject.SelectMst_GradePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetGrade", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportGrade.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }

            if (Session["ReportName"] == "EmploymentType")
            {
                
                DataTable dt = BusinessObject.SelectMst_EmploymentTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetEmploymentType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportEmploymentType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            if (Session["ReportName"] == "ShiftDetail")
            {
                
                DataTable dt = BusinessObject.SelectMst_ShiftPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetShiftDetails", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportShiftDetails.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }
            
            if (Session["ReportName"] == "Company")
            {
                // Company_per follows the same rule as Branch_per: a non-empty list is used as it
                // is and an empty one becomes "0". A missing session entry throws on ToString
                // before either branch is reached.
                string CompanyPermission = "";
                if (Session["Company_per"].ToString().Length > 0)
                {
                    CompanyPermission = Session["Company_per"].ToString();
                }
                else
                {
                    CompanyPermission = "0";
                }
                // The list is spliced into "Companyid in(...)" after SqlNumbers. For example "1,4"
                // selects companies 1 and 4, and any letter or quote in the value turns the filter
                // into "in(0)". Results are ordered by CompanyName.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT [CompanyName],[Description],[Address],[PhoneNo] ,[Vat_No],[Pf_No],[Tan_No],[Reg_No],[Esi_No],[Pan_No]  FROM dbo.Mst_Company  Where Companyid in(" + SqlNumbers(CompanyPermission) + ")  Order by [CompanyName] ");   
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("CompanyReportDataset", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/CompanyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            if (Session["ReportName"] == "Holiday")
            {

                DataTable dt = BusinessObject.SelectMst_HolidayPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetHoliDays", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportHoliDays.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
            }

            if (Session["ReportName"] == "LeaveType")
            {

                DataTable dt = BusinessObject.SelectMst_LeaveTypePrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetLeaveType", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportLeaveType.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }





            if (Session["ReportName"] == "Employee")
            {

                // Unlike the Branch block, a missing Branch_per is handled here. The value "0" is
                // written back into the session as well as used locally, so later requests that
                // read Branch_per without a null check find "0" instead of throwing.
                String BranchPermission ="";
                if (Session["Branch_per"] != null)
                {
                    BranchPermission = Session["Branch_per"].ToString();

                    // An empty but present permission string is replaced with "0" so that the IN
                    // list below is never empty.
                    if (BranchPermission.Length == 0)
                    {
                        BranchPermission = "0";
                    }

                }
                else
                {
                    Session["Branch_per"] = "0";
                    BranchPermission = "0";
                }


                // The comma-separated FROM list with equality tests in WHERE acts as a set of
                // inner joins. An employee lacking a matching company, department, designation,
                // branch, office-time policy or shift row is left out of the report. Join and
                // shift dates are returned as style 103 dd/mm/yyyy text, and rows are sorted by
                // EmpCode.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "   select a.PhoneNo as ShiftName ,empname,FatherName,EmpCode,CardNo,convert(char(10),DateofJoin,103) as DateofJoin,   convert(char(10),ShiftStartDate,103) as ShiftStartDate,  b.CompanyName,c.Dept_Name,d.Desig_Name,e.Branch_Name,f.OfficeTimePolicyName,  g.ShiftName,a.ShiftType,g.FirstOffDay,g.SecondOffDayType,g.SecondOffDay,g.SecondWeekOffDays  From dbo.mst_employee a,dbo.Mst_Company b,dbo.Mst_Department C,dbo.Mst_Designation d,dbo.Mst_Branch e,   dbo.Mst_EmpOfficeTime f,dbo.Mst_Shift g  where a.CompanyId=b.CompanyId and a.DeptId =c.DeptId and a.DesigId=d.DesigId  and a.branchid=e.BranchId and a.OTimePoliceId =f.OTimePoliceId and a.shiftid=g.ShiftId and a.branchid in(" + SqlNumbers(BranchPermission) + ") order by EmpCode   ");

                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // DataSetEmployeeReport must match the dataset inside ReportEmployee.rdlc. The
                // columns selected above are the fields that report can use.
                ReportDataSource rds = new ReportDataSource("DataSetEmployeeReport", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportEmployee.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }


           


            if (Session["ReportName"] == "Emptimepolicy")
            {
                // The office-time policy rows come from Selectmst_employeeTimePolicyPrint with no
                // session filter, like the other master-data reports.
                DataTable dt = BusinessObject.Selectmst_employeeTimePolicyPrint();
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetOfficeTomePolicy", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReporOfficeTimePolicy.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }


            if (Session["ReportName"] == "Dailyperfomence")
            {
                // rptfrdt is passed as raw text to the business method, which decides how the date
                // is parsed. A missing rptfrdt entry throws on ToString before the call.
                DataTable dt = BusinessObject.Select_DailyPerformanceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyperfomence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }



            #region Daily Attendence

            if (Session["ReportName"] == "DailyAttendence")
            {
                // The daily attendance rows depend only on rptfrdt. The data source name and rdlc
                // path must stay paired, as in every block.
                DataTable dt = BusinessObject.Select_DailyAttendenceReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyAttendence", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyAttendence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion



            if (Session["ReportName"] == "NytShiftReportWithDate")
            {
                // The office date is converted with style 103, so rptfrdt must be dd/mm/yyyy text
                // with two-digit day and month to match by string equality; "ab/cd/efgh" matches
                // only if the stored date renders exactly that way. Only employees listed in
                // Temp_empid appear, DISTINCT drops duplicate rows produced by the joins, and
                // temp1 to temp6 hold the constant 't' on every row.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,convert(char(10),IN1,103)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,103)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(varchar(10),t.dateoffice,103)='" + SqlText(Session["rptfrdt"].ToString()) + "' order by e.empcode,e.cardno   ";
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(),query );
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }


            // This range report needs both rptfrdt and rpttodt in session. It feeds the same
            // DailyNytReportDataSet name as the daily block but loads MonthlyNytReport.rdlc, so
            // both report files must declare that dataset.
            if (Session["ReportName"] == "MNytShiftReportWithDate")
            {
                // The office date and both session dates (mm/dd/yyyy, style 101) are compared as
                // dates. Here
                // Datein and DateOut use style 120, unlike the style 103 used in the daily
                // version.
                string query = "select  Distinct Empname,e.cardno,e.empcode,d.dept_name,CompanyNAme,Branch_name,  convert(char(10),IN1,120)as Datein,convert(char(5),IN1,108)as Timein,convert(char(10),OUT2,120)as DateOut,convert(char(5),OUT2,108) as TimeOut,'t' as temp1, 't' as temp2, 't' as temp3, 't' as temp4, 't' as temp5,'t' as temp6 from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode,e.cardno   ";
                // The query text is run as plain SQL against Session["con"]; any error raised by
                // SQL Server surfaces as an exception from this call.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(),query);
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyNytReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyNytReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            if (Session["ReportName"] == "MNytShiftReportWithDate1")
            {
                // Instead of loading an .rdlc report, this block turns the rows into a
                // spreadsheet. The quoted column aliases, such as 'Emp ID' and 'Arrival Time',
                // become the header cells. S.N. numbers rows by empcode through ROW_NUMBER, and
                // Middle Name and Last Name are always empty strings.
                string query = "select  Distinct ROW_NUMBER() Over (Order by empcode) As [S.N.],e.empcode  'Emp ID',e.Empname as ' First Name' ,'' as 'Middle Name' ,'' as 'Last Name', convert(char(10),IN1,120) as 'Date Of Month',convert(char(5),IN1,108)as 'Arrival Time',convert(char(5),OUT2,108) as 'Departure Time',  dbo.convertTime(t.HOURSWORKED) AS 'Total working Hrs in a day' from tran_Attendance t,mst_employee E,mst_department d, Temp_empid t1,Mst_company c, Mst_Branch B1 Where d.deptid=e.deptid ANd  e.empid=t.empid And e.empid=t1.empid  ANd e.companyid=c.companyId And  e.Branchid=b1.BranchId And convert(datetime,convert(varchar(10),t.dateoffice,101),101)  Between  convert(datetime,'" + SqlText(Session["rptfrdt"].ToString()) + "',101)  And  convert(datetime,'" + SqlText(Session["rpttodt"].ToString()) + "',101)order by e.empcode   ";
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), query);
                DataSet ds1 = new DataSet();
                ds1.Tables.Add(dt);

                // A DataGrid created in code and bound to the table renders as an HTML table. The
                // browser receives that HTML under an .xls name and content type, and Excel opens
                // HTML tables saved this way.
                DataGrid dgGrid = new DataGrid();
                dgGrid.DataSource = dt;
                dgGrid.DataBind();
                // DateTime.Now.Date still prints a time part through the default ToString, in the
                // current culture's format. With a slash-separated culture, text such as
                // "ab/cd/efgh 00:00:00" becomes "abcdefgh 00:00:00" once the slashes are removed
                // below, because slashes are not allowed in a file name.
                string attachment = "attachment; filename=" + "BooksList-" + System.DateTime.Now.Date + ".xls";
                attachment = attachment.Replace("/", "");
                // ClearContent discards anything already buffered for the page, and Buffer keeps
                // the output in memory until Response.End sends it, so only the style block and
                // the table reach the client.
                Response.ClearContent();
                Response.Buffer = true;
                Response.AddHeader("content-disposition", attachment);
                Response.ContentType = "application/vnd.ms-excel";
                EnableViewState = false;
                System.IO.StringWriter tw = new System.IO.StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(tw);
                dgGrid.HeaderStyle.Font.Bold = true;
                // RenderControl writes the grid's table markup into the StringWriter; the bold
                // header style is set first so that it is included in that markup.
                dgGrid.RenderControl(hw);
                // The inline style block is written before the table and gives every table and
                // cell a dotted border, with cells centred.
                Response.Write("<style> TABLE { border:dotted 1px #999; } TD { border:dotted 1px #D5D5D5; text-align:center } </style>");
                Response.Write(tw.ToString());
                // Response.End finishes the response at this point. No later report block runs and
                // no page markup is added after the spreadsheet content.
                Response.End();

            }

            #region DailyPresent

            if (Session["ReportName"] == "DailyPresent")
            {
                // The present report calls Select_DailyAbsetismReportPrint1, while the absent
                // report further down calls Select_DailyAbsetismReportPrint. The two differ only
                // in the method used and in the dataset and rdlc names.
                DataTable dt =   BusinessObject.Select_DailyAbsetismReportPrint1(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyPresent", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }

            #endregion


            #region DailyAbsent

            if (Session["ReportName"] == "dailyAbsent")
            {
                // Only rptfrdt is passed, so the absent list covers a single day.
                DataTable dt = BusinessObject.Select_DailyAbsetismReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAbsentReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region Daily Punhing report

            if (Session["ReportName"] == "DailyPunhingreport")
            {
                // rptfrdt is trimmed and compared by string equality with the office date in style
                // 101, so it must be mm/dd/yyyy text. CONVERT to VARCHAR(5) with style 108 keeps
                // only hh:mi of the hh:mi:ss time, and Right(...,7) of a five-character string
                // returns it whole. For timeloss, out1 13:00 and in2 13:50 give 50 minutes; a
                // 13:00 to 13:30 lunch gives 30; so 20 minutes goes to dbo.convertTime.
                DataTable dt =  Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101)='" + SqlText(Session["rptfrdt"].ToString().Trim()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // CompanyName and Branch_Name come from correlated subqueries, so a missing
                // company or branch row yields NULL instead of dropping the employee, unlike the
                // joined department and designation. With SQL Server's default null handling,
                // Manual is NULL whenever any of the four flags it concatenates is NULL.
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/AllInoutReportNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
              
            }

            #endregion


            #region Monthly Punhing report

            if (Session["ReportName"] == "MonthlyPunhingreport")
            {
              // The day and month fields are swapped: "ab/cd/efgh" becomes "cd/ab/efgh".
              // SqlNumbers then passes the result only if it holds digits and slashes, and any
              // other character turns it into "0". rptfrdt must be at least 10 characters long, or
              // Substring throws ArgumentOutOfRangeException.
              String   punchFromDate = SqlNumbers(Session["rptfrdt"].ToString().Substring(3, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 2) + "/" + Session["rptfrdt"].ToString().Substring(6, 4));
                // The same swap is applied to rpttodt, with the same length requirement.
                String  punchToDate = SqlNumbers(Session["rpttodt"].ToString().Substring(3, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 2) + "/" + Session["rpttodt"].ToString().Substring(6, 4));



                // The two rearranged dates are placed, quoted, into the select list as the
                // OTAmount and timeloss columns. The WHERE clause still uses the original rptfrdt
                // and rpttodt text, compared against style 101 mm/dd/yyyy strings.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], '" + punchToDate + "' AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,'" + punchFromDate + "' as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar(10),ta.dateoffice,101) between '" + SqlText(Session["rptfrdt"].ToString().Trim()) + "'  and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by  dateoffice");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // The monthly block reuses the AllinOutDataSet2 name from the daily punching
                // block, so AllInoutReportNewMonthly.rdlc must declare that dataset with the same
                // field layout.
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();


            }

            #endregion


            #region Machine report

            if (Session["ReportName"] == "Accessreportwithlocation")
            {
                // The range is a text BETWEEN on style 101 mm/dd/yyyy strings. Characters compare
                // month first, then day, then year, so a range is only continuous within a single
                // year. Rows join raw punches to employees by cardno and to machines by machine
                // number, and are ordered by employee code and punch time.
                String query = "select  t.MachineNo,Branch_name as Location,Empcode,empname as EmployeeName,convert(char(10),punchdatetime,103) as 'Visit-Date',convert(char(5),punchdatetime,108) as 'Visit-Time' from  tran_machinerawpunch t , mst_employee e, mst_machineType1 m ,mst_branch B where t.cardno=e.cardno and e.branchid=B.branchid    And  m.machineno=t.machineno and  convert(varchar(10),punchdatetime,101)  Between  '" + SqlText(Session["rptfrdt"].ToString()) + "' And   '" + SqlText(Session["rpttodt"].ToString()) + "' Order by Empcode , punchdatetime";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), query);
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // DailypunchingDataSet is the dataset name AccessReportwithlocation.rdlc binds to.
                ReportDataSource rds = new ReportDataSource("DailypunchingDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/AccessReportwithlocation.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }


            #endregion



            #region Daily overtime report

            if (Session["ReportName"] == "DailyOverTime")
            {
                // The daily overtime rows come from Select_DailyOverTimeReportPrint; the summary
                // block below calls the same method with the same date.
                DataTable dt = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDaily_ot_Time", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDaily_ot_Time.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }
            #endregion

            #region Daily overtime Summary report(Dailyovertime Summary)
            if (Session["ReportName"] == "Dailyovertimesummay")
            {
                // The rows are the same as in the detailed overtime block. Only the data source
                // name DataSetDailyOT and the ReportDailyOTSummary.rdlc layout differ, so a change
                // to the method's columns affects both reports.
                DataTable dt = BusinessObject.Select_DailyOverTimeReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyOT", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyOTSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion

            #region Dailydeptwise Summary 
            if (Session["ReportName"] == "DailyDepartmentwisesummary")
            {
                // Department-wise daily totals come from Select_DailyDeptwiseReportPrint for the
                // single rptfrdt date.
                DataTable dt = BusinessObject.Select_DailyDeptwiseReportPrint(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyDepartmentwisesummary", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyDepartmentwisesummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion


            #region DailyLate Arrival 

            if (Session["ReportName"] == "DailyLateArrival")
            {
                // The late-arrival rows depend only on rptfrdt, passed as raw text.
                DataTable dt = BusinessObject.Select_DailyLateArrival(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyLateArrival", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyLateArrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
            }
            #endregion


            #region DailyEarlyDeparture 

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                // The early-departure rows for rptfrdt feed ReportDailyEarlyDeparture.rdlc through
                // the DataSetDailyEarlyDeparture name.
                DataTable dt = BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
            }
            #endregion


            #region DailyEarlyDeparture 

            if (Session["ReportName"] == "DailyEarlyDeparture")
            {
                DataTable dt = BusinessObject.Select_DailyEarlyDeparture(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DataSetDailyEarlyDeparture", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyEarlyDeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion


            #region DailyAll In-OutAccessReport
            if (Session["ReportName"] == "AllIn_OutReport")
            {
                // The command text is a procedure name followed by one quoted argument. SQL Server
                // runs a batch that starts with a procedure name as a call to that procedure, with
                // rptfrdt's quotes doubled by SqlText.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Seelct_In_Out_Table_Print  '" + SqlText(Session["rptfrdt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyAll_InOutReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyAll_InOutReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }

            #endregion


            #region Daily OutDuty Report
            if (Session["ReportName"] == "OutDutyReport")
            {
                // The same date is passed as both ends of the range, making it a single day. The
                // last argument is 3 here and in the monthly out-duty block, and 1 in the daily
                // and monthly tea blocks.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 3);
                // The table goes to ReportDataSource directly without a DataSet wrapper. The
                // viewer binds the same way in either case.
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/OutDutyDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region Daily LunchReport 

            if (Session["ReportName"] == "LunchReport")
            {
                // fromDate and todate both carry rptfrdt, and the office date must equal it in
                // style 101 mm/dd/yyyy form. dur1 and dur2 take characters 12 to 16 of the style
                // 120 text of the datetime difference, which is its hh:mi. For example, 13:00 to
                // 13:45 gives "00:45", and a difference of 24 hours or more drops its day part.
                String query = "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"].ToString()) + "' as fromDate,'" + SqlText(Session["rptfrdt"].ToString()) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'";
                DataTable dt =Database .ExecuteTextDataTable(Session["con"].ToString(),query);  
                // NewBreakWiseReportDataSet is shared with the monthly lunch block, so
                // NewBreakWiseReport.rdlc and monthlyNewBreakWiseReport.rdlc must both declare it.
                ReportDataSource rds = new ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/NewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }


            #endregion

            #region Daily Break Report

            if (Session["ReportName"] == "TearReport")
            {
                // This is the daily tea break report: rptfrdt is passed as both ends of the range,
                // with 1 as the last argument.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString(), 1);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/TeaDailyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }
            #endregion

            #region MonthlyTea Report 
            if (Session["ReportName"] == "MonthlyTeaReport")
            {
                // The monthly tea report calls the same method with a real range, rptfrdt to
                // rpttodt, and keeps the TeaDailyReportDataSet name.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 1);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/TeaMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }

            #endregion

            #region monthly OutDuty Report

            if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                // The monthly out-duty report is the monthly tea call with 3 as the last argument
                // and its own rdlc file.
                DataTable dt = BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion

            #region Monthly LunchReport 
            if (Session["ReportName"] == "MonthlyLunchReport")
            {
                // This is the daily lunch query with a range. The office date in style 101 text is
                // compared with BETWEEN, so the month-first character order applies, and rows are
                // sorted by dateoffice. fromDate and todate carry the two session values.
                String query    ="select Empname,e.empid,e.cardno,e.empname,b.shiftcode,branch_name,companyname,dept_name,desig_name ,convert(char(10),dateoffice,103) as dateoffice, '" + SqlText(Session["rptfrdt"].ToString()) + "' as fromDate,'" + SqlText(Session["rpttodt"].ToString()) + "' as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t,mst_department dept,mst_designation des, mst_company c,mst_branch b1 where e.empid=b.empid   and t.empid=e.empid and e.deptid=dept.deptid and e.desigid=des.desigid and e.companyid=c.companyid and e.branchid=b1.branchid and convert(char(10),dateoffice,101) BETWEEN '" + SqlText(Session["rptfrdt"].ToString()) + "'  AND '" + SqlText(Session["rpttodt"].ToString()) + "' ORDER BY  dateoffice";  
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), query);
                ReportDataSource rds = new ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }


            #endregion

            #region Daily Manual Punch Report 

            if (Session["ReportName"] == "Dailymanualpunch")
            {
                // The daily manual punch report reuses the monthly method and
                // MonthlyManualPunchReport.rdlc, with rptfrdt as both ends so the range covers one
                // day.
                DataTable dt =   BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }
            #endregion

            #region Daily Machine Punch Report 

            if (Session["ReportName"] == "DailyManualrawData")
            {
                // The key DailyManualrawData loads machine punches through
                // Select_DailyMachinePunch, with rptfrdt as both range ends.
                DataTable dt = BusinessObject.Select_DailyMachinePunch(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyMachinePunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportDailyMachinePunch.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region Daily MissPunch

            if (Session["ReportName"] == "DailyMissPunch")
            {
                // Missing punches for the single rptfrdt date come from Select_DailyMissPunch.
                DataTable dt = BusinessObject.Select_DailyMissPunch(Session["rptfrdt"].ToString());
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("DailyMissingPunchDs", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyMissingPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion

            #region MonthlyPerformence report

            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                // The Smartime method is given the full rptfrdt to rpttodt range, and its rows
                // must fit the Select_MonthlySubPerformanceReport_SmartimeDD dataset.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region Monthlyemplyee wise 

            if (Session["ReportName"] == "MonthlymainperformencenewfileSingle")
            {
                // The Single variant uses its own method and rdlc but keeps the same data source
                // name as the multi-employee block above.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrintSmartimeSingle(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Select_MonthlySubPerformanceReport_SmartimeNNSingle.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region Monthlymainattendence report


            if (Session["ReportName"] == "Monthlymainattendence")
            {
                String monthFromDate="",monthToDate="";
                // This expects yyyy-mm-dd input and builds mm/dd/yyyy; for example "abcd-ef-gh"
                // becomes "ef/gh/abcd". monthFromDate is first assigned to both variables, and then monthToDate
                // is overwritten from rpttodt. Inputs shorter than 10 characters throw.
                monthFromDate = monthToDate = SqlText(Session["rptfrdt"].ToString().Substring(5, 2) + "/" + Session["rptfrdt"].ToString().Substring(8, 2) + "/" + Session["rptfrdt"].ToString().Substring(0, 4));
                monthToDate = SqlText(Session["rpttodt"].ToString().Substring(5, 2) + "/" + Session["rpttodt"].ToString().Substring(8, 2) + "/" + Session["rpttodt"].ToString().Substring(0, 4));


                DataTable dt = null;

                // Both range bounds are strings, so applying CONVERT with style 101 to them leaves
                // them as text, and the BETWEEN compares characters in mm/dd/yyyy order. The
                // year() test on rpttodt's first four characters keeps rows within that one year.
                // TotalEmp repeats the Temp_EmpId row count on every row, Days is the day of the
                // month, and temp3 holds the first three letters of the weekday name.
                dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT   me.EmpCode   AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,Ta.OTDuration as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  Ta.IN1 AS [InTime], Ta.OUT2 AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],  ta.dateoffice  as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL ,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] , Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress,convert(char(10),'" + monthFromDate + "',103) as temp1,convert(char(10),'" + monthToDate + "',103) as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,'t1' as temp4,'t1' as temp5,'t1' as temp6 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,101) between convert(varchar,'" + monthFromDate + "',101) and  convert(varchar,'" + monthToDate + "',101)  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and  year(dateoffice)=" + SqlNumbers(Session["rpttodt"].ToString().Substring(0, 4)) + " order By me.empid,ta.dateoffice  ");

                // This block uses the MonthlyPerformanceReportDataSet name, which
                // MonthlyAttendanceReport.rdlc must declare.
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyAttendanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
            }



            #endregion



            #region Monthlymainperformence report

            if (Session["ReportName"] == "Monthlymainperformence")
            {
                // Select_monthlysubAttendenceReportPrint with the rptfrdt to rpttodt range feeds
                // five report keys in this method: this one, RdVerticalPerformance, Monthlyform25,
                // Monthlymainovertimesummary and MonthlyStatement. A change to its columns affects
                // all five report files.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }



            #endregion


            #region Monthly performence

            if (Session["ReportName"] == "RdVerticalPerformance")
            {
                // Same rows as the monthly performance block, bound under the same data source
                // name; only the vertical layout file differs.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
    
                     ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/VerticalMonthlyPerformanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            

            #endregion

            if (Session["ReportName"] == "Monthlymainperformencenewfile")
            {
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrintSmartime(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_MonthlySubPerformanceReport_SmartimeDD", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Select_MonthlySubPerformanceReport_SmartimeNN.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
            }
            #region Monthlyform25 report

            if (Session["ReportName"] == "Monthlyform25")
            {
                // The Form25 layout reads the same monthly attendance rows under
                // MonthlyPerformanceReportDataSet.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Form25.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }



            #endregion


            #region Monthlymainovertimesummary

            if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                // The overtime summary is another layout over the same monthly attendance rows.
                DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyPerformanceotReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region E-StatffWorkingDurationreport

            if (Session["ReportName"] == "E-StatffWorkingDurationreport")
            {

                // The E- and W- staff reports call the same method and load the same rdlc. The
                // only difference is the third argument, "2" here and "1" in the next block.
                DataTable dt = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "2");

                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region W-StatffWorkingDurationreport

            if (Session["ReportName"] == "W-StatffWorkingDurationreport")
            {

                // This block passes "1" as the third argument; otherwise it matches the
                // E-StatffWorkingDurationreport block.
                DataTable dt = BusinessObject.Select_MonthlyPerformanceReport_Wstaff(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), "1");

                ReportDataSource rds = new ReportDataSource("ReportSubMonthlyperformenceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Report_exe_Staff_monthlyperformence.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion




            #region monthlymainpresentreport report

            if (Session["ReportName"] == "monthlymainpresentreport")
            {
                DataTable dt = BusinessObject.Select_MonthlyPersentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                // The viewer binds by the name passed to ReportDataSource, not by
                // DataTable.TableName, so renaming the table to "ss" does not change the binding.
                dt.TableName = "ss";

                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportMonthlyPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }



            #endregion



            #region monthlymainabsentreport report

            if (Session["ReportName"] == "monthlymainabsentreport")
            {
                DataTable dt = BusinessObject.Select_MonthlyAbsentReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                
                // As in the present report, the table is renamed, and binding still uses
                // MonthlyPerformanceReportDataSet.
                dt.TableName = "ss";

                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ReportMonthlyAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }



            #endregion






            #region Monthlymainearlydeparture

            if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                // Early departures over the rptfrdt to rpttodt range come from
                // Select_MonthlyEarlydeparture.
                DataTable dt=BusinessObject.Select_MonthlyEarlydeparture(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("ReportsubmonthlyearlydepartureDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Reportsubmonthlyearlydeparture.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }



            #endregion

            #region Monthlymainlatearrival

            if (Session["ReportName"] == "monthlymainlatearrival")
            {
                // The key is checked in lower-case form, monthlymainlatearrival, and the rows come
                // from Select_latearrival over the same range.
                DataTable dt=BusinessObject.Select_latearrival(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("ReportsubmonthlylatearrivalDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Reportsubmonthlylatearrival.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }


            #endregion

            #region OptEmpwiseinExcel 

            if (Session["ReportName"] == "OptEmpwiseinExcel")
            {
                // Both bounds come from rptfrdt with its slashes removed, so the range is one day.
                // They are compared with style 112 yyyymmdd text, so "abcd/ef/gh" becomes
                // "abcdefgh" and only input in year/month/day order lines up.
                string fromDate = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));
                string ToDate = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));

                // Any status other than 'P', including NULL, is shown as Absent. Quoted aliases
                // such as 'Employee Code' become the spreadsheet headers, and only employees
                // listed in Temp_EmpId are included.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT   convert(varchar,ta.dateoffice,103) as Date, me.EmpCode AS 'Employee Code',  me.EmpName AS 'Employee Name',dept_name as Department ,convert(char(3),Ta.SHIFTATTENDED) AS Shift,  Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime],dbo.convertTime(Ta.HOURSWORKED) AS Duration,dbo.convertTime(Ta.LATEARRIVAL) AS 'Late By', dbo.convertTime(Ta.EARLYDEPARTURE) as 'Early By',CASE WHEN ta.Status='P' THEN 'Present' ELSE 'Absent' END  as Status ,dbo.convertTime(Ta.OTDURATION) AS Overtime FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + fromDate + "' and '" + ToDate + "' ");

                DataSet ds = new DataSet();
                // With no rows nothing is streamed. The page then renders normally, and the viewer
                // has no report loaded by this block.
                if (dt.Rows.Count > 0)
                {
                    string Filename = "EmployeeLIst.xls";

                    System.IO.StringWriter tw = new System.IO.StringWriter();
                    HtmlTextWriter hw = new HtmlTextWriter(tw);

                    DataGrid dgGrid = new DataGrid();
                    dgGrid.DataSource = dt;
                    dgGrid.DataBind();


                    dgGrid.RenderControl(hw);

                    // The file is always named EmployeeLIst.xls, and the content is the grid's
                    // HTML table with no style block.
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + Filename + "");

                    EnableViewState = false;
                    Response.Write(tw.ToString());
                    // Ending the response here stops later report blocks and the normal page
                    // output.
                    Response.End();
                }
            }


            #endregion

            #region DailyEmpDateWiseSummary

            if (Session["ReportName"] == "DailyEmpDateWiseSummary")
            {
                
                // As in the Excel export, both bounds are rptfrdt without slashes and are compared
                // with style 112 yyyymmdd text, so the range is one day.
                string fromDate = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));
                string ToDate = SqlText(Session["rptfrdt"].ToString().Replace("/", ""));

                // Several aliases carry other data: Leave holds the company id, BreakTime the
                // company name and LUNCHEARLYDEPARTURE the branch name. OTDuration is 0 instead of
                // NULL, so MonthlyDateWiseSummary.rdlc reads these values under those field names.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "SELECT     me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime],   Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],   Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture],   dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],isnull(Ta.OTDURATION,0) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay],    Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,103) as PerformanceDate,  me.companyId as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as BreakTime,  dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,  ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,Temp_EmpId e  where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId  and convert(varchar(10),dateoffice,112) between '" + fromDate + "' and '" + ToDate + "' ");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                // The ReportDailyperfomenceDs1 name is shared with the daily performance block, so
                // both rdlc files must declare that dataset.
                ReportDataSource rds = new ReportDataSource("ReportDailyperfomenceDs1", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyDateWiseSummary.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
            }

            #endregion





            #region MonthlyOvertimeReport 

            if (Session["ReportName"] == "MonthlyOvertimeReport")
            {
                // Monthly overtime rows for the rptfrdt to rpttodt range come from
                // Select_monthlyovertimeReportPrint.
                DataTable dt = BusinessObject.Select_monthlyovertimeReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyOvertimeDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyOvertimeReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion


            #region MonthlyMissPunch

            if (Session["ReportName"] == "MonthlyMissPunch")
            {
                // Missed punches over the range come from Select_MonthlyMissPunch and bind under
                // MonthyMissPunchDs.
                DataTable dt = BusinessObject.Select_MonthlyMissPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthyMissPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion

            #region MonthlyManualPunch 

            if (Session["ReportName"] == "MonthlyManualPunch")
            {
                // This block and the daily manual punch block share the method, data source name
                // and report file and differ only in the range end passed.
                DataTable dt = BusinessObject.Select_MonthlyManualPunch(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion



            #region MonthlyMachinePunch 

            if (Session["ReportName"] == "MonthlyMachinePunch")
            {

                // Employees are limited to those in Temp_EmpId and matched to raw punches by card
                // number. The range is a text BETWEEN on style 101 mm/dd/yyyy strings, and rows
                // come sorted by punch time. P_Day holds the hh:mi time, not a day.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId,b.EmpName,b.CardNo,convert(varchar,ta.punchdatetime,103) as [PunchDate],convert(varchar(5),ta.punchdatetime,108)  as P_Day ,  ta.isManual,b.EmpCode as Paycode,ta.MachineNo  From Tran_MachineRawPunch ta ,Mst_Employee b where  b.empid in(select empid from Temp_EmpId) and  b.cardno=ta.cardno  and convert(varchar,ta.punchdatetime,101)  between '" + SqlText(Session["rptfrdt"].ToString()) + "'   and '" + SqlText(Session["rpttodt"].ToString()) + "'   Order By  ta.punchdatetime  ");
                
                
                
                ReportDataSource rds = new ReportDataSource("MonthlyMachinePunchDs", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/MonthlyMachinePunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion


            #region Select_Leave_Detail

            if (Session["ReportName"] == "Select_LeaveDetail")
            {

                // The single-day leave detail passes rptfrdt as both range ends; the monthly block
                // below passes rpttodt as the end.
                DataTable dt = BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rptfrdt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Select_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region RdMonthlyLeaveDetails

            if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                DataTable dt = BusinessObject.Select_LeaveDetail(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }

            #endregion




           


            #region YearlyAbsent

            if (Session["ReportName"] == "YearlyAbsent")
            {
                // The yearly absent report takes Session["Year"] as text. A missing entry throws
                // on ToString.
                DataTable dt = BusinessObject.Select_YearlyAbsentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyAbsentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/YearlyAbsentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }

            #endregion

            

            #region YearlyLeaveBal

            if (Session["ReportName"] == "Select_YearlyLeaveBal")
            {

                // Here the year must parse as an Int32. Non-numeric text throws FormatException,
                // and a value outside the Int32 range throws OverflowException.
                DataTable dt = BusinessObject.Select_YearlyLeaveBal(Convert.ToInt32(Session["Year"].ToString()));
                ReportDataSource rds = new ReportDataSource("YearlyLeave_BalReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/YearlyLeave_BalReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }
            #endregion


            #region YearlyPresent
            
            if (Session["ReportName"] == "YearlyPresent")
            {
                // The yearly present report takes the year as text, like the yearly absent report.
                DataTable dt = BusinessObject.Select_YearlyPresentReport(Session["Year"].ToString());
                ReportDataSource rds = new ReportDataSource("YearlyPresentDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/YearlyPresentReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                    
            }
            #endregion





            #region Report Salary
            if (Session["ReportName"] == "MonthlyStatement")
            {
                
            DataTable dt = BusinessObject.Select_monthlysubAttendenceReportPrint(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());

                ReportDataSource rds = new ReportDataSource("SalaryReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/SalaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion

            #region RdEsi

            if (Session["ReportName"] == "RdEsi")
            {

                // In the salary blocks, rptfrdt and rpttodt must hold integers, not dates, since
                // Convert.ToInt32 throws FormatException on text such as "ab/cd/efgh".
                // SelectTran_PaidSalaryDetailPrint with these two numbers feeds seven blocks: ESI,
                // overtime, PF, two monthly statements and two payslips.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint (Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/ESIReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }
            #endregion

            #region Overtime

            if (Session["ReportName"] == "Overtime")
            {

                // The overtime salary report reads the same paid-salary rows and data source name
                // as the ESI report, laid out by OtSalaryReport1.rdlc.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/OtSalaryReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            
            #endregion

            #region Rdpfstatement

            if (Session["ReportName"] == "RdPfStatement")
            {

                // The PF statement reuses the paid-salary rows under
                // SalaryMonthlyStatementDataSet.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("SalaryMonthlyStatementDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/PfStatementReport1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region RdMonthlyStatement

            if (Session["ReportName"] == "RdMonthlyStatement")
            {

                // The monthly statement, statement1 and both payslip blocks bind
                // MonthlySalaryStatementsDataSet and load files from SalaryReports_vietnamese. The
                // ESI, overtime and PF blocks load from vietnameseReport.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_vietnamese/MonthlySalaryStatements.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region RdMonthlyStatement1

            if (Session["ReportName"] == "RdMonthlyStatement1")
            {

                // Same rows and data source as the monthly statement; only the layout file
                // differs.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_vietnamese/MonthlySalaryStatements1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion


            #region Rdpayslip

            if (Session["ReportName"] == "Rdpayslip")
            {
                
                // The payslip reads the same paid-salary rows and differs from the statements only
                // in layout.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_vietnamese/Monthly_PaySlip.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion


            #region RdpayslipV

            if (Session["ReportName"] == "RdpayslipV")
            {

                // The V payslip uses Monthly_PaySlipV.rdlc over the same rows.
                DataTable dt = BusinessObject.SelectTran_PaidSalaryDetailPrint(Convert.ToInt32(Session["rptfrdt"].ToString()), Convert.ToInt32(Session["rpttodt"].ToString()));
                ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_vietnamese/Monthly_PaySlipV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                 
            }

            #endregion



            #region TdsDetailsReport

            if (Session["ReportName"] == "RDTdsDetailsReport")
            {

                // FYear and TYear must both parse as Int32, or Convert.ToInt32 throws before the
                // TDS rows are fetched.
                DataTable dt = BusinessObject.Select_TDSReport_Print(Convert.ToInt32(Session["FYear"].ToString()), Convert.ToInt32(Session["TYear"].ToString()));
                ReportDataSource rds = new ReportDataSource("TdsDetailsReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "SalaryReports_vietnamese/TdsDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }

            #endregion

            #region OptLeaveTran

            // The query reads Session["year"] while other blocks use "Year". ASP.NET session keys
            // are not case-sensitive, so both name the same entry. Each leave row shows its type
            // code and value joined by " / ", for example "CL / 1.0".
            if (Session["ReportName"] == "OptLeaveTran")
            {
                // The year is numeric-filtered and placed without quotes. The date range compares
                // style 112 yyyymmdd text. E.Empcode is returned under the alias DeptId.
                String query = "Select Convert(char(10),T.dateOffice,103) as DateOffice, E.Empcode as DeptId,E.EmpName,D.Dept_Name,L.LTypeCode + ' / '+ CONVERT(varchar(10), t.LeaveValue) as LTypeCode ,l.LTypeName,    C.CompanyName,B.Branch_Name   from Tran_Attendance T,Mst_Employee E,Mst_LeaveType L,Mst_Department D,Mst_Company C,Mst_Branch B,Temp_EmpId T1    WHere T.EmpId=E.EmpId and T.LeaveCode=l.LTypeCode   ANd E.DeptId=D.DeptId and    C.companyId=E.CompanyId and b.BranchId=E.BranchId  and T.EmpId=T1.EmpId      and year(t.dateoffice)=" + SqlNumbers(Session["year"].ToString()) + "   and Convert(char(10),T.dateOffice,112)  Between  '" + SqlText(Session["rptfrdt"].ToString()) + "' and  '" + SqlText(Session["rpttodt"].ToString()) + "'  ";  

                // A leave row appears only when Tran_Attendance.LeaveCode equals an Mst_LeaveType
                // code and the employee is listed in Temp_EmpId.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), query);
                ReportDataSource rds = new ReportDataSource("Monthly_Leave_TransactionDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/Monthly_Leave_Transaction.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   

            }
            #endregion


            #region YearlyLeaveBalanceReport 

            if (Session["ReportName"] == "YearlyLeaveBalance")
            {
                String yearText = "";
                // The year is the first four characters of rptfrdt, so this block expects rptfrdt
                // to start with the year. SqlNumbers turns those four characters into "0" unless
                // they are all digits, commas, slashes or spaces.
                yearText = SqlNumbers(Session["rptfrdt"].ToString().Substring(0, 4));
                // Consume sums LeaveValue for the leave code, employee and year, with isnull
                // making an empty sum 0. Balance is Opening minus that sum: an opening of 12 with
                // 3.5 consumed gives 8.5, and with nothing consumed the balance equals the
                // opening. Rows with an empty LTypeCode are skipped.
                string query = "Select Distinct  Emp.EmpCode ,emp.CardNo,emp.EmpName  ,m.Opening,(select isnull(sum(LeaveValue),0) as TotalConsume from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + yearText + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=Emp.empid and year(DateOffice)=" + yearText + ") as Balance, m.LTypeCode as Leave ,b.Branch_Name,c.CompanyName,d.Dept_Name ,desig.Desig_Name, 'temp1' as temp1,'Temp2' as temp2 ,'Temp3' as temp3,'temp4' as temp4 from  Mst_LeaveOpening m  ,Mst_Employee Emp,Mst_Branch b,Mst_company c, Mst_Department d ,Mst_Designation desig, temp_empid tt  where  YearNo=" + yearText + "  ANd m.LTypeCode<>'' and  Emp.BranchId=b.BranchId and emp.companyid=c.companyid and emp.DeptId=d.DeptId  and emp.DesigId=desig.desigid  And m.empid=emp.EmpId   and m.empid=tt.empid ";  
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(),query);  
                ReportDataSource rds = new ReportDataSource("YearlyLeaveBalanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/YearlyLeaveBalanceReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }
            #endregion


            #region DailyRdPerformancewithLeave

            if (Session["ReportName"] == "DailyRdPerformancewithLeave")
            {
                // Leave-aware performance rows over the rptfrdt to rpttodt range come from
                // MonthlyPerformanceWithLeaveReport.
                DataTable dt = BusinessObject.MonthlyPerformanceWithLeaveReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString());
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceLeaveReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyPerformanceLeaveReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion

            #region MonthlyBreakwisePerformance

            if (Session["ReportName"] == "MonthlyBreakwisePerformance")
            {
                // The procedure name followed by two quoted arguments runs as a procedure call,
                // given the rptfrdt to rpttodt range.
                DataTable dt =Database.ExecuteTextDataTable(Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rpttodt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/BreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                   
            }

            #endregion

            #region BreakwisePerformance

            if (Session["ReportName"] == "BreakwisePerformance")
            {
                // The same procedure is called with rptfrdt as both arguments, giving one day, and
                // the result goes into DailyBreaksReport.rdlc.
                DataTable dt =   Database.ExecuteTextDataTable(Session["con"].ToString(), " Select_BreakReport_Print   '" + SqlText(Session["rptfrdt"].ToString()) + "','" + SqlText(Session["rptfrdt"].ToString()) + "'");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("BreaksReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "vietnameseReport/DailyBreaksReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  
            }

            #endregion


            #region Distance

            if (Session["ReportName"] == "rdDistance")
            {

                // G.* brings every column of GprReportRowData, followed by employee, department,
                // designation, branch and company names and constant t1 to t5 placeholders. Rows
                // are limited to Temp_empid employees whose Punchdatetime1 in style 101 equals
                // rptfrdt, and are sorted by card number.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                // The GPS reports load from the Gpsreport_vietnamese folder and share the
                // GpsDataSet name across four blocks.
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GPSRouting.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                  
                   

            }

            #endregion

            #region Workinghrs

            if (Session["ReportName"] == "RdWorkinghrs")
            {
                // Here t1 is the hh:mi of Punchdatetime1 and t2 the hh:mi:ss of Punchdatetime2.
                // Row selection is the same as in the distance report.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GPSDurationReport.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                 
                   

            }

            #endregion

            #region OthereReport

            if (Session["ReportName"] == "RdOtherReport")
            {
                // Only manual punches with ImageData present are included. t1 joins the style 103
                // date and the hh:mi time, t2 and t4 both hold hh:mi:ss, and t5 carries the
                // location text.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName , convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c ,temp_empid t1 Where  E.empid=t1.empid and  e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101)='" + SqlText(Session["rptfrdt"].ToString()) + "'  order by G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GpsPhotoReport.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                 
               

            }

            #endregion


            #region MonthlyDistance

            if (Session["ReportName"] == "rdmonthlyDistance")
            {
               
                // Unlike the daily distance block, this query has no Temp_empid join, so every
                // employee with matching master rows and a Punchdatetime1 inside the text range is
                // reported. Rows are sorted by time, then card number.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between  '" + SqlText(Session["rptfrdt"].ToString()) + "'  and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GPSRoutingmonthly.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                 
                   

            }

            #endregion

            #region MonthlyWorkinghrs

            if (Session["ReportName"] == "RdmonthlyWorkinghrs")
            {
              
                // As with the monthly distance report, no Temp_empid filter applies, and the t1
                // and t2 formats match the daily working-hours block.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(5),G.Punchdatetime1,108) as t1,convert(char(8),G.Punchdatetime2,108) as t2,'t3' as t3,'t4' as t4,'t5' as t5 from GprReportRowData  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID And Convert(char(10),Punchdatetime1,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime1,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GPSDurationMonthlyReport.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                 
                   

            }

            #endregion

            #region MonthlyOtherReport

            if (Session["ReportName"] == "RdmonthlyOtherReport")
            {
                
                // This is the monthly photo report: rows with image data inside the style 101 text
                // range, no Temp_empid filter, sorted by punch time and then card number.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "select G.*,E.empname,e.empcode,e.phoneno,Dis.Desig_name,D.dept_name,b.Branch_Name,c.companyName ,convert(char(10),G.Punchdatetime,103) +' '+ convert(char(5),G.Punchdatetime,108) as t1,convert(char(8),G.Punchdatetime,108) as t2,'t3' as t3,convert(char(10),g.punchdatetime,108) as t4,g.location  as t5 from Tran_ManualPunch_loc  G, mst_employee E, Mst_department  d,Mst_designation Dis,Mst_Branch B,Mst_company c Where e.cardno=G.cardno And e.deptid=d.deptid And e.DesigID=Dis.DesigID And e.branchId=b.branchID And e.companyId=c.companyID  And ImageData is not null  And Convert(char(10),Punchdatetime,101) between '" + SqlText(Session["rptfrdt"].ToString()) + "' and '" + SqlText(Session["rpttodt"].ToString()) + "'  order by Punchdatetime,G.cardno");
                DataSet ds = new DataSet();
                ds.Tables.Add(dt);
                ReportDataSource rds = new ReportDataSource("GpsPhotoReportDataSet", ds.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "Gpsreport_vietnamese/GpsPhotoMonthlyReport.rdlc";  
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.Visible = true;
                ReportViewer1.LocalReport.Refresh();
                 
               
            }

            #endregion

        }

    }



    /// <summary>
    /// Cancel always returns to welcome.aspx, whatever report is loaded.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Session["pagename"] must hold the page to return to. A missing entry makes ToString throw
    /// NullReferenceException before any redirect.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Doubles every single quote, so text spliced between quotes in a query keeps its quotes as
    /// data; for example "ab'c" becomes "ab''c". Null is returned as null, and string concatenation
    /// in C# then inserts nothing for it.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Returns the value only if every character is a digit, comma, slash or space, and otherwise
    /// returns "0". For example, "3,7" stays "3,7", "ab/cd" becomes "0" and "12 ,5" stays as it is.
    /// A null or empty value is returned unchanged, so the caller must supply its own default where
    /// an empty result would break the query.
    /// </summary>
    private static string SqlNumbers(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        foreach (char c in value)
        {
            if ((c < '0' || c > '9') && c != ',' && c != '/' && c != ' ')
            {
                return "0";
            }
        }
        return value;
    }
}
