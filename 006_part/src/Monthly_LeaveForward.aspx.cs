/*
 * Lets a user pick employees through company, branch, department and designation checklists, then
 * adds an opening leave amount to each chosen employee's Mst_LeaveOpening row for a target year,
 * for up to six monthly-accrual leave types. On the first request Page_Load localizes the labels
 * from an XML file named by the session language, checks login and page rights, and fills the
 * checklists. It also maps the leave types onto fixed label and textbox pairs, keeping the type id
 * in the label ToolTip and the accrual flag in the textbox ToolTip. The selection handlers rebuild
 * the employee list by joining SQL fragments held in the qry fields. cmdsave_Click passes the
 * chosen ids to InsertEmpId, reads them back from Temp_EmpId, and for each visible leave box adds
 * the typed amount plus, for accrual types, any positive prior-year balance.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Heidarpour.WebControlUI;
using System.Xml;


public partial class Monthly_LeaveForward :System.Web.UI.Page 
{
    /// <summary>
    /// Company filter fragment as a comma-joined IN clause such as companyid in(3,7). Page_Load and
    /// Filldepartment build it with no leading And, because there it follows a literal and or
    /// where; fillemployee and fillemployeeDesig build it with a leading And.
    /// </summary>
    public string qry1;
    /// <summary>
    /// Branch filter fragment. Whenever it is built it starts with and BranchID in(. Page_Load
    /// leaves it empty when Allshift1 is unchecked.
    /// </summary>
    public string qry2;
    /// <summary>
    /// Department filter fragment of the form and deptid in(...). It is built from
    /// chkdepartmentlist, either from the selected items or from every item.
    /// </summary>
    public string qry3;
    /// <summary>
    /// Does double duty. In the list queries it is the fourth fragment: a designation filter in
    /// fillemployeeDesig, the empid=empid placeholder in Page_Load and
    /// chkdepartmentlist_SelectedIndexChanged, and empty in fillemployee. In cmdsave_Click it holds
    /// the pipe-separated employee id list. Fields live only for one page instance, so each handler
    /// rebuilds what it reads.
    /// </summary>
    public string qry4 = "";
    public string qry5;
   
   
    public string qry6;

   public string shiftcode;
   public  string empid;
  


    /// <summary>
    /// Builds the whole form on the first GET. Postbacks skip all of this and rely on the controls'
    /// view state, so the lists and the leave-type mapping bound here must survive round trips for
    /// the handlers and cmdsave_Click to see them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so going back to the page requests it again instead
        // of showing a stored copy with stale lists.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // A menutype of H gives the wrapper the container-fluid (full-width) class; any other
            // value gives the fixed-width container class.
            if (Database.menutype == "H")
            {
                Leavebalance.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Leavebalance.Attributes.Add("class", "container");
            }
            // Defaults the year to the current year. cmdsave_Click writes openings for this year
            // and reads balances from the year before it.
            txtyear.Text = DateTime.Now.Year.ToString();

            // Localization is optional. Without a session language, or when no table is read, the
            // labels keep the text from the markup.
            if (Session["language"] != null)
            {
                string languageName = Session["language"].ToString().Trim();
                // Resolves App_Data to an absolute path so that the prefix test below compares two
                // normalized paths.
                string languageFolder = Path.GetFullPath(Server.MapPath("~/App_Data/"));
                // The trailing separator keeps the prefix test exact: without it, a file under a
                // sibling folder such as App_DataX would also start with the folder string.
                if (!languageFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    languageFolder = languageFolder + Path.DirectorySeparatorChar;
                }
                // GetFullPath collapses any .. segments in the session value. A language such as
                // ../x therefore resolves outside App_Data and fails the test below.
                string languageFile = Path.GetFullPath(Path.Combine(languageFolder, languageName + ".xml"));
                DataSet list = new DataSet();
                // Reads the file only when it lies inside App_Data. Otherwise the DataSet stays
                // empty and the Tables.Count check skips localization.
                if (languageFile.StartsWith(languageFolder, StringComparison.OrdinalIgnoreCase))
                {
                    XmlTextReader reader = new XmlTextReader(languageFile);
                    list.ReadXml(reader);
                    reader.Close();
                }

                // Expects a table named LeaveBalance_Entry whose first row has one column per
                // control, named after that control.
                if (list.Tables.Count != 0)
                {
                    lblAddEditLeaveOpeningEntry.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAddEditLeaveOpeningEntry"].ToString();
                    lblLeaveOpeningEntry.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblLeaveOpeningEntry"].ToString();
                    lblYearName.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblYearName"].ToString();
                    lblselectioncriteria.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblselectioncriteria"].ToString();
                    lblAllCompany.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["lblFewEmployee"].ToString();
                    cmdchangeshift.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["cmdchangeshift"].ToString();
                    cmdcancel.Text = list.Tables["LeaveBalance_Entry"].Rows[0]["cmdcancel"].ToString();

                }
            }

            // An unauthenticated request is sent to Default.aspx. The return stops the rest of the
            // setup from touching session values that may be missing.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // CheckRights runs the user query and can redirect to welcome.aspx, so it has to come
            // after the uid check.
            CheckRights();


            // Attempts to add an Empid column to mst_Holiday on every first load; the error raised
            // once the column exists is swallowed inside fun1.
            fun1();

            string companyIds = "";


            // Company_per is pasted into the IN list unchanged, so it must already be
            // comma-separated numeric ids such as 1,4. An empty value leaves the company list
            // unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();
                DataTable companies = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                chkcompanylist.DataSource = companies;
                // The same binding pattern repeats throughout: column 0 becomes the item value
                // (the id) and column 1 the shown text (the name). Queries that use Select *
                // therefore depend on the table's column order.
                chkcompanylist.DataTextField = companies.Columns[1].ToString();
                chkcompanylist.DataValueField = companies.Columns[0].ToString();
                chkcompanylist.DataBind();
            }


            // Branch_per falls back to "0" when the session value is missing or empty, so the IN
            // lists built from it are never empty. The fallback is also written back to the
            // session.
            string Branch_per = "";
            if (Session["Branch_per"] != null)
            {
                Branch_per = Session["Branch_per"].ToString();
                if (Branch_per.Length == 0)
                {
                    Branch_per = "0";
                }

            }
            else
            {
                Session["Branch_per"] = "0";
                Branch_per = "0";
            }
                // Lists only the branches in the user's Branch_per permission list, ordered by
                // name.
                string branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + Branch_per + ") Order By  Branch_Name ";
                DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), branchQuery);
                Chkshiftlist.DataSource = branches;
                Chkshiftlist.DataTextField = branches.Columns[1].ToString();
                Chkshiftlist.DataValueField = branches.Columns[0].ToString();
                Chkshiftlist.DataBind();

                // Offers only departments that have at least one employee in a permitted branch.
                DataTable departments =Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + Branch_per + ")) order by dept_name");
                chkdepartmentlist.DataSource = departments;
                chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
                chkdepartmentlist.DataBind();

            // Designations are not filtered by permission; every row of mst_designation is listed.
            DataTable designations = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  Order by  Desig_name");
            ChkDesignationList.DataSource = designations;
            ChkDesignationList.DataTextField = designations.Columns[1].ToString();
            ChkDesignationList.DataValueField = designations.Columns[0].ToString();
            ChkDesignationList.DataBind();
            // The filters are rebuilt from the controls' initial state. On a first GET this is
            // whatever the markup preselects.
            qry1 = "";
            qry2 = "";
            qry3 = "";
            // The employee checklist is editable only in few-employees mode. In all-employees mode
            // cmdsave_Click takes every listed employee.
            if (optFewEmployee.Checked)
            {
                chkemployeelist.Enabled = true;
            }
            if (optAllemployee.Checked)
            {
                chkemployeelist.Enabled = false;
            }
            // Joins the selected company ids. For ids 3 and 7 the text grows to companyid in(3,7,
            // and the Remove below drops the last character, giving companyid in(3,7).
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
            // When Allshift1 is checked, only the branches selected in Chkshiftlist are kept;
            // otherwise only the Branch_per permission list limits branches.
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
            // optfewDesignation controls the department filter, which is built from
            // chkdepartmentlist and not from the designation list.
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
            // When no filter was built, the placeholder empid=empid is true for every row. It
            // fills the slot after the literal and, giving ... branchid in(0) and  empid=empid
            // Order By Empname.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = " empid=empid ";
            }
            try
            {
                // Reads Branch_per again with the same empty-to-"0" rule, because the employee
                // query below depends on it.
                if (Session["Branch_per"] != null)
                {
                    Branch_per = Session["Branch_per"].ToString();
                    if (Branch_per.Length == 0)
                    {
                        Branch_per = "0";
                    }

                }
                else
                {
                    Session["Branch_per"] = "0";
                   
                }
              
                    // The CASE keeps employees whose ReginDate is longer than 8 characters only
                    // while that date plus 45 days has not passed. For example, 60 days after
                    // ReginDate gives 60 - 45 = 15 days past, so the row is excluded. A shorter or
                    // empty ReginDate uses today plus 45 days, which always passes. Each item
                    // shows as cardno : empname.
                    string employeeQuery = "Select empid,cardno+' : '+empname  as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and branchid in(" + Branch_per + ") and " + qry1 + qry2 + qry3 + qry4 + " Order By Empname";
                    // If this query fails, the empty catch below leaves the employee list unbound
                    // while the rest of the page still loads.
                    DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), employeeQuery);
                    chkemployeelist.DataSource = employees;
                    chkemployeelist.DataTextField = employees.Columns[1].ToString();
                    chkemployeelist.DataValueField = employees.Columns[0].ToString();
                    chkemployeelist.DataBind();
                
            }
            catch (Exception ex)
            {

            }

            // Only leave types whose AccrualType is Monthly are offered, ordered by id. The three
            // flags come back as the strings Yes or No, and the save logic compares the accrual
            // flag against "Yes".
            string leaveTypeQuery = "\tSELECT [LeaveTypeId],[LTypeCode],[LTypeName],[WeekOff]=CASE [WeekOff] WHEN 1 THEN 'Yes' ELSE 'No' END ,[Holiday] = CASE[Holiday] WHEN 1 THEN 'Yes' ELSE 'No' END,[IsAccrual] = CASE[IsAccrual] WHEN 1 THEN 'Yes' ELSE 'No' END FROM [Mst_LeaveType]  where AccrualType = 'Monthly'   Order by[LeaveTypeId]";

            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), leaveTypeQuery);

            // Maps row positions 0 to 5 onto fixed pairs: Label1/txt1, Label3/txt2, Label4/txt3,
            // Label5/txt4, Label6/txt5 and Label8/txt6. Rows past the sixth get no box. A pair
            // that is never made visible here is skipped by cmdsave_Click, which tests Visible.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    if (i == 0)
                    {
                        // The label Text holds the type code, which the save queries match against
                        // LtypeCode. The label ToolTip holds LeaveTypeId, which is written on
                        // insert. DataRow column lookup ignores case, so LtypeCode finds the
                        // LTypeCode alias.
                        Label1.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label1.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        Label1.Visible = true;
                        txt1.Visible = true;
                        // The textbox ToolTip holds the Yes/No accrual flag. cmdsave_Click adds a
                        // carried-forward balance only when it reads Yes.
                        txt1.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                    if (i == 1)
                    {
                        Label3.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label3.Visible = true;
                        Label3.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        txt2.Visible = true;
                        txt2.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                    if (i == 2)
                    {
                        Label4.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label4.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        Label4.Visible = true;
                        txt3.Visible = true;
                        txt3.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                    if (i == 3)
                    {
                        Label5.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label5.Visible = true;
                        Label5.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        txt4.Visible = true;
                        txt4.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                    if (i == 4)
                    {
                        Label6.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label6.Visible = true;
                        Label6.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        txt5.Visible = true;
                        txt5.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                    if (i == 5)
                    {
                        Label8.Text = dt.Rows[i]["LtypeCode"].ToString();
                        Label8.Visible = true;
                        Label8.ToolTip = dt.Rows[i]["LeaveTypeId"].ToString();
                        txt6.Visible = true;
                        txt6.ToolTip = dt.Rows[i]["isAccrual"].ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds an Empid varchar(5000) column to mst_Holiday. Any error, including the one raised when
    /// the column already exists, is swallowed, so calling this on every first load has no visible
    /// effect after the first success.
    /// </summary>
    private void fun1()
    {
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter  Table dbo.mst_Holiday Add Empid varchar(5000)");  
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Rebuilds the employee list from all four filters: company, branch, department and
    /// designation. Each filter uses either the selected items or, when its option is off, every
    /// item in its list. Called when the designation selection changes.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        // Each fragment here starts with And, because it follows the ReginDate test in the WHERE
        // clause.
        if (FewCompany.Checked)
        {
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

            // With FewCompany unchecked, every listed company is included. For listed companies 1
            // and 2 this gives  And companyid in(1,2).
            qry1 = " And companyid in("; foreach (ListItem li in chkcompanylist.Items)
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
        // optFewEmployee0 switches the designation filter between the selected designations and
        // every listed one.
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
            string Branch_per = "";
            if (Session["Branch_per"] != null)
            {
                Branch_per = Session["Branch_per"].ToString();

            }
            else
            {
                Session["Branch_per"] = "0";
                
            }

            // This query has no branchid in(Branch_per) clause; the branch limit comes only from
            // qry2, built from the branch checklist. The 45-day ReginDate rule is the same as in
            // Page_Load, and Distinct removes duplicate rows.
            string employeeQuery = "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " + qry1 + qry2 + qry3 + qry4 + " Order By Empname";
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), employeeQuery);
            // An empty result clears the items explicitly, so stale employees from an earlier
            // filter do not stay selectable.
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

        }
    }
    /// <summary>
    /// Rebinds the department list. With FewCompany checked it shows departments of active
    /// employees in the selected companies, found through a join on deptid. Otherwise it shows the
    /// full list from SelectMst_DepartmentList. Either way it sets the shared qry1, which
    /// fillemployee overwrites when called next.
    /// </summary>
    private void Filldepartment()
    {

        if (FewCompany.Checked)
        {
            // No leading And here, because qry1 directly follows the where of the join query.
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
            try
            {
                // A failing query is swallowed and the department list keeps its previous items.
                DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select Distinct e.deptid ,Dept_name  from  dbo.mst_employee e,dbo.Mst_department d  where  " + qry1 + " and e.deptid=d.deptId and e.active=1");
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
            // Binds the same way as the join branch: column 1 is the text and column 0 the value.
            DataTable departments = TelreVo.BusinessObject.SelectMst_DepartmentList();
            chkdepartmentlist.DataSource = departments;
            chkdepartmentlist.DataTextField = departments.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departments.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Rebuilds the employee list from the company, branch and department filters, with no
    /// designation filter (qry4 is emptied). Other handlers call it after any change that alters
    /// which employees qualify.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked)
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

            // With FewCompany unchecked, every listed company id is joined, so the filter only
            // narrows to what chkcompanylist offers.
            qry1 = "And companyid in("; foreach (ListItem li in chkcompanylist.Items)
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
        // An empty qry4 means no designation limit in this builder.
        qry4 = "";
        try
        {
            string Branch_per = "";
            if (Session["Branch_per"] != null)
            {
                Branch_per = Session["Branch_per"].ToString();

            }
            else
            {
                Session["Branch_per"] = "0";
            }

            // Same shape as fillemployeeDesig's query minus the designation fragment. Each item
            // shows as cardno : empname.
            string employeeQuery = "Select Distinct empid,cardno+' : ' +empname as Empname  from dbo.mst_employee where (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()    " + qry1 + qry2 + qry3 + qry4 + " Order By Empname";
            DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), employeeQuery);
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

        }
    }

    /// <summary>
    /// Checks whether page id 26 appears in the user's comma-separated per column. If it does not,
    /// the user is redirected to welcome.aspx. When no user row exists, no redirect happens here.
    /// </summary>
    private void CheckRights()
    {
        // uid comes from the session after Page_Load has confirmed it is set, and it is pasted
        // into the query as a number.
        DataTable userdt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + (Session["uid"].ToString().Trim() ?? ""));
        if (userdt.Rows.Count > 0)
        {
            string currentId = "";
            // Fixed id of this page in the user permission lists.
            int pageId = 26;
            bool exist = false;
            string per = userdt.Rows[0]["per"].ToString();
            // Collects characters until a comma, then compares the id collected so far. An id
            // counts only when a comma follows it: "3,26,40," matches 26, but in "3,26" the 26 is
            // never compared. Spaces are dropped by the Trim on each character.
            foreach (char oneChar in per)
            {
                if (oneChar.ToString() == ",")
                {
                    // Convert.ToInt32 needs each entry between commas to be numeric.
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        exist = true;
                    }
                    currentId = "";
                }
                else
                {
                    currentId = currentId + oneChar.ToString().Trim();
                }
            }

            if (exist == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }


    /// <summary>
    /// Saves the opening amounts. After validation it fixes the employee set in Temp_EmpId, then
    /// runs one block per visible leave box, in order txt1 to txt6. Each block updates or inserts
    /// that type's row for every employee.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    { 

        // Any box containing =, <, > or / is cleared and the save stops at the first such box,
        // before anything is written. The year box is checked first.
        char[] errorchars = new char[] { '=', '<', '>', '/' };
        if (txtyear.Text.IndexOfAny(errorchars) >= 0)
        {
            
            txtyear.Text = "";
            return;
        }
        if (txt1.Text.IndexOfAny(errorchars) >= 0)
        {
            
            txt1.Text = "";
            return;
        }
        if (txt2.Text.IndexOfAny(errorchars) >= 0)
        {
            
            txt2.Text = "";
            return;
        }
        if (txt3.Text.IndexOfAny(errorchars) >= 0)
        {
           
            txt3.Text = "";
            return;
        }
        if (txt4.Text.IndexOfAny(errorchars) >= 0)
        {
           
            txt4.Text = "";
            return;
        }  
        if (txt5.Text.IndexOfAny(errorchars) >= 0)
        {
            txt5.Text = "";
            return;
        }
        if (txt6.Text.IndexOfAny(errorchars) >= 0)
        {
            txt6.Text = "";
            return;
        }
        try
        {
            // Drops the PK_Mst_LeaveOpening constraint before writing. If the drop fails, for
            // example because the constraint is already gone, the empty catch lets the save
            // continue.
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening");
        }
        catch (Exception ex)
        {
        }


        qry4 = "";
        qry6 = "";
        // Builds a pipe-terminated id list such as 12|15|. In few mode only the selected employees
        // are included; otherwise every listed employee is.
        if (optFewEmployee.Checked)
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
        // A user of type emp can only save for themselves: the list is replaced by their own
        // session empid before it is passed to InsertEmpId.
        if (Session["utype"].ToString() == "emp")
        {

            qry4 = Session["empid"].ToString() + "|";
            TelreVo.BusinessObject.InsertEmpId(qry4);
        }
        else
        {
            TelreVo.BusinessObject.InsertEmpId(qry4);
        }

        int inyear;



      
        // Empty boxes become "0" so the Convert.ToDecimal calls below do not fail on blank input.
        foreach (TextBox box in new[] { txt1, txt2, txt3, txt4, txt5, txt6 }) if (box.Text.Trim().Length == 0) box.Text = "0";
        // The year box must hold an integer year by this point; the validation above only rejects
        // four characters.
        inyear = Convert.ToInt32(txtyear.Text);
        // First leave type (Label1/txt1). Each block below follows the same steps: read the
        // employees from Temp_EmpId, compute a prior-year balance per employee, then add to or
        // create the target-year row.
        if (txt1.Visible == true)
        {
            // Each block reads Temp_EmpId itself, so all blocks depend on the list passed to
            // InsertEmpId just above.
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {

                // The balance is taken from the year before the target year. A target of 2025
                // reads 2024.
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                // prebelance starts from the typed amount for every employee, so one employee's
                // carried balance never reaches the next.
                string prebelance = txt1.Text;
                // Balance is the prior-year Opening minus the summed LeaveValue in TRan_Attendance
                // for that code, employee and year. For Opening 12 and 9 days used, Balance is 3.
                // Grouping by code and Opening returns one row per distinct Opening value.
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.LtypeCode, sum(m.Opening) as Opening  ,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='" + Label1.Text+"' group by   m.LtypeCode,m.Opening");
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        // The balance is added only when it is positive and the type's accrual
                        // flag is Yes. Typed 2 plus balance 3 gives 5. Each positive row sets
                        // prebelance to the typed amount plus that row's balance, so with several
                        // rows the last positive one is used. A null Balance converts from an
                        // empty string and throws; the catch then leaves the typed amount.
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes")
                        {
                            prebelance = (Convert.ToDecimal(txt1.Text) + Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {
                    }
                }
                  // Checks whether the employee already has a row for this type in the target
                  // year, which decides between update and insert.
                  DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ");
                  if (existchk.Rows.Count > 0)
                  {
                      
                      // The update adds to the stored Opening rather than replacing it, so saving
                      // again for the same year and type raises the value again. It only touches
                      // rows with Month_No = 1.
                      Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" +
                                          Convert.ToDecimal(prebelance) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                          inyear + "  and   Month_No=1  and LtypeCode='" + Label1.Text + "'");
                  }
                  else
                  {
                      // A new row takes LeaveTypeId from the label ToolTip set in Page_Load and
                      // the type code from the label Text.
                      Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                            "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                            "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label1.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(prebelance) + ",'" + Label1.Text + "') ");
                  }
          }
            // Resets the box once all employees are done, so the page shows 0 after a save.
            txt1.Text = "0";
        }
        // Second leave type (Label3/txt2). Unlike the first block, it adds the balance into
        // txt2.Text itself.
        if (txt2.Visible == true)
        {
            // Keeps the typed amount, because txt2.Text is overwritten with each employee's total
            // inside the loop.
            string opening2 = txt2.Text;
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='" + Label3.Text + "'");
                // Restores the typed amount before each employee, so the previous employee's total
                // does not become this employee's base.
                txt2.Text = opening2;
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        // For the same positive-balance and Yes-flag rule, each qualifying row is
                        // added onto the running txt2.Text. Two rows with balances 3 and 1 on a
                        // typed 2 give 6.
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt2.ToolTip.Trim() == "Yes")
                        {
                            txt2.Text = (Convert.ToDecimal(txt2.Text) + Convert.ToDecimal(dtleave.
                                Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {

                    }
                }
                DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ");
                if (existchk.Rows.Count > 0)
                {
                    // Adds the computed txt2 total to the existing Month_No = 1 row for the target
                    // year.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" +
                                          Convert.ToDecimal(txt2.Text) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                          inyear + "  and   Month_No=1 and LtypeCode='" + Label3.Text + "'");
                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                          "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                          "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(txt2.Text) + ",'" + Label3.Text + "') ");
                }
                
            }
            // Clears the box after the loop, since it still holds the last employee's total.
            txt2.Text = "0";
        }
        // Third leave type (Label4/txt3), with the same restore, carry and update-or-insert steps
        // as the txt2 block.
        if (txt3.Visible == true)
        {
            string opening3 = txt3.Text;
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='"+Label4.Text+"'");
                // Restores the typed amount for each employee before any balance is added.
                txt3.Text = opening3;
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt3.ToolTip.Trim() == "Yes")
                        {
                            txt3.Text = (Convert.ToDecimal(txt3.Text) + Convert.ToDecimal(dtleave.
                                Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {

                    }
                }
                DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='"+Label4.Text+"' ");
                if (existchk.Rows.Count > 0)
                {
                    
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" +
                                          Convert.ToDecimal(txt3.Text) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                          inyear + "  and   Month_No=1 and LtypeCode='" + Label4.Text + "'");
                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                            "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                            "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(txt3.Text) + ",'" + Label4.Text + "') ");
                }
            }
            // Resets the box, which still holds the last employee's computed total.
            txt3.Text = "0";
        }
        // Fourth leave type (Label5/txt4), with the same steps as the txt2 block.
        if (txt4.Visible == true)
        {
            string opening4 = txt4.Text;
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='"+Label5.Text+"'");
                // Restores the typed amount for each employee.
                txt4.Text = opening4;
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt4.ToolTip.Trim() == "Yes")
                        {
                            txt4.Text = (Convert.ToDecimal(txt4.Text) + Convert.ToDecimal(dtleave.
                                Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {

                    }
                }
                DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='"+Label5.Text+"' ");
                if (existchk.Rows.Count > 0)
                {
                    
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" +
                                            Convert.ToDecimal(txt4.Text) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                            inyear + "  and   Month_No=1 and LtypeCode='" + Label5.Text + "'");
                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                            "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                            "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(txt4.Text) + ",'" + Label5.Text + "') ");
                }
            }
            txt4.Text = "0";
        }
        // Fifth leave type (Label6/txt5), with the same steps as the txt2 block.
        if (txt5.Visible == true)
        {
            string opening5 = txt5.Text;
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='"+Label6.Text+"'");
                // Restores the typed amount for each employee.
                txt5.Text = opening5;
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt5.ToolTip.Trim() == "Yes")
                        {
                            txt5.Text = (Convert.ToDecimal(txt5.Text) + Convert.ToDecimal(dtleave.
                                Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {
                    }
                }
                DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='"+Label6.Text+"' ");
                if (existchk.Rows.Count > 0)
                {
                    
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" +
                                            Convert.ToDecimal(txt5.Text) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                            inyear + " and   Month_No=1  and LtypeCode='" + Label6.Text + "'");
                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                            "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                            "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(txt5.Text) + ",'" + Label6.Text + "') ");
                }
                
            }
            txt5.Text = "0";
        }
        // Sixth leave type (Label8/txt6), with the same steps as the txt2 block.
        if (txt6.Visible == true)
        {
            string opening6 = txt6.Text;
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Temp_EmpId ");
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                int preyear = Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtleave = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dt.Rows[i]["Empid"].ToString() + " and year(DateOffice)=" + preyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dt.Rows[i]["Empid"].ToString() + " and YearNo=" + preyear + "  and m.LtypeCode='"+Label8.Text+"'");
                // Restores the typed amount for each employee.
                txt6.Text = opening6;
                for (int lev = 0; lev <= dtleave.Rows.Count - 1; lev++)
                {
                    try
                    {
                        if (Convert.ToDecimal(dtleave.Rows[lev]["Balance"].ToString().Trim()) > 0 && txt6.ToolTip.Trim() == "Yes")
                        {
                            txt6.Text = (Convert.ToDecimal(txt6.Text) + Convert.ToDecimal(dtleave.
                                Rows[lev]["Balance"].ToString().Trim())).ToString();
                        }
                    }
                    catch (Exception exp)
                    {

                    }
                }
                DataTable existchk = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + inyear + " and EmpId=" + dt.Rows[i]["Empid"].ToString() + " and LtypeCode='"+Label8.Text+"' ");
                if (existchk.Rows.Count > 0)
                {
                    
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" +
                                                                       Convert.ToDecimal(txt6.Text) + " where   Empid=" + (dt.Rows[i]["Empid"].ToString()) + " and YearNo=" +
                                                                       inyear + "  and   Month_No=1 and LtypeCode='" + Label8.Text + "'");
                }
                else
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]" +
                                                                             "([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) " +
                                                                             "Values(" + dt.Rows[i]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + inyear + "," + Convert.ToDecimal(txt6.Text) + ",'" + Label8.Text + "') ");
                }

            }
            txt6.Text = "0";
        }
        // A browser alert confirms the save. It is registered under the key vv, so only one such
        // script is emitted per response.
        string script = "<script> alert('Message: Leave Balance Successfully update')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
    }
    /// <summary>
    /// Leaves the page without saving anything.
    /// </summary>
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void txt2_TextChanged(object sender, EventArgs e)
    {

    }
    protected void txt3_TextChanged(object sender, EventArgs e)
    {

    }
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Refreshes the employees after a department change. fillemployee runs first and sets qry1 and
    /// qry2, which the query below reuses together with a rebuilt qry3.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {

        // After this call qry1 always begins with And companyid in(, so the empid=empid
        // placeholder below is not added.
        fillemployee();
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

        // The placeholder is used only when qry1 is empty, so that the WHERE clause still has a
        // leading condition.
        qry4 = "";
        if (qry1.Length == 0)
        {
            qry4 = "empid=empid ";
        }
        try
        {
          
                // Lists each employee by name only, without the card number and without the 45-day
                // ReginDate rule. If the query fails, the catch leaves the list as fillemployee
                // bound it.
                string employeeQuery = "Select empid,empname   from dbo.Mst_Employee where " + qry4 + qry1 + qry2 + qry3;
                DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), employeeQuery);
                chkemployeelist.DataSource = employees;
                chkemployeelist.DataTextField = employees.Columns[1].ToString();
                chkemployeelist.DataValueField = employees.Columns[0].ToString();
                chkemployeelist.DataBind();
            
        }
        catch (Exception ex)
        {

        }
    }
    protected void chkemployeelist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void Alldept_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Switching to all employees rebinds the list from the current filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Enables the employee checklist only in few-employees mode.
    /// </summary>
    protected void optfewdept_CheckedChanged(object sender, EventArgs e)
    {

        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
        }
        if (optAllemployee.Checked)
        {
            chkemployeelist.Enabled = false;
        }
    }
    protected void Chkshiftlist_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// A designation change rebuilds the employee list with all four filters.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    /// <summary>
    /// Rebinds the branch list from the permission list, ordered by company, when the option
    /// becomes checked. Unchecking leaves the list as it is.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked)
        {
            // Convert.ToString turns a missing session value into an empty string, so both a
            // missing and an empty Branch_per become in(0).
            DataTable dtBranch = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = dtBranch;
            Chkshiftlist.DataTextField = dtBranch.Columns[1].ToString();
            Chkshiftlist.DataValueField = dtBranch.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }
    /// <summary>
    /// Order matters here: the department list must be rebound first, because fillemployee builds
    /// its department filter from chkdepartmentlist.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        Filldepartment();
        fillemployee();

    }
    protected void AllDesignation_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Entering few-employees mode enables the list and clears every selection, so the user starts
    /// an explicit pick from nothing selected.
    /// </summary>
    protected void optFewEmployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked)
        {
            chkemployeelist.Enabled = true;
            foreach (ListItem li in chkemployeelist.Items)
            {
                li.Selected = false;
            }
        }
    }
}
