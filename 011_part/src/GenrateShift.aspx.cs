/*
 * Code-behind for a page where the user narrows cascading checklists (company, branch, department,
 * designation, employee) and then regenerates or processes one month of duty data for the chosen
 * employees. Page_Load binds every list once from the permission lists held in Session, and each
 * later selection event rebuilds the lists further down the chain through fillBranch,
 * Filldepartment, fillemployee and fillemployeeDesig. Those helpers turn the current selections
 * into SQL IN-clause fragments kept in qry1–qry4. cmdsave_Click and Button2_Click delete each
 * employee's Tran_Attendance rows for the month and then call
 * Process_Data.GenerateDutyRegisterforMonthFast with flag 1. btnprocessdate_Click routes the ids
 * through TelreVo.BusinessObject.InsertEmpId and dbo.Temp_empid and calls the same generator with
 * flag 0.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelreVo;
using System.Xml;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Aspose.Excel;
using Newtonsoft.Json;
using System.Web.Services;
public partial class GenrateShift : System.Web.UI.Page
{
    
    /// <summary>
    /// Scratch SQL fragments rebuilt by each fill method and handler. They are instance fields, so
    /// a new page object starts them at their initial values on every request, and nothing carries
    /// over between postbacks.
    /// </summary>
    public string qry4 = "";
    /// <summary>
    /// These are static, so every request and session in the application domain shares one value.
    /// Page_Load resets both to zero on each first load.
    /// </summary>
    public static TimeSpan totaltime;
    public static TimeSpan totaltime1;
    public string qry1;
    public string qry2;
    public string qry3;
    /// <summary>
    /// Runs only on the first GET. Postbacks rely on view state for the lists and on the event
    /// handlers for refreshes.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Title = "Transaction->Genrate Shift";
        if (!IsPostBack)
        {
            // Database.menutype "H" selects the full-width layout class for the page container.
            // Any other value gives the fixed-width container.
            if (Database.menutype == "H")
            {
                genrateshift.Attributes.Add("class", "container-fluid");
            }
            else
            {
                genrateshift.Attributes.Add("class", "container");
            }
            // Label texts come from App_Data/<language>.xml, read into a DataSet. Row 0 of its
            // GenrateShift table holds one column per control.
            if (Session["language"] != null)
            {

                string language = Session["language"].ToString().Trim();
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                if (ds.Tables.Count != 0)
                {
                    lblGenerateShift.Text = ds.Tables["GenrateShift"].Rows[0]["lblGenerateShift"].ToString();
                    lblSelectionBy.Text = ds.Tables["GenrateShift"].Rows[0]["lblSelectionBy"].ToString();
                    lblcompanySelectAllDeSelectAll.Text = ds.Tables["GenrateShift"].Rows[0]["lblcompanySelectAllDeSelectAll"].ToString();
                    lblbranchSelectAllDeSelectAll.Text = ds.Tables["GenrateShift"].Rows[0]["lblbranchSelectAllDeSelectAll"].ToString();
                    lbldeptSelectAllDeSelectAll.Text = ds.Tables["GenrateShift"].Rows[0]["lbldeptSelectAllDeSelectAll"].ToString();
                    lblDesignationSelectAllDeSelectAll.Text = ds.Tables["GenrateShift"].Rows[0]["lblDesignationSelectAllDeSelectAll"].ToString();
                    lblemployeeSelectAllDeSelectAll.Text = ds.Tables["GenrateShift"].Rows[0]["lblemployeeSelectAllDeSelectAll"].ToString();
                    lblAllCompany.Text = ds.Tables["GenrateShift"].Rows[0]["lblAllCompany"].ToString();
                    lblFewCompany.Text = ds.Tables["GenrateShift"].Rows[0]["lblFewCompany"].ToString();
                    lblAllBranch.Text = ds.Tables["GenrateShift"].Rows[0]["lblAllBranch"].ToString();
                    lblFewBranch.Text = ds.Tables["GenrateShift"].Rows[0]["lblFewBranch"].ToString();
                    lblAllDepartment.Text = ds.Tables["GenrateShift"].Rows[0]["lblAllDepartment"].ToString();
                    lblFewDepartment.Text = ds.Tables["GenrateShift"].Rows[0]["lblFewDepartment"].ToString();
                    lblAllDesignation.Text = ds.Tables["GenrateShift"].Rows[0]["lblAllDesignation"].ToString();
                    lblFewDesignation.Text = ds.Tables["GenrateShift"].Rows[0]["lblFewDesignation"].ToString();
                    lblAllemployee.Text = ds.Tables["GenrateShift"].Rows[0]["lblAllemployee"].ToString();
                    lblFewEmployee.Text = ds.Tables["GenrateShift"].Rows[0]["lblFewEmployee"].ToString();
                    lblSelectReport.Text = ds.Tables["GenrateShift"].Rows[0]["lblSelectReport"].ToString();
                    Label1.Text = ds.Tables["GenrateShift"].Rows[0]["Label1"].ToString();
                    lblWithProcessData.Text = ds.Tables["GenrateShift"].Rows[0]["lblWithProcessData"].ToString();
                    Button1.Text = ds.Tables["GenrateShift"].Rows[0]["cmdhome"].ToString();
                    btnClose.Text = ds.Tables["GenrateShift"].Rows[0]["cmdclose"].ToString();
                    cmdsave.Text = ds.Tables["GenrateShift"].Rows[0]["cmdsave"].ToString();
                    btnprocessdate.Text = ds.Tables["GenrateShift"].Rows[0]["cmdprocessdate"].ToString();
                }
            }

            // In Persian mode the plain month text box is hidden and Panel6, which holds
            // TxtfromDate1, is shown instead. The save handlers convert that value back into
            // TxtfromDate.
            if (Session["language"] == "Persian")
            {
                TxtfromDate.Visible = false;
                Panel6.Visible = true; 
            }


            // TimeSpan.Parse("00:00:00") yields TimeSpan.Zero.
            totaltime = TimeSpan.Parse("00:00:00");
            totaltime1 = TimeSpan.Parse("00:00:00");
            Aspose.Excel.License license = new Aspose.Excel.License();
            license.SetLicense((Stream)null);
            
            // CheckRights returns at once when there is no uid, so the redirect below handles
            // anonymous users. For a logged-in user without the right, CheckRights redirects to
            // welcome.aspx itself.
            CheckRights();
            if (Session["uid"] == null)
            {
            
                Response.Redirect("Default.aspx");
            }
            else
            {
                string cmpids = "";
                // Companies are bound only when the session permission list is non-empty. The list
                // is spliced directly into the IN clause.
                if (Session["Company_per"].ToString().Length > 0)
                {
                cmpids = Session["Company_per"].ToString();
                
                
                
                    System.Data.DataTable ds = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct CompanyId,Companyname from dbo.Mst_Company where   CompanyId in(" + Session["Company_per"].ToString() + ")  order By CompanyId ");
                    chkcompanylist.DataSource = ds;
                    chkcompanylist.DataTextField = ds.Columns[1].ToString();
                    chkcompanylist.DataValueField = ds.Columns[0].ToString();
                    chkcompanylist.DataBind();
                }

                string brids = "";
                // An absent or empty branch permission list becomes "0", so the IN clauses below
                // stay syntactically valid and match no branch with id 0. A missing Department_per
                // is stored as "0" for the same reason.
                if (Session["Branch_per"] != null)
                {
                    brids = Session["Branch_per"].ToString();
                    if (brids.Length == 0)
                    {
                        brids = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                    brids = "0";
                }
                string deptids = "";
                if (Session["Department_per"] != null)
                {
                    deptids = Session["Department_per"].ToString();
                }
                else
                {
                    Session["Department_per"] = "0";
                }
                // Chkshiftlist holds branches: column 0 (BranchId) is the value and column 1
                // (Branch_name) is the text.
                string branchQuery = "Select  BranchId,Branch_name from   dbo.Mst_Branch where BranchId in(" + brids + ") Order By  Branch_Name ";
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), branchQuery);
                Chkshiftlist.DataSource = dt;
                Chkshiftlist.DataTextField = dt.Columns[1].ToString();
                Chkshiftlist.DataValueField = dt.Columns[0].ToString();
                Chkshiftlist.DataBind();

                // Lists departments that are both in the user's Department_per and used by at
                // least one employee in a permitted branch.
                DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + brids + "))   and Deptid in(" + Session["Department_per"].ToString() + ") order by Dept_Name");
                chkdepartmentlist.DataSource = departmentRows;
                chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
                chkdepartmentlist.DataBind();

                // Designations are not filtered by permissions; every row of mst_designation is
                // listed.
                DataTable designationRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_designation  order by Desig_name");
                ChkDesignationList.DataSource = designationRows;
                ChkDesignationList.DataTextField = designationRows.Columns[1].ToString();
                ChkDesignationList.DataValueField = designationRows.Columns[0].ToString();
                ChkDesignationList.DataBind();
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
                }

                // Builds "companyid in(a,b)" from the selected company ids. The trailing comma is
                // removed before the ")" is appended.
                if (FewCompany.Checked == true)
                {
                    qry1 = "companyid in(";
                    foreach (ListItem item in chkcompanylist.Items)
                    {
                        if (item.Selected)
                        {
                            qry1 = qry1 + item.Value + ",";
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
                    foreach (ListItem item in Chkshiftlist.Items)
                    {
                        if (item.Selected)
                        {
                            qry2 = qry2 + item.Value + ",";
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
                    foreach (ListItem item in chkdepartmentlist.Items)
                    {
                        if (item.Selected)
                        {
                            qry3 = qry3 + item.Value + ",";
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
                // The employee query below always writes "and " before these fragments. When all
                // three are empty, "empid=empid" supplies an always-true condition so the WHERE
                // clause stays well formed.
                if (qry1.Length == 0 && qry2.Length == 0 && qry3.Length == 0)
                {
                    qry4 = "empid=empid ";
                }


            
            
                try
                {
                    if (Session["Branch_per"] != null)
                    {
                        brids = Session["Branch_per"].ToString();
                        if (brids.Length == 0)
                        {
                            brids = "0";
                        }
                    }
                    else
                    {
                        Session["Branch_per"] = "0";
                    }

                    // The CASE keeps an employee only while ReginDate plus 45 days has not passed.
                    // For example, ReginDate 30 days ago is kept and 50 days ago is dropped. A
                    // ReginDate of 8 characters or fewer compares GETDATE()+45 with GETDATE(), so
                    // the row is always kept.
                    DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid,LOWER(empname) +'('+Empcode +')'   as Empname  from dbo.mst_employee where    (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and branchid in(" + brids + ") and " + qry1 + qry2 + qry3 + qry4 + "  and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
                    chkemployeelist.DataSource = employeeRows;
                    chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
                    chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
                    chkemployeelist.DataBind();
                }
                catch (Exception ex)
                {
                    // Any query or binding failure leaves the employee list empty instead of
                    // showing an error.
                    chkemployeelist.Items.Clear();
                    chkemployeelist.DataBind();
                    return;
                } 
            }
        }
    }

    
    
    /// <summary>
    /// Selects every item in each list whose "all" radio button is checked. Dependent lists are not
    /// refreshed.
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
    /// Access check for this page: the user's comma-separated "per" string must contain the form id
    /// 31.
    /// </summary>
    private void CheckRights()
    {
        if (Session["uid"] == null)
        {
            return;
        }
        string per = "";
        bool hasRight = false;
        try
        {
            if (Session["uid"].ToString() != "emp")
            {
                // Non-"emp" users read "per" from Mst_user by User_Id. A missing row makes Rows[0]
                // throw, and the catch then denies access.
                per = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "").Rows[0]["per"].ToString();
            }
            else
            {
                per = "21,42,43,52,27";
            }

            string str = "";
            int intformid = 31;
            // The string is scanned one character at a time, and a token is compared only when a
            // comma follows it. For "5,31,40" the token 31 matches at the second comma. For "5,31"
            // the token 31 is never compared. Each character is trimmed, so spaces are dropped.
            foreach (char value in per)
            {
                if (value.ToString() == ",")
                {
                    int formid;
                    if (int.TryParse(str, out formid) && intformid == formid)
                    {
                        hasRight = true;
                    }
                    str = "";
                }
                else
                {
                    str += value.ToString().Trim();
                }
            }
        }
        catch (Exception)
        {
            hasRight = false;
        }

        // Response.Redirect ends the current response, so nothing after it runs for users without
        // the right.
        if (hasRight == false)
        {
            Response.Redirect("welcome.aspx");
        }
    }
    /// <summary>
    /// With FewCompany checked, the branch list is rebound to the branches of the selected
    /// companies. Otherwise the department list is rebound from
    /// BusinessObject.SelectMst_DepartmentList.
    /// </summary>
    private void fillBranch()
    {
        if (FewCompany.Checked == true)
        {
            qry1 = "CompanyID in(";
            foreach (ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            // Remove drops the trailing comma, for example "CompanyID in(1,2," becomes "CompanyID
            // in(1,2" and then "CompanyID in(1,2)". With nothing selected it drops the "("
            // instead, and the query fails inside the try.
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
            try
            {
                // The fragment is the whole WHERE condition here, so it carries no leading "and".
                // A failure leaves the previous branch list in place.
                DataTable branchRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch Where  (" + qry1 + ") Order by  Branch_Name");
                Chkshiftlist.DataSource = branchRows;
                Chkshiftlist.DataTextField = branchRows.Columns[1].ToString();
                Chkshiftlist.DataValueField = branchRows.Columns[0].ToString();
                Chkshiftlist.DataBind();
            }
            catch (Exception)
            {

            }
        }
        else
        {
            DataTable dt = TelreVo.BusinessObject.SelectMst_DepartmentList();
            chkdepartmentlist.DataSource = dt;
            chkdepartmentlist.DataTextField = dt.Columns[1].ToString();
            chkdepartmentlist.DataValueField = dt.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }


    /// <summary>
    /// Rebuilds the employee list with all four filters always present. For each group, "few" mode
    /// uses only the selected ids and "all" mode uses every item currently in the list. It runs
    /// when the department selection changes.
    /// </summary>
    private void fillemployeeDesig()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        qry4 = "";
        // Unlike Page_Load, each fragment here starts with "And"/"and". The query therefore
        // already ends its WHERE with a complete condition before they are appended.
        if (FewCompany.Checked == true)
        {
            qry1 = " And companyid in(";
            foreach (ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = " And companyid in(";
            foreach (ListItem item in chkcompanylist.Items)
            {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }



        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    qry2 = qry2 + item.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items)
            {
                if (item.Selected)
                {
                    qry3 = qry3 + item.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items)
            {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        
        // The optFewEmployee0 radio controls the designation filter: only checked designations
        // when it is set, otherwise every designation listed.
        if (optFewEmployee0.Checked == true)
        {
            qry4 = "and DesigID in(";
            foreach (ListItem item in ChkDesignationList.Items)
            {
                if (item.Selected)
                {
                    qry4 = qry4 + item.Value + ",";
                }
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }
        else
        {
            qry4 = "and DesigID in(";
            foreach (ListItem item in ChkDesignationList.Items)
            {
                qry4 = qry4 + item.Value + ",";
            }
            qry4 = qry4.Remove(qry4.Length - 1);
            qry4 = qry4 + ")";
        }

        // This block only makes sure Session["Branch_per"] exists, storing "0" when absent. The
        // branch filter itself comes from qry2.
        try
        {
            if (Session["Branch_per"] != null)
            {
                string brids = Session["Branch_per"].ToString();
                if (brids.Length == 0)
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            // If any filter group has no ids, the IN clause is malformed and the query throws. The
            // catch then empties the employee list.
            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  " + qry1 + qry2 + qry3 + qry4 + "  and Deptid in(" + Session["Department_per"].ToString() + ") Order By Empname");
            if (employeeRows.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employeeRows;
                chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
                chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
                chkemployeelist.DataBind();
            }
            else
            {
                // An empty result also clears the list, so stale employees from an earlier filter
                // are not left selectable.
                chkemployeelist.Items.Clear();
                chkemployeelist.DataBind();
            }
        }
        catch (Exception ex)
        {
            chkemployeelist.Items.Clear();
            chkemployeelist.DataBind();
            return;
        } 
    }

    /// <summary>
    /// Same as fillemployeeDesig except that it has no designation filter: qry4 is set to "". It is
    /// called by most selection events and by btnprocessdate_Click in "all" mode.
    /// </summary>
    private void fillemployee()
    {
        qry1 = "";
        qry2 = "";
        qry3 = "";
        if (FewCompany.Checked == true)
        {
            qry1 = "And companyid in(";
            foreach (ListItem item in chkcompanylist.Items)
            {
                if (item.Selected)
                {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }
        else
        {
            qry1 = "And companyid in(";
            foreach (ListItem item in chkcompanylist.Items)
            {
                qry1 = qry1 + item.Value + ",";
            }
            qry1 = qry1.Remove(qry1.Length - 1);
            qry1 = qry1 + ")";
        }



        if (Allshift1.Checked == true)
        {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    qry2 = qry2 + item.Value + ",";
                }
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        else
        {
            qry2 = "and BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                qry2 = qry2 + item.Value + ",";
            }
            qry2 = qry2.Remove(qry2.Length - 1);
            qry2 = qry2 + ")";
        }
        if (optfewDesignation.Checked == true)
        {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items)
            {
                if (item.Selected)
                {
                    qry3 = qry3 + item.Value + ",";
                }
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        else
        {
            qry3 = "and deptid in(";
            foreach (ListItem item in chkdepartmentlist.Items)
            {
                qry3 = qry3 + item.Value + ",";
            }
            qry3 = qry3.Remove(qry3.Length - 1);
            qry3 = qry3 + ")";
        }
        
        qry4 = "";

        try
        {
            if (Session["Branch_per"] != null)
            {
                string brids = Session["Branch_per"].ToString();
                if (brids.Length == 0)
                {
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }
            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct empid,LOWER(empname) +'('+Empcode +')'   as Empname   from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  " + qry1 + qry2 + qry3 + qry4 + " and  Deptid in(" + Session["Department_per"].ToString() + ")  Order By Empname");
            if (employeeRows.Rows.Count > 0)
            {
                chkemployeelist.DataSource = employeeRows;
                chkemployeelist.DataTextField = employeeRows.Columns[1].ToString();
                chkemployeelist.DataValueField = employeeRows.Columns[0].ToString();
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
            return;
        }
    }

    /// <summary>
    /// Rebinds departments from the selected branches when Allshift1 is checked. Otherwise it lists
    /// every permitted department that has at least one employee.
    /// </summary>
    private void Filldepartment()
    {
        string brId = "";
        if (Allshift1.Checked == true)
        {
            qry1 = "BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    brId = brId + item.Value + ",";
                }
            }
            // brId carries its own closing ")", so the concatenation below yields "in (1,2))",
            // which closes both the list and the subquery. With no branch selected brId stays
            // empty, the query fails, and the catch keeps the old department list.
            if (brId.Length > 1)
            {
                brId = brId.Remove(brId.Length - 1);
                brId = brId + ")";
            }
            try
            {
                DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + brId + ") and Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
                chkdepartmentlist.DataSource = departmentRows;
                chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception)
            {
            }

        }
        else
        {
            DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere  Deptid in(" + Session["Department_per"].ToString() + ")  ) order by Dept_Name ");
            chkdepartmentlist.DataSource = departmentRows;
            chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }

    /// <summary>
    /// Same shape as Filldepartment, but with its own branch-less query text.
    /// </summary>
    private void Filldepartment12()
    {
        string brId = "";
        if (Allshift1.Checked == true)
        {
            qry1 = "BranchID in(";
            foreach (ListItem item in Chkshiftlist.Items)
            {
                if (item.Selected)
                {
                    brId = brId + item.Value + ",";
                }
            }
            if (brId.Length > 1)
            {
                brId = brId.Remove(brId.Length - 1);
                brId = brId + ")";
            }
            try
            {
                DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  WHere BranchId in (" + brId + ")  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
                chkdepartmentlist.DataSource = departmentRows;
                chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
                chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
                chkdepartmentlist.DataBind();
            }
            catch (Exception)
            {
            }
        }
        else
        {
            DataTable departmentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Department Where DeptId in(Select DeptId  from Mst_Employee  where  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
            chkdepartmentlist.DataSource = departmentRows;
            chkdepartmentlist.DataTextField = departmentRows.Columns[1].ToString();
            chkdepartmentlist.DataValueField = departmentRows.Columns[0].ToString();
            chkdepartmentlist.DataBind();
        }
    }
    /// <summary>
    /// Enables the employee checklist only in "few" mode and then reloads it from the current
    /// filters.
    /// </summary>
    protected void optAllemployee_CheckedChanged(object sender, EventArgs e)
    {
        if (optFewEmployee.Checked == true)
        {
            chkemployeelist.Enabled = true;
        }
        if (optAllemployee.Checked == true)
        {
            chkemployeelist.Enabled = false;
        }
        fillemployee();
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Regenerates the chosen month for the selected employees. It first tries to shrink the
    /// database log, then validates the month and selection. For each employee it deletes that
    /// month's attendance rows and then regenerates them.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        try
        {
            // The database name is taken from the session connection string's Initial Catalog.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
            string dbname = builder.InitialCatalog;

            // Switches to SIMPLE recovery, shrinks the logical log file "<db>_Log" to 1 MB, and
            // restores FULL recovery. Any failure is swallowed, so generation still goes ahead.
            DataTable shrinkResult = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  ALTER DATABASE " + dbname + " SET RECOVERY SIMPLE; DBCC SHRINKFILE(" + dbname.Trim() + "_Log, 1) ALTER DATABASE " + dbname + " SET RECOVERY FULL");



        }
        catch (Exception)
        {


        }

        try
        {
            qry4 = "";
            if (Session["language"] == "Persian")
            {
                try
                {
                    // TxtfromDate1 is read as year (chars 0–3), month (5–6) and day (8–9) and
                    // converted with format "MM/dd/yyyy". The result is then cut to "MM/yyyy". A
                    // failed conversion leaves TxtfromDate unchanged.
                    TxtfromDate.Text = Database.getEnglishDate(TxtfromDate1.Text.Substring(0, 4), TxtfromDate1.Text.Substring(5, 2), TxtfromDate1.Text.Substring(8, 2), "MM/dd/yyyy");
                    TxtfromDate.Text = TxtfromDate.Text.Substring(0, 2) + "/" + TxtfromDate.Text.Substring(6, 4);
                }
                catch (Exception)
                {

                }

            }
            // A month text shorter than 5 characters stops the handler with a client alert. The
            // alert is registered under key "vv", so a single message is emitted.
            if (TxtfromDate.Text.Length < 5)
            {
                string script = "<script> alert('Message: Select Month First')</script>";


                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }

            string qry1 = "";
            if (optFewEmployee.Checked == true)
            {
                qry1 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select employee name')</script>";


                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
            }
            else
            {
                qry1 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            // An empty id list makes this index throw. The outer catch then shows "Please check
            // your input".
            if (qry1[qry1.Length - 1].ToString() == ",")
            {
                qry1 = qry1.Remove(qry1.Length - 1);
            }
            if (qry1.Trim() == "")
            {
                qry1 = "and Empid=Empid";
            }

            DataTable employeeRows = null;
            // Employee-type users are limited to their own Session["empid"], whatever is ticked.
            if (Session["utype"].ToString() == "emp")
            {
                qry1 = Session["empid"].ToString();
                qry1 = "and Empid in (" + qry1 + ")";
                employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  Select  empid from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  " + qry1 + " ");
            }
            else
            {
                try
                {
                    qry1 = "and Empid in (" + qry1 + ")";
                    // If this query throws, employeeRows stays null. The Rows access below then
                    // throws and lands in the outer catch.
                    employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  Select  empid from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()    " + qry1 + "");
                }
                catch (Exception ex)
                {
                }
            }


            if (employeeRows.Rows.Count > 0)
            {

                for (int i = 0; i <= employeeRows.Rows.Count - 1; i++)
                {

                    // The text is read in dd/MM/yyyy layout: month from chars 3–4 and year from
                    // chars 6–9. monthEnd is the last calendar day, for example the 29th for
                    // February of a leap year.
                    DateTime monthStart = DateTime.Parse(TxtfromDate.Text.Substring(6, 4) + "-" + TxtfromDate.Text.Substring(3, 2) + "-01");
                    DateTime monthEnd;
                    int daysInMonth = DateTime.DaysInMonth(monthStart.Year, monthStart.Month);
                    monthEnd = DateTime.Parse(TxtfromDate.Text.Substring(6, 4) + "-" + TxtfromDate.Text.Substring(3, 2) + "-" + daysInMonth);
                    int month = int.Parse(TxtfromDate.Text.Substring(3, 2));
                    // Deleting the employee's Tran_Attendance rows for that year and month comes
                    // before generation, so the month is rebuilt instead of added to. The
                    // generator is then called with flag 1.
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Delete Tran_Attendance Where  year(DateOffice)=" + monthStart.Year + "    and Empid=" + int.Parse(employeeRows.Rows[i]["Empid"].ToString()) + "  and month(DateOffice)=" + month + " ");
                    Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[i]["Empid"].ToString()), monthStart, monthEnd, HttpContext.Current.Session["con"].ToString(),1);
                }


                Label3.Text = "Shift Genrate Successfully ";
            }

            else
            {
                Label3.Text =  "No  Employee Found ";
            }
        }
        catch (Exception ex)
        {
        Label3.Text = "Please check your input";
        }
    }
    /// <summary>
    /// Empty handler: the event is wired but does nothing.
    /// </summary>
    protected void ChkProcess_CheckedChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// After selecting every company, the branch list is rebound to all permitted branches, ordered
    /// by CompanyID. A null or empty Branch_per is turned into "0" by Convert.ToString.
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
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_Branch where BranchId in(" + (Convert.ToString(Session["Branch_per"]) == "" ? "0" : Session["Branch_per"].ToString()) + ") order by CompanyID");
            Chkshiftlist.DataSource = dt;
            Chkshiftlist.DataTextField = dt.Columns[1].ToString();
            Chkshiftlist.DataValueField = dt.Columns[0].ToString();
            Chkshiftlist.DataBind();
        }
    }
    /// <summary>
    /// Order matters: branches are rebuilt first, then departments from the branch list, then
    /// employees from all current lists. Each DataBind replaces that list's items and their
    /// selection.
    /// </summary>
    protected void chkcompanylist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillBranch();
        Filldepartment();
        fillemployee();
    }
    /// <summary>
    /// Selects every branch, then refreshes departments and employees from that selection.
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
    /// A department change refreshes employees with the designation filter included.
    /// </summary>
    protected void chkdepartmentlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployeeDesig();
    }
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
    protected void ChkDesignationList_SelectedIndexChanged(object sender, EventArgs e)
    {
        fillemployee();
    }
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
    protected void OptLeaveBalance_CheckedChanged(object sender, EventArgs e)
    {

    }
    
    
    /// <summary>
    /// CheckBox1–CheckBox5 each select or clear every item of one list (companies, branches,
    /// departments, designations, employees). They do not refresh the dependent lists.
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
    protected void CheckBox3_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox3.Checked == true)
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
    protected void CheckBox4_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox4.Checked == true)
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
    protected void CheckBox5_CheckedChanged(object sender, EventArgs e)
    {
        if (CheckBox5.Checked == true)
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
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");    
    }
    /// <summary>
    /// Runs monthly processing for the chosen employees without deleting attendance first, calling
    /// the generator with flag 0.
    /// </summary>
    protected void btnprocessdate_Click(object sender, EventArgs e)
    {
        // Adds a jQuery ready handler to the response that clicks any element whose id contains
        // "btnprocessdate" once the page loads.
        string javascript = "$(document).ready(function () { $('[id*=btnprocessdate]').click(); });";
        ClientScript.RegisterStartupScript(this.GetType(), "load", javascript, true);
        
        try
        {
            qry4 = "";

            if (TxtfromDate.Text.Length < 5)
            {
                string script = "<script> alert('Message: Select Month First')</script>";


                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }
            // The company and department checks only register an alert. Unlike the month check,
            // they do not return, so processing continues.
            if (FewCompany.Checked)
            {
                qry1 = "";
                foreach (ListItem item in chkcompanylist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select company name')</script>";


                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            if (optfewDesignation.Checked)
            {
                qry1 = "";
                foreach (ListItem item in chkdepartmentlist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select department name')</script>";


                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            if (optFewEmployee.Checked == true)
            {
                qry4 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    if (item.Selected)
                    {
                        // Employee ids are joined with "|", each followed by one, for example
                        // "12|15|". This is the form handed to InsertEmpId.
                        qry4 = qry4 + item.Value + "|";
                    }
                }
                if (qry4.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select employee name')</script>";


                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
            }
            else
            {
                // In "all" mode the employee list is first rebuilt from the current filters, so
                // every employee they match is taken.
                fillemployee();
                qry4 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    qry4 = qry4 + item.Value + "|";
                }
            }

            if (Session["utype"].ToString() == "emp")
            {
                // Employee-type users process only their own id, in the same "|"-terminated form.
                qry4 = Session["empid"].ToString()+"|";
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }
            else
            {
                TelreVo.BusinessObject.InsertEmpId(qry4);
            }

            // Selects the employees whose ids are in dbo.Temp_empid, right after InsertEmpId has
            // been handed the id string.
            DataTable employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Empid, CardNo,empcode from  dbo.Mst_EMployee where  Empid in(Select Empid  from  dbo.Temp_empid)");

           
            if (employeeRows.Rows.Count > 0)
            {

                for (int i = 0; i <= employeeRows.Rows.Count - 1; i++)
                {

                    // Here the text is read in MM/yyyy layout: month from chars 0–1 and year from
                    // chars 3–6. It is parsed as "MM/01/yyyy" and "MM/<last day>/yyyy" with the
                    // current culture.
                    DateTime monthStart = DateTime.Parse(TxtfromDate.Text.Substring(0, 2) + "/01/" + TxtfromDate.Text.Substring(3, 4));
                    DateTime monthEnd;
                    int daysInMonth = DateTime.DaysInMonth(int.Parse(TxtfromDate.Text.Substring(3, 4)), int.Parse(TxtfromDate.Text.Substring(0, 2)));
                    monthEnd = DateTime.Parse(TxtfromDate.Text.Substring(0, 2) + "/" + daysInMonth + "/" + TxtfromDate.Text.Substring(3, 4));


                    int month = int.Parse(TxtfromDate.Text.Substring(0, 2));

                    Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[i]["Empid"].ToString()), monthStart, monthEnd, HttpContext.Current.Session["con"].ToString(),0);


                }

                Label3.Text = "Process Data Successfully ";
            }
            else
            {
                Label3.Text =  "No  Employee Found ";
            }
        }
        catch (Exception ex)
        {
            Label3.Text = "Please check your input";
        }

    }
    /// <summary>
    /// Follows the same steps as cmdsave_Click, minus the log shrink: Persian date conversion,
    /// month check, employee selection, then a per-employee delete followed by generation with flag
    /// 1.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            qry4 = "";
            if (Session["language"] == "Persian")
            {
                try
                {
                    TxtfromDate.Text = Database.getEnglishDate(TxtfromDate1.Text.Substring(0, 4), TxtfromDate1.Text.Substring(5, 2), TxtfromDate1.Text.Substring(8, 2), "MM/dd/yyyy");
                    TxtfromDate.Text = TxtfromDate.Text.Substring(0, 2) + "/" + TxtfromDate.Text.Substring(6, 4);
                }
                catch (Exception)
                {

                }

            }
            if (TxtfromDate.Text.Length < 5)
            {
                string script = "<script> alert('Message: Select Month First')</script>";


                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }

            string qry1 = "";
            if (optFewEmployee.Checked == true)
            {
                qry1 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    if (item.Selected)
                    {
                        qry1 = qry1 + item.Value + ",";
                    }
                }
                if (qry1.Trim().ToString().Equals(""))
                {
                    string script = "<script> alert('Message: Please select employee name')</script>";


                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
            }
            else
            {
                qry1 = "";
                foreach (ListItem item in chkemployeelist.Items)
                {
                    qry1 = qry1 + item.Value + ",";
                }
            }
            // An empty id list makes this index throw, and the outer catch handles it.
            if (qry1[qry1.Length - 1].ToString() == ",")
            {
                qry1 = qry1.Remove(qry1.Length - 1);
            }
            if (qry1.Trim() == "")
            {
                qry1 = "and Empid=Empid";
            }

            DataTable employeeRows = null;
            if (Session["utype"].ToString() == "emp")
            {
                qry1 = Session["empid"].ToString();
                qry1 = "and Empid in (" + qry1 + ")";
                employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  Select  empid from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  " + qry1 + " ");
            }
            else
            {
                try
                {
                    qry1 = "and Empid in (" + qry1 + ")";
                    employeeRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  Select  empid from dbo.mst_employee where  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()    " + qry1 + "");
                }
                catch (Exception ex)
                {
                }
            }


            if (employeeRows.Rows.Count > 0)
            {

                for (int i = 0; i <= employeeRows.Rows.Count - 1; i++)
                {

                    // As in cmdsave_Click, the month is read from chars 3–4 and the year from
                    // chars 6–9, and monthEnd comes from DateTime.DaysInMonth.
                    DateTime monthStart = DateTime.Parse(TxtfromDate.Text.Substring(6, 4) + "-" + TxtfromDate.Text.Substring(3, 2) + "-01");
                    DateTime monthEnd;
                    int daysInMonth = DateTime.DaysInMonth(monthStart.Year, monthStart.Month);
                    monthEnd = DateTime.Parse(TxtfromDate.Text.Substring(6, 4) + "-" + TxtfromDate.Text.Substring(3, 2) + "-" + daysInMonth);
                    int month = int.Parse(TxtfromDate.Text.Substring(3, 2));
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Delete Tran_Attendance Where  year(DateOffice)=" + monthStart.Year + "    and Empid=" + int.Parse(employeeRows.Rows[i]["Empid"].ToString()) + "  and month(DateOffice)=" + month + " ");
                    Process_Data.GenerateDutyRegisterforMonthFast(int.Parse(employeeRows.Rows[i]["Empid"].ToString()), monthStart, monthEnd, HttpContext.Current.Session["con"].ToString(),1);
                }


                Label3.Text = "Shift Genrate Successfully ";
            }

            else
            {
                Label3.Text = "No  Employee Found ";
            }
        }
        catch (Exception ex)
        {
            // Any exception in this handler sets the label text shown here.
            Label3.Text = "Shift Genrate Successfully ";
        }
    }
}
