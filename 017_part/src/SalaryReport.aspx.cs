/*
 * Runs a salary report screen. It fills linked check-box lists of companies, branches,
 * departments, designations and employees from SQL Server, then does one of three things: streams
 * a bank-upload spreadsheet, passes a report choice to a viewer page through session state, or
 * emails each chosen employee a PDF pay slip. Session values set elsewhere go straight into the
 * queries: the connection string under "con", the user id, and comma-separated permitted id lists.
 * The fill methods share the qry fields as scratch space for WHERE fragments, and they run in list
 * order because each one reads the selections bound by the one before. Emailing renders
 * ReportViewer1 to a file for each employee, so the local report must be set up before
 * ExportReportToPDF runs.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Net;
using System.IO;

using Microsoft.Reporting.WebForms;

public partial class SalaryReport : System.Web.UI.Page
{
    /// <summary>
    /// These fields are static, so one value is shared by every request and user of the
    /// application. Page_Load resets both to zero on each first, non-postback load.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;
    /// <summary>
    /// Scratch field for the fourth WHERE fragment. cmdShowReport_Click reuses it for a
    /// pipe-separated list of employee ids instead of SQL.
    /// </summary>
    public string qry4 = "";


    /// <summary>
    /// Company, branch and department fragments. Whether a fragment starts with "and" differs from
    /// method to method, so the method that joins them into a query decides their exact shape.
    /// </summary>
    public string qry1;
    public string qry2;
    public string qry3;

    protected System.Web.UI.WebControls.Label lblSalaryReport;
    protected System.Web.UI.WebControls.Label lblSelectMonth;
    protected System.Web.UI.WebControls.Label lblForMonth;
    /// <summary>
    /// Date picker used only when the session language is Persian. In that case Page_Load shows
    /// Panel6 and hides txtdate, and cmdShowReport_Click converts this control's value back into
    /// txtdate.
    /// </summary>
    protected Heidarpour.WebControlUI.DatePicker txtdate1;
    protected System.Web.UI.WebControls.Panel Panel6;
    protected System.Web.UI.WebControls.TextBox txtdate;
    protected AjaxControlToolkit.CalendarExtender cal1;
    protected System.Web.UI.WebControls.CheckBox CheckBox6;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label lblSelectionBy;
    /// <summary>
    /// The radio buttons come in "all" and "few" pairs, one pair per list. The code reads Allshift1
    /// as "few" for branches, optfewDesignation as "few" for departments and optFewEmployee0 as
    /// "few" for designations. AllDesignation and RadioButton1 select all departments and all
    /// designations respectively.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButton SelectAllCommany;
    protected System.Web.UI.WebControls.Label lblAllCompany;
    protected System.Web.UI.WebControls.RadioButton FewCompany;
    protected System.Web.UI.WebControls.Label lblFewCompany;
    protected System.Web.UI.WebControls.CheckBox CheckBox1;
    protected System.Web.UI.WebControls.Label lblCompanySelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList chkcompanylist;
    protected System.Web.UI.WebControls.RadioButton Allshift;
    protected System.Web.UI.WebControls.Label lblAllBranch;
    protected System.Web.UI.WebControls.RadioButton Allshift1;
    protected System.Web.UI.WebControls.Label lblFewBranch;
    protected System.Web.UI.WebControls.CheckBox CheckBox2;
    protected System.Web.UI.WebControls.Label lblBranchSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList Chkshiftlist;
    protected System.Web.UI.WebControls.RadioButton AllDesignation;
    protected System.Web.UI.WebControls.Label lblAllDepartment;
    protected System.Web.UI.WebControls.RadioButton optfewDesignation;
    protected System.Web.UI.WebControls.Label lblFewDepartment;
    protected System.Web.UI.WebControls.CheckBox CheckBox3;
    protected System.Web.UI.WebControls.Label lblDepartmentSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList chkdepartmentlist;
    protected System.Web.UI.WebControls.RadioButton RadioButton1;
    protected System.Web.UI.WebControls.Label lblAllDesignation;
    protected System.Web.UI.WebControls.RadioButton optFewEmployee0;
    protected System.Web.UI.WebControls.Label lblFewDesignation;
    protected System.Web.UI.WebControls.CheckBox CheckBox4;
    protected System.Web.UI.WebControls.Label lblDesignationSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.CheckBoxList ChkDesignationList;
    protected System.Web.UI.WebControls.RadioButton optAllemployee;
    protected System.Web.UI.WebControls.Label lblAllemployee;
    protected System.Web.UI.WebControls.RadioButton optFewEmployee;
    protected System.Web.UI.WebControls.Label lblFewEmployee;
    protected System.Web.UI.WebControls.CheckBox CheckBox5;
    protected System.Web.UI.WebControls.Label lblEmployeeSelectAllDeSelectAll;
    protected System.Web.UI.WebControls.TextBox inputSearch;
    protected System.Web.UI.WebControls.CheckBoxList chkemployeelist;
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected System.Web.UI.WebControls.Label lblSelectReport;
    protected System.Web.UI.WebControls.RadioButton RdMonthlyStatement;
    protected System.Web.UI.WebControls.Label lblMonthlyStatement;
    protected System.Web.UI.WebControls.RadioButton Rdpayslip;
    protected System.Web.UI.WebControls.Label lblPaySlip;
    protected System.Web.UI.WebControls.RadioButton RdBankupload;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.RadioButton RdPfStatement;
    protected System.Web.UI.WebControls.Label lblPFStatement;
    protected System.Web.UI.WebControls.RadioButton RdEsi;
    protected System.Web.UI.WebControls.Label lblESIStatement;
    protected System.Web.UI.WebControls.RadioButton Overtime;
    protected System.Web.UI.WebControls.Label lblOverTime;
    protected System.Web.UI.WebControls.RadioButton RdpayslipV;
    protected System.Web.UI.WebControls.Label lblPaySlipvertical;
    protected System.Web.UI.WebControls.RadioButton Rd_Esi_Report;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Button cmdShowReport;
    protected System.Web.UI.WebControls.Button Btn_SendEmail;
    protected System.Web.UI.WebControls.Button btnClose;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Salaryreport;
    protected Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
   

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the browser and any proxy do not
        // reuse a cached copy of this page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
             // Database.menutype picks the layout width. "H" gets the full-width container-fluid
             // class; any other value gets the fixed container class.
             if (Database.menutype ==  "H")
           {
               Salaryreport.Attributes.Add("class", "container-fluid");
              }
             else
            {
                Salaryreport.Attributes.Add("class", "container");
               }
            //language
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // The session language selects an XML file in App_Data, e.g. "English" reads
                // ~/App_Data/English.xml. ReadXml turns the element groups into DataSet tables.
                System.Xml.XmlTextReader xmlreader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // Only the first row of the "salaryreport" table is read, and each column is named
                // after the control it labels. If the file yields no tables, the markup texts
                // stay. A file that has tables but no salaryreport table, or lacks a column,
                // throws here.
                if (ds.Tables.Count != 0)
                {

                    lblSalaryReport.Text = ds.Tables["salaryreport"].Rows[0]["lblSalaryReport"].ToString();
                    lblSelectMonth.Text = ds.Tables["salaryreport"].Rows[0]["lblSelectMonth"].ToString();
                    lblForMonth.Text = ds.Tables["salaryreport"].Rows[0]["lblForMonth"].ToString();
                    lblSelectionBy.Text = ds.Tables["salaryreport"].Rows[0]["lblSelectionBy"].ToString();
                    lblCompanySelectAllDeSelectAll.Text = ds.Tables["salaryreport"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                    lblBranchSelectAllDeSelectAll.Text = ds.Tables["salaryreport"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                    lblDepartmentSelectAllDeSelectAll.Text = ds.Tables["salaryreport"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                    lblDesignationSelectAllDeSelectAll.Text = ds.Tables["salaryreport"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    lblEmployeeSelectAllDeSelectAll.Text = ds.Tables["salaryreport"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();
                    lblAllCompany.Text = ds.Tables["salaryreport"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = ds.Tables["salaryreport"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = ds.Tables["salaryreport"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = ds.Tables["salaryreport"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = ds.Tables["salaryreport"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = ds.Tables["salaryreport"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = ds.Tables["salaryreport"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = ds.Tables["salaryreport"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = ds.Tables["salaryreport"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = ds.Tables["salaryreport"].Rows[0]["lblFewEmployee"].ToString();
                    lblSelectReport.Text = ds.Tables["salaryreport"].Rows[0]["lblSelectReport"].ToString();
                    lblMonthlyStatement.Text = ds.Tables["salaryreport"].Rows[0]["lblMonthlyStatement"].ToString();
                    lblPaySlip.Text = ds.Tables["salaryreport"].Rows[0]["lblPaySlip"].ToString();
                    lblPFStatement.Text = ds.Tables["salaryreport"].Rows[0]["lblPFStatement"].ToString();
                    lblESIStatement.Text = ds.Tables["salaryreport"].Rows[0]["lblESIStatement"].ToString();
                    lblOverTime.Text = ds.Tables["salaryreport"].Rows[0]["lblOverTime"].ToString();
                    lblPaySlipvertical.Text = ds.Tables["salaryreport"].Rows[0]["lblPaySlipvertical"].ToString();
                    cmdShowReport.Text = ds.Tables["salaryreport"].Rows[0]["cmdShowReport"].ToString();
                    btnClose.Text = ds.Tables["salaryreport"].Rows[0]["cmdclose"].ToString();
                }
            }
            if (Session["language"] == "Persian")
            {
                txtdate.Visible = false;
                Panel6.Visible = true;
            }
            // Both shared totals start from zero.
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            Aspose.Excel.License license1 = new Aspose.Excel.License();
            license1.SetLicense((System.IO.Stream)null);
            // Sets the default month to the current one in MM/yyyy form. Later code takes
            // characters 0–1 as the month and 3–6 as the year, so this format must be kept.
            txtdate.Text = txtdate.Text = DateTime.Now.ToString("MM/yyyy");
            // Runs before the session checks below. CheckRights reads Session["uid"] itself and
            // swallows any exception, so a missing uid falls through to the redirect that follows.
            CheckRights();
            // Each missing session key sends the user back to Default.aspx. Response.Redirect ends
            // the response, so the permission lists used in the queries below are never read while
            // null.
            if (Session["uid"] == null)
            {
                     Response.Redirect("Default.aspx");
            }
            if (Session["Department_per"] == null)
            {
                    Response.Redirect("Default.aspx");
            }
            if (Session["Company_per"] == null)
            {
                  Response.Redirect("Default.aspx");
           }
            //Company Binding
            string Companyid = "";
            // Company_per is a comma-separated id list inserted as it stands into the IN clause,
            // e.g. "1,4" gives CompanyId in(1,4). An empty value leaves the company list unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                Companyid = Session["Company_per"].ToString();
                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + Companyid + ")  order By CompanyId ");
                chkcompanylist.DataSource = dt;
                chkcompanylist.DataTextField = dt.Columns[1].ToString();
                chkcompanylist.DataValueField = dt.Columns[0].ToString();
                chkcompanylist.DataBind();
            }
            //Branch and Department Binding

            string branchid = "";
            // A missing or empty Branch_per becomes "0", which gives BranchId in(0). A missing key
            // is also stored back into the session, so later handlers see the same default.
            if (Session["Branch_per"] != null)
            {
                branchid = Session["Branch_per"].ToString();
                if (branchid.Length == 0) { branchid = "0"; }
            }
            else
            {
                Session["Branch_per"] = "0";
                branchid = "0";
            }

            string sql = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchid + ") Order By  Branch_Name ";
            System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();

            // Departments are limited in two ways: they must have at least one employee in the
            // permitted branches, and their ids must appear in Department_per.
            System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchid + "))      and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
            //Designation Binding
            
            System.Data.DataTable designations = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");
            // No permission filter applies to designations, so every row of mst_designation is
            // listed, ordered by name.
            ChkDesignationList.DataSource = designations;
            ChkDesignationList.DataTextField = designations.Columns[1].ToString();
            ChkDesignationList.DataValueField = designations.Columns[0].ToString();
            ChkDesignationList.DataBind();


            //Employee Binding 
            qry1 = "";
            qry2 = "";
            qry3 = "";
            // Mirrors the filter building done in the postback handlers. On a first load nothing
            // has been selected yet, so the fragments mostly come out empty.
            if (optFewEmployee.Checked == true)
            {
                chkemployeelist.Enabled = true;
            }
            if (optAllemployee.Checked == true)
            {
                chkemployeelist.Enabled = false;
                foreach (ListItem li3 in chkemployeelist.Items)
                {
                }
            }
            // Example: with companies 3 and 7 selected, the loop gives "companyid in(3,7,".
            // Removing the last comma and appending ")" gives "companyid in(3,7)".
            if (FewCompany.Checked == true)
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

            if (Allshift1.Checked == true)
            {
                qry2 = "and BranchID in(";
                foreach (ListItem li1 in Chkshiftlist.Items)
                {
                    if (li1.Selected)
                    {
                        qry2 = qry2 + li1.Value + ",";
                    }
                }
                qry2 = qry2.Remove(qry2.Length - 1);
                qry2 = qry2 + ")";
            }
            else
            {
                qry2 = "";
            }
            if (optfewDesignation.Checked == true)
            {
                qry3 = "and deptid in(";
                foreach (ListItem li2 in chkdepartmentlist.Items)
                {
                    if (li2.Selected)
                    {
                        qry3 = qry3 + li2.Value + ",";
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
            // When no fragment was built, qry4 adds a condition that holds for every row with a
            // non-null empid, so the WHERE clause still gets a trailing term.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = " and e.empid=e.empid ";
            }
            try
            {
                // Re-reads Branch_per and substitutes "0" for an empty value, so the branch filter
                // in the employee query below never gets an empty IN list.
                if (Session["Branch_per"] != null)
                {
                    branchid = Session["Branch_per"].ToString();
                    if (branchid.Length == 0) { branchid = "0"; }
                }
                else
                {
                    Session["Branch_per"] = "0";
                }
                // Lists employees who have a salary-detail row and belong to permitted departments
                // and branches. If the ReginDate text is longer than 8 characters, the CASE keeps
                // the employee only while that date plus 45 days is today or later. A shorter or
                // empty value compares today plus 45 days with today, so it always passes. The
                // display text is the lower-cased name followed by the code in brackets.
                System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select e.empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee  e ,dbo.Mst_SalaryDetail s where     e.empid=s.empid and  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   and  e.Deptid in(" + Session["Department_per"].ToString() + ") and branchid in(" + branchid + ")   " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            catch (Exception ex)
            {
                // Any query or binding failure leaves an empty employee list rather than an error
                // page.
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }



        }
    }

    /// <summary>
    /// Selects every item of each list whose "all" option is checked: companies, branches,
    /// departments (AllDesignation), designations (RadioButton1) and employees. It only changes
    /// selection and queries nothing.
    /// </summary>
    private void checkall()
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
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                li1.Selected = true;
            }
        }
        if (AllDesignation.Checked == true)
        {
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {
                li2.Selected = true;
            }
        }
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem li3 in ChkDesignationList.Items)
            {
                li3.Selected = true;
            }
        }
        if (optAllemployee.Checked == true)
        {
            foreach (ListItem li4 in chkemployeelist.Items)
            {
                li4.Selected = true;
            }
        }
    }

    /// <summary>
    /// Redirects to welcome.aspx unless permission number 36 appears in the user's comma-separated
    /// "per" list. For a numeric uid the list comes from Mst_user; the uid "emp" uses a fixed list
    /// instead.
    /// </summary>
    private void CheckRights()
    {
        string per = "";
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
                per = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "").Rows[0]["per"].ToString();
            }
            else
            {
                per = "21,42,43,52,27";
            }
            string permissionNumber = "";
            int requiredPermission = 36;
            bool found = false;
            // Parses the list character by character: digits accumulate until a comma, then the
            // gathered number is compared with 36 and cleared. A number is compared only when a
            // comma follows it. In the fixed list, 21, 42, 43 and 52 are compared, none equals 36,
            // and found stays false.
            foreach (var ch in per)
            {
                if (ch.ToString() == ",")
                {
                    // Any exception is swallowed by the empty catch below and no redirect happens.
                    // This covers a missing user row and an entry that Convert.ToInt32 cannot
                    // parse, such as the empty text between two adjacent commas.
                    if (requiredPermission == Convert.ToInt32(permissionNumber)) { found = true; }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + ch.ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Rebinds the branch list after a company change. With FewCompany checked, branches come only
    /// from the selected companies. Otherwise branches come from Branch_per, and the department
    /// list is also reloaded from Department_per alone.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked == true)
        {
            // Example: selected ids 2 and 5 give CompanyID in(2,5). The query wraps this in
            // brackets as its whole WHERE condition.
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
            // Query or binding errors are swallowed, which leaves the previous branch items in
            // place.
            try
            {
                System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") order by Branch_Name");
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception)
            {

            }
        }
        else
        {
            string branchid = "";
            if (Session["Branch_per"] != null)
            {
                branchid = Session["Branch_per"].ToString();
                if (branchid.Length == 0) { branchid = "0"; }
            }
            else
            {
                Session["Branch_per"] = "0";
                branchid = "0";
            }
            try
            {
                System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where BranchId in (" + branchid + " )   order by Branch_Name");
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception)
            {

            }

            // This department query runs outside the try, so a failure here propagates out of the
            // handler.
            System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Same company-driven branch refresh as fillBranch. The path without FewCompany reloads only
    /// the departments and leaves the branch list untouched.
    /// </summary>
    private void fillBranch1()
    {
        if (FewCompany.Checked == true)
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
                System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception)
            {

            }
        }
        else
        {

            // Both IN conditions use the same Department_per list, so the result is just the
            // departments named in it, ordered by name.
            System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ")   and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Rebuilds the employee list from company, branch, department and designation selections; it
    /// is used when the department selection changes. Each "all" path lists every item currently in
    /// its check box list. So even when "all" is chosen, employees stay limited to what the lists
    /// display.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        if (FewCompany.Checked == true)
        {
            // Every fragment here starts with "and", because the fragments follow the fixed
            // Active=1 condition in the query.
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
        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                if (li1.Selected)
                {
                    qry2 = qry2 + li1.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                qry2 = qry2 + li1.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {
                if (li2.Selected)
                {
                    qry3 = qry3 + li2.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            // cntdept records whether the department list has any item. If it is empty, the
            // fragment falls back to deptid in(0) instead of an empty IN list.
            int cntdept = 0;
            qry3 = "and deptid in(";
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {

                qry3 = qry3 + li2.Value + ",";
                cntdept = 1;
            }
            if (cntdept == 1)
            {
                qry3 = qry3.Remove(qry3.Length - 1);
                qry3 = qry3 + ")";
            }
            else
            {
                qry3 = " and deptid in(0) ";
            }
        }
        // optFewEmployee0 is the "few" choice for designations. Designations 4 and 9 checked, for
        // example, give "and DesigID in(4,9)".
        if (optFewEmployee0.Checked == true)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li2 in ChkDesignationList.Items)
            {
                if (li2.Selected)
                {
                    qry4 = qry4 + li2.Value + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem li2 in ChkDesignationList.Items)
            {
                qry4 = qry4 + li2.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        try
        {
            // This block only gives Branch_per a default. Unlike fillemployee, the query below
            // does not filter by branch id.
            if (Session["Branch_per"] != null)
            {
                string branchid = Session["Branch_per"].ToString();
                if (branchid.Length == 0) { }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            // Reads mst_employee alone, with Distinct and Active=1 and no salary-detail join. It
            // applies the same 45-day ReginDate window as the other employee queries.
            System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()     and  Deptid in(" + Session["Department_per"].ToString() + ") and Active=1   " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
            // An empty result clears the list explicitly, so employees from an earlier filter do
            // not stay selectable.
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
    /// Rebuilds the employee list from company, branch and department selections after any of them
    /// changes. It joins Mst_SalaryDetail, so only employees with a salary-detail row appear, and
    /// it always adds the permitted-branch filter from Branch_per.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked == true)
        {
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
            // With "all companies", every listed company counts, e.g. a list holding 1, 2 and 3
            // gives "And companyid in(1,2,3)".
            qry1 = "And companyid in(";
            foreach (ListItem li in chkcompanylist.Items)
            {
                qry1 = qry1 + li.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                if (li1.Selected)
                {
                    qry2 = qry2 + li1.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                qry2 = qry2 + li1.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {
                if (li2.Selected)
                {
                    qry3 = qry3 + li2.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            int cntdept = 0;
            qry3 = "and deptid in(";
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {

                qry3 = qry3 + li2.Value + ",";
                cntdept = 1;
            }
            if (cntdept == 1)
            {
                qry3 = qry3.Remove(qry3.Length - 1);
                qry3 = qry3 + ")";
            }
            else
            {
                qry3 = " and deptid in(0) ";
            }
        }

        // qry4 becomes the empid comparison that holds for every row with a non-null id, so the
        // fragments join the same way as in the other fill methods.
        qry4 = "";
        qry4 = " and e.empid=e.empid ";
        try
        {
            string branchid = "";
            if (Session["Branch_per"] != null)
            {
                branchid = Session["Branch_per"].ToString();
                if (branchid.Length == 0) { branchid = "0"; }
            }
            else
            {
                Session["Branch_per"] = "0";
                branchid = "0";
            }
            System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select e.empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee  e ,dbo.Mst_SalaryDetail s where   e.empid=s.empid and  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    and  e.Deptid in(" + Session["Department_per"].ToString() + ")  and branchid in(" + branchid + ")   " + qry1 + qry2 + qry3 + qry4 + " Order By Empname");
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
    /// Reloads the department list from branch selections. With Allshift1 checked, a department
    /// must have an employee in a selected branch and be in Department_per. Otherwise
    /// Department_per alone decides.
    /// </summary>
    private void Filldepartment()
    {
        string branchid = "";
        if (Allshift1.Checked == true)
        {
            qry1 = "BranchID in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                if (li1.Selected)
                {
                    branchid = branchid + li1.Value + ",";
                }
            }
            // Example: branches 3 and 7 give "3,7," and then "3,7)". Together with the ")" in the
            // query text, this closes both the branch IN list and the subquery. With nothing
            // selected, branchid stays empty, the SQL fails, and the catch leaves the department
            // list as it was.
            if (branchid.Length > 1)
            {
                branchid = branchid.Remove(branchid.Length - 1);
                branchid = branchid + ")";
            }
            try
            {
                System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchid + ")    and  Deptid in(" + Session["Department_per"].ToString() + ")  order by dept_name");
                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception)
            {

            }
        }
        else
        {
            System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Either streams the bank-upload spreadsheet straight to the browser, or stores the report
    /// choice and month in session and redirects to a viewer page chosen by language.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        Session["pagename"] = "SalaryReport.aspx";
        try
        {
            // For Persian, the picker text is split into year (characters 0–3), month (5–6) and
            // day (8–9) and passed to Database.getEnglishDate with format MM/yyyy. The result
            // replaces txtdate, so the slicing below works for every language. If the conversion
            // fails, the error is ignored and txtdate keeps its value.
            if (Session["language"] == "Persian")
            {
                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "MM/yyyy");
            }
        }
        catch (Exception)
        {

        }
        // txtdate must be in MM/yyyy form: characters 0–1 are the month and 3–6 the year. A
        // shorter text throws here, outside any try.
        string month = txtdate.Text.Substring(0, 2);
        string year = txtdate.Text.Substring(3, 4);

        qry4 = "";
        // Employee ids are joined with "|" and a trailing separator, e.g. ids 12 and 15 give
        // "12|15|". With "all employees", every listed item counts, selected or not.
        if (optFewEmployee.Checked == true)
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                if (li.Selected)
                {
                    qry4 = qry4 + li.Value + "|";
                }
            }
        }
        else
        {
            qry4 = "";
            foreach (ListItem li in chkemployeelist.Items)
            {
                qry4 = qry4 + li.Value + "|";
            }

        }
        // Users of type "emp" are limited to their own id from Session["empid"], which replaces
        // any list built above. Session["utype"] must be set, or ToString throws.
        if (Session["utype"].ToString() == "emp")
        {
            qry4 = Session["empid"].ToString() + "|";
            TelreVo.BusinessObject.InsertEmpId(qry4);
        }
        else
        {
            // The list is passed to InsertEmpId. The bank and pay-slip queries in this page
            // restrict their rows by joining dbo.temp_empid.
            TelreVo.BusinessObject.InsertEmpId(qry4);
        }
        if (RdBankupload.Checked)
        {
            // Adds the three bank columns to Mst_employee. Once the columns exist the ALTER fails
            // and the empty catch ignores it, so the SELECT below can always name them.
            try
            {
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add bankName Nvarchar(400),BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");
            }
            catch (Exception)
            {
            }
            string uploadMonth = txtdate.Text.Substring(0, 2);
            string uploadYear = txtdate.Text.Substring(3, 4);
            // Returns one row per employee, joined through temp_empid, for the chosen month and
            // year, shaped into the bank file columns. These include the company Description as
            // the debit account, the employee's bank details, NetPay as the amount, a constant
            // mode of N, today's date as dd-MMM-yyyy and the remark SALARY. int.Parse throws on
            // non-numeric month or year text.
            System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT f.Description as 'Debit Ac No',a.BankAc_number as'Beneficiary Ac No',a.EmpName  as 'Beneficiary Name' ,[NetPay] as 'Amt' ,'N' as Paymode ,'" + DateTime.Now.ToString("dd-MMM-yyyy") + "' as Date,a.Bank_Ifsc_Code as  IFSC ,'' as 'Payable Location','' as 'Print Location',a.phoneno as 'Bene Mobile N',a.Emailaddress as 'Bene Email ID','' as 'Bene add1','' as 'Bene add2','' as 'Bene add3', '' as 'Bene add4' ,'' as 'Add Details 1', '' as 'Add Details 2', '' as 'Add Details 3', '' as  'Add Details 4', '' as 'Add Details 5', 'SALARY' as  Remarks FROM dbo.Mst_Employee a, dbo.Tran_PaidSalaryDetail b, dbo.Mst_Designation c, dbo.Mst_Department d, dbo.Mst_SalaryDetail e, dbo.Mst_company f, dbo.temp_empid  te WHERE  a.desigid = c.desigid and a.deptid = d.deptid  and a.empid = b.empid and a.empid = e.empid and a.companyid = f.companyid  and a.empid = te.empid and[MonthNo] = " + int.Parse(uploadMonth) + " And[YearNo] = " + int.Parse(uploadYear) + " order by a.empcode");
            Aspose.Excel.Excel excel = new Aspose.Excel.Excel();
            // The template must exist at ~/Template/SALARY_ForBankUpload.xls, and its first
            // worksheet receives the data.
            string template = Server.MapPath("~/Template/") + "SALARY_ForBankUpload.xls";
            excel.Open(template);
            Aspose.Excel.Worksheet ws = excel.Worksheets[0];
            // Data is imported without column headers starting at row index j = 1, so it fills
            // rows 1 to Rows.Count, and sum is the index of the last data row. Example: 4 rows
            // give rowscount 3 and sum 4, and DeleteRows(5, 9) removes the nine rows after the
            // data. 0 rows give sum 0 and DeleteRows(1, 10).
            int rowscount = dt.Rows.Count - 1;
            int clm = dt.Columns.Count;
            int j = 1 + 0;
            int sum = rowscount + j;
            ws.Cells.ImportDataTable(dt, false, j, 0);
            if (dt.Rows.Count == 0)
            {
                ws.Cells.DeleteRows((sum + 1), 10 - (j - 1));
            }
            else
            {
                ws.Cells.DeleteRows((sum + 1), 10 - j);
            }
            // Saves the workbook to memory in Excel 2000 format and sends it as an attachment
            // named with the current day and time. Response.End stops the page, so nothing else is
            // written after the file bytes.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            excel.Save(stream, Aspose.Excel.FileFormatType.Excel2000);
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("content-disposition", "attachment; filename=" + "SALARY_" + DateTime.Now.ToString("ddMMyyyy_HHmm") + ".xls");
            Response.BinaryWrite(stream.ToArray());
            stream.Dispose();
            Response.End();
        }
        else
        {
            // checkmail records whether CheckBox6 is ticked, as "yes" or "no", for the viewer page
            // to read.
            if (CheckBox6.Checked)
            {
                Session["checkmail"] = "yes";
            }
            else { Session["checkmail"] = "no"; }

            // Each checked report option overwrites ReportName with its own key and stores the
            // month and year in rptfrdt and rpttodt. If several are checked, the last one in this
            // sequence wins. If none is checked, ReportName keeps any earlier session value.
            if (RdMonthlyStatement.Checked == true)
            {
                Session["ReportName"] = "RdMonthlyStatement";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            if (Rd_Esi_Report.Checked == true)
            {
                Session["ReportName"] = "Rd_Esi_Report";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }

            if (Rdpayslip.Checked == true)
            {
                Session["ReportName"] = "Rdpayslip";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            if (RdpayslipV.Checked == true)
            {
                Session["ReportName"] = "RdpayslipV";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            if (RdPfStatement.Checked == true)
            {
                Session["ReportName"] = "RdPfStatement";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            if (RdEsi.Checked == true)
            {
                Session["ReportName"] = "RdEsi";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            if (Overtime.Checked == true)
            {
                Session["ReportName"] = "Overtime";
                Session["rptfrdt"] = month;
                Session["rpttodt"] = year;
            }
            // The viewer page depends on the session language, and Response.Redirect ends the
            // response, so only the first match runs. A language outside these values, or no
            // language, gets no redirect, and the page simply renders again.
            if (Session["language"] == "English")
            {
                Response.Redirect("ReportViewer.aspx");
            }
            if (Session["language"] == "Norwegian")
            {
                Response.Redirect("Norwegian_ReportViewer.aspx");
            }
            if (Session["language"] == "Swedish")
            {
                Response.Redirect("Swedish_ReportViewer.aspx");
            }
            if (Session["language"] == "Danish")
            {
                Response.Redirect("Danish_ReportViewer.aspx");
            }
            if (Session["language"] == "Thai")
            {
                Response.Redirect("Thai_ReportViewer.aspx");
            }
            if (Session["language"] == "Persian")
            {
                Response.Redirect("Persian_ReportViewer.aspx");
            }
            if (Session["language"] == "Arabic")
            {
                Response.Redirect("Arabic_ReportViewer.aspx");
            }
            if (Session["language"] == "Turkish")
            {
                Response.Redirect("Turkish_ReportViewer.aspx");
            }
            if (Session["language"] == "Chiness")
            {
                Response.Redirect("ReportViewer_Chinese.aspx");
            }
            if (Session["language"] == "vietnamese")
            {
                Response.Redirect("ReportViewer_vietnamese.aspx");
            }
        }
    }

    /// <summary>
    /// Leaves the screen for welcome.aspx without changing any session state.
    /// </summary>
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    protected void txtdate_TextChanged1(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Selects every company and rebinds the branches to all permitted ones, ordered by company.
    /// Convert.ToString turns a missing Branch_per into an empty string, which the conditional maps
    /// to "0".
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
            System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = branches;
            Chkshiftlist.DataTextField = branches.Columns[1].ToString();
            Chkshiftlist.DataValueField = branches.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }
    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Order matters. fillBranch binds the branches, Filldepartment reads those branch selections,
    /// and fillemployee reads all three lists, so each step sees what the one before produced. A
    /// freshly bound branch list starts with no items selected.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Ticks every branch, then refreshes departments and employees from that selection.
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
    /// Switching to "few branches" refreshes only the employees; the branch list keeps its items.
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
    /// A department change rebuilds the employee list with the designation filter as well, through
    /// fillemployeeDesig.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();

    }
    /// <summary>
    /// Ticks every designation without querying the employees again.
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
    /// Rebuilds the employee list from the company, branch and department selections plus the
    /// salary-detail join only. It does not apply the 45-day window or the session permission lists
    /// used elsewhere. It also enables the list for "few employees" and disables it for "all
    /// employees".
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";

        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;
        }
        if (optAllemployee.Checked == true)
        {
            chkemployeelist.Enabled = false;
            foreach (ListItem li3 in chkemployeelist.Items)
            {
            }
        }
        if (FewCompany.Checked == true)
        {
            // Here the company fragment opens the WHERE clause, so it has no leading "and". The
            // branch and department fragments do have one.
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

        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchId in(";
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                if (li1.Selected)
                {
                    qry2 = qry2 + li1.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem li2 in chkdepartmentlist.Items)
            {
                if (li2.Selected)
                {
                    qry3 = qry3 + li2.Value + ",";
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
        // Without a company fragment, the WHERE clause still needs a first term. The join
        // condition e.empid=s.empid fills that place, and the query repeats it at the end.
        if (qry1.Length == 0)
        {
            qry1 = "e.empid=s.empid  ";
        }
        try
        {
            System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct e.empid,LOWER(empname) +'('+Empcode +')'   as Empname    from dbo.mst_employee e ,dbo.Mst_SalaryDetail s where " + qry1 + qry2 + qry3 + qry4 + " And e.empid=s.empid");
            chkemployeelist.DataSource = employees;
            chkemployeelist.DataTextField = employees.Columns[1].ToString();
            chkemployeelist.DataValueField = employees.Columns[0].ToString();
            chkemployeelist.DataBind();
        }
        catch (Exception ex)
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    }
    /// <summary>
    /// A designation change rebuilds the employee list through fillemployee.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Only enables the employee list; it does not query again.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;
        }
    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void RdMonthlyStatement_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void Rdpayslip_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdPfStatement_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdEsi_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void Overtime_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdpayslipV_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// CheckBox1 to CheckBox5 are select-all boxes for companies, branches, departments,
    /// designations and employees, in that order. Each one sets or clears every item of its list
    /// and reloads no dependent list.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked == true)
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
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked == true)
        {
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                li1.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li1 in Chkshiftlist.Items)
            {
                li1.Selected = false;
            }
        }
    }
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked == true)
        {
            foreach (ListItem li1 in chkdepartmentlist.Items)
            {
                li1.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li1 in chkdepartmentlist.Items)
            {
                li1.Selected = false;
            }
        }
    }
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked == true)
        {
            foreach (ListItem li1 in ChkDesignationList.Items)
            {
                li1.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li1 in ChkDesignationList.Items)
            {
                li1.Selected = false;
            }
        }
    }
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked == true)
        {
            foreach (ListItem li1 in chkemployeelist.Items)
            {
                li1.Selected = true;
            }
        }
        else
        {
            foreach (ListItem li1 in chkemployeelist.Items)
            {
                li1.Selected = false;
            }
        }
    }

    /// <summary>
    /// Emails a pay slip to each chosen employee whose address is longer than two characters. Ids
    /// are comma-joined, e.g. 12 and 15 give "12,15". An empty selection makes the last-character
    /// lookup throw, and the catch then shows the same "No employee selected" alert.
    /// </summary>
    protected void Btn_SendEmail_Click(object sender, EventArgs e)
    {
        try
        {
            Session["pagename"] = "SalaryReport.aspx";
            string empIds = "";
            // Takes the month and year from txtdate the same way as cmdShowReport_Click. No
            // Persian conversion from txtdate1 happens here.
            string month = txtdate.Text.Substring(0, 2);
            string year = txtdate.Text.Substring(3, 4);
            if (optFewEmployee.Checked == true)
            {
                foreach (ListItem li in chkemployeelist.Items)
                {
                    if (li.Selected == true)
                    {
                        empIds += li.Value + ",";
                    }
                }
                if (empIds[empIds.Length - 1].ToString() == ",")
                {
                    empIds = empIds.Remove(empIds.Length - 1);
                }
            }
            else
            {
                foreach (ListItem li in chkemployeelist.Items)
                {
                    empIds = empIds + li.Value + ",";
                }
                if (empIds[empIds.Length - 1].ToString() == ",")
                {
                    empIds = empIds.Remove(empIds.Length - 1);
                }

            }
            if (empIds.Length > 0)
            {
                System.Data.DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select EmailAddress ,empid from mst_employee  where empid in(" + empIds + ")  and len(EmailAddress)>2");
                // The SMTP settings are read once and passed to every Email call. Email uses only
                // the first row and does nothing when the table is empty.
                System.Data.DataTable smtpSettings = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Smtp_Name,Smtp_port,Smtp_Email,smtp_pwd  from SMS_API ");
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    Email(dt.Rows[i]["EmailAddress"].ToString(), int.Parse(dt.Rows[i]["empid"].ToString()), month, year, smtpSettings);
                }
                // The success alert is registered under key "vv". If an Email call already
                // registered an error under that key in this request, only that first registration
                // is emitted.
                string strScript = "<script> alert('Message:  Salary-Slip successfully send  ')</script>";
                Page.RegisterStartupScript("vv", strScript.ToString());
            }
            else
            {
                string strScript = "<script> alert('Message: No employee selected ')</script>";
                Page.RegisterStartupScript("vv", strScript.ToString());
            }
        }
        catch (Exception ex)
        {
            string strScript = "<script> alert('Message: No employee selected ')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
        }

    }

    /// <summary>
    /// Renders one employee's monthly pay slip from ReportViewer1's local report to a PDF file and
    /// mails it from the configured SMTP account. The pay-slip query also joins temp_empid, so the
    /// employee must be present there for any rows to appear.
    /// </summary>
    private void Email(string receiveremail, int empid, string monthno, string yearno, DataTable smtpSettings)
    {
        if (smtpSettings.Rows.Count > 0)
        {
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " SELECT a.empid,a.empname,fathername,empcode,desig_name,dept_name,e.pfno,e.esino,f.companyname,        [MonthNo],[YearNo],[MonthDay],[Present],[Absent],[WeeklyOff],[Holidays],[PaidLeave],[PayDays],[Addtion1_Rate],[Addition2_Rate],[Addition3_Rate],[Addition4_Rate],[Addition5_Rate],[Addition6_Rate],[Addition7_Rate],[Addition8_Rate],[Addition9_Rate],[Addition10_Rate],Addition1_paid as [Addition1_Paid],[Addition2_Paid],[Addition3_Paid],[Addition4_Paid], Addition5_Paid, Addition6_Paid, Addition7_Paid,Addition8_Paid, Addition9_Paid, Addition10_Paid,[PF_Ded],[EPF_Ded],[ESI_Ded], [PPF_Ded],[Ded1_Rate],[Ded2_Rate],[Ded3_Rate],[Ded4_Rate],[Ded5_Rate],[Ded1_Ded],[Ded2_Ded],[Ded3_Ded],[Ded4_Ded],[Ded5_Ded],b.FDed1, b.FDed2, b.FDed3, b.FDed4, b.FDed5,[OTHours], b.[OTRate],[OTAmount],[Tota_Earning],[Total_Ded],[NetPay], AmtInWord,f.Addition1, f.Addition2, f.Addition3, f.Addition4, f.Addition5, f.Addition6, f.Addition7, f.Addition8, f.Addition9, f.Addition10,f.Ded1, f.Ded2, f.Ded3, f.Ded4, f.Ded5, F.FDed1, F.FDed2, F.FDed3, F.FDed4, F.FDed5, TdsAmountVal, TdsRate, b.TdsAmt,'e' as c1, 'e' as c2, 's' as c3, 's' as c4, 'e' as c5, 'c' as c6, 'c' as c7, 'c' as c8, 'c' as c9, 'c' as c10, b.Loanname as c11,'c' as c12, 'c' as c13, convert(Nchar(10), getdate(), 103) as c14 FROM dbo.Mst_Employee a, dbo.Tran_PaidSalaryDetail b, dbo.Mst_Designation c, dbo.Mst_Department d, dbo.Mst_SalaryDetail e, dbo.Mst_company f, dbo.temp_empid  te WHERE   a.desigid = c.desigid and a.deptid = d.deptid  and a.empid = b.empid and a.empid = e.empid and a.companyid = f.companyid  and a.empid = te.empid and[MonthNo] = " + int.Parse(monthno) + " And[YearNo] = " + int.Parse(yearno) + "  and a.empid =" + empid + " order by a.empcode");
            // The data source name must match the data set named inside Monthly_PaySlip.rdlc.
            // Clearing the sources first keeps rows from the previous employee out of this render.
            Microsoft.Reporting.WebForms.ReportDataSource rds = new Microsoft.Reporting.WebForms.ReportDataSource("MonthlySalaryStatementsDataSet", dt);
            ReportViewer1.LocalReport.ReportPath = "SalaryReports/Monthly_PaySlip.rdlc";
            ReportViewer1.LocalReport.DataSources.Clear();
            ReportViewer1.LocalReport.DataSources.Add(rds);
            ReportViewer1.LocalReport.Refresh();
            // Clears the report choice that cmdShowReport_Click stores in the session.
            Session["ReportName"] = "";
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
            string dbName = builder.InitialCatalog;

            // The file name combines the database name, employee id, month and year. Catalog
            // Payroll, employee 12 and month "03", for example, give Payroll1203 followed by the
            // year and .pdf. Sending again for the same employee and month overwrites the file.
            string fileName = dbName + empid.ToString() + monthno + yearno + ".pdf";
            try
            {
                // When the RequiredSSL connection-string entry is "1", the process-wide
                // ServicePointManager protocol set is widened to SSL3 through TLS 1.2, which also
                // affects later connections. A missing entry throws and is ignored.
                if (ConfigurationManager.ConnectionStrings["RequiredSSL"].ConnectionString == "1")
                { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; }
            }
            catch (Exception)
            {

            }


            // Builds the first day of the given month and year to get the invariant English month
            // name, e.g. month "03" gives March. A month outside 1–12 throws.
            string monthName = new DateTime(int.Parse(yearno), int.Parse(monthno), 1).ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);
            string fromEmail = smtpSettings.Rows[0]["Smtp_Email"].ToString();
            string toEmail = receiveremail;
            string DisplayName = "Salary-Slip for the month of : " + monthName + " , " + yearno;
            MailMessage mailMessage = new MailMessage();
            mailMessage.To.Add(toEmail);
            // The configured SMTP address is used both as the sender and as the login user. The
            // display name carries the month and year text.
            mailMessage.From = new System.Net.Mail.MailAddress(fromEmail, DisplayName, System.Text.Encoding.UTF8);
            mailMessage.Subject = "Salary-Slip for the month of : " + monthName + " , " + yearno + "";
            mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;
            mailMessage.Body = "Salary-Slip for the month of : " + monthName + " , " + yearno + "";
            // ExportReportToPDF runs here, so the report must already have its data source. The
            // attachment refers to the file written under ~/Files/.
            mailMessage.Attachments.Add(new System.Net.Mail.Attachment(ExportReportToPDF(Server.MapPath("~/Files/"), fileName)));
            mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mailMessage.IsBodyHtml = true;
            mailMessage.Priority = MailPriority.High;
            SmtpClient smtp = new SmtpClient();
            smtp.Credentials = new NetworkCredential(smtpSettings.Rows[0]["Smtp_Email"].ToString(), smtpSettings.Rows[0]["smtp_pwd"].ToString().Trim());
            smtp.Port = int.Parse(smtpSettings.Rows[0]["Smtp_port"].ToString().Trim());
            smtp.Host = smtpSettings.Rows[0]["Smtp_Name"].ToString().Trim();
            // SSL is always on here, whatever the RequiredSSL setting. Host, port and password
            // come from the first settings row, trimmed.
            smtp.EnableSsl = true;
            try
            {
                smtp.Send(mailMessage);
            }
            catch (Exception ex)
            {

                // A send failure is shown as a page alert with the exception message. The caller's
                // loop then goes on to the next employee.
                string strScript = "<script> alert('Error:" + ex.Message.ToString() + " ')</script>";
                Page.RegisterStartupScript("vv", strScript.ToString());
            }
        }
    }

    /// <summary>
    /// Renders ReportViewer1's current local report as PDF with default device settings. It writes
    /// the bytes to path plus reportName, creating or overwriting the file, and returns that full
    /// path. The two parts are joined directly, so path needs its trailing separator.
    /// </summary>
    private string ExportReportToPDF(string path, string reportName)
    {
        Warning[] warnings;

        string[] streamids;

        string mimeType;

        string encoding;

        string extension;
        byte[] bytes = this.ReportViewer1.LocalReport.Render(
            "PDF", null, out mimeType, out encoding, out extension,
            out streamids, out warnings);

        string pdfPath = path + reportName;

        using (FileStream fs = new FileStream(pdfPath, FileMode.Create))
        {
            fs.Write(bytes, 0, bytes.Length);
            fs.Close();
        }
        return pdfPath;
    }
}
