/*
 * Runs the manual attendance process for a chosen date range and set of employees, and also holds
 * methods that fill Aspose Excel templates with attendance and break data. On first load the page
 * checks for right 33, sets label text from a language file, and fills linked company, branch,
 * department, designation and employee check-box lists. The SQL for these lists is built from
 * session permission lists. Selection events rebuild the lower lists through fillBranch,
 * Filldepartment, fillemployee and fillemployeeDesig, which pass SQL fragments to each other
 * through the qry1 to qry4 fields. The process buttons recalculate each chosen employee through
 * Process_Data, then apply LateArrival and OtinDays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Aspose.Excel;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using TelreVo;
using Newtonsoft.Json;

public partial class ManualProcess : System.Web.UI.Page
{
    /// <summary>
    /// Running total of the second break duration in ExportExcelTeaBreak. It is written to the
    /// total column and reset to zero after each employee. Because the field is static, one value
    /// is shared by every instance of the page in the application domain, not kept per request.
    /// </summary>
    public static TimeSpan totaltime;
    /// <summary>
    /// Running total of the first break duration, added to by the lunch and tea exports. Like
    /// totaltime it is static, so it is shared process-wide; Page_Load resets it on first load.
    /// </summary>
    public static TimeSpan totaltime1;
    /// <summary>
    /// SQL fragment for the company filter. fillemployee and fillemployeeDesig set it to an "And
    /// companyid in(...)" clause, and Page_Load sets it without the leading And. fillBranch
    /// overwrites it with a bare "CompanyID in(...)" condition and Filldepartment overwrites it
    /// too, so it is only valid directly after the method that last built it.
    /// </summary>
    public string qry1;
    /// <summary>
    /// SQL fragment for the branch filter, built from the selected items of Chkshiftlist (which
    /// holds branches) and starting with "and".
    /// </summary>
    public string qry2;
    /// <summary>
    /// SQL fragment for the department filter, built from chkdepartmentlist and starting with
    /// "and".
    /// </summary>
    public string qry3;
    /// <summary>
    /// Designation filter built by fillemployeeDesig from ChkDesignationList. Page_Load instead
    /// sets it to the always-true "empid=empid" when no other filter applies. Other methods set it
    /// to empty so that it adds nothing to the employee query.
    /// </summary>
    public string qry4 = "";

    #region "Shift"



    /// <summary>
    /// Redirects to welcome.aspx unless the user's comma-separated permission list contains right
    /// 33. The list is scanned one character at a time. A number is tested only when a comma
    /// follows it, so "21,33," grants the right but "21,33" does not, because the trailing token is
    /// never compared.
    /// </summary>
    private void CheckRights()
    {

        string permissions = "";
        bool hasRight = false;

        // With no user id in session the method returns without redirecting; Page_Load then sends
        // the visitor to Default.aspx.
        if (Session["uid"] == null)
        {
            return;
        }

        try
        {

            // Users with id "emp" get a fixed list instead of a database lookup. That list does
            // not contain 33, so such a user always reaches the redirect.
            if (Session["uid"].ToString() != "emp")
            {
                // Reads the "per" column of the first matching Mst_user row. If no row matches,
                // Rows[0] throws, and the catch below treats this as no right.
                permissions = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
               "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim()).Rows[0]["per"].ToString();
            }
            else
            {

                permissions = "21,42,43,52,27";
            }


            string token = "";
            // The right this page requires; compare any change with the numbers stored in
            // Mst_user.per.
            int requiredRight = 33;


            foreach (char c in permissions)
            {
                if (c.ToString() == ",")
                {
                    int right;
                    // TryParse skips non-numeric tokens, so a stray empty token between two commas
                    // is ignored rather than throwing.
                    if (int.TryParse(token, out right) && requiredRight == right)
                    {
                        hasRight = true;
                    }
                    token = "";
                }
                else
                {
                    // Trimming each character drops spaces, so "21, 33," still yields the tokens
                    // 21 and 33.
                    token = token + c.ToString().Trim();
                }
            }
        }
        catch (Exception ce)
        {
            // Any failure while reading or parsing permissions denies access.
            hasRight = false;
        }

        if (!hasRight)
        {

            // Response.Redirect(string) ends the current response, so nothing after CheckRights
            // runs for a user without the right.
            Response.Redirect("welcome.aspx");


        }


    }

    /// <summary>
    /// Marks every item of a list as selected when its matching "all" control is checked.
    /// AllDesignation selects the department list and RadioButton1 selects the designation list, so
    /// the pairing follows the lists used here, not the control names.
    /// </summary>
    private void checkall()
    {
        if (SelectAllCommany.Checked)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }

        if (Allshift.Checked)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }

        if (AllDesignation.Checked)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }
        }

        if (RadioButton1.Checked)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }

        if (optAllemployee.Checked)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off caching so the browser reloads fresh list contents and dates on every visit.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        this.Title = "Transaction->Attendance Process";


        try
        {

            // Reading the value only tests that it exists. A missing session entry makes ToString
            // throw, and the catch seeds today's server date in yyyy-MM-dd form for the date boxes
            // below.
            HttpContext.Current.Session["ClientDate1"].ToString();

        }
        catch (Exception ex)
        {

            HttpContext.Current.Session["ClientDate1"] = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (!IsPostBack)
        {


            // Chooses a full-width layout class when Database.menutype is "H" and a fixed-width
            // container otherwise.
            if (Database.menutype == "H")
            {
                manualprocess.Attributes.Add("class", "container-fluid");

            }
            else
            {
                manualprocess.Attributes.Add("class", "container");
            }

            if ((Session["language"] != null))
            {
                String m_stLanguage;
                m_stLanguage = Session["language"].ToString().Trim();
                // The language file is App_Data/<language>.xml loaded into a DataSet. Its
                // ManualProcess table's first row holds one column per label, keyed by the control
                // names used below.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + m_stLanguage + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // If the file parses to no tables, the labels keep their markup text.
                if (ds.Tables.Count != 0)
                {


                    lblManualProcess.Text = ds.Tables["ManualProcess"].Rows[0]["lblManualProcess"].ToString();

                    lblFromDate.Text = ds.Tables["ManualProcess"].Rows[0]["lblFromDate"].ToString();

                    lblToDate.Text = ds.Tables["ManualProcess"].Rows[0]["lblToDate"].ToString();



                    lblSelectionBy.Text = ds.Tables["ManualProcess"].Rows[0]["lblSelectionBy"].ToString();

                    lblCompanySelectAllDeSelectAll.Text = ds.Tables["ManualProcess"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();

                    lblbranchSelectAllDeSelectAll.Text = ds.Tables["ManualProcess"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();

                    lblDepartmentSelectAllDeSelectAll.Text = ds.Tables["ManualProcess"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();

                    lblDesignationSelectAlDeSelectAll.Text = ds.Tables["ManualProcess"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();

                    lblEmployeeSelectAllDeSelectAll.Text = ds.Tables["ManualProcess"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();

                    lblAllCompany.Text = ds.Tables["ManualProcess"].Rows[0]["lblAllCompany"].ToString();

                    lblFewCompany.Text = ds.Tables["ManualProcess"].Rows[0]["lblFewCompany"].ToString();

                    lblAllBranch.Text = ds.Tables["ManualProcess"].Rows[0]["lblAllBranch"].ToString();

                    lblFewBranch.Text = ds.Tables["ManualProcess"].Rows[0]["lblFewBranch"].ToString();

                    lblAllDepartment.Text = ds.Tables["ManualProcess"].Rows[0]["lblAllDepartment"].ToString();

                    lblFewDepartment.Text = ds.Tables["ManualProcess"].Rows[0]["lblFewDepartment"].ToString();

                    lblAllDesignation.Text = ds.Tables["ManualProcess"].Rows[0]["lblAllDesignation"].ToString();

                    lblFewDesignation.Text = ds.Tables["ManualProcess"].Rows[0]["lblFewDesignation"].ToString();

                    lblAllemployee.Text = ds.Tables["ManualProcess"].Rows[0]["lblAllemployee"].ToString();

                    lblFewEmployee.Text = ds.Tables["ManualProcess"].Rows[0]["lblFewEmployee"].ToString();


                    cmdShowReport.Text = ds.Tables["ManualProcess"].Rows[0]["cmdShowReport"].ToString();
                    btnClose.Text = ds.Tables["ManualProcess"].Rows[0]["cmdclose"].ToString();





                }
            }
            if (Session["language"] == "Persian")
            {
                txttodate.Visible = false;
                txtdate.Visible = false;
                Panel1.Visible = true;
                Panel6.Visible = true;

            }
            // Starts both static break totals from zero for this page's exports.
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            License lic = new License();
            lic.SetLicense((Stream)null);
            try
            {
                // Both date boxes show dd/MM/yyyy. Every other method takes the year, month and
                // day out of them by position (characters 6 to 9, 3 to 4 and 0 to 1), so this
                // display format has to stay fixed.
                txttodate.Text = txtdate.Text = DateTime.Parse(Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy");
                txtdate.Text = txtdate.Text = DateTime.Parse(Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy");
            }
            catch (Exception ex)
            {
                // Falls back to the server date when ClientDate1 cannot be parsed.
                txttodate.Text = txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                txtdate.Text = txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");


            }


            // The rights check runs before any list is loaded, so a refused user never triggers
            // the list queries.
            CheckRights();

            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {


                //----------------------------------------------------------------
                // Company Load
                //----------------------------------------------------------------
                string companyIds = "";



                // Company_per is a comma-separated id list placed straight into the IN clause.
                // When it is empty the company list is not bound at all.
                if (Session["Company_per"].ToString().Length > 0)
                {
                    companyIds = Session["Company_per"].ToString();
                    DataTable dtComp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                     "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                    chkcompanylist.DataSource = dtComp;
                    // Column 0 becomes the item value and column 1 the item text, so the selected
                    // column order must not change.
                    chkcompanylist.DataTextField = dtComp.Columns[1].ToString();
                    chkcompanylist.DataValueField = dtComp.Columns[0].ToString();
                    chkcompanylist.DataBind();


                }



                //------------------------------------------------------------
                // Branch/Location Load
                //-------------------------------------------------------------
                string branchIds = "";
                // A missing or empty Branch_per becomes "0" (and is stored back in session), so
                // the IN lists built from it below are never empty.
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

                // Chkshiftlist holds branches, sorted by name, limited to the permitted branch
                // ids.
                string branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchIds + ") Order By  Branch_Name ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), branchQuery);
                Chkshiftlist.DataSource = dt;
                Chkshiftlist.DataTextField = dt.Columns[1].ToString();
                Chkshiftlist.DataValueField = dt.Columns[0].ToString();
                Chkshiftlist.DataBind();


                //-------------------------------------
                // Department
                //-------------------------------------

                DataTable dtdept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                    "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchIds + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
                // Departments are limited to those that have employees in the permitted branches
                // and that appear in the session Department_per list.
                chkdepartmentlist.DataSource = dtdept;
                chkdepartmentlist.DataTextField = dtdept.Columns[1].ToString();
                chkdepartmentlist.DataValueField = dtdept.Columns[0].ToString();
                chkdepartmentlist.DataBind();

                //------------------------------------
                // Designation
                //-------------------------------------
                DataTable dtdesig = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                    "Select Distinct * from dbo.mst_designation  order by Desig_name");
                // Designations are loaded without any permission filter.
                ChkDesignationList.DataSource = dtdesig;
                ChkDesignationList.DataTextField = dtdesig.Columns[1].ToString();
                ChkDesignationList.DataValueField = dtdesig.Columns[0].ToString();
                ChkDesignationList.DataBind();


                //-------------------------------
                // Employee List
                //--------------------------------

                qry1 = "";
                qry2 = "";
                qry3 = "";

                // The employee list can be edited only in "few employees" mode; in "all" mode the
                // process button reads every item anyway.
                if (optFewEmployee.Checked)
                {
                    chkemployeelist.Enabled = true;
                }


                if (optAllemployee.Checked)
                {
                    chkemployeelist.Enabled = false;
                }




                // Each filter is built the same way: selected values are joined with trailing
                // commas, the last comma is removed and the list is closed. For example, companies
                // 1 and 2 give "companyid in(1,2," and then "companyid in(1,2)".
                if (FewCompany.Checked)
                {
                    qry1 = "companyid in(";
                    foreach (ListItem li in chkcompanylist.Items)
                    {
                        if (li.Selected)
                        {
                            qry1 = qry1 + li.Value + ",";
                        }
                    }
                    qry1 = qry1.Remove(qry1.Length - 1);
                    qry1 = qry1 + ")";

                }
                else
                {
                    qry1 = "";
                }



                // Allshift1 switches on the branch filter built from the branch list's selected
                // items.
                if (Allshift1.Checked)
                {
                    qry2 = "and BranchID in(";
                    foreach (ListItem li in Chkshiftlist.Items)
                    {
                        if (li.Selected)
                        {
                            qry2 = qry2 + li.Value + ",";
                        }
                    }
                    qry2 = qry2.Remove(qry2.Length - 1);
                    qry2 = qry2 + ")";

                }

                else
                {
                    qry2 = "";
                }





                // optfewDesignation controls the department filter, which reads chkdepartmentlist.
                if (optfewDesignation.Checked)
                {
                    qry3 = "and deptid in(";
                    foreach (ListItem li in chkdepartmentlist.Items)
                    {
                        if (li.Selected)
                        {
                            qry3 = qry3 + li.Value + ",";
                        }
                    }
                    qry3 = qry3.Remove(qry3.Length - 1);
                    qry3 = qry3 + ")";

                }

                else
                {
                    qry3 = "";
                }



                qry4 = "";
                // When no filter was built, qry4 supplies "empid=empid" so that the "and" before
                // the filter fragments in the employee query still has a condition after it.
                if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
                {

                    qry4 = "empid=empid ";


                }
                try
                {

                    // Employee show

                    if (Session["Branch_per"] != null)
                    {
                        // Branch_per is read again because the employee query below restricts to
                        // the same permitted branches.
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





                    DataTable dtemp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                    "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname  from dbo.mst_employee where    (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and branchid in(" + branchIds + ") and " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
                    // Keeps employees whose ReginDate plus 45 days is today or later. A ReginDate
                    // of eight characters or fewer counts as no date and adds 45 days to today, so
                    // such employees are always listed. Each item shows the lower-cased name
                    // followed by the code in brackets, with empid as the value.
                    chkemployeelist.DataSource = dtemp;
                    chkemployeelist.DataTextField = dtemp.Columns[1].ToString();
                    chkemployeelist.DataValueField = dtemp.Columns[0].ToString();
                    chkemployeelist.DataBind();
                }
                catch (Exception ef)
                {
                    // Any query failure leaves the employee list empty instead of showing an
                    // error.
                    chkemployeelist.Items.Clear();
                    chkemployeelist.DataBind();

                }
            }
        }
    }







    /// <summary>
    /// Builds a worksheet from the OutDutyReport.xls template using break summary data for the
    /// chosen dates and streams it as an attachment. Rows are read in pairs; each pair fills one
    /// column of a four-row block: date, InTime, OutTime and Duration.
    /// </summary>
    private void ExportExcelOutDuty(string inputFile, string outputFile)
    {
        string fromDate = "";
        string toDate = "";
        // Reorders dd/MM/yyyy from the text box into yyyy/MM/dd for the business-object call.
        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        // Passes 3 as the third argument. The lunch and tea exports pass 2 and 1 to the same call
        // and read the same Empcode, Empname, OfficeDate, T1 and TotalEMp columns.
        DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(fromDate, toDate, 3);
        Excel excel = new Excel();


        string inputFilePath = Server.MapPath("~/Template/") + "OutDutyReport.xls";
        excel.Open(inputFilePath);
        // Row 0 holds the title and row 1 the template headers, so employee blocks start at row 2.
        int rowcount = 2;
        Worksheet worksheet = excel.Worksheets[0];


        int totalrows = dt.Rows.Count;
        int totalcolums = dt.Columns.Count;
        int dataRowIndex = 0;


        // A second reordering to MM/dd/yyyy for DateTime.Parse; the result depends on the server
        // culture reading month first.
        fromDate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
        toDate = txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2) + "/" + txttodate.Text.Substring(6, 4);
        DateTime periodStart = DateTime.Parse(fromDate);



        TimeSpan dateSpan = DateTime.Parse(toDate).Subtract(periodStart);
        int days = dateSpan.Days;



        worksheet.Cells[0, 0].PutValue("Out Duty  report for the perid :" + txtdate.Text + " To" + txttodate.Text);

        int k = dt.Rows.Count;


        dataRowIndex = 0;

        // Each outer pass covers one employee's rows, stepping j by the TotalEMp count read from
        // row j+1. The inner loop runs TotalEMp/2 times because each column takes two rows. For
        // example, TotalEMp of 6 gives three columns (2, 3 and 4) and moves dataRowIndex forward
        // by 6.
        for (int j = 0; j <= k - 1; j += System.Convert.ToInt32(dt.Rows[j + 1]["TotalEMp"].ToString()))
        {
            int n = 0;
            for (int i = 1; i <= (System.Convert.ToInt32(dt.Rows[j + 1]["TotalEMp"].ToString())) / 2; i++) // cols
            {
                try
                {


                    // The employee code and name go only in the first column of a block.
                    if (i == 1)
                    {
                        worksheet.Cells[rowcount, 0].PutValue(dt.Rows[dataRowIndex]["Empcode"].ToString());
                        worksheet.Cells[rowcount, 1].PutValue(dt.Rows[dataRowIndex]["Empname"].ToString());
                    }

                    worksheet.Cells[rowcount, i + 1].PutValue(dt.Rows[dataRowIndex]["OfficeDate"].ToString());




                    worksheet.Cells[rowcount + 1, 1].PutValue("InTime");
                    worksheet.Cells[rowcount + 1, i + 1].PutValue(dt.Rows[dataRowIndex]["T1"].ToString());




                    // The OutTime is the T1 value of the row after the InTime row.
                    worksheet.Cells[rowcount + 2, i + 1].PutValue(dt.Rows[dataRowIndex + 1]["T1"].ToString());



                    // Calculate Working Duration


                    TimeSpan firstPunch = TimeSpan.Parse(dt.Rows[dataRowIndex]["T1"].ToString());
                    // Duration is OutTime minus InTime. For example, 09:15 and 11:45 give
                    // 02:30:00. An OutTime earlier than its InTime gives a negative span.
                    TimeSpan secondPunch = TimeSpan.Parse(dt.Rows[dataRowIndex + 1]["T1"].ToString());
                    TimeSpan duration = secondPunch.Subtract(firstPunch);

                    worksheet.Cells[rowcount + 2, 1].PutValue("OutTime");



                    worksheet.Cells[rowcount + 3, 1].PutValue(" Duration");

                    worksheet.Cells[rowcount + 3, i + 1].PutValue(duration.ToString());
                }
                catch (Exception ex)
                {



                }

                // The index moves by one pair even when the try block failed, so a bad row costs
                // one column instead of shifting every later pair.
                dataRowIndex = dataRowIndex + 2;
                n++;
            }

            // The next employee's block starts TotalEMp rows further down, with TotalEMp read from
            // row j.
            rowcount = rowcount + System.Convert.ToInt32(dt.Rows[j]["TotalEMp"].ToString());

        }

        // Download Excel File Code

        MemoryStream responseStream = new MemoryStream();
        // The workbook is saved in Excel 2003 format to memory and written to the response as an
        // attachment download.
        excel.Save(responseStream, FileFormatType.Excel2003);

        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment; filename=PatientDetails.xls");
        Response.BinaryWrite(responseStream.ToArray());

        responseStream.Dispose();



        Random r = new Random(DateTime.Now.Millisecond);
        // Opens or creates this file under ExcelReport and closes it without writing anything.
        // FileMode.OpenOrCreate does not truncate, so an existing file keeps its contents and a
        // missing one is created empty.
        string filename = "Worker_WorkingDuration.xls";
        string filepath = Server.MapPath("ExcelReport") + "\\" + filename;
        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter m_streamWriter = new StreamWriter(fs);

        m_streamWriter.Close();
        fs.Close();



        // Startup script that sends the browser to download.aspx with the file name and a
        // forward-slash path.
        String script = "<script>location.href='download.aspx?fn=" + filename + "&fp=" + filepath.Replace(@"\", "/") + "';</script>";

        // The "FD" key lets the script be registered only once per response.
        if (!IsStartupScriptRegistered("FD"))
        {
            RegisterStartupScript("FD", script);

        }

    }




    /// <summary>
    /// Lunch version of the break export. It uses the same data call with argument 2 and the
    /// TeaBreakReport.xls template. It writes one column per employee from one pair of rows,
    /// forming an eight-row block: OutTime1, InTime1 and Lunch Duration.
    /// </summary>
    private void ExportExcelLunchBreak(string inputFile, string outputFile)
    {
        string fromDate = "";
        string toDate = "";
        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(fromDate, toDate, 2);
        Excel excel = new Excel();


        string inputFilePath = Server.MapPath("~/Template/") + "TeaBreakReport.xls";
        excel.Open(inputFilePath);
        int rowcount = 2;
        Worksheet worksheet = excel.Worksheets[0];


        int totalrows = dt.Rows.Count;
        int totalcolums = dt.Columns.Count;
        int dataRowIndex = 0;


        fromDate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
        toDate = txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2) + "/" + txttodate.Text.Substring(6, 4);
        DateTime periodStart = DateTime.Parse(fromDate);



        TimeSpan dateSpan = DateTime.Parse(toDate).Subtract(periodStart);
        int days = dateSpan.Days;



        worksheet.Cells[0, 0].PutValue("Lunch Break  report for the perid :" + txtdate.Text + " To" + txttodate.Text);

        // The row count minus one is used here as the loop bound, unlike the out-duty export.
        int k = dt.Rows.Count - 1;


        dataRowIndex = 0;

        for (int j = 0; j <= k - 1; )
        {


            // The inner loop runs exactly once, so each employee gets a single date column (column
            // 2).
            for (int i = 1; i <= (1); i++) // cols
            {
                try
                {


                    if (i == 1)
                    {
                        worksheet.Cells[rowcount, 0].PutValue(dt.Rows[dataRowIndex]["Empcode"].ToString());
                        worksheet.Cells[rowcount, 1].PutValue(dt.Rows[dataRowIndex]["Empname"].ToString());
                    }

                    worksheet.Cells[rowcount, i + 1].PutValue(dt.Rows[dataRowIndex]["OfficeDate"].ToString());




                    worksheet.Cells[rowcount + 1, 1].PutValue("OutTime1");
                    worksheet.Cells[rowcount + 1, i + 1].PutValue(dt.Rows[dataRowIndex]["T1"].ToString());




                    worksheet.Cells[rowcount + 2, i + 1].PutValue(dt.Rows[dataRowIndex + 1]["T1"].ToString());



                    // Calculate Working Duration


                    TimeSpan firstPunch = TimeSpan.Parse(dt.Rows[dataRowIndex]["T1"].ToString());
                    TimeSpan secondPunch = TimeSpan.Parse(dt.Rows[dataRowIndex + 1]["T1"].ToString());
                    TimeSpan duration = secondPunch.Subtract(firstPunch);

                    // Adds this lunch span to the shared static totaltime1.
                    totaltime1 = totaltime1 + duration;

                    worksheet.Cells[rowcount + 2, 1].PutValue("InTime1");



                    worksheet.Cells[rowcount + 3, 1].PutValue("Lunch Duration");

                    worksheet.Cells[rowcount + 3, i + 1].PutValue(duration.ToString());
                }
                catch (Exception ex)
                {



                }

                dataRowIndex = dataRowIndex + 2;

            }

            // 3 + 4 + 1 moves the next block eight rows down, matching the block height the tea
            // export uses.
            rowcount = rowcount + 3 + 4 + 1;
            // The next employee starts TotalEMp rows after j, with the count read from that
            // employee's own row j.
            j = j + System.Convert.ToInt32(dt.Rows[j]["TotalEMp"].ToString());

        }

        // Download Excel File Code

        MemoryStream responseStream = new MemoryStream();
        excel.Save(responseStream, FileFormatType.Excel2003);

        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment; filename=PatientDetails.xls");
        Response.BinaryWrite(responseStream.ToArray());

        responseStream.Dispose();



        Random r = new Random(DateTime.Now.Millisecond);
        string filename = "Worker_WorkingDuration.xls";
        string filepath = Server.MapPath("ExcelReport") + "\\" + filename;
        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter m_streamWriter = new StreamWriter(fs);

        m_streamWriter.Close();
        fs.Close();



        String script = "<script>location.href='download.aspx?fn=" + filename + "&fp=" + filepath.Replace(@"\", "/") + "';</script>";

        if (!IsStartupScriptRegistered("FD"))
        {
            RegisterStartupScript("FD", script);

        }
    }

    /// <summary>
    /// Tea-break export using argument 1 and the TeaBreakReport.xls template. Each inner pass reads
    /// four rows (out, in, out, in) and writes two durations. After the employee's last column, it
    /// writes both running totals to a total column placed after the day columns.
    /// </summary>
    private void ExportExcelTeaBreak(string inputFile, string outputFile)
    {
        string fromDate = "";
        string toDate = "";
        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);
        DataTable dt = TelreVo.BusinessObject.Select_BreakSummaryReport(fromDate, toDate, 1);
        Excel excel = new Excel();


        string inputFilePath = Server.MapPath("~/Template/") + "TeaBreakReport.xls";
        excel.Open(inputFilePath);
        int rowcount = 2;
        Worksheet worksheet = excel.Worksheets[0];


        int totalrows = dt.Rows.Count;
        int totalcolums = dt.Columns.Count;
        int dataRowIndex = 0;


        fromDate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
        toDate = txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2) + "/" + txttodate.Text.Substring(6, 4);
        DateTime periodStart = DateTime.Parse(fromDate);



        TimeSpan dateSpan = DateTime.Parse(toDate).Subtract(periodStart);
        // Whole days between the two dates. It places the total column at days + 4; for example, a
        // 30-day span puts totals in column 34.
        int days = dateSpan.Days;



        worksheet.Cells[0, 0].PutValue("Tea Break  report for the perid :" + txtdate.Text + " To" + txttodate.Text);

        int k = dt.Rows.Count;


        dataRowIndex = 0;

        for (int j = 0; j <= k - 1; )
        {


            // The inner loop runs twice per outer pass, and each pass consumes four data rows.
            for (int i = 1; i <= (2); i++) // cols
            {
                try
                {


                    if (i == 1)
                    {
                        worksheet.Cells[rowcount, 0].PutValue(dt.Rows[dataRowIndex]["Empcode"].ToString());
                        worksheet.Cells[rowcount, 1].PutValue(dt.Rows[dataRowIndex]["Empname"].ToString());
                    }

                    worksheet.Cells[rowcount, i + 1].PutValue(dt.Rows[dataRowIndex]["OfficeDate"].ToString());




                    worksheet.Cells[rowcount + 1, 1].PutValue("OutTime1");
                    worksheet.Cells[rowcount + 1, i + 1].PutValue(dt.Rows[dataRowIndex]["T1"].ToString());




                    worksheet.Cells[rowcount + 2, i + 1].PutValue(dt.Rows[dataRowIndex + 1]["T1"].ToString());



                    // Calculate Working Duration
                    // first duration: first out to following in


                    TimeSpan firstPunch = TimeSpan.Parse(dt.Rows[dataRowIndex]["T1"].ToString());
                    TimeSpan secondPunch = TimeSpan.Parse(dt.Rows[dataRowIndex + 1]["T1"].ToString());
                    TimeSpan duration = secondPunch.Subtract(firstPunch);

                    // First break span goes into totaltime1; the second span below goes into
                    // totaltime.
                    totaltime1 = totaltime1 + duration;

                    worksheet.Cells[rowcount + 2, 1].PutValue("InTime1");



                    worksheet.Cells[rowcount + 3, 1].PutValue("Tea Dur1");

                    worksheet.Cells[rowcount + 3, i + 1].PutValue(duration.ToString());


                    // second duration: second out to following in

                    worksheet.Cells[rowcount + 4, i + 1].PutValue(dt.Rows[dataRowIndex + 2]["T1"].ToString());
                    worksheet.Cells[rowcount + 4, 1].PutValue("OutTime2");
                    worksheet.Cells[rowcount + 5, i + 1].PutValue(dt.Rows[dataRowIndex + 3]["T1"].ToString());
                    worksheet.Cells[rowcount + 5, 1].PutValue("InTime2");

                    worksheet.Cells[rowcount + 6, 1].PutValue("Tea Dur2");

                    firstPunch = TimeSpan.Parse(dt.Rows[dataRowIndex + 2]["T1"].ToString());
                    secondPunch = TimeSpan.Parse(dt.Rows[dataRowIndex + 3]["T1"].ToString());
                    // Same subtraction as the first break. For example, 15:30 out and 15:45 in
                    // give 00:15:00.
                    duration = secondPunch.Subtract(firstPunch);
                    totaltime = totaltime + duration;
                    worksheet.Cells[rowcount + 6, i + 1].PutValue(duration.ToString());

                    // End second duration



                    // Total duration

                    if (i == (System.Convert.ToInt32(dt.Rows[j + 1]["TotalEMp"].ToString()) / 4))
                    {
                        worksheet.Cells[1, days + 4].PutValue("Total Duration");
                        worksheet.Cells[rowcount + 3, days + 4].PutValue(totaltime1.ToString());

                        // Both totals are reset right after being written, so the next employee
                        // starts from zero.
                        totaltime1 = TimeSpan.Parse("00:00:00");
                        worksheet.Cells[rowcount + 6, days + 4].PutValue(totaltime.ToString());

                        totaltime = TimeSpan.Parse("00:00:00");

                    }

                    // End Total Duration

                }
                catch (Exception ex)
                {



                }

                // Four rows per pass, matching the two out/in pairs just read.
                dataRowIndex = dataRowIndex + 4;

                // Each pass moves eight rows down, so the two passes of one outer step land in
                // separate blocks.
                rowcount = rowcount + 8;
            }


            j = j + System.Convert.ToInt32(dt.Rows[j]["TotalEMp"].ToString());

        }

        // Download Excel File Code

        MemoryStream responseStream = new MemoryStream();
        excel.Save(responseStream, FileFormatType.Excel2003);

        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment; filename=PatientDetails.xls");
        Response.BinaryWrite(responseStream.ToArray());

        responseStream.Dispose();



        Random r = new Random(DateTime.Now.Millisecond);
        string filename = "Worker_WorkingDuration.xls";
        string filepath = Server.MapPath("ExcelReport") + "\\" + filename;
        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter m_streamWriter = new StreamWriter(fs);

        m_streamWriter.Close();
        fs.Close();



        String script = "<script>location.href='download.aspx?fn=" + filename + "&fp=" + filepath.Replace(@"\", "/") + "';</script>";

        if (!IsStartupScriptRegistered("FD"))
        {
            RegisterStartupScript("FD", script);

        }
    }
    /// <summary>
    /// Fills WorkingDuration1.xls with a month grid from Select_monthlysubAttendenceReportPrint.
    /// Row 1 holds day numbers. Each employee gets a six-row block: code and name, then InTime,
    /// OutTime, hours worked and OT hours for each day column.
    /// </summary>
    private void ExportExcel1(string inputFile, string outputFile)
    {
        string fromDate = "";
        string toDate = "";

        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        // This call takes yyyy/MM/dd strings and returns one row per employee per day, including a
        // Days column.
        DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(fromDate, toDate);
        Excel excel = new Excel();


        string inputFilePath = Server.MapPath("~/Template/") + "WorkingDuration1.xls";
        excel.Open(inputFilePath);
        int rowcount = 2;
        Worksheet worksheet = excel.Worksheets[0];


        int totalrows = dt.Rows.Count;
        int totalcolums = dt.Columns.Count;
        int dataRowIndex = 0;


        worksheet.Cells[0, 0].PutValue("Executive Staff Working Duration report for the perid :" + txtdate.Text + " To" + txttodate.Text);

        int k = dt.Rows.Count;
        // The number of day columns comes from the Days value of the last row, so the table must
        // have at least one row; an empty table makes k - 1 negative and the lookup throws.
        for (int j = 1; j <= System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()); j++)
        {
            worksheet.Cells[1, (1 + j)].PutValue(j.ToString());
        }

        for (int j = 0; j <= k - 1; j = j + (System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()) - 1))
        {
            dataRowIndex = j;
            // Column i = 1 writes the labels, and each later column reads the row before
            // dataRowIndex. With Days = 30, the loop reads rows j to j+29 into columns 2 to 31.
            for (int i = 1; i <= (System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()) + 1); i++) // cols
            {
                try
                {
                    if (i == 1)
                    {
                        worksheet.Cells[rowcount, 0].PutValue(dt.Rows[dataRowIndex]["Paycode"].ToString());
                        worksheet.Cells[rowcount, 1].PutValue(dt.Rows[dataRowIndex]["Empname"].ToString());

                        worksheet.Cells[rowcount + 1, 1].PutValue("InTime");
                        worksheet.Cells[rowcount + 2, 1].PutValue("OutTime");
                        worksheet.Cells[rowcount + 3, 1].PutValue("No of hrs worked");
                        worksheet.Cells[rowcount + 4, 1].PutValue("OT hrs");
                    }
                    else
                    {

                        worksheet.Cells[rowcount + 1, i].PutValue(dt.Rows[dataRowIndex - 1]["InTime1"].ToString());
                        worksheet.Cells[rowcount + 2, i].PutValue(dt.Rows[dataRowIndex - 1]["OutTime1"].ToString());
                        worksheet.Cells[rowcount + 3, i].PutValue(dt.Rows[dataRowIndex - 1]["HoursWorks"].ToString());
                        worksheet.Cells[rowcount + 4, i].PutValue(dt.Rows[dataRowIndex - 1]["OtDuration1"].ToString());
                    }


                }
                catch (Exception ex)
                {

                }
                // The row index moves forward on every pass, including the label pass, which is
                // why the day columns read dataRowIndex - 1.
                dataRowIndex++;
            }

            // Four data rows plus a gap: the next employee block starts six rows lower.
            rowcount = rowcount + 6;
        }

        // Download Excel File Code

        MemoryStream responseStream = new MemoryStream();
        excel.Save(responseStream, FileFormatType.Excel2003);

        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment; filename=PatientDetails.xls");
        Response.BinaryWrite(responseStream.ToArray());

        responseStream.Dispose();



        Random r = new Random(DateTime.Now.Millisecond);
        string filename = "Worker_WorkingDuration.xls";
        string filepath = Server.MapPath("ExcelReport") + "\\" + filename;
        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter m_streamWriter = new StreamWriter(fs);

        m_streamWriter.Close();
        fs.Close();
        String script = "<script>location.href='download.aspx?fn=" + filename + "&fp=" + filepath.Replace(@"\", "/") + "';</script>";

        if (!IsStartupScriptRegistered("FD"))
        {
            RegisterStartupScript("FD", script);

        }
    }



    /// <summary>
    /// Same month grid as ExportExcel1, but with a four-row block (code and name, InTime, OutTime,
    /// Dur.). The code and name are taken from the row after j.
    /// </summary>
    private void ExportExcel(string inputFile, string outputFile)
    {
        string fromDate = "";
        string toDate = "";
        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        DataTable dt = TelreVo.BusinessObject.Select_monthlysubAttendenceReportPrint(fromDate, toDate);
        Excel excel = new Excel();


        string inputFilePath = Server.MapPath("~/Template/") + "WorkingDuration1.xls";
        excel.Open(inputFilePath);
        int rowcount = 2;
        Worksheet worksheet = excel.Worksheets[0];


        int totalrows = dt.Rows.Count;
        int totalcolums = dt.Columns.Count;
        int dataRowIndex = 0;


        worksheet.Cells[0, 0].PutValue("Executive Staff Working Duration report for the perid :" + txtdate.Text + " To" + txttodate.Text);

        int k = dt.Rows.Count;
        for (int j = 1; j <= System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()); j++)
        {
            worksheet.Cells[1, (1 + j)].PutValue(j.ToString());
        }

        for (int j = 0; j <= k - 1; j = j + (System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()) - 1))
        {
            dataRowIndex = j;
            // Same column scheme as ExportExcel1: column 1 takes the labels and each day column i
            // reads row dataRowIndex - 1.
            for (int i = 1; i <= (System.Convert.ToInt32(dt.Rows[k - 1]["Days"].ToString()) + 1); i++) // cols
            {
                try
                {
                    if (i == 1)
                    {
                        worksheet.Cells[rowcount, 0].PutValue(dt.Rows[dataRowIndex + 1]["Paycode"].ToString());
                        worksheet.Cells[rowcount, 1].PutValue(dt.Rows[dataRowIndex + 1]["Empname"].ToString());

                        worksheet.Cells[rowcount + 1, 1].PutValue("InTime");
                        worksheet.Cells[rowcount + 2, 1].PutValue("OutTime");
                        worksheet.Cells[rowcount + 3, 1].PutValue("Dur.");
                    }
                    else
                    {

                        worksheet.Cells[rowcount + 1, i].PutValue(dt.Rows[dataRowIndex - 1]["InTime1"].ToString());
                        worksheet.Cells[rowcount + 2, i].PutValue(dt.Rows[dataRowIndex - 1]["OutTime1"].ToString());
                        worksheet.Cells[rowcount + 3, i].PutValue(dt.Rows[dataRowIndex - 1]["HoursWorks"].ToString());
                    }


                }
                catch (Exception ex)
                {

                }
                dataRowIndex++;
            }

            // Three data rows plus a gap, so blocks are four rows apart.
            rowcount = rowcount + 4;
        }

        // Download Excel File Code

        MemoryStream responseStream = new MemoryStream();
        excel.Save(responseStream, FileFormatType.Excel2003);

        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("content-disposition", "attachment; filename=PatientDetails.xls");
        Response.BinaryWrite(responseStream.ToArray());

        responseStream.Dispose();



        Random r = new Random(DateTime.Now.Millisecond);
        string filename = "Worker_WorkingDuration.xls";
        string filepath = Server.MapPath("ExcelReport") + "\\" + filename;
        FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter m_streamWriter = new StreamWriter(fs);

        m_streamWriter.Close();
        fs.Close();
        String script = "<script>location.href='download.aspx?fn=" + filename + "&fp=" + filepath.Replace(@"\", "/") + "';</script>";

        if (!IsStartupScriptRegistered("FD"))
        {
            RegisterStartupScript("FD", script);

        }
    }
    #endregion




    protected void txtdate_TextChanged(object sender, EventArgs e)
    {

    }
    protected void txttodate_TextChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Leaves the page without processing.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");

    }
    protected void TeaBreak_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void chkcompany_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Reloads the employee list from the current company, branch and department selections.
    /// </summary>
    protected void Allshift0_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Only enables the list here; the all-employee handler is what disables it.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
        }
    }
    /// <summary>
    /// Selects every employee, then disables the list in "all" mode. The fillemployee call rebinds
    /// the list, which replaces these selections. In "all" mode the process buttons read every item
    /// whatever its selection.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optAllemployee.Checked)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }

        }
        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
        }


        if (optAllemployee.Checked)
        {
            chkemployeelist.Enabled = false;
        }


        fillemployee();
    }

    /// <summary>
    /// Rebuilds the employee list with all four filters. Each filter is always present: in "few"
    /// mode it uses the selected items, and otherwise it uses every item in the list. An empty
    /// list, or "few" mode with nothing selected, leaves "in(" with its bracket removed. The query
    /// then fails, and the catch clears the employee list.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";

        if (FewCompany.Checked)
        {
            // Starts with a space and "And" because it is appended straight after the active-date
            // condition.
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";

        }
        else
        {
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + li.Value + ",";
            }

            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";

        }




        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected)
                {
                    qry2 = qry2 + li.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";

        }

        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {

                qry2 = qry2 + li.Value + ",";

            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }






        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected)
                {
                    qry3 = qry3 + li.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";

        }

        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {

                qry3 = qry3 + li.Value + ",";


            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }



        // optFewEmployee0 controls the designation filter, which reads ChkDesignationList.
        if (optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                if (li.Selected)
                {
                    qry4 = qry4 + li.Value + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";

        }

        else
        {
            qry4 = "and DesigID in(";

            foreach (ListItem li in ChkDesignationList.Items)
            {

                qry4 = qry4 + li.Value + ",";

            }

            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }


        try
        {

            // Employee show

            if (Session["Branch_per"] != null)
            {
                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                {

                }


            }
            else
            {
                // Stores "0" when no branch permission is in session, matching what Page_Load
                // uses.
                Session["Branch_per"] = "0";

            }


            DataTable dtemp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()    " + qry1 + qry2 + qry3 + qry4 + "   and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            // An empty result clears the list, so employees not matching the new filters do not
            // remain from the previous binding.
            if (dtemp.Rows.Count > 0)
            {

                chkemployeelist.DataSource = dtemp;
                chkemployeelist.DataTextField = dtemp.Columns[1].ToString();
                chkemployeelist.DataValueField = dtemp.Columns[0].ToString();
                chkemployeelist.DataBind();

            }
            else
            {

                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();

            }
        }
        catch (Exception er)
        {


            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();

        }




    }
    /// <summary>
    /// Same as fillemployeeDesig but without the designation filter: qry4 is emptied. Company,
    /// branch and department filters are always built, from the selected items in "few" mode or
    /// from every item otherwise. Most selection handlers call this last, after the lists it reads
    /// have been rebuilt.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";


        if (FewCompany.Checked)
        {
            // Rebuilds qry1 with a leading "And", replacing the bare form that fillBranch may have
            // left in it.
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";

        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {

                qry1 = qry1 + li.Value + ",";



            }

            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";

        }




        if (Allshift1.Checked)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected)
                {
                    qry2 = qry2 + li.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";

        }

        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {

                qry2 = qry2 + li.Value + ",";
            }
            // Dropping the trailing comma before closing the list: branches 4 and 9 give "and
            // BranchID in(4,9)".
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }






        if (optfewDesignation.Checked)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                if (li.Selected)
                {
                    qry3 = qry3 + li.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";

        }

        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem li in chkdepartmentlist.Items)
            {

                qry3 = qry3 + li.Value + ",";

            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }



        qry4 = "";


        try
        {

            // Employee show

            if (Session["Branch_per"] != null)
            {
                string branchIds = Session["Branch_per"].ToString();
                if (branchIds.Length == 0)
                {

                }


            }
            else
            {
                Session["Branch_per"] = "0";

            }




            DataTable dtemp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where    (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            // Zero rows clear the list instead of keeping the previous items.
            if (dtemp.Rows.Count > 0)
            {
                chkemployeelist.DataSource = dtemp;
                chkemployeelist.DataTextField = dtemp.Columns[1].ToString();
                chkemployeelist.DataValueField = dtemp.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else
            {

                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();

            }
        }
        catch (Exception er)
        {

            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();

        }

    }
    /// <summary>
    /// A department change refreshes only the employee list.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }


    /// <summary>
    /// In "few companies" mode, rebinds the branch list to every branch of the selected companies;
    /// this query does not apply the Branch_per limit. In "all companies" mode it leaves branches
    /// as they are and rebinds the department list to the permitted departments. It overwrites qry1
    /// with a condition that has no leading And.
    /// </summary>
    private void fillBranch()
    {

        if (FewCompany.Checked)
        {
            qry1 = "CompanyID in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
            try
            {

                // Column 0 of Mst_Branch becomes the value and column 1 the text, so the table's
                // column order matters here.
                DataTable branchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = branchRows;
                Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
                Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception er)
            {

            }

        }
        else
        {
            // go to all department
            DataTable dtdept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
               "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = dtdept;
            chkdepartmentlist.DataTextField = dtdept.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dtdept.Columns[0].ToString();
            chkdepartmentlist.DataBind();

        }

    }
    /// <summary>
    /// Order matters: branches are rebuilt first, then departments from the branch selection, then
    /// employees from all three lists.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {

        fillBranch();
        Filldepartment();
        fillemployee();



    }



    /// <summary>
    /// When Allshift1 is checked, rebinds departments to those that have employees in the selected
    /// branches. Otherwise it rebinds them to the session's permitted departments.
    /// </summary>
    private void Filldepartment()
    {

        string branchIds = "";
        if (Allshift1.Checked)
        {
            // department
            qry1 = "BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected)
                {
                    branchIds = branchIds + li.Value + ",";
                }
            }

            // For example, branches 3 and 7 give "3,7," and then "3,7)", where the added bracket
            // closes the inner IN list. With nothing selected the string stays empty, the query
            // fails, and the catch keeps the current department list.
            if (branchIds.Length > 1)
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
                branchIds = branchIds + ")";
            }

            try
            {

                DataTable dtdept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  where BranchId in (" + branchIds + ") order by dept_name");
                chkdepartmentlist.DataSource = dtdept;
                chkdepartmentlist.DataTextField = dtdept.Columns[1].ToString();
                chkdepartmentlist.DataValueField = dtdept.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception er)
            {

            }

        }
        else
        {

            DataTable dtdept = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
             "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = dtdept;
            chkdepartmentlist.DataTextField = dtdept.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dtdept.Columns[0].ToString();
            chkdepartmentlist.DataBind();

        }

    }
    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// A branch change refreshes departments first, because fillemployee reads the department list.
    /// </summary>
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();

    }
    /// <summary>
    /// The designation list is the only trigger that applies the designation filter.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    /// <summary>
    /// Selects every company and rebinds branches to the permitted ones ordered by CompanyID. An
    /// empty or missing Branch_per becomes "0", since Convert.ToString of null gives an empty
    /// string. Then it runs the full cascade; in "few companies" mode fillBranch rebinds the branch
    /// list again.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {

        if (SelectAllCommany.Checked)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }

        }


        if (SelectAllCommany.Checked)
        {

            DataTable branchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
            "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = branchRows;
            Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
            Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
            Chkshiftlist.DataBind();

        }

        fillBranch();
        Filldepartment();
        fillemployee();
    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Selects all branches and refreshes departments and employees from them.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {

        if (Allshift.Checked)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;

            }

        }

        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Selects all designations and, in "all" mode, all employees, sets the list's enabled state,
    /// then reloads employees. That reload does not apply the designation filter.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton1.Checked)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }

        }

        if (optAllemployee.Checked)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }

        }
        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
        }


        if (optAllemployee.Checked)
        {
            chkemployeelist.Enabled = false;
        }


        fillemployee();
    }
    /// <summary>
    /// Selects or clears every company item according to the check box. No dependent list is
    /// reloaded.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            foreach (ListItem Li in chkcompanylist.Items)
            {
                Li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Li in chkcompanylist.Items)
            {
                Li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Same select-all toggle for the branch list.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked)
        {
            foreach (ListItem Li in Chkshiftlist.Items)
            {
                Li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Li in Chkshiftlist.Items)
            {
                Li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Same select-all toggle for the department list.
    /// </summary>
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked)
        {
            foreach (ListItem Li in chkdepartmentlist.Items)
            {
                Li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Li in chkdepartmentlist.Items)
            {
                Li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Same select-all toggle for the designation list.
    /// </summary>
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked)
        {
            foreach (ListItem Li in ChkDesignationList.Items)
            {
                Li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Li in ChkDesignationList.Items)
            {
                Li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Same select-all toggle for the employee list.
    /// </summary>
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked)
        {
            foreach (ListItem Li in chkemployeelist.Items)
            {
                Li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Li in chkemployeelist.Items)
            {
                Li.Selected = false;
            }
        }
    }
    protected void txtdate_TextChanged1(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Switching the company mode runs the full cascade of branches, then departments, then
    /// employees.
    /// </summary>
    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Selects every department item without reloading employees.
    /// </summary>
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {

        if (AllDesignation.Checked)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }

        }



    }
    protected void optperfomence_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optattendence_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optabsent_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optpresent_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optmispunch_CheckedChanged(object sender, EventArgs e)
    {

    }


    protected void DailyPunhingreport_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void optmanualpunch_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Converts an employee's monthly overtime into a number of days. This happens only when the
    /// office-time policy has chkhrsinday "1" and a nonzero Hrsforday. The month's positive
    /// OTDURATION values are summed and divided by Hrsforday in minutes. The whole-day result is
    /// written to OTamount on that month's day-15 rows whose OTDURATION exceeds Hrsforday.
    /// </summary>
    public static void OtinDays(string Empid, int Month, Int32 year, string constr)
    {
        DataTable dtsettings;

        try
        {
            dtsettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "select * from  dbo.Mst_EmpOfficeTime where  OTimePoliceID in (select OTimePoliceID from dbo.mst_employee where Empid=" + Empid + ")");

            // The string tests exclude "00:00" and "0", but a value such as "0:00" still gives
            // zero minutes; the division then throws and the catch skips the update.
            if (dtsettings.Rows[0]["chkhrsinday"].ToString().Trim() == "1" && dtsettings.Rows[0]["Hrsforday"].ToString().Trim() != "00:00" && dtsettings.Rows[0]["Hrsforday"].ToString().Trim() != "0" && dtsettings.Rows.Count > 0)
            {

                string hours = dtsettings.Rows[0]["Hrsforday"].ToString().Replace(".", ":");
                // "8.30" becomes "8:30" and then 8 * 60 + 30 = 510 minutes.
                int Hrsforday = int.Parse(TimeSpan.Parse(hours).Hours.ToString()) * 60 + int.Parse(TimeSpan.Parse(hours).Minutes.ToString());

                int dailymaxhour = int.Parse(dtsettings.Rows[0]["hrsinday"].ToString().Trim());

                // The code treats OTDURATION as minutes, since it divides and compares it against
                // Hrsforday in minutes.
                DataTable otTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "select sum(OTDURATION) as otvalue from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and OTDURATION>0 ");

                if (otTable.Rows.Count > 0)
                {
                    try
                    {

                        // If no row has overtime, SUM returns NULL, ToString gives an empty
                        // string, int.Parse throws, and nothing is updated.
                        int totalMinute = int.Parse(otTable.Rows[0]["otvalue"].ToString());
                        // Integer division drops the remainder. For example, 1530 minutes / 510
                        // gives 3 days, and 1000 / 510 gives 1.
                        int otDays = totalMinute / Hrsforday;


                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  dbo.Tran_Attendance  set OTamount=" + otDays + "  Where  Empid=" + Empid + "  And   day(DateOffice) =15 and month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and OTDURATION>" + Hrsforday + " ");
                    }
                    catch (Exception ex)
                    {


                    }

                }
            }
        }
        catch (Exception ex)
        {


        }


    }

    /// <summary>
    /// Applies the policy's late-arrival rule for one employee and month when LateSettingEnable
    /// reads "True". "CutDays" reduces the present value of every NoOfLateInAMonth-th late day.
    /// "CutLeave" records every such day as a casual leave. Any failure is swallowed, so a policy
    /// problem leaves attendance unchanged without notice.
    /// </summary>
    public static void LateArrival(string Empid, int Month, Int32 year, string constr)
    {
        DataTable dtsettings;

        try
        {
            dtsettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "select LateSettingEnable,LateTime,LateHour,LateSettingEnable,NoOfLateInAMonth,MarkIfLate from  dbo.Mst_EmpOfficeTime where  OTimePoliceID in (select OTimePoliceID from dbo.mst_employee where Empid=" + Empid + ")");

            if (dtsettings.Rows[0]["LateSettingEnable"].ToString() == "True")
            {
                // Cut Present - Perform Below Operation

                if (dtsettings.Rows[0]["LateTime"].ToString().Trim() == "CutDays")
                {
                    if (dtsettings.Rows.Count > 0)
                    {
                        string hours = dtsettings.Rows[0]["LateHour"].ToString().Replace(".", ":");
                        int lateHours = int.Parse(TimeSpan.Parse(hours).Hours.ToString());
                        int lateMinutes = int.Parse(TimeSpan.Parse(hours).Minutes.ToString());

                        if (dtsettings.Rows[0]["LateSettingEnable"].ToString() == "True")
                        {

                            int lateLimit = int.Parse(dtsettings.Rows[0]["NoOfLateInAMonth"].ToString());

                            // Only late days that still count as more than half present are
                            // considered, in date order.
                            DataTable lateTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                           "select ShiftAttended,Remark,RowId from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)   =" + Month + " and   year(DateOffice)= " + year + " and LateArrival>0  and PresentValue>.50     order by  DateOffice ");



                            int k = 0;

                            // Nothing changes until the month has at least lateLimit late days.
                            if (lateTable.Rows.Count > 0 && lateTable.Rows.Count >= lateLimit)
                            {

                                for (int i = 0; i <= lateTable.Rows.Count - 1; i++)
                                {


                                    k = k + 1;
                                    // The counter marks every lateLimit-th late row and then
                                    // restarts. With a limit of 3 and 7 late days, the 3rd and 6th
                                    // are reduced. A limit of 0 never matches, because k is
                                    // already 1 at the first check.
                                    if (k == lateLimit)
                                    {

                                        // Off days remarked "Due to Miss Punch" are left alone,
                                        // but the counter still resets below, so they use up a
                                        // turn.
                                        if (!(lateTable.Rows[i]["ShiftAttended"].ToString().Trim() == "OFF" && lateTable.Rows[i]["Remark"].ToString().Trim() == "Due to Miss Punch"))
                                        {
                                            string halfday = dtsettings.Rows[0]["MarkIfLate"].ToString().Trim();
                                            try
                                            {
                                                halfday = halfday.Replace("%", "");

                                                int j = 100;
                                                j = j - (int.Parse(halfday));
                                                // MarkIfLate is a percentage deducted from a full
                                                // day. For example, "50%" gives j = 50 and
                                                // PresentValue .50; "25%" gives j = 75 and .75.
                                                double PresentValue = double.Parse("." + j.ToString());
                                                double AbsentValue = 1 - PresentValue;


                                                string status = "A";

                                                // A partial present value marks the row "P/2" and a
                                                // zero value marks it "A".
                                                if (PresentValue > 0 && PresentValue <= 1)
                                                {
                                                    status = "P/2";
                                                }
                                                if (PresentValue == 0)
                                                {
                                                    status = "A";
                                                }

                                                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                                "Update  dbo.Tran_Attendance Set PresentValue=" + PresentValue + ", AbsentValue='" + AbsentValue + "', Status='" + status + "', remark='Due to Late Arrival'  where RowId=" + lateTable.Rows[i]["RowId"].ToString() + " ");
                                            }
                                            catch (Exception ex)
                                            {


                                            }
                                        }
                                        // Restarts the count after each penalized row.
                                        k = 0;

                                    }




                                }





                            }



                        }
                    }
                }
                else if (dtsettings.Rows[0]["LateTime"].ToString().Trim() == "CutLeave")
                {
                    // cut Leave
                    if (dtsettings.Rows.Count > 0)
                    {
                        string hours = dtsettings.Rows[0]["LateHour"].ToString().Replace(".", ":");
                        int lateHours = int.Parse(TimeSpan.Parse(hours).Hours.ToString());
                        int lateMinutes = int.Parse(TimeSpan.Parse(hours).Minutes.ToString());

                        if (dtsettings.Rows[0]["LateSettingEnable"].ToString() == "True")
                        {

                            int lateLimit = int.Parse(dtsettings.Rows[0]["NoOfLateInAMonth"].ToString());

                            // All late rows of the month, with no present-value filter or ORDER
                            // BY, so they are counted in the order the database returns them.
                            DataTable lateTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                           "select DateOffice,RowId from  dbo.Tran_Attendance  Where  Empid=" + Empid + "  And  month(DateOffice)=   " + Month + " and   year(DateOffice)= " + year + " and LateArrival>0 ");

                            int k = 0;

                            if (lateTable.Rows.Count > 0 && lateTable.Rows.Count >= lateLimit)
                            {
                                for (int i = 0; i <= lateTable.Rows.Count - 1; i++)
                                {

                                    k = k + 1;
                                    if (k == lateLimit)
                                    {



                                        // check it in leave application for same date
                                        DataTable officeDateTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                        "Select   DateOffice  from  Tran_Attendance where RowId=" + lateTable.Rows[i]["RowId"].ToString() + "");

                                        if (officeDateTable.Rows.Count > 0)
                                        {

                                            string dateoffice = officeDateTable.Rows[0]["DateOffice"].ToString().Trim();


                                            string query = "Select * from  Dbo.Mst_LeaveApplication Where Empid=" + Empid + " And Convert(char(10),FromDate,112)='" + DateTime.Parse(dateoffice).ToString("yyyyMMdd") + "'";
                                            DataTable leaveTable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), query);

                                            // With no leave on that date, it inserts an approved
                                            // full-day CL application when a CL leave type exists,
                                            // then marks the attendance row "P/CL" with the day
                                            // counted as leave.
                                            if (leaveTable.Rows.Count == 0)
                                            {

                                                // Use leave type 'CL'
                                                DataTable Leavetypecode = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                                                 "select LTypeCode,LTypeName,LeaveTypeId  from Mst_LeaveType   where LTypeCode='CL'");
                                                if (Leavetypecode.Rows.Count > 0)
                                                {
                                                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(),
                                                     " INSERT INTO Mst_LeaveApplication(EmpId, Fromdate, Todate, Reason, Leaveid, Dur1, Dur2, Dur3, Dur4, ApprovedStatus, ApprovedBy, ApplicationDate)   VALUES(" + Empid + ", '" + dateoffice + "', '" + dateoffice + "', 'Due To Late', " + Leavetypecode.Rows[0]["LeaveTypeId"].ToString() + ", '', '', '', 'Full Day', 'Approved', 1, getdate())");


                                                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                                "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + lateTable.Rows[i]["RowId"].ToString() + " ");

                                                }
                                                else
                                                {

                                                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                               "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + lateTable.Rows[i]["RowId"].ToString() + " ");

                                                }



                                            }


                                            // update directly

                                            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                                                                   "Update  dbo.Tran_Attendance Set  PRESENTVALUE=0,ABSENTVALUE=0,HOLIDAY_VALUE=0,WO_VALUE=0 ,Status='P/CL', remark='CL Due to Late Arrival',leavevalue=1,LeaveAmount=1 where RowId=" + lateTable.Rows[i]["RowId"].ToString() + " ");

                                            // end directly


                                        }


                                        // Restarts the count for the next group of late days.
                                        k = 0;

                                    }




                                }
                            }


                        }

                    }
                }

            }



        }
        catch (Exception ex)
        {


        }




    }

    private void updatetoken()
    {
    }
    /// <summary>
    /// Recalculates attendance for every selected employee over the two dates. "All" mode takes
    /// every listed employee; "emp" users are limited to their own id. Each employee is processed
    /// in its own try block, so one failure does not stop the rest. The completion message and the
    /// re-enabled button appear only when at least one employee was found.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {

        // The button is rendered disabled unless processing finishes. It is re-enabled only on the
        // validation return and after a completed run.
        cmdShowReport.Enabled = false;
        cmdShowReport.CssClass = "btn btn-success";

        updatetoken();

        qry4 = "";

        string id1 = "";
        string fromDate = "";
        string toDate = "";

        #region "employeeselection"
        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);

        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);






        // In "few" mode at least one employee must be ticked; otherwise an alert is registered and
        // the method stops.
        if (optFewEmployee.Checked)
        {
            id1 = "";

            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected)
                {
                    id1 = id1 + li.Value + ",";
                }
            }

            if (id1.Trim().ToString().Equals(""))
            {
                string script = "<script> alert('Message: Please select employee name')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                cmdShowReport.Enabled = true;
                return;
            }



        }
        else
        {
            id1 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                id1 = id1 + li.Value + ",";
            }
        }




        // Drops the trailing comma left by the join, so "12,15," becomes "12,15".
        if (id1.Length > 0 && id1[id1.Length - 1].ToString() == ",")
        {
            id1 = id1.Remove(id1.Length - 1);
        }




        if (id1.Trim() == "")
        {
            id1 = "and Empid=Empid";
        }


        DataTable dt_general;
        dt_general = null;



        // A session user type of "emp" replaces the selection with the user's own employee id.
        if (Session["utype"].ToString() == "emp")
        {

            id1 = Session["empid"].ToString();
            id1 = "and Empid in (" + id1 + ")";
            dt_general = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                        "  Select  empid from dbo.mst_employee where   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() " + id1 + " ");


        }
        else
        {
            try
            {
                id1 = "and Empid in (" + id1 + ")";
                // Re-checks the chosen ids against the same 45-day ReginDate rule used to build
                // the list. A failed query leaves dt_general null, and nothing is processed.
                dt_general = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                        "  Select  empid from dbo.mst_employee where   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  " + id1 + "");

            }
            catch (Exception vx)
            {


            }
        }








        #endregion




        // With no matching employee, no processing runs, no message is shown, and the button stays
        // disabled in the returned page.
        if (dt_general != null && dt_general.Rows.Count > 0)
        {


            string fromtime = "";
            string totime = "";







            try
            {
                // yyyy-MM-dd forms for DateTime.Parse. If slicing fails, they stay empty, each
                // employee's Parse then throws, and every employee is skipped.
                fromtime = txtdate.Text.Substring(6, 4) + "-" + txtdate.Text.Substring(3, 2) + "-" + txtdate.Text.Substring(0, 2);
                totime = txttodate.Text.Substring(6, 4) + "-" + txttodate.Text.Substring(3, 2) + "-" + txttodate.Text.Substring(0, 2);


            }
            catch (Exception ex)
            {


            }

            // The shift master is read once, outside the loop, and passed to every attendance
            // calculation.
            DataTable dt_shift = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");



            for (int g = 0; g <= dt_general.Rows.Count - 1; g++)
            {

                // The id is parsed to double for the Process_Data calls, while LateArrival and
                // OtinDays receive the original string.
                double Empid = double.Parse(dt_general.Rows[g]["Empid"].ToString());

                try
                {

                    Session["con"] = Session["con"].ToString();

                    // Passes the to-date as both date arguments, before the attendance calculation
                    // runs over the full range.
                    Process_Data.GenerateDutyRegisterforMonthFast(
                      Empid, DateTime.Parse(totime), DateTime.Parse(totime), Session["con"].ToString(), 0);


                    DateTime processFrom = DateTime.Parse(fromtime);
                    DateTime processTo = DateTime.Parse(totime);


                    try
                    {

                            // Calculation errors are swallowed here so that the late and overtime
                            // rules still run for this employee.
                            Process_Data.CalculateAttendanceFast_New2025(Empid, processFrom, processTo, Session["con"].ToString(), 0, dt_shift);


                         }
                    catch (Exception ex)
                    {

                    }



                    // late arrival

                    string startmonth = DateTime.Parse(totime).ToString("MM") + "/01/" + DateTime.Parse(totime).Year.ToString();
                    string endmonth = DateTime.Parse(totime).ToString("MM") + "/" + DateTime.DaysInMonth(DateTime.Parse(totime).Year, DateTime.Parse(totime).Month).ToString() + "/" + DateTime.Parse(totime).Year.ToString();



                    // Both monthly rules use the month and year of the from-date, so a range that
                    // crosses months has them applied only to its first month.
                    LateArrival(dt_general.Rows[g]["Empid"].ToString(), DateTime.Parse(fromtime).Month, DateTime.Parse(fromtime).Year, Session["con"].ToString());




                    // ot setting
                    OtinDays(dt_general.Rows[g]["Empid"].ToString(), DateTime.Parse(fromtime).Month, DateTime.Parse(fromtime).Year, Session["con"].ToString());




                }
                catch (Exception ex)
                {


                }




            }

            // Registered under the same "vv" key as the validation alert; only one of the two can
            // be registered in a response.
            string script = "<script> alert('Message: Attendance Process Complete')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

            Label2.Text = "Process Complete";
            cmdShowReport.Enabled = true;
        }


    }

    /// <summary>
    /// Same processing as cmdShowReport_Click, but first converts Persian calendar dates from
    /// txtdate1 and txttodate1 into the dd/MM/yyyy boxes. The rest of the method reads dates only
    /// from those boxes.
    /// </summary>
    protected void cmdShowReport0_Click(object sender, EventArgs e)
    {

        cmdShowReport.Enabled = false;
        cmdShowReport.CssClass = "btn btn-success";

        updatetoken();

        qry4 = "";

        string id1 = "";
        string fromDate = "";
        string toDate = "";

        #region "employeeselection"

        try
        {

            if (Session["language"] == "Persian")
            {

                // Takes the year, month and day by position (characters 0 to 3, 5 to 6 and 8 to 9)
                // and asks Database.getEnglishDate for a dd/MM/yyyy string. A failure keeps the
                // old box values.
                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                txttodate.Text = Database.getEnglishDate(txttodate1.Text.Substring(0, 4), txttodate1.Text.Substring(5, 2), txttodate1.Text.Substring(8, 2), "dd/MM/yyyy");



            }
        }
        catch (Exception ex)
        {


        }



        fromDate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);

        toDate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        if (optFewEmployee.Checked)
        {
            id1 = "";

            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected)
                {
                    id1 = id1 + li.Value + ",";
                }
            }

            // Stops with an alert when "few" mode has no employee ticked.
            if (id1.Trim().ToString().Equals(""))
            {
                string script = "<script> alert('Message: Please select employee name')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                cmdShowReport.Enabled = true;
                return;
            }
        }
        else
        {
            id1 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                id1 = id1 + li.Value + ",";
            }
        }




        // Removes the final comma of the joined id list.
        if (id1.Length > 0 && id1[id1.Length - 1].ToString() == ",")
        {
            id1 = id1.Remove(id1.Length - 1);
        }




        if (id1.Trim() == "")
        {
            id1 = "and Empid=Empid";
        }


        DataTable dt_general;
        dt_general = null;



        // "emp" users are limited to their own employee id.
        if (Session["utype"].ToString() == "emp")
        {

            id1 = Session["empid"].ToString();
            id1 = "and Empid in (" + id1 + ")";
            dt_general = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                        "  Select  empid from dbo.mst_employee where   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() " + id1 + " ");

        }
        else
        {
            try
            {
                id1 = "and Empid in (" + id1 + ")";
                dt_general = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                        "  Select  empid from dbo.mst_employee where   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  " + id1 + "");
            }
            catch (Exception vx)
            {


            }
        }


        #endregion




        // Nothing is processed and no message is shown when the id check returns no rows.
        if (dt_general != null && dt_general.Rows.Count > 0)
        {


            string fromtime = "";
            string totime = "";







            try
            {
                fromtime = txtdate.Text.Substring(6, 4) + "-" + txtdate.Text.Substring(3, 2) + "-" + txtdate.Text.Substring(0, 2);
                totime = txttodate.Text.Substring(6, 4) + "-" + txttodate.Text.Substring(3, 2) + "-" + txttodate.Text.Substring(0, 2);


            }
            catch (Exception ex)
            {


            }


            // The shift table is loaded once for all employees.
            DataTable dt_shift = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");

            for (int g = 0; g <= dt_general.Rows.Count - 1; g++)
            {

                double Empid = double.Parse(dt_general.Rows[g]["Empid"].ToString());

                try
                {
                    Session["con"] = Session["con"].ToString();

                    // As in the first button, the to-date is passed as both dates of the
                    // duty-register call.
                    Process_Data.GenerateDutyRegisterforMonthFast(
                      Empid, DateTime.Parse(totime), DateTime.Parse(totime), Session["con"].ToString(), 0);


                    DateTime processFrom = DateTime.Parse(fromtime);
                    DateTime processTo = DateTime.Parse(totime);


                    try
                    {

                        // Attendance is calculated over the whole from-to range with the shared
                        // shift table; errors are ignored.
                        Process_Data.CalculateAttendanceFast_New2025(Empid, processFrom, processTo, Session["con"].ToString(), 0, dt_shift);
                    }
                    catch (Exception ex)
                    {

                    }



                    // late arrival

                    string startmonth = DateTime.Parse(totime).ToString("MM") + "/01/" + DateTime.Parse(totime).Year.ToString();
                    string endmonth = DateTime.Parse(totime).ToString("MM") + "/" + DateTime.DaysInMonth(DateTime.Parse(totime).Year, DateTime.Parse(totime).Month).ToString() + "/" + DateTime.Parse(totime).Year.ToString();



                    // Late-arrival and overtime rules run for the month of the from-date only.
                    LateArrival(dt_general.Rows[g]["Empid"].ToString(), DateTime.Parse(fromtime).Month, DateTime.Parse(fromtime).Year, Session["con"].ToString());




                    // ot setting
                    OtinDays(dt_general.Rows[g]["Empid"].ToString(), DateTime.Parse(fromtime).Month, DateTime.Parse(fromtime).Year, Session["con"].ToString());




                }
                catch (Exception ex)
                {


                }




            }

            string script = "<script> alert('Message: Attendance Process Complete')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

            // The status label and the re-enabled button show only after the loop over employees
            // has finished.
            Label2.Text = "Process Complete";
            cmdShowReport.Enabled = true;
        }


    }

}
