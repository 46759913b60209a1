/*
 * Runs a shift-roster screen. On first load it sets the label texts from an XML file picked by the
 * session language, checks the user's rights, and fills cascading checkbox lists of companies,
 * branches, departments, designations and employees, each limited by the permission id lists held
 * in session. Selection events turn checked items into SQL IN filters in the qry fields and
 * rebuild the lists further down the chain. The add and remove buttons build a comma-separated
 * order of three-character shift codes in lblshiftorder. The show button then writes those codes
 * into Tran_Attendance rows for each employee in dbo.Temp_Empid, rotating the codes daily, at each
 * OFF day, on the 1st or on the 16th of the month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Xml;
using TelreVo;


public partial class Roaster_Shift : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request and user of the page; Page_Load resets both
    /// to zero on each first load.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;
    /// <summary>
    /// A new page object is made for each request, so this field and the three below do not carry
    /// over between postbacks. Each fill method rebuilds them from the current checkbox state
    /// before it uses them.
    /// </summary>
    public string qry4 = "";

    /// <summary>
    /// Hold SQL fragments such as "and BranchID in(3,7)" that are concatenated after the fixed
    /// WHERE conditions of the employee queries.
    /// </summary>
    public string qry1, qry2, qry3;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so the browser asks for the page again instead of
        // reusing a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        this.Title ="Transaction-> Shift Roaster";
        if (!IsPostBack)
        {
            // Database.menutype decides which wrapper class the roster container gets: "H" gives
            // container-fluid and any other value gives container.
            if (Database.menutype == "H")
            {
                roastershift.Attributes.Add("class", "container-fluid");
            }
            else
            {
                roastershift.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                string Lang = Session["language"].ToString().Trim();
                // The session language names the file: a value of "English" loads
                // ~/App_Data/English.xml.
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + Lang + ".xml"));
                // With no resolver, the reader does not fetch external resources that the XML file
                // references.
                reader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                // Every label reads row 0 of the Roaster_Shift table. If that table or one of the
                // named columns is missing from the file, the lookup throws.
                if (ds.Tables.Count != 0)
                {


                    this.lblRosterShiftDetails.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblRosterShiftDetails"].ToString();
                    this.Label18.Text = ds.Tables["Roaster_Shift"].Rows[0]["shiftpattern"].ToString();
                    this.Label19.Text = ds.Tables["Roaster_Shift"].Rows[0]["removepattern"].ToString();
                    this.Label1.Text = ds.Tables["Roaster_Shift"].Rows[0]["shiftorder"].ToString();
                    this.lbldays0.Text = ds.Tables["Roaster_Shift"].Rows[0]["startdate"].ToString();
                    this.lblDaily.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblDaily"].ToString();
                    this.lblWeekly.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblWeekly"].ToString();
                    this.lblBreakMonth.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblBreakMonth"].ToString();
                    this.lblMonthly.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblMonthly"].ToString();
                    this.lblcompanySelectAllDeSelectAll.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                    this.lblbranchSelectAllDeSelectAll.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                    this.lbldeptSelectAllDeSelectAll.Text = ds.Tables["Roaster_Shift"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                    this.lblDesignationSelectAllDeSelectAll.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    this.lblewEmployeeSelectAllDeSelectAll.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblewEmployeeSelectAllDeSelectAll"].ToString();
                    this.lblAllCompany.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblAllCompany"].ToString();
                    this.lblFewCompany.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblFewCompany"].ToString();
                    this.lblAllBranch.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblAllBranch"].ToString();
                    this.lblFewBranch.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblFewBranch"].ToString();
                    this.lblAllDepartment.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblAllDepartment"].ToString();
                    this.lblFewDepartment.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblFewDepartment"].ToString();
                    this.lblAllDesignation.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblAllDesignation"].ToString();
                    this.lblFewDesignation.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblFewDesignation"].ToString();
                    this.lblAllemployee.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblAllemployee"].ToString();
                    this.lblFewEmployee.Text = ds.Tables["Roaster_Shift"].Rows[0]["lblFewEmployee"].ToString();
                    this.btnadd.Text = ds.Tables["Roaster_Shift"].Rows[0]["cmdadd"].ToString();
                    this.btnremove.Text = ds.Tables["Roaster_Shift"].Rows[0]["cmdremove"].ToString();
                    this.cmdShowReport.Text = ds.Tables["Roaster_Shift"].Rows[0]["cmdShowReport"].ToString();
                    this.btnClose.Text = ds.Tables["Roaster_Shift"].Rows[0]["cmdclose"].ToString();
                }
            }
            // For Persian the plain date box is hidden and Panel6 is shown instead.
            // cmdShowReport_Click later converts the Persian-entered text back to dd/MM/yyyy.
            if (Session["language"] == "Persian")
            {
                TxtDate.Visible = false;
                Panel6.Visible = true;
            }

            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            new Aspose.Excel.License().SetLicense((Stream)null);
            // Runs before the uid check. If uid is missing, CheckRights' own catch absorbs the
            // failure and the check below redirects to Default.aspx.
            CheckRights();

            if (Session["uid"] == null)
            {

                Response.Redirect("Default.aspx");
                return;
            }



            // Defaults the start date to today in dd/MM/yyyy, the exact format the Genrate methods
            // parse with ParseExact.
            TxtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");


            // One shift table feeds both dropdowns: column 0 is the value and column 1 the text.
            // The text is what btnadd appends to the shift order, so the Genrate methods expect it
            // to be a three-character code.
            DataTable shiftRows = BusinessObject.SelectMst_ShiftList();
            cboAddpatern.DataSource = shiftRows;

            cboAddpatern.DataValueField = shiftRows.Columns[0].ToString();
            cboAddpatern.DataTextField = shiftRows.Columns[1].ToString();
            cboAddpatern.DataBind();

            cboRemovepat.DataSource = shiftRows;
            cboRemovepat.DataValueField = shiftRows.Columns[0].ToString();
            cboRemovepat.DataTextField = shiftRows.Columns[1].ToString();
            cboRemovepat.DataBind();

            string companyIds = "";

            // Company_per must be present in session, and it is pasted in as a comma-separated id
            // list. When it is empty the company list is left unbound.
            if (Session["Company_per"].ToString().Length > 0)
            {
                companyIds = Session["Company_per"].ToString();
                DataTable Company = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + companyIds + ")  order By CompanyId ");
                chkcompanylist.DataSource = Company;
                chkcompanylist.DataTextField = Company.Columns[1].ToString();
                chkcompanylist.DataValueField = Company.Columns[0].ToString();
                chkcompanylist.DataBind();
            }
            string branchprivilages = "";
            // A missing or empty Branch_per becomes "0", so the IN list built from it is never
            // empty.
            if (Session["Branch_per"] != null)
            {
                branchprivilages = Session["Branch_per"].ToString();
                if (branchprivilages.Length == 0)
                {
                    branchprivilages = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
                branchprivilages = "0";
            }
            string branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + branchprivilages + ") Order By  Branch_Name ";
            DataTable branchRows = Database.ExecuteTextDataTable(Session["con"].ToString(), branchQuery);
            Chkshiftlist.DataSource = branchRows;
            Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
            Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
            Chkshiftlist.DataBind();

            // Lists only departments that have at least one employee in a permitted branch and
            // whose id is also in Department_per.
            DataTable Department = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + branchprivilages + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = Department;
            chkdepartmentlist.DataTextField = Department.Columns[1].ToString();
            chkdepartmentlist.DataValueField = Department.Columns[0].ToString();
            chkdepartmentlist.DataBind();

            // Designations are listed without any permission filter.
            DataTable Designation = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");
            ChkDesignationList.DataSource = Designation;
            ChkDesignationList.DataTextField = Designation.Columns[1].ToString();
            ChkDesignationList.DataValueField = Designation.Columns[0].ToString();
            ChkDesignationList.DataBind();

            qry1 = ""; qry2 = ""; qry3 = "";

            // The employee list can be edited only when the "few employees" option is chosen.
            if (optFewEmployee.Checked)
            {
                chkemployeelist.Enabled = true;
            }
            if (optAllemployee.Checked)
            {
                chkemployeelist.Enabled = false;
            }
            // Turns the selected companies into a filter. With items 3 and 7 selected, the text
            // grows to "companyid in(3,7," and Remove drops the last comma before ")" is added,
            // giving "companyid in(3,7)".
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
            // Allshift1 controls the branch filter here. Only checked branch items go into the IN
            // list.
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
            // optfewDesignation controls the department filter, built from chkdepartmentlist.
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
            // When no filter was built, "empid=empid " gives the "and " before qry1 in the
            // employee query a condition that every row meets.
            if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
            {
                qry4 = "empid=empid ";
            }
            try
            {
               

               // Reads Branch_per again with the same "0" substitution, so the query below always
               // has a branch list.
               if (Session["Branch_per"] != null)
              {
               branchprivilages = Session["Branch_per"].ToString();

               if (branchprivilages.Length == 0)
               {
               branchprivilages = "0";
               }
              }
               else
               {
               Session["Branch_per"] = "0";
               }
                // The ReginDate rule keeps an employee when ReginDate plus 45 days is today or
                // later. A ReginDate 10 days ago passes, one 60 days ago does not, and a value of
                // 8 characters or fewer always passes because today plus 45 days is later than
                // today. Each entry shows the lowercased name followed by the code in parentheses.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE() and branchid in(" + branchprivilages + ") and " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
                chkemployeelist.DataSource = dt;
                chkemployeelist.DataTextField = dt.Columns[1].ToString();
                chkemployeelist.DataValueField = dt.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            catch (Exception Ex)
            {
                // If the query fails for any reason, including a malformed filter, the employee
                // list is left with no items.
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }



        }
    }
    /// <summary>
    /// Selects every item in each list whose "all" option is checked. The lists are handled
    /// separately, so a change to one does not reload another.
    /// </summary>
    private void checkall()
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem Item in chkcompanylist.Items)
            {
                Item.Selected = true;
            }
        }

        if (Allshift.Checked == true)
        {
          
            foreach (ListItem Item in Chkshiftlist.Items)
            {
                Item.Selected = true;
            }
        }
        
        if (AllDesignation.Checked == true)
        {
            foreach (ListItem Item in chkdepartmentlist.Items)
            {
                Item.Selected = true;
            }
        }
        
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem Item in ChkDesignationList.Items)
            {
                Item.Selected = true;
            }
        }
        if (optAllemployee.Checked == true)
        {
            foreach (ListItem Item in chkemployeelist.Items)
            {
                Item.Selected = true;
            }
        }


    }
    /// <summary>
    /// Reads the user's comma-separated right ids and sends the user to welcome.aspx unless id 31
    /// is among them.
    /// </summary>
    private void CheckRights()
    {
        string per = "";


        try
        {

            // A uid of "emp" gets a fixed right list. Any other uid is looked up in Mst_user and
            // takes the "per" column of the first row.
            if (Session["uid"].ToString()!="emp") 
            {
                DataTable Rights = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + ""); per = Rights.Rows[0]["per"].ToString(); 
            }
            else
            {
                per = "21,42,43,52,27";
            }


            // Walks the string one character at a time, collecting digits into idText and
            // comparing at each comma. For "12,31,40" it compares 12 and then 31 (a match), while
            // "40" has no comma after it and is never compared.
            string idText = "";
            int chkvalue = 31;
            bool hasRight = false;
            foreach (var item in per)
            {
                if (item.ToString() == ",")
                {
                    if (chkvalue == Convert.ToInt32(idText)) { hasRight = true; }
                    idText = "";
                }
                else
                {
                    idText += item.ToString().Trim();
                }
            }
            // The redirect happens only after the whole string has been scanned.
            if (hasRight != true)
            {
                Response.Redirect("welcome.aspx");
            }


        }
        catch (Exception Ex)
        {

        }

    }
    /// <summary>
    /// Checking the option selects every company and then reloads the branch list from Branch_per,
    /// ordered by company.
    /// </summary>
    protected void SelectAllCommany_CheckedChanged(object sender, EventArgs e)
    {
        if (SelectAllCommany.Checked == true)
        {
            foreach (ListItem Item in chkcompanylist.Items)
            {
                Item.Selected = true;
            }
        }
      
      
            if (SelectAllCommany.Checked == true)
            {
                // An empty or missing Branch_per becomes "0". Branch columns are taken by position
                // from Select *, so column 0 must be the id and column 1 the name.
                DataTable Branch = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
                Chkshiftlist.DataSource = Branch;
                Chkshiftlist.DataTextField = Branch.Columns[1].ToString();
                Chkshiftlist.DataValueField = Branch.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }


        

    }
    /// <summary>
    /// In "few company" mode, rebuilds the branch list from the selected companies. In the other
    /// mode it reloads departments from Department_per and leaves the branch list as it is.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked)
        {
            // With companies 2 and 5 selected this yields "CompanyID in(2,5)", which goes into the
            // WHERE clause inside parentheses.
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
                // Any failure, such as a malformed filter, keeps the previous branch list.
                DataTable Branch = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = Branch;
                Chkshiftlist.DataTextField = Branch.Columns[1].ToString();
                Chkshiftlist.DataValueField = Branch.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception Ex)
            {

            }
        }
        else
        {
            // Departments are limited only by Department_per here, not by branch.
            DataTable Department = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = Department;
            chkdepartmentlist.DataTextField = Department.Columns[1].ToString();
            chkdepartmentlist.DataValueField = Department.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }

     


    }
    /// <summary>
    /// Reloads employees filtered by company, branch, department and designation. For each level it
    /// uses either the checked items or every listed item, so the result always stays inside what
    /// the lists currently show.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";

        if (FewCompany.Checked)
        {
            // The leading " And" is needed because this fragment follows the date condition
            // directly in the WHERE clause.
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
            // In "all" mode every listed company id goes into the IN list, selected or not.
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
            // Branch filter from all listed branches when Allshift1 is not checked.
            qry2 = "and BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                qry2 = qry2 + li.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }


        // Department filter: optfewDesignation picks selected items only, otherwise every listed
        // department.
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
        // The designation filter depends on optFewEmployee0 and reads ChkDesignationList. This
        // filter is what sets this method apart from fillemployee.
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
            // Only makes sure Branch_per exists in session. The branch restriction itself comes
            // from qry2.
            if (Session["Branch_per"] != null)
            {
                string branchprivilages = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }

            // Uses the same 45-day ReginDate rule as Page_Load, with Distinct removing duplicate
            // employee rows. Department_per is applied on top of the department filter in qry3.
            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            // An empty result clears the list instead of binding an empty table.
            if (dt.Rows.Count > 0)
            {
                chkemployeelist.DataSource = dt;
                chkemployeelist.DataTextField = dt.Columns[1].ToString();
                chkemployeelist.DataValueField = dt.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else
            {
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception Ex)
        {
            // Any query failure also leaves the employee list empty.
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }






    }
    /// <summary>
    /// Reloads employees filtered by company, branch and department only. qry4 is cleared, so any
    /// designation selection has no effect here.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked)
        {
            // Built like the company filter in fillemployeeDesig: the selected items in "few"
            // mode, otherwise every listed company.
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

        // Allshift1 checked means only the selected branches. Otherwise all branches currently in
        // the list are used.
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
        // Department filter, chosen by optfewDesignation in the same way.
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
        qry4 = "";
        try
        {
            // Puts "0" into Branch_per when it is missing, so later pages that read it find a
            // value.
            if (Session["Branch_per"] != null)
            {
                string branchprivilages = Session["Branch_per"].ToString();
            }
            else
            {
                Session["Branch_per"] = "0";
            }

            // The fragments are concatenated in order after the date condition. Company 2, branch
            // 4 and department 9 give "And companyid in(2)and BranchID in(4)and deptid in(9)".
            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where    (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()   " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (dt.Rows.Count > 0)
            {
                chkemployeelist.DataSource = dt;
                chkemployeelist.DataTextField = dt.Columns[1].ToString();
                chkemployeelist.DataValueField = dt.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else {
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception Ex)
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
        }
    
    }
    /// <summary>
    /// Reloads departments from the branches checked in Chkshiftlist when Allshift1 is on.
    /// Otherwise it lists every department allowed by Department_per.
    /// </summary>
    private void Filldepartment()
    {
        string branchid = "";
        if (Allshift1.Checked)
        {
            qry1 = "BranchID in(";
            foreach (ListItem li in Chkshiftlist.Items)
            {
                if (li.Selected == true)
                {
                    // Branch ids 3 and 8 collect as "3,8,", then become "3,8)" to close the inner
                    // IN list of the query below.
                    branchid = branchid + li.Value + ",";
                }
            }
            if (branchid.Length > 1)
            {
                branchid = branchid.Remove(branchid.Length - 1);
                branchid = branchid + ")";
            }

            try
            {
                // Keeps departments that have an employee in the chosen branches and are in
                // Department_per. A failed query, such as one with no branch selected, keeps the
                // previous list.
                DataTable Department = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + branchid + ")  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
                chkdepartmentlist.DataSource = Department;
                chkdepartmentlist.DataTextField = Department.Columns[1].ToString();
                chkdepartmentlist.DataValueField = Department.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception Ex)
            {

            }
        }
        else
        {
            // Without a branch filter, the department list depends only on Department_per.
            DataTable Department = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where    Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
            chkdepartmentlist.DataSource = Department;
            chkdepartmentlist.DataTextField = Department.Columns[1].ToString();
            chkdepartmentlist.DataValueField = Department.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
      

    }
  
    /// <summary>
    /// Assigns shifts that change on the 16th of each month. For every employee in dbo.Temp_Empid
    /// it walks the duty rows from the start date to year end and writes the current code into both
    /// shift columns of each non-OFF row.
    /// </summary>
    private void GenrateBreakMonth()
    {
        string bCode = "";
        string BDate = "";
        // bStr is the working copy of the order, such as "AAA,BBB,". Codes are consumed from its
        // front and it is refilled from lblshiftorder when it runs out.
        string bStr = (lblshiftorder.Text.Trim());
        string sDate = TxtDate.Text.Trim();
        // Converts dd/MM/yyyy input to yyyy/MM/dd, so 05/03 of year Y becomes Y/03/05 and the end
        // date below becomes Y/12/31.
        BDate = DateTime.ParseExact(TxtDate.Text.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        DataTable empIdRows = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  *  from dbo.Temp_Empid");
        if (empIdRows.Rows.Count > 0)
        {
            // bStr is not reset between employees, so the next employee continues the rotation
            // where the previous one stopped.
            for (int i = 0; i <= empIdRows.Rows.Count - 1; i++)
            {
                String EBDate = BDate.Substring(0,4) ;
                EBDate = EBDate + "/12/31";
                DataTable DisplayData = Database.ExecuteTextDataTable(Session["con"].ToString(), " Exec Select_All_DutyReg '" + BDate.Trim() + "','" + EBDate + "'," + empIdRows.Rows[i]["Empid"].ToString() + "");
                for ( int j = 0; j <= DisplayData.Rows.Count - 1; j++)
                {
                    // On the 16th the front code is dropped and the next one takes effect. With
                    // "AAA,BBB,", rows before the first 16th get AAA, rows from that 16th get BBB,
                    // and at the next 16th bStr empties, is refilled and goes back to AAA.
                    if (DateTime.Parse(DisplayData.Rows[j]["DateOffice"].ToString()).Day.ToString().Trim() == "16")
                    {
                        if (bStr.Length < 1)
                        {
                            bStr = (lblshiftorder.Text.Trim());
                        }
                        bCode = bStr.Substring(0, 3);
                        // Replace removes every copy of the code, so an order "AAA,BBB,AAA," loses
                        // both AAA entries at once and cycles AAA then BBB.
                        bStr = bStr.Replace( bCode + ",","");
                        bStr = bStr.Replace(bCode,"");
                        if (bStr.Length < 1)
                        {
                            bStr = (lblshiftorder.Text.Trim());
                        }
                        bCode = bStr.Substring(0, 3);
                    }
                    // OFF rows are never updated and keep their shift. A bStr shorter than three
                    // characters makes Substring throw, which ends the run in
                    // cmdShowReport_Click's catch.
                    if (DisplayData.Rows[j]["Shift"].ToString().Trim() != "OFF")
                    {
                        bCode = bStr.Substring(0, 3);
                        Database.ExecuteText(Session["con"].ToString(), "UPDATE dbo.Tran_Attendance set shift ='" + bCode.Trim() + "',ShiftAttended ='" + bCode.Trim() + "' where  RowId=" + DisplayData.Rows[j]["RowId"].ToString() + "");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same walk as GenrateBreakMonth, but the code advances on the 1st of each month.
    /// </summary>
    private void GenrateMonth()
    {
        string bCode = "";
        string BDate = "";
        string bStr = (lblshiftorder.Text.Trim());
        string sDate = TxtDate.Text.Trim();
        BDate = DateTime.ParseExact(TxtDate.Text.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        DataTable empIdRows = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  *  from dbo.Temp_Empid");
        if (empIdRows.Rows.Count > 0)
        {
            for (int i = 0; i <= empIdRows.Rows.Count - 1; i++)
            {
                String EBDate = BDate.Substring(0, 4);
                EBDate = EBDate + "/12/31";
                DataTable DisplayData = Database.ExecuteTextDataTable(Session["con"].ToString(), " Exec Select_All_DutyReg '" + BDate.Trim() + "','" + EBDate + "'," + empIdRows.Rows[i]["Empid"].ToString() + "");
                for (int j = 0; j <= DisplayData.Rows.Count - 1; j++)
                {
                    // If the first row falls on the 1st, the rotation advances right away. With
                    // "AAA,BBB," that month starts on BBB rather than AAA.
                    if (DateTime.Parse(DisplayData.Rows[j]["DateOffice"].ToString()).Day.ToString().Trim() == "1")
                    {
                        if (bStr.Length < 1)
                        {
                            bStr = (lblshiftorder.Text.Trim());
                        }
                        bCode = bStr.Substring(0, 3);
                        bStr = bStr.Replace(bCode + ",", "");
                        bStr = bStr.Replace(bCode, "");
                        if (bStr.Length < 1)
                        {
                            bStr = (lblshiftorder.Text.Trim());
                        }
                        bCode = bStr.Substring(0, 3);
                    }
                    if (DisplayData.Rows[j]["Shift"].ToString().Trim() != "OFF")
                    {
                        bCode = bStr.Substring(0, 3);
                        Database.ExecuteText(Session["con"].ToString(), "UPDATE dbo.Tran_Attendance set shift ='" + bCode.Trim() + "',ShiftAttended ='" + bCode.Trim() + "' where  RowId=" + DisplayData.Rows[j]["RowId"].ToString() + "");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Gives each non-OFF duty row the next code in turn. With "AAA,BBB," consecutive working rows
    /// get AAA, BBB, AAA, BBB, and OFF rows neither receive a code nor use one up.
    /// </summary>
    private void GenrateDaily()
    {
        string bCode = "";
        string BDate = "";
        string bStr = (lblshiftorder.Text.Trim());
        string sDate = TxtDate.Text.Trim();
        BDate = DateTime.ParseExact(TxtDate.Text.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        DataTable empIdRows = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  *  from dbo.Temp_Empid");
        if (empIdRows.Rows.Count > 0)
        {
            for (int i = 0; i <= empIdRows.Rows.Count - 1; i++)
            {
                String EBDate = BDate.Substring(0, 4);
                EBDate = EBDate + "/12/31";
                DataTable DisplayData = Database.ExecuteTextDataTable(Session["con"].ToString(), " Exec Select_All_DutyReg '" + BDate.Trim() + "','" + EBDate + "'," + empIdRows.Rows[i]["Empid"].ToString() + "");
                for (int j = 0; j <= DisplayData.Rows.Count - 1; j++)
                {

                    
                    if (DisplayData.Rows[j]["Shift"].ToString().Trim() != "OFF")
                    {
                        // When every code has been used, the order is refilled from lblshiftorder
                        // before this row is handled.
                        if (bStr.Length < 1)
                        {
                            bStr = (lblshiftorder.Text.Trim());
                        }
                        // A leftover of fewer than three characters cannot hold a code. The order
                        // is refilled and this row is left unchanged.
                        if (bStr.Length > 2)
                        {
                            bCode = bStr.Substring(0, 3);
                            Database.ExecuteText(Session["con"].ToString(), "UPDATE dbo.Tran_Attendance set shift ='" + bCode.Trim() + "',ShiftAttended ='" + bCode.Trim() + "' where  RowId=" + DisplayData.Rows[j]["RowId"].ToString() + "");
                            // The code is removed only after the update, so the next working row
                            // takes the following code.
                            bStr = bStr.Replace(bCode + ",", "");
                            bStr = bStr.Replace(bCode, "");
                        }
                        else
                        {
                            bStr = (lblshiftorder.Text.Trim()); 
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Advances the code at each OFF row, so each stretch of working rows between OFF days shares
    /// one code. With "AAA,BBB,", rows up to the first OFF get AAA, the next stretch BBB, and then
    /// AAA again.
    /// </summary>
    private void GenrateWeekLy()
    {
        string bCode = "";
        string BDate = "";
        string bStr =  (lblshiftorder.Text.Trim());
        string sDate = TxtDate.Text.Trim();
        BDate = DateTime.ParseExact(TxtDate.Text.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        DataTable empIdRows = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  *  from dbo.Temp_Empid");
        if (empIdRows.Rows.Count > 0)
        {
            for (int i = 0; i <= empIdRows.Rows.Count - 1; i++)
            {
                String EBDate = BDate.Substring(0, 4);
                EBDate = EBDate + "/12/31";
                DataTable DisplayData = Database.ExecuteTextDataTable(Session["con"].ToString(), " Exec Select_All_DutyReg '" + BDate.Trim() + "','" + EBDate + "'," + empIdRows.Rows[i]["Empid"].ToString() + "");
                for (int j = 0; j <= DisplayData.Rows.Count - 1; j++)
                {
                    if (bStr.Length > 2)
                    {
                        bCode = bStr.Substring(0, 3);
                        // At an OFF row the front code is dropped and, if needed, the order is
                        // refilled. The OFF row itself is not written.
                        if (DisplayData.Rows[j]["Shift"].ToString().Trim() == "OFF" )
                        {
                            bStr = bStr.Replace(bCode + ",", "");
                            bStr = bStr.Replace(bCode, "");
                            if (bStr.Length < 1)
                            {
                                bStr = (lblshiftorder.Text.Trim());
                            }
                            bCode = bStr.Substring(0, 3);
                        }
                        if (DisplayData.Rows[j]["Shift"].ToString().Trim() != "OFF")
                        {
                            Database.ExecuteText(Session["con"].ToString(), "UPDATE dbo.Tran_Attendance set shift ='" + bCode.Trim() + "',ShiftAttended ='" + bCode.Trim() + "' where  RowId=" + DisplayData.Rows[j]["RowId"].ToString() + "");
                        }
                    }else{
                            // When bStr holds fewer than three characters, it is refilled and this
                            // row is skipped without an update.
                            bStr =  (lblshiftorder.Text.Trim());
                        }
                    
                    
                }
            }
        }
    }

   
    /// <summary>
    /// Cascades a company change down the lists. The order matters because each step reads the list
    /// the previous step just rebound.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Selects all branches, then refreshes departments and employees from them.
    /// </summary>
    protected void Allshift_CheckedChanged(object sender, EventArgs e)
    {
        if (Allshift.Checked)
        {
            foreach (ListItem Item in Chkshiftlist.Items)
            {
                Item.Selected = true;
            }
        }
   
        Filldepartment();
        fillemployee();
        
    }
    /// <summary>
    /// Switching branch mode only reloads employees. The department list keeps its current items.
    /// </summary>
    protected void Allshift1_CheckedChanged(object sender, EventArgs e)
    {
      

             fillemployee();
        
    }
    /// <summary>
    /// A branch change refreshes departments first and then employees, which read the new
    /// department list.
    /// </summary>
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
    /// Department changes reload employees through fillemployeeDesig, so the designation filter is
    /// applied as well.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
    /// <summary>
    /// Only marks all designations as selected. The employee list is not reloaded.
    /// </summary>
    protected void RadioButton1_CheckedChanged(object sender, EventArgs e)
    {
        if (RadioButton1.Checked == true)
        {
            foreach (ListItem Item in ChkDesignationList.Items)
            {
                Item.Selected = true;
            }
        }
    }
    /// <summary>
    /// Selects all current employees and enables the list only in "few" mode. fillemployee then
    /// rebinds the list from the current filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optAllemployee.Checked == true)
        {
            foreach (ListItem Item in chkemployeelist.Items)
            {
                Item.Selected = true;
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
    /// Reloads employees through fillemployee, which filters by company, branch and department
    /// only.
    /// </summary>
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
    /// <summary>
    /// Only enables the list. Disabling is handled by optAllemployee_CheckedChanged and Page_Load.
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
    /// Toggles the selection of every company item to match the checkbox. CheckBox2 to CheckBox5
    /// below do the same for branches, departments, designations and employees, without reloading
    /// any list.
    /// </summary>
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox1.Checked)
        {
            foreach (ListItem Item in chkcompanylist.Items)
            {
                Item.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Item in chkcompanylist.Items)
            {
                Item.Selected = false;
            }
        }
    }
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox2.Checked)
        {
            foreach (ListItem Item in Chkshiftlist.Items)
            {
                Item.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Item in Chkshiftlist.Items)
            {
                Item.Selected = false;
            }
        }
    }
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked)
        {
            foreach (ListItem Item in chkdepartmentlist.Items)
            {
                Item.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Item in chkdepartmentlist.Items)
            {
                Item.Selected = false;
            }
        }
    }
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked)
        {
            foreach (ListItem Item in ChkDesignationList.Items)
            {
                Item.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Item in ChkDesignationList.Items)
            {
                Item.Selected = false;
            }
        }
    }
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked)
        {
            foreach (ListItem Item in chkemployeelist.Items)
            {
                Item.Selected = true;
            }
        }
        else
        {
            foreach (ListItem Item in chkemployeelist.Items)
            {
                Item.Selected = false;
            }
        }
    }
    /// <summary>
    /// FewCompany is read directly by the fill methods and cmdShowReport_Click, so its change event
    /// does nothing.
    /// </summary>
    protected void FewCompany_CheckedChanged(object sender, EventArgs e)
    {
        
    }
    /// <summary>
    /// Checks the selections, collects the target employee ids as a pipe-separated list, hands them
    /// to InsertEmpId, and runs each Genrate method whose option is checked. Any exception is
    /// absorbed by the catch at the end.
    /// </summary>
    protected void cmdShowReport_Click(object sender, EventArgs e)
    {
        try
        {
            qry4 = "";
            // Here qry1 is used only to test whether any company is selected. The department check
            // below reuses it.
            if (FewCompany.Checked)
            {
                qry1 = "";
                foreach (ListItem li in chkcompanylist.Items)
                {
                    if (li.Selected == true)
                    {
                        qry1 = qry1 + li.Value + "|";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    // The alert is registered, but the method goes on to generate anyway. Every
                    // alert uses the key "vv", so only the first one registered in a request is
                    // rendered.
                    string script = "<script> alert('Message: Please select company name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
               
            }
            if (optfewDesignation.Checked)
            {
                qry1 = "";
                foreach (ListItem li in chkdepartmentlist.Items)
                {
                    if (li.Selected == true)
                    {
                        qry1 = qry1 + li.Value + "|";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select department name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            if (optFewEmployee.Checked)
            {
                qry4 = "";
                foreach (ListItem li in chkemployeelist.Items)
                {
                    if (li.Selected == true)
                    {
                        // Employee ids are joined with "|", so employees 5 and 9 give "5|9|".
                        qry4 = qry4 + li.Value + "|";
                    }
                }
                if (qry4.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select employee name')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            else
            {
                // In "all employees" mode the list is first rebound from the current filters, and
                // every item is then taken whether selected or not.
                fillemployee();
                qry4 = "";
                foreach (ListItem li in chkemployeelist.Items)
                {
                    qry4 = qry4 + li.Value + "|";
                }
                
            }
            // Employee-type users always get only their own id, and for them none of the
            // generation below runs.
            if (Session["utype"].ToString() == "emp")
            {
                qry4 = Session["empid"].ToString()  + "|";
            }
            else
            {
                if (Session["language"] == "Persian")
                {
                    try
                    {
                        // The Persian text is split at fixed positions (year 0-3, month 5-6, day
                        // 8-9) and replaced with getEnglishDate's dd/MM/yyyy result, which the
                        // Genrate methods then parse. If the conversion fails, the text is left
                        // unchanged.
                        TxtDate.Text = Database.getEnglishDate(TxtDate.Text.Substring(0, 4), TxtDate.Text.Substring(5, 2), TxtDate.Text.Substring(8, 2), "dd/MM/yyyy");
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // InsertEmpId receives the list with its trailing pipe, such as "5|9|". The
                // Genrate methods take their employees from dbo.Temp_Empid.
                TelreVo.BusinessObject.InsertEmpId(qry4);

                if (qry4.Length > 1) { qry4 = qry4.Remove(qry4.Length - 1); }
                // Each checked option runs its method against the same start date and the same
                // shift order.
                if (RdDaily.Checked)
                {
                    GenrateDaily();
                }
                if (RdMonthly.Checked)
                {
                    GenrateMonth();
                }
                if (RdBreakMonthly.Checked)
                {
                    GenrateBreakMonth();
                }
                if (RdWeekly.Checked)
                {
                    GenrateWeekLy();
                }
            }
        }
        catch (Exception Ex)
        {
        }
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Appends the selected shift text plus a comma. An empty order becomes "AAA,", then
    /// "AAA,BBB,", and the same code can be added more than once.
    /// </summary>
    protected void btnadd_Click(object sender, EventArgs e)
    {

        string bStr = "";
        bStr = ((lblshiftorder.Text.ToString() + cboAddpatern.SelectedItem.Text.ToString()) + ",");
        lblshiftorder.Text = bStr;
    }
    protected void btnremove_Click(object sender, EventArgs e)
    {
        // Replace removes every "code," occurrence, so "AAA,BBB,AAA," with AAA removed becomes
        // "BBB,".
        string bStr = (cboRemovepat.SelectedItem.Text.ToString() + ",");
        lblshiftorder.Text = lblshiftorder.Text.Replace(bStr , "");
    }
    /// <summary>
    /// The chosen pattern is read only when cmdShowReport_Click runs, so none of these option
    /// handlers do anything.
    /// </summary>
    protected void RdDaily_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdWeekly_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdBreakMonthly_CheckedChanged(object sender, EventArgs e)
    {

    }
    protected void RdMonthly_CheckedChanged(object sender, EventArgs e)
    {

    }
}
