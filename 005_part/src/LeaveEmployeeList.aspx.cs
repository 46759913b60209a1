/*
 * Lists employees for leave handling, limited to the branch and department ids stored in session.
 * On first load it sets the layout, loads localized labels and grid headers, and sends users with
 * no user id to the sign-in page. It then binds the grid and checks that permission number 28
 * appears in the user's comma-separated "per" field, redirecting to the welcome page if it does
 * not. Binddata joins employee, department, designation and branch rows, and for the Persian
 * language rewrites the join-date column. The delete handler removes the checked rows and rebinds
 * the grid.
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
using System.Xml;
using System.Data.SqlClient;

public partial class LeaveEmployeeList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                Leaveemployeelist.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Leaveemployeelist.Attributes.Add("class", "container");
            }
            if (Session["language"] != null)
            {
                string fileName = Session["language"].ToString().Trim();
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + fileName + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                if (ds.Tables.Count != 0)
                {
                    // The "LeaveEmployeeList" table's first row supplies the button texts and the
                    // headers of grid columns 0 to 7, under the keys "Grid1.Columns0" to
                    // "Grid1.Columns7".
                    lblListofEmployeeforLeave.Text = ds.Tables["LeaveEmployeeList"].Rows[0]["lblListofEmployeeforLeave"].ToString();
                    BtnAdd.Text = ds.Tables["LeaveEmployeeList"].Rows[0]["cmdAdd"].ToString();
                    Button1.Text = ds.Tables["LeaveEmployeeList"].Rows[0]["cmdclose"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns0"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns4"].ToString();
                    Grid1.Columns[5].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns5"].ToString();
                    Grid1.Columns[6].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns6"].ToString();
                    Grid1.Columns[7].HeaderText = ds.Tables["LeaveEmployeeList"].Rows[0]["Grid1.Columns7"].ToString();
                }
            }
            Title = "Realtime-Employee List For Leave";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            try
            {
                // Adds a ProfilePic column to Mst_employee; once the column exists the statement
                // throws, and the empty catch lets the page load continue.
                Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
            }
            catch (Exception a)
            {
            }
            // The grid is bound before the rights check, so an unauthorized user is redirected
            // only after the query has run.
            Binddata();
            CheckRights();
        }
    }
    private void CheckRights()
    {
        // When no user row is found, no permission check is made and the page stays open.
        DataTable userRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),"Select * from  Mst_user Where  User_Id=" + Convert.ToInt32(Session["uid"].ToString().Trim()) + "");
        if (userRows.Rows.Count > 0)
        {
            string permissionNumber = "";
            // 28 is the permission number this page requires.
            int iMenu = 28;
            bool haveRight = false;
            string permissions = userRows.Rows[0]["per"].ToString();
            // Digits accumulate until a comma, and then the collected number is compared with 28.
            // For "5,28,30," the numbers 5, 28 and 30 are checked and the right is granted. A
            // number counts only when a comma follows it, so in "5,28" the 28 is never compared.
            for (int t = 0; t < permissions.Length; t++)
            {
                Object obj = permissions[t];
                if (obj.ToString() == ",")
                {
                    if (iMenu == Convert.ToInt32(permissionNumber))
                    {
                        haveRight = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber += obj.ToString().Trim();
                }
            }
            if (haveRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }


    public void Binddata()
    {
       
        string departmentIds = "";
        // A missing or empty department list becomes "0", so the IN (...) clause below never
        // receives an empty list; a missing list is also stored back as "0".
        if (Session["Department_per"] != null)
        {
            departmentIds = Session["Department_per"].ToString();
            if (departmentIds.Length == 0)
            {
                departmentIds = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
            departmentIds = "0";
        }

        string branchIds = "";
        // The branch list gets the same treatment as the department list.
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
       
        // Style 103 formats DateofJoin as dd/mm/yyyy, and rows are ordered by branch name and then
        // employee code.
        string query = @"SELECT [EmpId],[EmpName],[Cardno],[EmpCode],[Dept_Name],[Desig_Name],convert(char(10),[DateofJoin],103) as [DateofJoin],d.Branch_Name as Branch  FROM dbo.mst_employee a,dbo.[mst_DEpartment] b, dbo.[mst_designation] c,dbo.mst_branch d    where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and a.branchId in(" + branchIds + ")  and a.DeptId in(" + departmentIds + ")     Order by Branch_NAme,Empcode";

        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), query);
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
            // For Persian, cell 6 must hold the dd/mm/yyyy join date; "25/12/2020" is rearranged
            // to "12/25/2020" before parsing, and the parsed date is replaced with the
            // getPersianDate text.
            if (Convert.ToString(Session["language"]) == "Persian")
            {
                for (int k = 0; k <= Grid1.Rows.Count - 1; k++)
                {
                    string joinDateText = Grid1.Rows[k].Cells[6].Text;
                    System.DateTime joinDate = System.DateTime.Parse(joinDateText.Substring(3, 2) + "/" + joinDateText.Substring(0, 2) + "/" + joinDateText.Substring(6, 4));
                    Grid1.Rows[k].Cells[6].Text = Database.getPersianDate(joinDate);
                }
            }
        }
        else
        {

            // Binding null clears any rows left from an earlier bind.
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        // Despite the button's name, this only returns to the welcome page.
        Response.Redirect("welcome.aspx");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // Each checked row is deleted through its grid data key, one call per row.
        foreach (GridViewRow dgItem in Grid1.Rows)
        {
            CheckBox chkBox = ((CheckBox)dgItem.FindControl("cbRows"));

            if (chkBox.Checked == true)
            {
                int result = TelreVo.BusinessObject.Deletemst_employee(Convert.ToInt32(Grid1.DataKeys[dgItem.RowIndex].Value));
            }
        }
        // Rebinding re-runs the filtered query, so the grid shows the rows that remain after the
        // deletions.
        Binddata();
    }
    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        Response.Redirect("UploadTemplate.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx"); 
    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {
       
    }
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
      
    }
}
