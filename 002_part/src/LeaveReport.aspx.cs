/*
 * Builds a leave and attendance report page: the user narrows companies, branches, departments,
 * designations and employees through cascading check-box lists, picks a report and a date range,
 * and gets either a downloaded file or a report-viewer page. On first load, Page_Load localizes
 * labels from a per-language XML file, sets default dates, runs CheckRights and binds the lists
 * within the comma-separated id lists held in Session keys Company_per, Branch_per and
 * Department_per. Selection handlers call fillBranch, Filldepartment, fillemployee or
 * fillemployeeDesig, which turn list selections into SQL IN fragments in the shared qry1–qry4
 * fields and rebind the lists further down. cmdShowReport_Click collects the chosen employees into
 * temp_empid or through BusinessObject.InsertEmpId. It then either streams an Excel or PDF file or
 * stores report parameters in Session before opening a language-specific viewer page. Every query
 * runs on the connection string in Session["con"].
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;


using System.Data.SqlClient;
using TelreVo;
using Aspose.Excel;
using System.Data.OleDb;
using System.IO;
using AjaxControlToolkit;

public partial class LeaveReport : System.Web.UI.Page
{
 
    /// <summary>
    /// The qry fields hold SQL WHERE fragments built from list selections. Web Forms creates a new
    /// page object per request, so each method that uses them rebuilds them first rather than
    /// relying on values from an earlier postback.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// qry4 carries the designation fragment, or the always-true placeholder that Page_Load uses
    /// when no other fragment was built.
    /// </summary>
    public string qry4 = "";
    /// <summary>
    /// Static fields are shared by every request and user in the application domain. Page_Load
    /// resets both to zero on each first load, and nothing else on this page reads or changes them.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Marks the response as not cacheable, so returning to the page runs it on the server
        // again instead of showing a stored copy with stale lists.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
      
        // All binding below runs only on the first request. On postbacks the lists and their
        // selections come back from view state, and the handlers rebind only the lists downstream
        // of what changed.
        if (!IsPostBack)
        {
            // The value H picks the fluid container class. Any other value of Database.menutype
            // picks the fixed-width container.
            if (Database.menutype == "H")
            {
                leave12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                leave12.Attributes.Add("class", "container");
            }
          
            // Without a session language, the labels keep the text written in the markup. With
            // one, the file App_Data/<language>.xml must exist; for example, English reads
            // App_Data/English.xml.
            if (Session["language"] != null)
            {
                string language;
                language = Session["language"].ToString().Trim();
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                // ReadXml turns the file into tables. The table named LeaveReport must hold one
                // row whose columns are named after the controls below.
                ds.ReadXml(reader);
                // The reader is closed as soon as the XML is loaded, so the file is not held open
                // while the labels are set.
                reader.Close();
                // The check only confirms that some table was read. The LeaveReport table and
                // every column named below still have to be present, or the indexing throws.
                if (ds.Tables.Count != 0)
                {
                    lblMonthlyReport.Text = ds.Tables["LeaveReport"].Rows[0]["lblMonthlyReport"].ToString();
                    lblReportDate.Text = ds.Tables["LeaveReport"].Rows[0]["lblReportDate"].ToString();
                    lblToDate.Text = ds.Tables["LeaveReport"].Rows[0]["lblToDate"].ToString();
                    lblSelectionBy.Text = ds.Tables["LeaveReport"].Rows[0]["lblSelectionBy"].ToString();
                    chknewwindow.Text = ds.Tables["LeaveReport"].Rows[0]["chknewwindow"].ToString();
                    lblCompanySelectAllDeSelectAll.Text = ds.Tables["LeaveReport"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                    lblBranchSelectAllDeSelectAll.Text= ds.Tables["LeaveReport"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                    lblDepartmentSelectAllDeSelectAll.Text= ds.Tables["LeaveReport"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                    lblDesignationSelectAllDeSelectAll.Text = ds.Tables["LeaveReport"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    lblEmployeeSelectAllDeSelectAll.Text= ds.Tables["LeaveReport"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();
                    lblAllCompany.Text = ds.Tables["LeaveReport"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = ds.Tables["LeaveReport"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text= ds.Tables["LeaveReport"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text= ds.Tables["LeaveReport"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = ds.Tables["LeaveReport"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = ds.Tables["LeaveReport"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = ds.Tables["LeaveReport"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = ds.Tables["LeaveReport"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text= ds.Tables["LeaveReport"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text= ds.Tables["LeaveReport"].Rows[0]["lblFewEmployee"].ToString();
                    lblSelectReport.Text= ds.Tables["LeaveReport"].Rows[0]["lblSelectReport"].ToString();
                    lblLeaveTransaction.Text= ds.Tables["LeaveReport"].Rows[0]["lblLeaveTransaction"].ToString();
                    lblYearlyLeaveBalanceReport.Text= ds.Tables["LeaveReport"].Rows[0]["lblYearlyLeaveBalanceReport"].ToString();
                    lblLWPReportinExcel.Text = ds.Tables["LeaveReport"].Rows[0]["lblLWPReportinExcel"].ToString();
                    lblLWPReportinpdf.Text = ds.Tables["LeaveReport"].Rows[0]["lblLWPReportinpdf"].ToString();
                    cmdShowReport.Text= ds.Tables["LeaveReport"].Rows[0]["cmdShowReport"].ToString();
                    // The close button takes its text from the column cmdcancel, not from a column
                    // named after the button.
                    btnClose.Text= ds.Tables["LeaveReport"].Rows[0]["cmdcancel"].ToString();
                }
            }

            // The title is a fixed English string and is not taken from the language file.
            this.Title = "Report->Leave Report";
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            Aspose.Excel.License license = new Aspose.Excel.License();

            // The try block that follows sets the default date range; any failure inside it falls
            // back to the server clock.
            license.SetLicense((Stream)null); try
            {
                // The first statement sets the to-date to the client date as dd/MM/yyyy. The
                // second overwrites only the from-date, with the literal 01 in place of the day. A
                // client date on the 15th gives a from-date of 01/MM/yyyy and a to-date of
                // 15/MM/yyyy, so the default range runs from the start of that month.
                txtdate.Text = txttodate.Text = (DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString())).ToString("dd/MM/yyyy");
                txtdate.Text = txtdate.Text = (DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString())).ToString("01/MM/yyyy");
            }
          
            catch (Exception ex)
            {
                // Runs when ClientDate1 is missing from Session or cannot be parsed. The server's
                // current date then fills the same month-to-date range.
                txttodate.Text = txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                txtdate.Text = txtdate.Text = DateTime.Now.ToString("01/MM/yyyy");
            }
            // CheckRights redirects to welcome.aspx only when a uid exists but lacks the
            // permission. A visitor without uid passes through it and is sent to Default.aspx just
            // below. Response.Redirect ends the request, so no lists are bound for either case.
            CheckRights();
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }

            string com_ids = "";

            // Session["Company_per"] must exist, because ToString is called on it directly. An
            // empty permission string leaves the company list unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                com_ids = Session["Company_per"].ToString();
            }

            if (com_ids.Length > 0)
            {
                // The id list is placed directly inside IN(...). Column 0 (CompanyId) becomes each
                // item's value and column 1 (Companyname) its text.
                DataTable companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + com_ids + ")  order By CompanyId ");
                chkcompanylist.DataSource = companies;
                chkcompanylist.DataTextField = companies.Columns[1].ToString();
                chkcompanylist.DataValueField = companies.Columns[0].ToString();
                chkcompanylist.DataBind();
            }

            string Branchids = "";


            // A missing Branch_per key is stored as "0", and an empty string becomes "0". The
            // branch IN list therefore always has at least one value, because SQL Server rejects
            // an empty IN ().
            if (Session["Branch_per"] != null)
            {
                Branchids = Session["Branch_per"].ToString();
                if (Branchids.Length == 0)
                {
                    Branchids = ("0");
                }
            }
            else

            {
                Session["Branch_per"] = ("0");
                Branchids = "0";

            }

            string AlQuery;
                // Chkshiftlist is bound to branch rows: BranchId as the value and Branch_name as
                // the text, sorted by name.
                AlQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + Branchids + ") Order By  Branch_Name ";
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), AlQuery);
            Chkshiftlist.DataSource = dt;
            Chkshiftlist.DataTextField = dt.Columns[1].ToString();
            Chkshiftlist.DataValueField = dt.Columns[0].ToString();
            Chkshiftlist.DataBind();

            // A department is listed only if it is in Department_per and at least one employee in
            // a permitted branch belongs to it. Because the query selects *, the table's first
            // column must be the id and its second the name.
            DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + Branchids + ")) and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();

            // Designations are not filtered by any permission or by the other selections; every
            // row of mst_designation is listed.
            DataTable designations = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");
            ChkDesignationList.DataSource = designations;
            ChkDesignationList.DataTextField = designations.Columns[1].ToString();
            ChkDesignationList.DataValueField = designations.Columns[0].ToString();
            ChkDesignationList.DataBind();

            qry1 = "";
            qry2 = "";
            qry3 = "";

            // The initial enabled state of the employee list follows the radio buttons' markup
            // defaults. With all employees chosen, the list is disabled because the report builds
            // the employee set from the other filters instead.
            if (optFewEmployee.Checked)
            {
                chkemployeelist.Enabled = true;
            }
            if (optAllemployee.Checked)
            {
                chkemployeelist.Enabled = false;
                foreach (ListItem li in chkemployeelist.Items)
                {
                }

            }



            // Each fragment lists the selected items' values, then Remove drops the last character
            // and a ")" is appended. For example, selected ids 2 and 7 give "companyid in(2,7,",
            // trimmed to "companyid in(2,7" and closed as "companyid in(2,7)". With nothing
            // selected, the removed character is the "(" itself.
            if (FewCompany.Checked)
            {
                qry1 = "companyid in(";
                foreach (ListItem li in chkcompanylist.Items)
                {
                    if (li.Selected == true)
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
            // The branch and department fragments start with "and" so they can follow the company
            // fragment. Allshift1 drives the branch filter and optfewDesignation the department
            // filter.
            if (Allshift1.Checked)
            {
                qry2 = "and BranchID in(";
                foreach (ListItem li in Chkshiftlist.Items)
                {
                    if (li.Selected == true)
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
            if (optfewDesignation.Checked)
            {
                qry3 = "and deptid in(";
                foreach (ListItem li in chkdepartmentlist.Items)
                {
                    if (li.Selected == true)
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

            // "empid=empid" is always true. It fills the slot after the literal "and" in the
            // employee query when no company, branch or department fragment was built, which keeps
            // the WHERE clause well formed.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = "empid=empid ";
            }

            try
            {
                // Branch_per is checked again so the employee query below gets the same "0"
                // fallback as the branch list.
                if (Session["Branch_per"] != null)
                {
                    Branchids = Session["Branch_per"].ToString();
                    if (Branchids.Length == 0)
                    {
                        Branchids = ("0");
                    }
                }
                else

                {
                    Session["Branch_per"] = ("0");
                }


                // An employee is listed only while ReginDate plus 45 days is today or later. A
                // ReginDate 40 days ago keeps the employee; one 50 days ago drops them. A
                // ReginDate of 8 characters or fewer uses today plus 45 days, which always passes.
                // The display text is the lower-cased name followed by the code in parentheses:
                // "ABC" with code "E01" shows as "abc(E01)".
                DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where   (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  and branchid in(" + Branchids + ") and " + qry1 + qry2 + qry3 + qry4 + " and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");

                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();

            }

            catch (Exception ex)
            {
                // Any failure, such as a malformed fragment or a missing Department_per, is
                // swallowed, and the employee list is left with no items.
                chkemployeelist.Items.Clear(); chkemployeelist.DataBind();
            }
        }
    }        

    /// <summary>
    /// For every list whose "all" radio button is checked, marks each item selected. AllDesignation
    /// drives the department list and RadioButton1 drives the designation list. The list contents
    /// are not rebound.
    /// </summary>
    void checkall()
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }
        if (Allshift.Checked == true)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }
        if (AllDesignation.Checked == true)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }
        }
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }
        if (optAllemployee.Checked == true)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }
    }

    /// <summary>
    /// Grants access when the comma-separated permission string contains the number 44 as a whole
    /// entry. A regular user's string comes from the per column of Mst_user, and the uid "emp" uses
    /// the fixed list "21,42,43,52,27".
    /// </summary>
    private void CheckRights()
    {
        string rights = "";
        bool found = false;
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
                // The uid is placed directly into the query text. If no row matches, Rows[0]
                // throws, the catch swallows it and access is refused.
                rights = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "").Rows[0]["per"].ToString();
            }
            else
            {
                rights = "21,42,43,52,27";
            }
            string permissionNumber = "";
            int requiredPermission = 44;
            // The string is scanned one character at a time. Characters are added to
            // permissionNumber until a comma, and then the finished number is compared with 44.
            // For "21, 44,5": "21" does not match; the space is trimmed to nothing, so the next
            // entry reads "44" and matches; the "5" left after the last comma is checked after the
            // loop.
            foreach (char c in rights)
            {
                object chr = c;
                if (chr.ToString() == ",")
                {
                    // Convert.ToInt32 throws on an empty entry, such as one between two adjacent
                    // commas, and on any non-digit text. The catch then keeps whatever found held
                    // at that point, so a match seen before the bad entry still counts.
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                    permissionNumber = permissionNumber + chr.ToString().Trim();
            }
            // The last entry has no trailing comma, so it is compared here. The length check skips
            // an empty tail when the string ends with a comma.
            if (permissionNumber.Length > 0 && requiredPermission == Convert.ToInt32(permissionNumber))
            {
                found = true;
            }
        }
        catch (Exception ex)
        {
        }

        // A missing uid makes the try block throw before found is set, and it is not redirected
        // here. Page_Load handles that case with its own redirect to Default.aspx.
        if (found == false && Session["uid"] != null)
        {
            Response.Redirect("welcome.aspx");

        }

    }
    /// <summary>
    /// When FewCompany is checked, rebinds the branch list to branches of the selected companies.
    /// Otherwise it rebinds the department list from Department_per and leaves the branch list as
    /// it was. Unlike Page_Load, the branch query filters only by company, not by Branch_per.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked)
        {
            // This fragment has no leading "and" because it forms the whole WHERE condition,
            // wrapped in parentheses. With no company selected it becomes "CompanyID in)", and the
            // swallowed query error leaves the branch list unchanged.
            qry1 = "CompanyID in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected == true)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
            try
            {
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = dt;
                // Select * relies on Mst_Branch having its id in the first column and its name in
                // the second.
                Chkshiftlist.DataTextField = dt.Columns[1].ToString();
                Chkshiftlist.DataValueField = dt.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {

            // The department list is rebuilt from Department_per alone, without the
            // employee-in-branch test Page_Load applies.
            DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();

        }

    }
    /// <summary>
    /// Rebinds the employee list using all four filters: company, branch, department and
    /// designation. For each level, the "few" radio uses only the selected items and the other
    /// setting uses every item currently in the list. It is called when the department selection
    /// changes.
    /// </summary>
    private void fillemployeeDesig()
    {

        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        if (FewCompany.Checked)
        {
            // Every fragment here starts with "And" or "and" because it is appended directly after
            // the ReginDate condition of the query.
            qry1 = " And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected == true)
                {
                    qry1 = qry1 + li.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            // When FewCompany is not checked, every company in the list is included. The list
            // already holds only permitted companies, so this is the permitted set rather than no
            // filter. An empty list leaves "And companyid in)" and the query fails into the catch.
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
                if (li.Selected == true)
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
                if (li.Selected == true)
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
        // optFewEmployee0 drives the designation filter: when it is checked, only selected
        // designations pass.
        if (optFewEmployee0.Checked)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li in ChkDesignationList.Items)
            {
                if (li.Selected == true)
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


            if (Session["Branch_per"] != null)
            {
                string Branchids = Session["Branch_per"].ToString();
                if (Branchids.Length == 0)
                {
                    Branchids = ("0");
                }
            }
            else

            {
                Session["Branch_per"] = ("0");
            }
            // Distinct drops duplicate employee rows. The same 45-day ReginDate rule as in
            // Page_Load applies, and Department_per is applied again on top of the department
            // fragment.
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
            // An empty result clears the list, so employees from an earlier, wider selection do
            // not stay visible.
            if (employees.Rows.Count > 0)
            {


                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();


            }
            else
            {
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception ex)
        {
            // Any query failure, including one caused by an empty fragment, also leaves the
            // employee list empty.
            chkemployeelist.Items.Clear(); chkemployeelist.DataBind();
        }
    }
    /// <summary>
    /// Does the same as fillemployeeDesig but without a designation condition: qry4 is cleared, so
    /// the employee list depends only on company, branch and department.
    /// </summary>
    private void fillemployee()
    {

        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked)
        {
            // Each fragment falls back to every item in its list when its "few" radio is not
            // checked. The resulting set is the one Page_Load bound from the permission lists.
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                if (li.Selected == true)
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
                if (li.Selected == true)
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
                if (li.Selected == true)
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
        // Clearing qry4 before the query keeps any designation fragment left by an earlier call on
        // this request out of the SQL.
        qry4 = "";
        try
        {



            if (Session["Branch_per"] != null)
            {
                string Branchids = Session["Branch_per"].ToString();
                if (Branchids.Length == 0)
                {
                    Branchids = ("0");
                }
            }
            else

            {
                Session["Branch_per"] = ("0");
            }






            // Same shape as the query in fillemployeeDesig, with the designation slot empty.
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (employees.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else
            {
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception ex)
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }

    }
    /// <summary>
    /// When Allshift1 is checked, lists only permitted departments that have an employee in one of
    /// the selected branches. Otherwise every department in Department_per is listed.
    /// </summary>
    private void Filldepartment()
    {
        string Branchids = "";
        if (Allshift1.Checked)
        {
            qry1 = "BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected == true)
                {
                    Branchids = Branchids + li.Value + ",";
                }
            }
            // The trailing comma is removed and a ")" appended. That ")" closes the subquery
            // opened by "DeptId in(". Branches 2 and 5 give "2,5)", and the text reads "BranchId
            // in (2,5))", which balances. With no branch selected the SQL is malformed, the error
            // is swallowed, and the department list keeps its old items.
            if (Branchids.Length > 1)
            {
                Branchids = Branchids.Remove(Branchids.Length - 1);
                Branchids = Branchids + ")";
            }
            try
            {
                // The Department_per condition sits outside the subquery, after the ")" that
                // Branchids supplied, so it filters departments rather than employees.
                DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + Branchids + ")  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }

    /// <summary>
    /// Produces the chosen report in three steps: check and normalize the dates, collect the target
    /// employees, then either stream a file directly or save parameters in Session for a viewer
    /// page.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {

        

        Session["pagename"] = "Leavereport.aspx";
        string emplist = "";
        string fromdate = "";
        string todate = "";
        try
        {
            // For Persian input, txtdate1 and txttodate1 are read at fixed positions: year at 0–3,
            // month at 5–6, day at 8–9. Database.getEnglishDate converts them to dd/MM/yyyy in
            // txtdate and txttodate. Input that is too short throws, which shows the alert and
            // stops.
            if (Session["language"] == "Persian")
            {

                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "dd/MM/yyyy");
                txttodate.Text = Database.getEnglishDate(txttodate1.Text.Substring(0, 4), txttodate1.Text.Substring(5, 2), txttodate1.Text.Substring(8, 2), "dd/MM/yyyy");
            }
        }
        catch (Exception ex)
        {
            // All alerts on this page register under the key "vv". Each path returns right after
            // registering, so only one alert reaches the browser per request.
            string script = "<script> alert('Message: Please select fromdate to Todate')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        DateTime checkedFromDate;
        DateTime checkedToDate;
        // Both dates must match dd/MM/yyyy exactly under the invariant culture. This guarantees
        // the fixed Substring offsets below (day at 0, month at 3, year at 6) are always within
        // range.
        if (!DateTime.TryParseExact(txtdate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out checkedFromDate)
            || !DateTime.TryParseExact(txttodate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out checkedToDate))
        {
            string dateMessage = "<script> alert('Message: Please select fromdate to Todate')</script>";
            this.Page.RegisterStartupScript("vv", dateMessage);
            return;
        }

        // Rearranges DD/MM/YYYY text into YYYY/MM/DD. Most report branches below overwrite these
        // values; only the leave-balance branch passes this form on.
        fromdate = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
        todate = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

        // With the "few employees" radio checked, the selected employee ids are joined with "|",
        // keeping the trailing pipe: ids 4 and 9 give "4|9|". The string goes to
        // BusinessObject.InsertEmpId.
        if (optFewEmployee.Checked)
        {
            emplist = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected == true)
                {
                    emplist = emplist + li.Value + "|";

                }
            }

            // Nothing selected shows an alert and stops before any report runs.
            if (emplist.Trim().ToString().Equals(""))
            {
                string script = "<script> alert('Message: Please select employee name')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            BusinessObject.InsertEmpId(emplist);

        }
        else
        {
            // Without a hand-picked employee list, the target set is rebuilt from the four filter
            // lists in the same way as in fillemployeeDesig.
            emplist = "";
            if (FewCompany.Checked)
            {
                qry1 = " And companyid in(";
                foreach (ListItem li in chkcompanylist.Items)
                {
                    if (li.Selected == true)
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
                    if (li.Selected == true)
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
                    if (li.Selected == true)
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
            if (optFewEmployee0.Checked)
            {
                qry4 = "and DesigID in(";
                foreach (ListItem li in ChkDesignationList.Items)
                {
                    if (li.Selected == true)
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

            // temp_empid is truncated before the insert, so it holds only the employees chosen on
            // this request. The yearly summary and leave-encashment queries join it to restrict
            // their rows.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "truncate table temp_empid");
            if (qry4.Trim() == "")
            {
                qry4 = "Empid=Empid";
            }
            try
            {
                // Insert failures are swallowed. Because the table was already truncated, a
                // failure leaves temp_empid empty and the later joins return no rows.
                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " INSERT INTO temp_empid (empid) Select Distinct  empid from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "    and  Deptid in(" + Session["Department_per"].ToString() + ") ");
            }
            catch (Exception ex)

            {
            }
        }
        // An employee-type login adds its own id through InsertEmpId, on top of whatever the steps
        // above collected.
        if (Session["utype"].ToString() == "emp")
        {
            emplist = Session["empid"].ToString() + "|";
            BusinessObject.InsertEmpId(emplist);
        }



        // The yearly summary uses yyyyMMdd strings. They are compared with convert(..., 112),
        // which also gives yyyymmdd, so string BETWEEN orders the same way as the dates do.
        if (RDyearlysummary.Checked == true)
        {


            fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            todate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            Session["ReportName"] = "RDyearlysummary";
            // A holiday or weekly-off day counts again as "present" when in1 holds more than 10
            // characters. Total_PaidDay adds present, leave, holiday, holiday-present, weekly-off
            // and weekly-off-present. For example, 20 present, 2 leave, 1 holiday worked and 4
            // weekly offs not worked give 20+2+1+1+4+0 = 28.
            DataTable reportRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Empcode, Empname ,e.Dept_Names as Department ,SUM(PRESENTVALUE) as PRESENTVALUE,SUM(ABSENTVALUE) as ABSENTVALUE, sum(LEAVEVALUE) as LEAVEVALUE, sum(HOLIDAY_VALUE) as HOLIDAY_VALUE,SUM(CASE WHEN HOLIDAY_VALUE = 1  and len(in1) > 10  THEN  1 ELSE 0 END) as Holiday_Present,sum(WO_VALUE) as WO_VALUE,SUM(CASE WHEN WO_VALUE = 1  and len(in1) > 10  THEN  1 ELSE 0 END) as WeeklyOffPresent,SUM(PRESENTVALUE) +sum(LEAVEVALUE) +sum(HOLIDAY_VALUE)+SUM(CASE WHEN HOLIDAY_VALUE = 1  and len(in1)>10  THEN  1 ELSE 0 END)+sum(WO_VALUE)  +SUM(CASE WHEN WO_VALUE = 1  and len(in1)>10  THEN  1 ELSE 0 END)  as Total_PaidDay from Tran_Attendance t , Mst_Employee e, Temp_EmpId te where  t.EmpId = e.EmpId  and te.EmpId = t.EmpId  and   convert(char(10), dateoffice, 112)   between '" + fromdate + "'   and '" + todate + "' group  by Empcode, Empname, e.Dept_Names  order by Empname  ");
            Aspose.Excel.Excel excel = new Aspose.Excel.Excel();
            // The workbook starts from the template yearlySummaryDetails.xls. Only its first
            // worksheet is filled.
            string strPat = Server.MapPath("~/Template/") + "yearlySummaryDetails.xls";
            excel.Open(strPat);
            Aspose.Excel.Worksheet currentSheet = excel.Worksheets[0];
            // The rows are imported without headers, starting at row index 2, so the template's
            // first two rows stay above the data. lastDataRow is the index of the last imported
            // row: five rows give 4 + 2 = 6.
            int colStats = reportRows.Rows.Count - 1;
            int colcount = reportRows.Columns.Count;
            int rowcount = 2;
            int lastDataRow = colStats + rowcount;
            currentSheet.Cells.ImportDataTable(reportRows, false, rowcount, 0);
            // The title text goes into the top-left cell, A1, of the sheet.
            currentSheet.Cells[0, 0].PutValue("Attendance Summary Report for the perid : " + txtdate.Text.ToString() + " To " + txttodate.Text.ToString());
            // The rows after the data are deleted. With data, 8 rows are removed starting just
            // below it: five rows delete indexes 7 to 14. With no data, lastDataRow is 1 and 9
            // rows are removed starting at index 2.
            if (reportRows.Rows.Count == 0)
            {
                currentSheet.Cells.DeleteRows(lastDataRow + 1, 10 - (rowcount - 1));
            }

            else
                currentSheet.Cells.DeleteRows(lastDataRow + 1, 10 - rowcount);
            System.IO.MemoryStream MyStream = new System.IO.MemoryStream();


            // The workbook is saved in the older Excel binary format into memory and written as an
            // attachment. Response.End stops the page, so no HTML is added after the file bytes.
            excel.Save(MyStream, Aspose.Excel.FileFormatType.Excel2000);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("content-disposition", "attachment; filename=AttendanceSummary.xls");
            Response.BinaryWrite(MyStream.ToArray());
            MyStream.Dispose();
            Response.End();
            return;

        }
        // The leave-transaction and holiday/week-off reports produce no output here. They store
        // yyyyMMdd dates and the from-date's year in Session and fall through to the viewer
        // redirect at the end.
        if (OptLeaveTran.Checked == true)
        {


             fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
             todate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);

            Session["ReportName"] = "OptLeaveTran";
            Session["rptfrdt"] = fromdate;
            Session["year"] = txtdate.Text.Substring(6, 4);
            Session["rpttodt"] = todate;

        }
        if (RD_yearholiday_wo.Checked == true)
        {
            fromdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            todate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            Session["ReportName"] = "RD_yearholiday_wo";
            Session["rptfrdt"] = fromdate;
            Session["year"] = txtdate.Text.Substring(6, 4);
            Session["rpttodt"] = todate;
        }

        // The LWP report formats its dates as MM/dd/yyyy to match convert(..., 101). BETWEEN then
        // compares that text month first, and the year(dateoffice) condition limits rows to the
        // to-date's year.
        if (Rdlwp.Checked)
        {
          fromdate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);

            todate = txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2) + "/" + txttodate.Text.Substring(6, 4);
            // Each employee's AbsentValue is summed over days where it is above zero. Only
            // employees with a ReginDate shorter than 3 characters are included. The Temp_EmpId
            // selection is not joined here, so the rows cover every employee within
            // Department_per.
            DataTable reportRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select ROW_NUMBER() Over (Order by EmpCode) As SNo  ,EmpCode 'Employee Code' ,empname as 'Employee Name' ,'" + txttodate.Text.Trim() + "' as PayDate ,sum(AbsentValue) as LWP ,'' as Remarks  from  tran_Attendance t,mst_employee e where AbsentValue>0  and t.empid=e.empid  And  convert(char(10),dateoffice,101)  between '" + fromdate + "' and '" + todate + "'    and year(dateoffice)=" + txttodate.Text.Substring(6, 4) + "    and  LEN(ReginDate)<3     and  e.Deptid in(" + Session["Department_per"].ToString() + ")  group by EmpCode,empname order by EmpCode ");
            System.Data.DataSet ds11 = new System.Data.DataSet();
          
                // A DataGrid is rendered to an HTML table and sent with the Excel content type and
                // an .xls name. With no rows, nothing is sent and the page simply re-renders.
                if (reportRows.Rows.Count > 0)
                {
              
                    string fileName = "LWPReport.xls";
                    System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                    System.Web.UI.HtmlTextWriter htmlWrite = new System.Web.UI.HtmlTextWriter(stringWrite);
             
                    DataGrid dgGrid = new DataGrid();

               


                    dgGrid.DataSource = reportRows;
                    dgGrid.DataBind();

                    dgGrid.RenderControl(htmlWrite);
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName + "");
                    this.EnableViewState = false;
                    Response.Write(stringWrite.ToString());
                    Response.End();

                }
                return;
            }
        

            // Runs the same LWP query, but renders a GridView to HTML and converts it to PDF.
            // iTextSharp's HtmlWorker parses the HTML into an A4 document with a zero bottom
            // margin.
            if (RadioButton2.Checked)
            {
                fromdate = txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2) + "/" + txtdate.Text.Substring(6, 4);
                todate = txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2) + "/" + txttodate.Text.Substring(6, 4);

                DataTable reportRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select ROW_NUMBER() Over (Order by EmpCode) As SNo  ,EmpCode 'Employee Code' ,empname as 'Employee Name' ,'" + txttodate.Text.Trim() + "' as PayDate ,sum(AbsentValue) as LWP ,'' as Remarks  from  tran_Attendance t,mst_employee e where AbsentValue>0  and t.empid=e.empid  And  convert(char(10),dateoffice,101)  between '" + fromdate + "' and '" + todate + "'    and year(dateoffice)=" + txttodate.Text.Substring(6, 4) + "    and  LEN(ReginDate)<3    and  e.Deptid in(" + Session["Department_per"].ToString() + ") group by EmpCode,empname order by EmpCode ");
                System.Data.DataSet ds11 = new System.Data.DataSet();

                if (reportRows.Rows.Count > 0)
                {
                    
                    System.Web.UI.WebControls.GridView gv = new System.Web.UI.WebControls.GridView();
                    gv.AllowPaging = false;
                    gv.HeaderStyle.BackColor = System.Drawing.Color.Magenta;
                    gv.DataSource = reportRows;
                    gv.DataBind();
                    Response.ContentType = "application/pdf";
                    Response.AddHeader("content-disposition", "attachment;filename=LWPReport.pdf");
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    StringWriter sw = new StringWriter();
                    HtmlTextWriter hw = new HtmlTextWriter(sw);
                    gv.RenderControl(hw);
                    StringReader sr = new StringReader(sw.ToString());
                    iTextSharp.text.Document pdfDoc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 10f, 10f, 10f, 0.0F);
                    iTextSharp.text.html.simpleparser.HtmlWorker htmlparser = new iTextSharp.text.html.simpleparser.HtmlWorker(pdfDoc);
                    // PdfWriter is attached to the response stream before the document is opened,
                    // so the parsed content is written straight to the client.
                    iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDoc, Response.OutputStream);
                    pdfDoc.Open();
                    htmlparser.Parse(sr);
                    pdfDoc.Close();
                    Response.Write(pdfDoc);
                    Response.End();
                }
                return;
            }
            // The leave-encashment report uses only the year of the from-date. It lists every
            // LeaveIncash row whose Date1 falls in that year, for employees found in Temp_EmpId.
            if (RdleaveEncash.Checked)
            {
                 fromdate = txtdate.Text.Substring(6, 4);

                // convert(..., 103) formats the encashment date as dd/mm/yyyy text.
                DataTable reportRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select ROW_NUMBER() Over (Order by EmpCode) As SNo ,EmpCode,CardNo,EmpName,LeaveCode,LeaveInCash as LeaveEnCash,CONVERT(char(10),Date1,103) as LeaveEnCashDate from LeaveIncash l,Mst_Employee e ,Temp_EmpId t where e.EmpId=l.empid and e.EmpId=t.EmpId    and  e.Deptid in(" + Session["Department_per"].ToString() + ") and year(Date1)=" + fromdate);


                System.Data.DataSet ds11 = new System.Data.DataSet();

                if (reportRows.Rows.Count > 0)
                {

                    string fileName = "LeaveEn_Cash.xls";
                    System.IO.StringWriter stringWrite = new System.IO.StringWriter();
                    System.Web.UI.HtmlTextWriter htmlWrite = new System.Web.UI.HtmlTextWriter(stringWrite);

                    DataGrid dgGrid = new DataGrid();




                    dgGrid.DataSource = reportRows;
                    dgGrid.DataBind();

                    dgGrid.RenderControl(htmlWrite);
                    Response.ContentType = "application/vnd.ms-excel";
                    Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName + "");
                    this.EnableViewState = false;
                    Response.Write(stringWrite.ToString());
                    Response.End();

                }
                return;
            }


            // The leave-balance report keeps the YYYY/MM/DD form built near the top of this
            // method.
            if (OptLeaveBalance.Checked == true)
            {
                Session["ReportName"] = "YearlyLeaveBalance";
                Session["rptfrdt"] = fromdate;
                Session["rpttodt"] = todate;

            }
            // Each language opens its own viewer page. With chknewwindow checked, a window.open
            // script keeps this page and opens the viewer in a new window; otherwise the browser
            // is redirected. If no language branch matches, nothing further happens and the page
            // re-renders.
            if (Session["language"] == "English")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Norwegian")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Norwegian_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Norwegian_ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Swedish")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Swedish_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Swedish_ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Spanish")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('ReportViewer_Spanish.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("ReportViewer_Spanish.aspx");
                }
            }
            else if (Session["language"] == "Danish")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Danish_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Danish_ReportViewer.aspx");
                }
            }
            else if (Session["language"] == "Thai")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Thai_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Thai_ReportViewer.aspx");
                }
            }

            else if (Session["language"] == "Persian")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Persian_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Persian_ReportViewer.aspx");
                }
            }

            else if (Session["language"] == "Arabic")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Arabic_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Arabic_ReportViewer.aspx");
                }
            }

            else if (Session["language"] == "Turkish")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('Turkish_ReportViewer.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("Turkish_ReportViewer.aspx");
                }
            }

            else if (Session["language"] == "vietnamese")
            {
                if (chknewwindow.Checked == true)
                {
                    string script = "<script>window.open('ReportViewer_vietnamese.aspx')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    Response.Redirect("ReportViewer_vietnamese.aspx");
                }
            
        }
    }
    /// <summary>
    /// Leaves the page without saving anything.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void txtdate_TextChanged1(object sender, EventArgs e)
    {
    }
    protected void txttodate_TextChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Selects every company item, then rebinds the branch list to all branches in Branch_per,
    /// ordered by company. Missing or empty Branch_per falls back to "0", as in Page_Load. The
    /// rebind replaces the items, so no branch stays selected afterwards.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }
        if (SelectAllCommany.Checked == true)
        {
            string Branchids = (Session["Branch_per"] != null && Session["Branch_per"].ToString().Length > 0) ? Session["Branch_per"].ToString() : "0";
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + Branchids + ") order by CompanyID");
            Chkshiftlist.DataSource = dt;
            Chkshiftlist.DataTextField = dt.Columns[1].ToString();
            Chkshiftlist.DataValueField = dt.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }
    /// <summary>
    /// The three calls run in order because each one reads list contents left by the one before it:
    /// branches, then departments, then employees.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Marks every branch selected, then rebuilds the departments and employees that depend on the
    /// branch choice.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (Allshift.Checked == true)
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
    /// Only the employee list is rebuilt; the department list keeps its current items.
    /// </summary>
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();
    }
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {
    }
    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {


    }
    /// <summary>
    /// Uses fillemployeeDesig, so the designation filter also applies when the department selection
    /// changes.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    /// <summary>
    /// Selects every designation item without rebinding any other list.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }
    }
    /// <summary>
    /// Selects and disables the employee list, then rebinds it from the current filters. With
    /// optFewEmployee unchecked, cmdShowReport_Click ignores these selections and rebuilds the
    /// employee set from the filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optAllemployee.Checked == true)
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
            foreach (ListItem li in chkemployeelist.Items)
            {
            }

        }
        fillemployee();
    }
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Re-enables the employee list so individual employees can be picked. The items already bound
    /// stay as they are.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
        }

    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    protected void OptLeaveBalance_CheckedChanged(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Toggles every company item to match the check box. The dependent branch, department and
    /// employee lists are not rebound.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in chkcompanylist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Toggles every branch item to match the check box. Nothing downstream is rebound.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked)
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in Chkshiftlist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Toggles every department item to match the check box. Nothing downstream is rebound.
    /// </summary>
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked)
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in chkdepartmentlist.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Toggles every designation item to match the check box. Nothing downstream is rebound.
    /// </summary>
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked)
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in ChkDesignationList.Items)
            {
                li.Selected = false;
            }
        }
    }
    /// <summary>
    /// Toggles every employee item to match the check box. This only affects the report when the
    /// "few employees" radio is checked.
    /// </summary>
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked)
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = false;
            }
        }
    }
    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {

    }
}
