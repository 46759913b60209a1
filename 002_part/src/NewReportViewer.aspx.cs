/*
 * Builds and shows attendance, punch, leave and temperature reports in a ReportViewer local
 * report, choosing one on first load by the name held in Session["ReportName"]. Most branches run
 * their own SQL on the connection string in Session["con"], filtered by the bounds in
 * Session["rptfrdt"] and Session["rpttodt"] and by the employee ids in Temp_EmpId. Others bind a
 * DataTable that another page left in Session["CartProducts"], and one calls
 * TelreVo.BusinessObject. The branch then binds the table under the dataset name its .rdlc expects
 * and clears ReportName, so a report is built once per selection. ExecuteParameterizedDataTable
 * runs the parameterized queries, while sendmail and ExportReportToPDF render the bound report to
 * a PDF file and mail it to each listed employee.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Reporting.WebForms;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Script.Serialization;

public partial class NewReportViewer : System.Web.UI.Page
{
    #region Data

    private string comp_name;
    private string comp_address;
    private string comp_phone;
    /// <summary>
    /// Button bound from the page markup by its ID; cmdsave_Click sends the user back to the page
    /// recorded in Session["pagename"].
    /// </summary>
    protected System.Web.UI.WebControls.Button cmdsave;
    /// <summary>
    /// Button bound from the page markup by its ID; cmdcancel_Click leaves the report for
    /// welcome.aspx.
    /// </summary>
    protected System.Web.UI.WebControls.Button cmdcancel;
    /// <summary>
    /// Each branch of Page_Load binds its data to this viewer's LocalReport, and sendmail and
    /// ExportReportToPDF render that same LocalReport, so the data sources it holds at render time
    /// decide what the PDF contains.
    /// </summary>
    protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl frmPrint; // Mono has no HtmlIframe
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

    /// <summary>
    /// Wrapper element whose CSS class Page_Load sets on first load, switching between a full-width
    /// and a fixed-width layout according to Database.menutype.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl ReportViewer12;
    #endregion


    /// <summary>
    /// On the first request, sets the layout class, sends visitors without a session uid to
    /// Default.aspx, then picks one report branch by Session["ReportName"], loads its rows, binds
    /// them to ReportViewer1 and clears the name.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        this.Title = "Report->:Report Viewer";
        // Marks the response as not cacheable, so the browser asks for the page again rather than
        // showing one built for an earlier report choice.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        // Postbacks, such as those raised by buttons on the page, skip this whole block, so
        // nothing is queried again or added again to the viewer on them.
        if (!IsPostBack)
        {
            // A menutype of "H" gives the full-width container class; any other value gives the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                ReportViewer12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                ReportViewer12.Attributes.Add("class", "container");
            }

            // Without a uid the visitor is sent to Default.aspx and none of the report branches
            // below run.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // Branches are tried in order against Session["ReportName"], and at most one runs per
            // request; a name that matches none of them leaves the viewer with no report.
            if (Session["ReportName"] == "RDMonthlyIn_OutDatewise")
            {
                string fromDate;
                string toDate;


                // Both bounds must have been stored by the page that chose the report; a missing
                // key makes ToString throw NullReferenceException.
                fromDate = Session["rptfrdt"].ToString();
                toDate = Session["rpttodt"].ToString();

                // Removing the slashes turns a yyyy/MM/dd value into yyyyMMdd text, the form the
                // query compares against CONVERT(..., 112) of DateOffice. The comparison is on
                // text, so it only covers the intended days when the session values are in
                // year-month-day order; a dd/MM/yyyy value would become ddMMyyyy and select a
                // different range.
                fromDate = fromDate.Replace("/", "");
                toDate = toDate.Replace("/", "");


                // Returns one row per attendance day. temp1 is the first punch as HH:mm. temp2 is
                // the latest of the eighteen punch columns, found by the CROSS APPLY, whose MAX
                // skips NULL punches, and punch13 is the minutes between them passed to
                // dbo.convertTime. punch14 to punch18 pair the punches from three-four up to
                // eleven-twelve. WO_VALUE is the shift length: a start of 22:00 and an end of
                // 06:00 fail ShiftEnd >= ShiftStart, so a day is added to the end and DATEDIFF
                // gives 480 minutes. A blank convertTime result falls back to '00:00'.
                string query = @"
                        SELECT
                            Desig_Names AS[Desig_name],
                            CONVERT(char(10), ta.DateOFFICE, 103) AS PerformanceDate,
                             me.EmpCode AS PayCode,
                            me.CardNo,
                            dept_names AS Department,
                            me.EmpName AS[EmployeeName],
                            Ta.SHIFTATTENDED AS Shift,
                            me.CompanyNames AS CompanyName,
                            me.Branch_Names AS Branch_Name,

                            /* ========= IN TIME ========= */
                            ISNULL(CONVERT(char(5), ta.Punch1, 108), '00:00') AS temp1,

                              /* ========= OUT TIME = LAST PUNCH ========= */
                              ISNULL(CONVERT(char(5), lp.LastPunch, 108), '00:00') AS temp2,

                                /* ========= HOURS (FIRST IN → LAST OUT) ========= */
                                dbo.convertTime(
                                    DATEDIFF(
                                        MINUTE,
                                        ta.Punch1,
                                        lp.LastPunch
                                    )
                                ) AS punch13,

                                /* ========= REST PUNCHES (UNCHANGED) ========= */
                                ISNULL(CONVERT(char(5), ta.Punch3, 108), '00:00') AS temp3,
                                   ISNULL(CONVERT(char(5), ta.Punch4, 108), '00:00') AS temp4,
                                      dbo.convertTime(DATEDIFF(minute, ta.Punch3, ta.Punch4)) AS punch14,

                                      ISNULL(CONVERT(char(5), ta.Punch5, 108), '00:00') AS punch5,
                                         ISNULL(CONVERT(char(5), ta.Punch6, 108), '00:00') AS punch6,
                                            dbo.convertTime(DATEDIFF(minute, ta.Punch5, ta.Punch6)) AS punch15,

                                            ISNULL(CONVERT(char(5), ta.Punch7, 108), '00:00') AS punch7,
                                               ISNULL(CONVERT(char(5), ta.Punch8, 108), '00:00') AS punch8,
                                                  dbo.convertTime(DATEDIFF(minute, ta.Punch7, ta.Punch8)) AS punch16,

                                                  ISNULL(CONVERT(char(5), ta.Punch9, 108), '00:00') AS punch9,
                                                     ISNULL(CONVERT(char(5), ta.Punch10, 108), '00:00') AS punch10,
                                                        dbo.convertTime(DATEDIFF(minute, ta.Punch9, ta.Punch10)) AS punch17,

                                                        ISNULL(CONVERT(char(5), ta.Punch11, 108), '00:00') AS punch11,
                                                           ISNULL(CONVERT(char(5), ta.Punch12, 108), '00:00') AS punch12,
                                                              dbo.convertTime(DATEDIFF(minute, ta.Punch11, ta.Punch12)) AS punch18,

                                                              ISNULL(CONVERT(char(5), ta.Punch13, 108), '00:00') AS punch113,
                                                                 ISNULL(CONVERT(char(5), ta.Punch14, 108), '00:00') AS punch114,
                                                                    ISNULL(CONVERT(char(5), ta.Punch15, 108), '00:00') AS punch115,
                                                                       ISNULL(CONVERT(char(5), ta.Punch16, 108), '00:00') AS punch116,
                                                                          ISNULL(CONVERT(char(5), ta.Punch17, 108), '00:00') AS punch117,
                                                                             ISNULL(CONVERT(char(5), ta.Punch18, 108), '00:00') AS punch118,

                                                                                CASE
                                WHEN LEN(dbo.convertTime(ta.OTDuration)) > 1
                                THEN dbo.convertTime(ta.OTDuration)
                                ELSE '00:00'
                            END AS OTDuration,

                            IN1MANNUAL AS TOTALLOSSHRS,
                            dbo.convertTime(ta.HOURSWORKED) AS HoursWorks,
                                ISNULL(
                                    NULLIF(
                                        dbo.convertTime(
                                            CASE 
                                                /* Normal shift (same day) */
                                                WHEN ta.ShiftEndTime >= ta.ShiftStartTime
                                                    THEN DATEDIFF(
                                                            MINUTE,
                                                            ta.ShiftStartTime,
                                                            ta.ShiftEndTime
                                                         )

                                                /* Night / Overnight shift */
                                                ELSE DATEDIFF(
                                                        MINUTE,
                                                        ta.ShiftStartTime,
                                                        DATEADD(DAY, 1, ta.ShiftEndTime)
                                                     )
                                            END
                                        ),
                                        ''
                                    ),
                                    '00:00'
                                ) AS WO_VALUE,

                            ta.Status

                        FROM dbo.Tran_Attendance AS ta

                        /* ===== FIND LAST PUNCH ===== */
                        CROSS APPLY(
                            SELECT MAX(p) AS LastPunch
                            FROM(VALUES
                                (ta.Punch1), (ta.Punch2), (ta.Punch3), (ta.Punch4),
                                (ta.Punch5), (ta.Punch6), (ta.Punch7), (ta.Punch8),
                                (ta.Punch9), (ta.Punch10), (ta.Punch11), (ta.Punch12),
                                (ta.Punch13), (ta.Punch14), (ta.Punch15), (ta.Punch16),
                                (ta.Punch17), (ta.Punch18)
                            ) v(p)
                        ) lp,

                        dbo.Mst_Employee AS me,
                        dbo.Mst_Designation des,
                        dbo.Temp_EmpId e

                        WHERE me.EmpId = ta.EmpId
                          AND ta.EmpId = e.EmpId
                          AND des.desigid = me.desigid
                          AND CONVERT(varchar(10), ta.DateOffice, 112)
                              BETWEEN @fromDate AND @toDate
                        ORDER BY ta.DateOffice";

  // The stripped bounds reach SQL Server as parameter values rather than as query text; the
  // session connection string is trimmed of surrounding spaces before use.
  DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(),
   query, new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));
   // The table is wrapped in a DataSet and read back as Tables[0], which is the same table object,
   // so the report gets exactly the rows returned above.
   DataSet reportData = new DataSet();
    reportData.Tables.Add(reportTable);

    // This name must match the dataset name declared inside the .rdlc file; under any other name
    // the local report finds no data for its dataset and cannot render.
    ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);
                        ReportViewer1.LocalReport.ReportPath = "report/RDMonthlyIn_OutDatewise.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                        // Refresh makes the viewer reprocess the report with the path and data
                        // source just set.
                        ReportViewer1.LocalReport.Refresh();
           // Clearing the name makes the choice one-shot: reloading this page without a new
           // selection matches no branch instead of repeating the query.
           Session["ReportName"] = "";
            }


            else if (Session["ReportName"] == "RdMonthlyInOutwithBreak")
            {
                // Reads the same session bounds as the branch above and strips slashes the same
                // way, so the same yyyy/MM/dd requirement applies.
                string fromDate = Session["rptfrdt"].ToString();
                string toDate = Session["rpttodt"].ToString();

                fromDate = fromDate.Replace("/", "");
                toDate = toDate.Replace("/", "");

                // A missing punch or one at exactly 00:00 comes out as NULL rather than '00:00',
                // so the report shows a blank. Each pair duration counts only when both punches
                // exist and the later one is after the earlier one; otherwise it is 0, and a
                // converted result of '' or '00:00' is nulled as well. HoursWorks adds the six
                // pairs: 09:00–13:00 gives 240 and 14:00–18:00 gives 240, so 480 minutes, while a
                // pair with only an in punch adds nothing. TOTALLOSSHRS carries the shift length
                // using the same overnight rule as above.
                string query = @"
                        SELECT 
                            Desig_Names AS Desig_name,
                            CONVERT(char(10), ta.DateOFFICE, 103) AS PerformanceDate,
                            me.EmpCode AS PayCode,
                            me.CardNo,
                            dept_names AS Department,
                            me.EmpName AS EmployeeName,
                            ta.SHIFTATTENDED AS Shift,
                            me.CompanyNames AS CompanyName,
                            me.Branch_Names AS Branch_Name,

                            -- In / Out Times
                            NULLIF(CONVERT(char(5), ta.Punch1,108),'00:00')  AS temp1,
                            NULLIF(CONVERT(char(5), ta.Punch2,108),'00:00')  AS temp2,
                            NULLIF(CONVERT(char(5), ta.Punch3,108),'00:00')  AS temp3,
                            NULLIF(CONVERT(char(5), ta.Punch4,108),'00:00')  AS temp4,
                            NULLIF(CONVERT(char(5), ta.Punch5,108),'00:00')  AS punch5,
                            NULLIF(CONVERT(char(5), ta.Punch6,108),'00:00')  AS punch6,
                            NULLIF(CONVERT(char(5), ta.Punch7,108),'00:00')  AS punch7,
                            NULLIF(CONVERT(char(5), ta.Punch8,108),'00:00')  AS punch8,
                            NULLIF(CONVERT(char(5), ta.Punch9,108),'00:00')  AS punch9,
                            NULLIF(CONVERT(char(5), ta.Punch10,108),'00:00') AS punch10,
                            NULLIF(CONVERT(char(5), ta.Punch11,108),'00:00') AS punch11,
                            NULLIF(CONVERT(char(5), ta.Punch12,108),'00:00') AS punch12,

                            -- Durations
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch1 IS NOT NULL AND ta.Punch2 IS NOT NULL AND ta.Punch2>ta.Punch1 THEN DATEDIFF(MINUTE,ta.Punch1,ta.Punch2) ELSE 0 END),''),'00:00') AS punch13,
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch3 IS NOT NULL AND ta.Punch4 IS NOT NULL AND ta.Punch4>ta.Punch3 THEN DATEDIFF(MINUTE,ta.Punch3,ta.Punch4) ELSE 0 END),''),'00:00') AS punch14,
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch5 IS NOT NULL AND ta.Punch6 IS NOT NULL AND ta.Punch6>ta.Punch5 THEN DATEDIFF(MINUTE,ta.Punch5,ta.Punch6) ELSE 0 END),''),'00:00') AS punch15,
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch7 IS NOT NULL AND ta.Punch8 IS NOT NULL AND ta.Punch8>ta.Punch7 THEN DATEDIFF(MINUTE,ta.Punch7,ta.Punch8) ELSE 0 END),''),'00:00') AS punch16,
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch9 IS NOT NULL AND ta.Punch10 IS NOT NULL AND ta.Punch10>ta.Punch9 THEN DATEDIFF(MINUTE,ta.Punch9,ta.Punch10) ELSE 0 END),''),'00:00') AS punch17,
                            NULLIF(NULLIF(dbo.convertTime(CASE WHEN ta.Punch11 IS NOT NULL AND ta.Punch12 IS NOT NULL AND ta.Punch12>ta.Punch11 THEN DATEDIFF(MINUTE,ta.Punch11,ta.Punch12) ELSE 0 END),''),'00:00') AS punch18,

                            -- Total Working Hours
                            ISNULL(NULLIF(dbo.convertTime(
                                  (CASE WHEN ta.Punch1 IS NOT NULL AND ta.Punch2 IS NOT NULL AND ta.Punch2>ta.Punch1 THEN DATEDIFF(MINUTE,ta.Punch1,ta.Punch2) ELSE 0 END)
                                + (CASE WHEN ta.Punch3 IS NOT NULL AND ta.Punch4 IS NOT NULL AND ta.Punch4>ta.Punch3 THEN DATEDIFF(MINUTE,ta.Punch3,ta.Punch4) ELSE 0 END)
                                + (CASE WHEN ta.Punch5 IS NOT NULL AND ta.Punch6 IS NOT NULL AND ta.Punch6>ta.Punch5 THEN DATEDIFF(MINUTE,ta.Punch5,ta.Punch6) ELSE 0 END)
                                + (CASE WHEN ta.Punch7 IS NOT NULL AND ta.Punch8 IS NOT NULL AND ta.Punch8>ta.Punch7 THEN DATEDIFF(MINUTE,ta.Punch7,ta.Punch8) ELSE 0 END)
                                + (CASE WHEN ta.Punch9 IS NOT NULL AND ta.Punch10 IS NOT NULL AND ta.Punch10>ta.Punch9 THEN DATEDIFF(MINUTE,ta.Punch9,ta.Punch10) ELSE 0 END)
                                + (CASE WHEN ta.Punch11 IS NOT NULL AND ta.Punch12 IS NOT NULL AND ta.Punch12>ta.Punch11 THEN DATEDIFF(MINUTE,ta.Punch11,ta.Punch12) ELSE 0 END)
                            ),''),'00:00') AS HoursWorks,

                            -- BASIC HOURS
                            ISNULL(
                        NULLIF(
                        dbo.convertTime(
                            CASE 
                                WHEN ta.ShiftEndTime >= ta.ShiftStartTime
                                THEN DATEDIFF(MINUTE, ta.ShiftStartTime, ta.ShiftEndTime)
                                ELSE DATEDIFF(MINUTE, ta.ShiftStartTime, DATEADD(DAY,1,ta.ShiftEndTime))
                            END
                        ),
                        ''),
                        '00:00') AS TOTALLOSSHRS,

                            -- OT 
                            ISNULL(NULLIF(dbo.convertTime(ta.OTDuration),''),'00:00') AS OTDuration,

                            ta.Status
                        FROM dbo.Tran_Attendance ta
                        INNER JOIN dbo.Mst_Employee me ON me.EmpId = ta.EmpId
                        INNER JOIN dbo.Temp_EmpId e ON ta.EmpId = e.EmpId
                        INNER JOIN dbo.Mst_Designation des ON des.desigid = me.desigid
                        WHERE CONVERT(varchar(8), ta.DateOFFICE, 112)
                              BETWEEN @fromDate AND @toDate
                        ORDER BY ta.DateOFFICE";

                // The bounds are compared as yyyyMMdd text with CONVERT(varchar(8), DateOFFICE,
                // 112), which is the full eight-digit date.
                DataTable reportTable = ExecuteParameterizedDataTable(
                    System.Web.HttpContext.Current.Session["con"].ToString().Trim(), query,
                    new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));

                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);

                // Same dataset name as the first branch but a different layout file, so
                // AllInout_WithBreak.rdlc must use the column names of this query.
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);
                ReportViewer1.LocalReport.ReportPath = "report/AllInout_WithBreak.rdlc";
                // Clearing before adding leaves the local report with exactly one source under
                // this name.
                ReportViewer1.LocalReport.DataSources.Clear();
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                  // Cleared after the report is bound so the next plain load shows nothing instead
                  // of rerunning this query.
                  Session["ReportName"] = "";
            }




            else if (Session["ReportName"] == "MonthlyPunhingreport")
            {
                string fromDate;
                string toDate;


                fromDate = Session["rptfrdt"].ToString();
                toDate = Session["rpttodt"].ToString();

                // Same slash stripping as above; the query again compares the bounds with
                // DateOffice in style 112.
                fromDate = fromDate.Replace("/", "");
                toDate = toDate.Replace("/", "");
                // Right(CONVERT(VARCHAR(5), x, 108), 7) keeps the whole five-character HH:mm text,
                // because only five characters exist. A NULL punch stays NULL, so no '00:00'
                // filler appears. All eighteen punches are listed as they are, with no pair
                // durations, and HoursWorks comes from the stored HOURSWORKED value through
                // dbo.convertTime. Rows are limited to Temp_EmpId employees and ordered by date.
                string query = "SELECT Desig_Names as Desig_name, me.EmpCode AS PayCode, me.CardNo, dept_names as Department , me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,me.CompanyNames as CompanyName,me.Branch_Names as Branch_Name, Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks] , Ta.STATUS AS Status, me.Dept_Names as Department,convert(varchar,ta.dateoffice,103) as PerformanceDate, ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOURSWORKED,me.Desig_Names,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11, 108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7)  as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),  Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18   FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me,   dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId and Ta.EmpId = e.EmpId and des.desigid=me.desigid   and  convert(varchar(10),ta.dateoffice,112) between @fromDate  and @toDate order by  dateoffice";

                DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(),
                query, new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));

                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);

                // Binds under AllinOutDataSet2 again, so this layout must accept this query's
                // column names rather than those of the first branch.
                ReportViewer1.LocalReport.ReportPath = "report/AllInoutReportNewMonthly.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";

            }


            else if (Session["ReportName"] == "MonthlyPunhingreportNew")
            {
                string fromDate;
                string toDate;


                fromDate = Session["rptfrdt"].ToString();
                toDate = Session["rpttodt"].ToString();

                fromDate = fromDate.Replace("/", "");
                toDate = toDate.Replace("/", "");
                // The text is identical to the MonthlyPunhingreport query, so a column change made
                // there has to be repeated here before AllInoutReportNewMonthlyNew.rdlc can see
                // it.
                string query = "SELECT   Desig_Names as   Desig_name ,  me.EmpCode AS PayCode, me.CardNo, dept_names as Department , me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,me.CompanyNames as CompanyName,me.Branch_Names as Branch_Name, Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks] , Ta.STATUS AS Status, me.Dept_Names as Department,convert(varchar,ta.dateoffice,103) as PerformanceDate, ta.ShiftEndTime [ShiftEndTime],ta.Remark,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOURSWORKED,me.Desig_Names,Right(CONVERT(VARCHAR(5),Ta.punch1,108),7)    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11, 108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7)  as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),  Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18   FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me,   dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId and Ta.EmpId = e.EmpId and des.desigid=me.desigid   and  convert(varchar(10),ta.dateoffice,112) between @fromDate  and @toDate order by  dateoffice";

                DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(),
                query, new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));

                DataSet reportData = new DataSet();
                reportData.Tables.Add(reportTable);
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", reportData.Tables[0]);

                // Only the layout file distinguishes this branch from MonthlyPunhingreport.
                ReportViewer1.LocalReport.ReportPath = "report/AllInoutReportNewMonthlyNew.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "MonthlyOutDutyReport")
            {
                // Hands the query to TelreVo.BusinessObject.Select_BreakSummaryReport, with the
                // session bounds passed as they are, slashes included, and the constant 3 as the
                // third argument; the returned table is bound directly.
                DataTable reportTable = TelreVo.BusinessObject.Select_BreakSummaryReport(Session["rptfrdt"].ToString(), Session["rpttodt"].ToString(), 3);

                // The layout OutDutyMonthlyReport.rdlc reads its rows from a dataset named
                // TeaDailyReportDataSet.
                ReportDataSource rds = new ReportDataSource("TeaDailyReportDataSet", reportTable);
                // The folder is written with a capital R here and in lowercase in other branches;
                // both resolve to the same folder on a case-insensitive file system such as the
                // usual Windows host.
                ReportViewer1.LocalReport.ReportPath = "Report/OutDutyMonthlyReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "DailyTimeReportfortheperiod")
            {
                // Tries to add the OT1, OT2 and OT3 integer columns that the query below reads.
                // Once they exist the ALTER fails and the empty catch absorbs that error, so later
                // runs go straight on. Any other failure is absorbed too, and then shows up as an
                // invalid-column error from the query.
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                }
                catch (Exception ex)
                {

                }
                // DateTime.Parse reads the strings with the server thread's current culture, so
                // the stored bounds must be in a form that culture accepts; anything else throws
                // FormatException here.
                DateTime frDate = DateTime.Parse(Session["rptfrdt"].ToString());
                DateTime toDate = DateTime.Parse(Session["rpttodt"].ToString());
                // Formatting the parsed dates as yyyyMMdd makes them sort the same way as
                // CONVERT(..., 112) of DateOffice, so the textual BETWEEN picks whole days from
                // the first bound to the second, both included.
                string dateStrings = " convert(varchar,ta.dateoffice,112) between convert(varchar,'" + frDate.ToString("yyyyMMdd") + "',112) and  convert(varchar,'" + toDate.ToString("yyyyMMdd") + "',112) ";
                // Many report fields carry unrelated values under reused names. The company
                // e-mail, phone and address go into BSalary, ShiftStartTime and OTDuration1, the
                // weekday abbreviation into Shift, and OT3 into TotalEmp and OTDuration. temp1
                // holds 'Report Date From: ' with both bounds as dd-MM-yyyy, and temp2 holds the
                // end bound. TIMELOSS is the lunch taken minus the scheduled lunch: out at 13:00
                // and in at 13:50 against a 13:00–13:30 lunch gives 50 − 30 = 20 minutes. Rows are
                // ordered by employee, then date.
                string query = "SELECT Ta.OT2, Ta.OT3 as TotalEmp, Ta.OT2 as LUNCHLATEARRIVAL, Ta.OT1 as LUNCHEARLYDEPARTURE, ta.Break1Shiftin as InTime1,ta.Break1Shiftout as OutTime1, convert(char(5), Ta.SHIFTENDTIME,108) AS [TOTALLOSSHRS] , EARLYDEPARTURE as temp4,LATEARRIVAL as temp5  ,c.EmailId as BSalary,  c.PhoneNo as ShiftStartTime , c.Address as OTDuration1,  left(DATENAME(weekday, DateOFFICE ),3)    as  Shift,  ta.Remark as temp6, me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue, dbo.ConvertTime(Ta.OT1)   as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift12,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,  isnull( convert(char(5), Ta.IN1,108),'00:00')  AS [InTime] ,isnull( convert(char(5),Ta.OUT2,108),'00:00')  AS [OutTime],  dbo.ConvertTime(Ta.HOURSWORKED) as [HoursWorks],Ta.STATUS AS Status, dbo.ConvertTime(Ta.LATEARRIVAL)   AS [LateArrival],   Ta.LATEARRIVAL as [Clatearrival],ta.otduration as [cotduration],isnull( Convert(char(5),Ta.OUT1,108),'00:00') AS [LunchOut], isnull( convert(char(5),Ta.IN2,108),'00:00') AS [LunchIn], isnull( convert(char(5),Ta.EARLYARRIVAL,108),'00:00') AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.ConvertTime(Ta.EARLYDEPARTURE)   AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],isnull( convert(char(5),Ta.EXCLUNCHHOURS,108),'00:00') AS [ExcessLunchHour],dbo.ConvertTime(Ta.OT3)    AS [OTDuration], dbo.ConvertTime(Ta.OT3)     AS [OTAmount],convert(char(5),Ta.OT2,108) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS, dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) As TIMELOSS,  OT1 as LUNCHEARLYDEPARTURE1, OT2 as LUNCHLATEARRIVAL1,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent, OT3 as TotalEmp1 , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')     AS [InTime11] ,Ta.OUT2 AS OutTime11,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, 'Report Date From: " + frDate.ToString("dd-MM-yyyy") + " To: " + toDate.ToString("dd-MM-yyyy") + "'  as temp1,'" + toDate.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3  FROM Tran_Attendance AS Ta ,Mst_Employee AS me,Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  " + dateStrings + "  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice";
                // Runs as plain text with no parameters, because the dates are already written
                // into the query.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                // MonthlyPerformanceReportDataSet is the dataset name shared by this branch and
                // the time-card and date-wise branches below, so their layouts all expect this
                // family of aliases.
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/DatewiseTimeSheetReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh(); Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "TimeRecordSummaryReport")
            {
                // Same column-adding step as DailyTimeReportfortheperiod; the error is absorbed in
                // the same way once the columns exist.
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
                }
                catch (Exception ex)
                {

                }
                DateTime frDate = DateTime.Parse(Session["rptfrdt"].ToString());
                DateTime toDate = DateTime.Parse(Session["rpttodt"].ToString());
                string dateStrings = " convert(varchar,ta.dateoffice,112) between convert(varchar,'" + frDate.ToString("yyyyMMdd") + "',112) and  convert(varchar,'" + toDate.ToString("yyyyMMdd") + "',112) ";
                // Same select list and reused aliases as DailyTimeReportfortheperiod, with the
                // rows going to TimeRecordSummaryReport.rdlc instead.
                string query = "SELECT Ta.OT2 ,Ta.OT3 as TotalEmp, Ta.OT2 as LUNCHLATEARRIVAL, Ta.OT1 as LUNCHEARLYDEPARTURE, ta.Break1Shiftin as InTime1,ta.Break1Shiftout as OutTime1, convert(char(5), Ta.SHIFTENDTIME,108) AS [TOTALLOSSHRS] , EARLYDEPARTURE as temp4,LATEARRIVAL as temp5  ,c.EmailId as BSalary,  c.PhoneNo as ShiftStartTime , c.Address as OTDuration1,  left(DATENAME(weekday, DateOFFICE ),3)    as  Shift,  ta.Remark as temp6, me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue, dbo.ConvertTime(Ta.OT1)   as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift12,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,  isnull( convert(char(5), Ta.IN1,108),'00:00')  AS [InTime] ,isnull( convert(char(5),Ta.OUT2,105),'00:00')  AS [OutTime],  dbo.ConvertTime(Ta.HOURSWORKED) as [HoursWorks],Ta.STATUS AS Status, dbo.ConvertTime(Ta.LATEARRIVAL)   AS [LateArrival],   Ta.LATEARRIVAL as [Clatearrival],ta.otduration as [cotduration],isnull( Convert(char(5),Ta.OUT1,108),'00:00') AS [LunchOut], isnull( convert(char(5),Ta.IN2,108),'00:00') AS [LunchIn], isnull( convert(char(5),Ta.EARLYARRIVAL,108),'00:00') AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.ConvertTime(Ta.EARLYDEPARTURE)   AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],isnull( convert(char(5),Ta.EXCLUNCHHOURS,108),'00:00') AS [ExcessLunchHour],dbo.ConvertTime(Ta.OT3)    AS [OTDuration], dbo.ConvertTime(Ta.OT3)     AS [OTAmount],convert(char(5),Ta.OT2,108) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS, dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) As TIMELOSS,  OT1 as LUNCHEARLYDEPARTURE1, OT2 as LUNCHLATEARRIVAL1,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent, OT3 as TotalEmp1 , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'')     AS [InTime11] ,Ta.OUT2 AS OutTime11,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, 'Report Date From: " + frDate.ToString("dd-MM-yyyy") + " To: " + toDate.ToString("dd-MM-yyyy") + "'  as temp1,'" + toDate.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3  FROM Tran_Attendance AS Ta ,Mst_Employee AS me,Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  " + dateStrings + "  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/TimeRecordSummaryReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh(); Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "MonthlyLunchReport")
            {
                // Reads BreakDetails rather than Tran_Attendance, and returns the session bounds
                // as fromDate and todate columns for the heading. Each duration subtracts two
                // datetimes and takes characters 12 to 16 of the style 120 text, which are hh:mi:
                // Break1in at 13:00 and Break1out at 13:45 give '00:45'. Only the time part is
                // kept, so a gap of 24 hours or more wraps around. The filter compares style 101
                // text, MM/dd/yyyy, with the bounds as given and slashes kept. t1 to t5 are
                // constant labels for report fields.
                string query = "select Empname,e.empid,e.cardno,e.empname,b.shiftcode,e.Branch_Names as branch_name,e.CompanyNames as companyname,e.Dept_Names as dept_name,e.Desig_Names as desig_name ,convert(char(10),dateoffice,103) as dateoffice, @rptfrdt as fromDate,@rpttodt as todate,CONVERT(char(5),Break1in,108) as Break1in,CONVERT(char(5),Break1out,108) as Break1out,CONVERT(char(5),Break2in,108) as Brach2in,CONVERT(char(5),Break2out,108) as Break1out,SUBSTRING(CONVERT(VARCHAR(20),(Break1out - Break1in),120),12,5)AS dur1, SUBSTRING(CONVERT(VARCHAR(20),(Break2out - Break2in),120),12,5)AS dur2,'t1' as t1,'t2' as t2,'t3' as t3,'t4' as t4,'t5' as t5 from BreakDetails  b , mst_employee e ,temp_empid t where e.empid=b.empid   and t.empid=e.empid and convert(char(10),dateoffice,101) BETWEEN @rptfrdt  AND @rpttodt ORDER BY  dateoffice";
                // The raw session strings feed both the date filter and the fromDate and todate
                // display columns.
                DataTable dt = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), query,
                    new SqlParameter("@rptfrdt", Session["rptfrdt"].ToString()), new SqlParameter("@rpttodt", Session["rpttodt"].ToString()));
                // The layout monthlyNewBreakWiseReport.rdlc reads its rows from a dataset named
                // NewBreakWiseReportDataSet.
                ReportDataSource rds = new ReportDataSource("NewBreakWiseReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "Report/monthlyNewBreakWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "RDAvrage")
            {
                string fromDate;
                string toDate;
                fromDate = Session["rptfrdt"].ToString();
                toDate = Session["rpttodt"].ToString();
                // Both forms of the bounds are kept: the raw strings are returned as temp1 and
                // temp2 for display, and the slash-free ones filter DateOffice in style 112.
                fromDate = fromDate.Replace("/", "");
                toDate = toDate.Replace("/", "");
                // Groups all days in the range by employee. presentvalue adds the present,
                // weekly-off and holiday values. WO averages hours plus overtime per present day:
                // HoursWorked summing to 2400 and OTDuration to 120 over 5 present days gives 2520
                // / 5 = 504 before dbo.convertTime, and NULLIF turns zero present days into NULL
                // instead of a divide-by-zero error. InTime and OutTime come from a single on-time
                // present day chosen by TOP 1 with no ORDER BY. Misspunch counts days that have an
                // IN1 but no OUT2.
                DataTable dt = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  dbo.convertTime(sum(OTDuration)+sum(HoursWorked) )   as Leave1,@rptfrdt as  temp1 ,@rpttodt as temp2,CompanyNames as CompanyNAme,Branch_Names as Branch_Name ,  b.empcode as PayCode,b.Empname as Empname, b.Desig_Names as Dept_name ,sum(ABSENTVALUE) as  absentvalue, sum(presentvalue) as  BSalary,sum(WO_VALUE) as Status , sum(HOLIDAY_VALUE) as OverStay  ,sum(presentvalue)+sum(WO_VALUE) +sum( HOLIDAY_VALUE) as presentvalue,   dbo.convertTime( ( sum(isnull(HoursWorked,0)) + sum(isnull(OTDURATION,0)))/  NULLIF(sum(presentvalue),0)  )  as  WO, dbo.convertTime(sum(OTDuration))   as OTDuration ,  dbo.convertTime(sum(HoursWorked))   as Hours_Worked , dbo.convertTime(sum(otduration))   as OtHrs, ((select top 1  CONVERT(char(10), IN1,108) from tran_attendance where empid=a.empid and PRESENTVALUE=1 and LATEARRIVAL =0 AND convert(char(10),dateoffice,112) between  @fromDate and @toDate)) AS InTime,  ((select top 1  CONVERT(char(10), OUT2,108) from tran_attendance where empid=a.empid and PRESENTVALUE=1 and LATEARRIVAL =0 AND convert(char(10),dateoffice,112) between   @fromDate and @toDate)) AS OutTime,  ISNULL((select count(IN1) from tran_attendance where empid=a.empid   AND OUT2 is null  and LEN(in1)>10  and  convert(char(10),dateoffice,112) between  @fromDate and @toDate),0)  as Misspunch, ISNULL((select count(LEAVEAMOUNT) from tran_attendance where empid=a.empid        and  convert(char(10),dateoffice,112) between  @fromDate and @toDate and   LEAVEAMOUNT>0),0)  as Leave, ISNULL((select count(IN1) from tran_attendance where empid=a.empid and HOLIDAY_VALUE>0   and LEN(in1)>10  and  convert(char(10),dateoffice,112) between  @fromDate and @toDate),0) AS Holiday ,ISNULL((select count(IN1) from tran_attendance where empid=a.empid and WO_VALUE>0   and LEN(in1)>10  and  convert(char(10),dateoffice,112) between  @fromDate and @toDate),0) AS LunchIn   From dbo.tran_attendance a, dbo.Mst_Employee b,dbo.Temp_EmpId c where a.empid=c.empid and  a.empid=b.empid and  convert(char(10),dateoffice,112) between  @fromDate and @toDate   group by a.empid,b.empcode ,b.Empname,b.Desig_Names, CompanyNames  ,Branch_Names  ",
                    new SqlParameter("@rptfrdt", Session["rptfrdt"].ToString()), new SqlParameter("@rpttodt", Session["rpttodt"].ToString()),
                    new SqlParameter("@fromDate", fromDate), new SqlParameter("@toDate", toDate));
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                // The averages go to MonthlyAvrageReport.rdlc through the same dataset name as the
                // daily performance branches.
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyAvrageReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "Monthlymainattendence")
            {
                // The table was built and stored by the page that chose this report; this branch
                // only binds it. A missing table casts to null, and dt.Dispose below then throws
                // NullReferenceException.
                DataTable dt = (DataTable)Session["CartProducts"];

                // ExportDataSet is shared by several of the session-table branches, so each table
                // put in CartProducts must carry the column names its layout expects.
                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnAttendance.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                // After binding, the table is disposed and removed from session, so it does not
                // stay in session or feed a later report.
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "DesignationWisePresentCount")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                // Same one-shot session-table pattern as the branch above, bound to the
                // designation-wise count layout.
                ReportViewer1.LocalReport.ReportPath = "report/DesignationWisePresentCount.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "NAShiftReportV")
            {
                DataTable dt = (DataTable)Session["CartProducts"];
                // NAShiftReportV and NAShiftReport bind the session table under
                // WorkperformNaDataSet; they differ only in layout file.
                ReportDataSource rds = new ReportDataSource("WorkperformNaDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/WorkperformNaPagingV.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "NAShiftReport")
            {
                DataTable dt = (DataTable)Session["CartProducts"];
                ReportDataSource rds = new ReportDataSource("WorkperformNaDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/WorkperformNaPaging.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "Monthly_Attn_register")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                // New_Monthly_PerDataSet is shared by this branch and the three below, which
                // differ only in layout file.
                ReportDataSource rds = new ReportDataSource("New_Monthly_PerDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnAttn_register.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "Monthlymainperformencenew")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("New_Monthly_PerDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnPerformance.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "AttendanceDetailsReport")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("New_Monthly_PerDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/AttendanceDetailsReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "AttendanceDetailswithInOutReport")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("New_Monthly_PerDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/AttendanceDetailsReport_INout.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "ListofLogsReportfortheperiod")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                // The logs layout reads its table under a dataset named mnPerformnceDataSet.
                ReportDataSource rds = new ReportDataSource("mnPerformnceDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/ListofLogsReportfortheperiod.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "Monthly_EMployee_TimeCard")
            {
                // Adds Gender and Nationality to Mst_Employee. Each ALTER has its own try, so an
                // existing Gender column, which makes the first ALTER fail, does not stop the
                // second from being attempted.
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table   Mst_Employee Add  Gender Nvarchar(20) ");
                }
                catch (Exception ex)
                {

                }
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table   Mst_Employee Add  Nationality Nvarchar(255) ");
                }
                catch (Exception ex)
                {

                }

                // Heading text of the form 'From Date : dd-MM-yyyy To Date : dd-MM-yyyy', built
                // from the parsed bounds and written into the query as the temp1 literal.
                string rptDate = "From Date : " + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("dd-MM-yyyy") + " To Date : " + DateTime.Parse(Session["rpttodt"].ToString()).ToString("dd-MM-yyyy");
                // Several aliases carry employee data: BSalary holds the weekday name,
                // ExcessLunchHour the date of birth as dd/MM/yyyy, CompanyAddress the shift start
                // date, Branch_Name the designation and AccessLunch the branch names. temp4 and
                // temp5 read the Gender and Nationality columns added above, so the query depends
                // on those columns existing. temp2 is today's date, and TotalEmp is the row count
                // of Temp_EmpId, repeated on every row. The bounds are yyyyMMdd literals compared
                // with DateOffice in style 112.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT  ta.Remark as temp6, left(Datename(weekday, dateoffice),10) as  BSalary,    me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,dbo.ConvertTime(Ta.OTDuration) as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  convert(char(5), Ta.IN1,108) AS [InTime], convert(char(5), Ta.OUT2,108) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],convert(char(05),Ta.OUT1,108) AS [LunchOut],convert(char(5), Ta.IN2,108) AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture], convert(char(10), DateofBirth,103)       AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,Branch_Names as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,Desig_Names as Branch_Name ,c.CompanyNAme, convert(char(10), me.ShiftStartDate,103) as CompanyAddress, '" + rptDate + "' as temp1,'" + DateTime.Now.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,Gender as temp4,me.Nationality as temp5 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,112) between '" + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("yyyyMMdd") + "'   and   '" + DateTime.Parse(Session["rpttodt"].ToString()).ToString("yyyyMMdd") + "'  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice ");
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/Monthly_EMployee_TimeCard.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "MonthlyDateWiseReport")
            {
                string rptDate = "From Date : " + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("dd-MM-yyyy") + " To Date : " + DateTime.Parse(Session["rpttodt"].ToString()).ToString("dd-MM-yyyy");
                // Same shape as the time-card query, but here temp4 is the designation from
                // Mst_Designation and temp5 the shift end as HH:mm. ShiftStartTime is plain HH:mm,
                // and Branch_Name and CompanyAddress hold the actual branch name and company
                // address.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT  ta.Remark as temp6,     me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,dbo.ConvertTime(Ta.OTDuration) as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,  CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108) AS [ShiftStartTime],  convert(char(5), Ta.IN1,108) AS [InTime], convert(char(5), Ta.OUT2,108) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],convert(char(05),Ta.OUT1,108) AS [LunchOut],convert(char(5), Ta.IN2,108) AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, '" + rptDate + "' as temp1,'" + DateTime.Now.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,dg.desig_name as temp4, CONVERT(VARCHAR(5),Ta.SHIFTENDTIME,108) as temp5 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,112) between '" + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("yyyyMMdd") + "'   and   '" + DateTime.Parse(Session["rpttodt"].ToString()).ToString("yyyyMMdd") + "'  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice ");
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MonthlyDateWiseReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "RdVerticalPerformance1")
            {
                string rptDate = "From Date : " + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("dd-MM-yyyy") + " To Date : " + DateTime.Parse(Session["rpttodt"].ToString()).ToString("dd-MM-yyyy");
                // ShiftStartTime takes the last seven characters of style 100 text, which ends in
                // h:miAM or h:miPM, so 09:00 gives ' 9:00AM' and 17:30 gives ' 5:30PM'. temp4
                // carries the designation and temp5 the card number.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT  ta.Remark as temp6,     me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,dbo.ConvertTime(Ta.OTDuration) as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,ta.HoursWorked as Hours_Worked,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  convert(char(5), Ta.IN1,108) AS [InTime], convert(char(5), Ta.OUT2,108) AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks],BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],convert(char(05),Ta.OUT1,108) AS [LunchOut],convert(char(5), Ta.IN2,108) AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, '" + rptDate + "' as temp1,'" + DateTime.Now.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,dg.desig_name as temp4,me.cardno as temp5 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,112) between '" + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("yyyyMMdd") + "'   and   '" + DateTime.Parse(Session["rpttodt"].ToString()).ToString("yyyyMMdd") + "'  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice ");
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/mnempdatewiseperform.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "RdVerticalPerformance1_withshift")
            {
                string rptDate = "From Date : " + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("dd-MM-yyyy") + " To Date : " + DateTime.Parse(Session["rpttodt"].ToString()).ToString("dd-MM-yyyy");
                // Adds the shift start and end as HH:mm, plus the raw HoursWorked value beside its
                // converted HoursWorks form, for the layout that shows shift columns.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT  Desig_Names as temp6, CONVERT(char(5), SHIFTSTARTTIME,108) as temp3 ,CONVERT(char(5), SHIFTENDTIME,108)  as temp4,   me.EmpCode AS PayCode,me.Empname, dept.Dept_name, ta.presentvalue,dbo.ConvertTime(Ta.OTDuration) as OverTime, ta.absentvalue,ta.leaveValue as Leave,Ta.SHIFTATTENDED AS Shift,Holiday_Value as Holiday, Wo_Value as WO,Right(CONVERT(VARCHAR(20),Ta.SHIFTSTARTTIME,100),7) AS [ShiftStartTime],  convert(char(5), Ta.IN1,108) AS [InTime], convert(char(5), Ta.OUT2,108) AS [OutTime], ta.HoursWorked as HoursWorked, dbo.convertTime(ta.HoursWorked) AS HoursWorks, BSalary,Ta.STATUS AS Status,  dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival],Ta.LATEARRIVAL as [Clatearrival], dbo.convertTime(Ta.OTDURATION) AS [OTDuration1],ta.otduration as [cotduration],convert(char(05),Ta.OUT1,108) AS [LunchOut],convert(char(5), Ta.IN2,108) AS [LunchIn],dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival],Ta.EARLYARRIVAL  as [earlyarrival1],dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], ta.earlydeparture as [cearlydeparture],dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLunchHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], Ta.OTAMOUNT AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], ta.dateoffice as PerformanceDate, Ta.LEAVECODE as Leave1 , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,dbo.convertTime(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME)) as BreakTime,dbo.convertTime((datediff(mi,out1,in2))-(datediff(mi,LUNCHSTARTTIME,LUNCHENDTIME))) as timeloss, Ta.LUNCHEARLYDEPARTURE, Ta.LUNCHLATEARRIVAL,ta.LEAVEVALUE as Cleave,ta.ABSENTVALUE as CAbsent,ta.presentvalue as Cpresent,(select count(*) from  Temp_EmpId) as TotalEmp , Day(dateoffice) as Days,isnull(Right(CONVERT(VARCHAR(5),Ta.IN1,108),7),'') AS [InTime1] ,Ta.OUT2 AS OutTime1,Branch_Name ,c.CompanyNAme,c.address as CompanyAddress, '" + rptDate + "' as temp1,'" + DateTime.Now.ToString("dd-MM-yyyy") + "' as temp2,left(DATENAME(dw,dateoffice),3)  as temp3,dg.desig_name as temp4,me.cardno as temp5 FROM dbo.Tran_Attendance AS Ta , dbo.Mst_Employee AS me, dbo.Mst_Department DEPT,Temp_EmpId as e, Mst_Branch as  b,Mst_Company as c,mst_designation dg WHERE me.empid =ta.empid and  me.empid =e.empid and me.deptid =dept.deptid and  convert(varchar,ta.dateoffice,112) between '" + DateTime.Parse(Session["rptfrdt"].ToString()).ToString("yyyyMMdd") + "'   and   '" + DateTime.Parse(Session["rpttodt"].ToString()).ToString("yyyyMMdd") + "'  And  me.Branchid=b.branchID And me.CompanyId=c.CompanyID  and me.desigid=dg.desigid order By me.empid,ta.dateoffice ");
                // Clearing first leaves only this query's source on the local report.
                ReportViewer1.LocalReport.DataSources.Clear();
                ReportDataSource rds = new ReportDataSource("MonthlyPerformanceReportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/mnempdatewiseperformwithshift.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "Monthlymainovertimesummary")
            {
                // Same one-shot session-table pattern, bound to the overtime summary layout.
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnOTReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "monthlymainpresentreport")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnPresent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                // Here the table is disposed before ReportName is cleared; the order makes no
                // difference to what is bound.
                dt.Dispose();

                Session["CartProducts"] = null;
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "monthlymainabsentreport")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnAbsent.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "Monthlymainearlydeparture")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnEarlyDeptReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "monthlymainlatearrival")
            {
                // This branch binds the session table but neither disposes it nor removes it from
                // session, so Session["CartProducts"] still holds it afterwards.
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                ReportViewer1.LocalReport.ReportPath = "report/MnLateReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "MonthlyMissPunch")
            {
                DataTable dt = (DataTable)Session["CartProducts"];

                ReportDataSource rds = new ReportDataSource("ExportDataSet", dt);
                // The missed-punch layout takes the session table under ExportDataSet, like the
                // other monthly summaries.
                ReportViewer1.LocalReport.ReportPath = "Report/NewMonthyMissPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
                dt.Dispose();

                Session["CartProducts"] = null;
            }
            else if (Session["ReportName"] == "MonthlyManualPunch")
            {
                // Overwrites the session bounds with their slash-free forms, so the change
                // persists: anything that reads rptfrdt later in this session gets the stripped
                // text. Running this again leaves it as it is, since no slashes remain.
                Session["rptfrdt"] = Session["rptfrdt"].ToString().Replace("/", "");
                Session["rpttodt"] = Session["rpttodt"].ToString().Replace("/", "");
                // Lists raw machine punches flagged isManual = 'y' for employees in Temp_EmpId,
                // matched to employees by card number, with the punch date as dd/MM/yyyy. Field
                // names are reused: P_Day holds the department and isManual the designation. The
                // bounds are compared with the punch date as yyyyMMdd text, and rows come in
                // punch-time order.
                DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select ta.Tran_MachineRawPunchId, b.EmpName, b.CardNo, convert(Nvarchar, ta.punchdatetime, 103) as [PunchDate], b.Dept_Names as P_Day, b.EmpCode as Paycode, ta.MachineNo, b.Desig_Names as  isManual From Tran_MachineRawPunch ta, Mst_Employee b where ta.isManual = 'y' and b.cardno = ta.cardno  and b.empid in (select empid from Temp_EmpId)  and convert(Nvarchar, ta.punchdatetime,112)  between convert(Nvarchar, @rptfrdt,112) and convert(Nvarchar, @rpttodt, 112) Order By  ta.punchdatetime",
                    new SqlParameter("@rptfrdt", Session["rptfrdt"].ToString()), new SqlParameter("@rpttodt", Session["rpttodt"].ToString()));


                // The manual-punch layout reads its rows from a dataset named
                // MonthlyManualPunchDs.
                ReportDataSource rds = new ReportDataSource("MonthlyManualPunchDs", reportTable);
                ReportViewer1.LocalReport.ReportPath = "Report/MonthlyManualPunchReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
            else if (Session["ReportName"] == "MonthlyMachinePunch")
            {
                DateTime fdate = DateTime.Parse(Session["rptfrdt"].ToString());
                DateTime tdate = DateTime.Parse(Session["rpttodt"].ToString());
                // OTAmount and timeloss both carry the end bound as dd-MM-yyyy text. Manual joins
                // the four manual flags with commas; under SQL Server's default null handling, a
                // NULL in any of them makes the whole value NULL. temp1 is the stored allpunchs
                // column, and temp2 onward are single punches as HH:mm. Company and branch names
                // come from correlated subqueries on the employee's ids, and rows are ordered by
                // date, then employee code.
                DataTable reportTable = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "SELECT   left(Datename(weekday, dateoffice),3)  as Remark,  me.EmpCode AS PayCode, me.CardNo, me.EmpName AS [EmployeeName],Ta.SHIFTATTENDED AS Shift,Right(CONVERT(VARCHAR(5),Ta.SHIFTSTARTTIME,108),7)  AS [ShiftStartTime], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime], Ta.OUT1 AS [LunchOut], Ta.IN2 AS [LunchIn],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime], dbo.convertTime(Ta.HOURSWORKED) AS [HoursWorks], Ta.STATUS AS Status, dbo.convertTime(Ta.EARLYARRIVAL) AS [EarlyArrival], dbo.convertTime(Ta.LATEARRIVAL) AS [LateArrival], dbo.convertTime(Ta.EARLYDEPARTURE) AS [EarlyDeparture], dbo.convertTime(Ta.EXCLUNCHHOURS) AS [ExcessLuncHour],dbo.convertTime(Ta.OTDURATION) AS [OTDuration], '" + tdate.ToString("dd-MM-yyyy") + "' AS [OTAmount], dbo.convertTime(Ta.OSDURATION) AS [OverStay], Ta.IN1MANNUAL + ',' + Ta.IN2MANNUAL + ',' + Ta.OUT1MANNUAL + ',' + Ta.OUT2MANNUAL AS Manual, dbo.Mst_Department.Dept_Name  as Department, convert(varchar,ta.dateoffice,101) as PerformanceDate, Ta.LEAVECODE as Leave , Ta.TOTALLOSSHRS,dbo.convertTime(datediff(mi,out1,in2)) as AccessLunch,(Select  CompanyName from  Dbo.Mst_Company Where CompanyId=me.CompanyId) as CompanyName,'" + tdate.ToString("dd-MM-yyyy") + "' as timeloss, (Select  Branch_Name  from  Dbo.Mst_Branch Where BranchId=me.BranchId) as Branch_Name, Ta.LUNCHLATEARRIVAL,ta.earlyarrival,ta.earlydeparture,ta.latearrival,ta.ShiftEndTime [ShiftEndTime],ta.LEAVEVALUE,ta.PRESENTVALUE,ta.ABSENTVALUE,ta.HOLIDAY_VALUE,ta.WO_VALUE,Ta.OTDURATION,ta.HOURSWORKED,des.Desig_name,allpunchs    as temp1,Right(CONVERT(VARCHAR(5),Ta.punch2,108),7)    as temp2,Right(CONVERT(VARCHAR(5),Ta.punch3,108),7)    as temp3,Right(CONVERT(VARCHAR(5),Ta.punch4,108),7)    as temp4,Right(CONVERT(VARCHAR(5),Ta.Punch5,108),7) as punch5,Right(CONVERT(VARCHAR(5),Ta.Punch6,108),7) as punch6,Right(CONVERT(VARCHAR(5),Ta.Punch7,108),7) as punch7,Right(CONVERT(VARCHAR(5),Ta.Punch8,108),7) as punch8,Right(CONVERT(VARCHAR(5),Ta.Punch9,108),7) as punch9,Right(CONVERT(VARCHAR(5),Ta.Punch10,108),7) as punch10,Right(CONVERT(VARCHAR(5),Ta.Punch11,108),7) as punch11,Right(CONVERT(VARCHAR(5),Ta.Punch12,108),7) as punch12,Right(CONVERT(VARCHAR(5),Ta.Punch13,108),7) as punch13,Right(CONVERT(VARCHAR(5),Ta.Punch14,108),7) as punch14,Right(CONVERT(VARCHAR(5),Ta.Punch15,108),7) as punch15,Right(CONVERT(VARCHAR(5),Ta.Punch16,108),7) as punch16,Right(CONVERT(VARCHAR(5),Ta.Punch17,108),7) as punch17,Right(CONVERT(VARCHAR(5),Ta.Punch18,108),7) as punch18 FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department,dbo.Mst_Designation des,dbo.Temp_EmpId e where  me.EmpId = Ta.EmpId  and me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = e.EmpId and des.desigid=me.desigid and convert(varchar, ta.dateoffice,112)   between    convert(varchar,'" + fdate.ToString("yyyyMMdd") + "',112)    and   convert(varchar,'" + tdate.ToString("yyyyMMdd") + "',112)  order by  dateoffice,me.EmpCode");

                // Binds under AllinOutDataSet2 like the punch branches above, but with this
                // query's wider column set.
                ReportDataSource rds = new ReportDataSource("AllinOutDataSet2", reportTable);
                ReportViewer1.LocalReport.ReportPath = "Report/AllInoutReportNewMonthly1.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";

            }
            else if (Session["ReportName"] == "Tempraturereport")
            {
                // Converts each reading to Fahrenheit after removing a 'C': '36.5C' becomes 36.5,
                // then 36.5 × 9 / 5 + 32 = 97.7. Temperature rows are left-joined, but the length
                // and date filters sit in the ON clause of the inner branch join, so punches
                // without a reading of at least two characters drop out. A reading that is still
                // not numeric once the 'C' is removed makes the CAST fail the whole query. Newest
                // punches come first, and ImageData is passed through to the layout.
                DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select    a.Machineno as Manual, b.CardNo as CardNo,EmpName as EmployeeName, b.CompanyNames as timeloss ,bs.branch_Name as TOTALLOSSHRS, EmpCode as paycode, Dept_Names as Shift, Desig_names as Leave, convert(char(10), PunchDatetime, 103) as Remark, convert(char(8), PunchDatetime, 108) as latearrival1, temp as InTime,(cast(REPLACE(temp, 'C', '') as float) * 9) / 5 + 32 as OutTime, Tran_MachineRawPunchid, ImageData as Out_imageData  from Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo = b.CardNo left join Temprature_data c on a.Tran_MachineRawPunchid = c.Tran_MachineRawPunch  inner join Mst_Branch bs on b.Branchid = bs.branchid and  len(temp) > 1 and convert(char(10), a.punchdatetime, 112) between @rptfrdt    and @rpttodt        order by  PunchDatetime desc",
                    new SqlParameter("@rptfrdt", Convert.ToString(Session["rptfrdt"])), new SqlParameter("@rpttodt", Convert.ToString(Session["rpttodt"])));



                // The temperature layout reads its rows under DailyAttendnace_PhotoReportDataSet.
                ReportDataSource rds = new ReportDataSource("DailyAttendnace_PhotoReportDataSet", reportTable);
                ReportViewer1.LocalReport.ReportPath = "Report/TempratureReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";

            }
            else if (Session["ReportName"] == "RdMonthlyLeaveDetails")
            {
                // Returns approved leave applications whose start or end date falls inside the
                // bounds; a leave that begins before the range and ends after it matches neither
                // test and is left out. LeaveDays counts both end days, so a leave that starts and
                // ends on the same day counts as 1. DISTINCT removes rows repeated by the joins.
                string query = "select Distinct  empcode,empname,convert(Nchar(10),dateofjoin,103) as dtjoin,dept_name,desig_name, convert(Nchar(10),fromdate,103) fromdate,convert(Nchar(10),todate,103) todate,d.ltypecode as leavename,datediff(d,fromdate,todate)+1 as LeaveDays,reason from mst_employee a,mst_department b,mst_designation c,mst_LeaveType d,Temp_EmpId e,mst_leaveapplication f where a.deptid=b.deptid and a.desigid=c.desigid and a.empid=e.empid and a.empid=f.empid  and f.leaveid=d.leavetypeid and approvedstatus='Approved'  and ( fromdate between @rptfrdt and @rpttodt or todate between @rptfrdt and @rpttodt) ";
                DataTable reportTable = ExecuteParameterizedDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query,
                    new SqlParameter("@rptfrdt", Session["rptfrdt"].ToString()), new SqlParameter("@rpttodt", Session["rpttodt"].ToString()));




                DataSet ds = new DataSet();
                ds.Tables.Add(reportTable);
                // The leave layout reads its rows from a dataset named
                // Select_LeaveDetailReportDataSet.
                ReportDataSource rds = new ReportDataSource("Select_LeaveDetailReportDataSet", reportTable);
                ReportViewer1.LocalReport.ReportPath = "Report/Monthly_LeaveDetailReport.rdlc";
                ReportViewer1.LocalReport.DataSources.Add(rds);
                ReportViewer1.LocalReport.Refresh();
                Session["ReportName"] = "";
            }
        }
    }

    /// <summary>
    /// Leaves the report and goes to welcome.aspx.
    /// </summary>
    protected void cmdcancel_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Returns to the URL stored in Session["pagename"]; if that key is missing, ToString throws
    /// NullReferenceException.
    /// </summary>
    protected void cmdsave_Click(object sender, System.EventArgs e)
    {
        Response.Redirect(Session["pagename"].ToString());
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Mails each employee in Temp_EmpId a PDF rendered from the payslip layout, only when the
    /// Session["checkmail"] test passes. It first redefines a stored procedure that selects one
    /// employee's pay details for one month and year. Then, for each employee with a non-blank
    /// EmailAddress, it binds a source, renders the PDF, sends it and deletes the file. The
    /// viewer's data sources are cleared after each employee, so the next one starts empty.
    /// </summary>
    private void sendmail()
    {
        if (Session["checkmail"] == "yes")
        {
            try
            {
                // ALTER PROCEDURE replaces the body of an existing procedure and fails if the
                // procedure does not exist; the empty catch below lets the mailing go on either
                // way. The procedure joins employee, paid salary, designation, department, salary,
                // company and Temp_EmpId rows for a single @empid in one @MonthNo and @YearNo.
                string query = @"alter    PROCEDURE [dbo].[Select_Tran_PaidSalaryDetailPrint1sendmail]        
         
          @MonthNo int,            
          @YearNo int,  
          @empid int            
            
 AS            
            
  SET NOCOUNT ON            
  BEGIN             
            
   SELECT a.empid,a.empname,fathername,empcode,desig_name,dept_name,e.pfno,e.esino,f.companyname,            
   [MonthNo],[YearNo],[MonthDay],[Present],[Absent],[WeeklyOff],[Holidays],[PaidLeave],[PayDays],[Addtion1_Rate]         
,[Addition2_Rate] ,[Addition3_Rate] ,[Addition4_Rate],[Addition5_Rate] ,[Addition6_Rate],[Addition7_Rate],        
[Addition8_Rate],[Addition9_Rate],[Addition10_Rate] ,       
  Addition1_paid as [Addition1_Paid] ,[Addition2_Paid] ,[Addition3_Paid] ,[Addition4_Paid] , Addition5_Paid ,Addition6_Paid ,Addition7_Paid ,        
Addition8_Paid ,Addition9_Paid ,Addition10_Paid ,[PF_Ded],[EPF_Ded],[ESI_Ded], [PPF_Ded],        
[Ded1_Rate] ,[Ded2_Rate] ,[Ded3_Rate] ,[Ded4_Rate],[Ded5_Rate],[Ded1_Ded] ,[Ded2_Ded] ,[Ded3_Ded] ,[Ded4_Ded],[Ded5_Ded] ,        
b.FDed1,b.FDed2,b.FDed3,b.FDed4,b.FDed5        
,[OTHours],b.[OTRate],[OTAmount],[Tota_Earning],[Total_Ded],[NetPay] , AmtInWord ,          
f.Addition1,f.Addition2,f.Addition3,f.Addition4,f.Addition5,f.Addition6,f.Addition7,f.Addition8,f.Addition9,f.Addition10,        
f.Ded1,f.Ded2,f.Ded3, f.Ded4,f.Ded5 ,F.FDed1,F.FDed2,F.FDed3,F.FDed4,F.FDed5,TdsAmountVal,TdsRate,b.TdsAmt,        
        
'e'as c1 ,'e' as c2,'s' as c3,'s' as c4,'e' as c5,'c' as c6,'c' as c7  ,'c' as c8,'c' as c9, 'c' as c10, b.Loanname as c11,        
'c' as c12, 'c' as c13  ,convert(Nchar(10),getdate(),103) as c14        
   FROM dbo.Mst_Employee a,dbo.Tran_PaidSalaryDetail b,dbo.Mst_Designation c,dbo.Mst_Department d,dbo.Mst_SalaryDetail e ,dbo.Mst_company f ,dbo.temp_empid  te         
   WHERE   a.desigid=c.desigid and a.deptid=d.deptid  and a.empid=b.empid and a.empid=e.empid and a.companyid=f.companyid  and a.empid=  te.empid        
   and [MonthNo] = @MonthNo And [YearNo] = @YearNo and a.EmpId=@empid and e.empid=@empid and b.empid=@empid and te.empid=@empid order by a.empcode            
            
  END            
   
    ";

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);

            }
            catch
            {


            }


            // Reads each listed employee together with the address to mail; an id without a
            // Mst_Employee row is dropped by the inner join.
            DataTable dtselEmp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select e.*,EmailAddress from Temp_EmpId e inner join Mst_Employee b on  e.empid=b.empid");
            if (dtselEmp.Rows.Count > 0)
            {
                // Each pass reuses the one ReportViewer1 and the same PDF file name, so the steps
                // have to run in order: bind, render, send, delete, clear.
                for (int k = 0; k < dtselEmp.Rows.Count; k++)
                {


                    DataTable payslipRows = null;



                    ReportDataSource rds = new ReportDataSource("MonthlySalaryStatementsDataSet", payslipRows);
                    ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
                    ReportViewer1.LocalReport.DataSources.Add(rds);

              

                    try
                    {
                        // A blank or whitespace-only address skips sending for this employee, but
                        // the cleanup below still runs.
                        if (dtselEmp.Rows[k]["EmailAddress"].ToString().Trim() != "")
                        {
                            // The using block disposes the message, and with it the attachment's
                            // open file stream, which lets the delete that follows remove
                            // Payslip.pdf.
                            using (System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage("payroll@mailer.example", dtselEmp.Rows[k]["EmailAddress"].ToString().Trim()))
                            {
                                mm.Subject = "Pay slip";
                                mm.Body = "Please find the attachments";
                                // ExportReportToPDF renders whatever LocalReport holds into
                                // Payslip.pdf under ~/Photo/ and returns that full path, which the
                                // Attachment then opens.
                                mm.Attachments.Add(new System.Net.Mail.Attachment(ExportReportToPDF(Server.MapPath("~/Files/"), "Payslip.pdf")));
                                mm.IsBodyHtml = true;
                                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                                smtp.Host = "smtp.gmail.com";
                                System.Net.NetworkCredential NetworkCred = new System.Net.NetworkCredential();
                                NetworkCred.UserName = "payroll@mailer.example";
                                NetworkCred.Password = "<SMTP_PASSWORD>";
                                // UseDefaultCredentials has to be set before Credentials: setting
                                // it to true replaces Credentials with the process's default
                                // credentials, and the next line then puts NetworkCred back. In
                                // the reverse order the named account would be lost.
                                smtp.UseDefaultCredentials = true;
                                smtp.Credentials = NetworkCred;
                                // Port 587 with EnableSsl makes SmtpClient upgrade the connection
                                // with STARTTLS before sending.
                                smtp.Port = 587;
                                smtp.EnableSsl = true;
                                smtp.Send(mm);
                            }
                        }

                    }
                    catch
                    {
                        // After any failure in rendering or sending, the PDF is deleted if it
                        // exists and the viewer is reset, so the next employee starts from an
                        // empty report.
                        if (System.IO.File.Exists(Path.Combine(Server.MapPath("photo"), "Payslip.pdf")))
                        {
                            System.IO.File.Delete(Path.Combine(Server.MapPath("photo"), "Payslip.pdf"));
                        }
                        ReportViewer1.LocalReport.DataSources.Clear();
                        ReportViewer1.LocalReport.Refresh();


                    }
                    // Deletes the rendered file after a successful send; if the delete fails, only
                    // the viewer is reset.
                    try
                    {
                        // MapPath("photo") resolves against the folder of the current request,
                        // which is the ~/Photo/ folder ExportReportToPDF writes to when this page
                        // sits in the application root.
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

                    // Clearing after every employee keeps the Add at the top of the next pass from
                    // putting a second source with the same name on the report.
                    ReportViewer1.LocalReport.DataSources.Clear();
                    ReportViewer1.LocalReport.Refresh();

                }


            }
        }


    }

    /// <summary>
    /// Renders whatever ReportViewer1.LocalReport holds as PDF, writes the bytes to ~/Photo/ under
    /// reportName and returns the full path. A report path and its data sources have to be set
    /// first; Render throws if the report cannot be processed.
    /// </summary>
    private string ExportReportToPDF(string path, string reportName)
    {
        Microsoft.Reporting.WebForms.Warning[] warnings;
        string[] streamIds;
        string mimeType, encoding, filenameExtension;
        // A null device-info string renders with the PDF renderer's default settings.
        byte[] bytes = ReportViewer1.LocalReport.Render("PDF", null, out mimeType, out encoding, out filenameExtension, out streamIds, out warnings);
        string filename = Server.MapPath("~/Photo/") + reportName;


        // FileMode.Create truncates an existing file, so each call overwrites the previous file of
        // the same name.
        using (FileStream fs = new FileStream(filename, FileMode.Create))
        {
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }
        return filename;


    }

    /// <summary>
    /// Runs one query with the given parameters and returns all its rows in a new DataTable. The
    /// connection, command and adapter are disposed on exit, so nothing stays open after the call.
    /// An empty result gives a table with columns but no rows, and SQL or connection errors
    /// propagate to the caller.
    /// </summary>
    private static DataTable ExecuteParameterizedDataTable(string connectionString, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection con = new SqlConnection(connectionString))
        using (SqlCommand cmd = new SqlCommand(query, con))
        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
        {
            // Allows 180 seconds per query instead of SqlCommand's default of 30.
            cmd.CommandTimeout = 180;
            // A SqlParameter built from a string is sent as nvarchar, so the dates arrive as text
            // and the queries compare them as text. A parameter can belong to only one command,
            // which is why callers build new ones on each call.
            cmd.Parameters.AddRange(parameters);
            DataTable table = new DataTable();
            // Fill opens the closed connection itself and closes it again when done, so no
            // explicit Open is needed.
            adapter.Fill(table);
            return table;
        }
    }
}
