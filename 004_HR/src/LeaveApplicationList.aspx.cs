/*
 * Lists leave applications for users holding right 29, filtered to the branches in the user's
 * Branch_per and the departments in Session["Department_per"], and lets them delete checked rows.
 * Page_Load loads localized labels from an XML file, checks the session and rights, and binds the
 * grid. Paging and "show all" rebind with the same filter. After a delete, a user whose
 * Session["uid"] is "emp" gets the approved-only list of Session["DeptID"] instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Xml;


public partial class LeaveApplicationList : System.Web.UI.Page
{
    public static int parentid = 0;
    /// <summary>
    /// Redirects to welcome.aspx unless right 29 appears in the user's comma-separated "per" list.
    /// A token is only checked when a comma follows it: "5,29,40" passes, but "5,29" redirects
    /// because the last token is never compared. Any exception, including a missing session value,
    /// leaves the user on the page.
    /// </summary>
    void CheckRights()
    {
        try
        {
            DataTable currentUser = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
            if (currentUser.Rows.Count > 0)
            {
                string menuId = "";
                int rightId = 29;
                bool found = false;
                foreach (char s in currentUser.Rows[0]["per"].ToString())
                {
                    if (s == ',')
                    {
                        int val;
                        if (int.TryParse(menuId, out val) && rightId == val)
                        {
                            found = true;
                        }
                        menuId = "";
                    }
                    else
                    {
                        // Trimming each character drops whitespace, so "5, 29," still yields 29.
                        menuId = menuId + s.ToString().Trim();

                    }

                }
                if (found == false)
                {
                    Response.Redirect("welcome.aspx");
                }

            }
        }
        catch (Exception ex)
        {
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so the back button cannot show the list after logout.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                Leaveapplication.Attributes.Add("class", "container-fluid");
            }
            else
            {
                Leaveapplication.Attributes.Add("class", "container");
            }
            

            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // Loads App_Data/<language>.xml; a null XmlResolver stops external resources named
                // in the file from being fetched.
                XmlTextReader textreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                textreader.XmlResolver = null;
                DataSet dataset = new DataSet();
                dataset.ReadXml(textreader);
                textreader.Close();//close the text reader
                if (dataset.Tables.Count != 0)
                {
                    lblLeaveApplicationList.Text = dataset.Tables["LeaveApplicationList"].Rows[0]["lblLeaveApplicationList"].ToString();
                    // Btnadd takes the "cmddel" (delete) caption, which matches the delete button
                    // role on this page.
                    Btnadd.Text = dataset.Tables["LeaveApplicationList"].Rows[0]["cmddel"].ToString();
                    Button1.Text = dataset.Tables["LeaveApplicationList"].Rows[0]["cmdclose"].ToString();
                    
                }
            }
            Title = "Realtime-Leave Application List";
            // Checked after the language file is read, so a set language with no uid still loads
            // the XML before redirecting.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            this.CheckRights();
            this.Binddata();


        }
    }
    protected void Grid1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        Grid1.PageIndex = e.NewPageIndex;
        this.Binddata();
    }

    /// <summary>
    /// Binds Grid1 to leave applications of employees in the user's Branch_per branches and the
    /// session's departments, newest start date first. Does nothing if the user row is not found.
    /// </summary>
    public void Binddata()
    {
        DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string branchIds = dt.Rows[0]["Branch_per"].ToString();
            // Strips one trailing comma so the list fits the SQL IN clause, for example "1,2,"
            // becomes "1,2"; an empty list becomes "0".
            if (branchIds.Length > 0 && branchIds[branchIds.Length - 1].ToString() == ",")
            {
                branchIds = branchIds.Remove(branchIds.Length - 1);
            }
            if (branchIds.Length == 0)
                branchIds = "0";

            string deptIds = "";

            if (Session["Department_per"] != null)
            {
                deptIds = Session["Department_per"].ToString();
                if (deptIds.Length == 0)
                    deptIds = "0";
            }
            else
            {
                // A missing department list is stored as "0", so later binds on this session use
                // the same value.
                Session["Department_per"] = "0";
                deptIds = "0";
            }
            DataTable leaveApplications = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select Rwid,e.EmpName,l.Fromdate,convert(char(10),l.todate,103) as LeavetoDate,convert(char(10),l.Fromdate,103) as LeaveFromDate ,l.ApprovedStatus,l.ApplicationDate, (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name,    l.Todate,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   " +
                " from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid   " +
                "   And e.Branchid in (" + branchIds + ")   and e.DeptId in(" + deptIds + ")  order BY Fromdate     Desc ");
            if (leaveApplications.Rows.Count > 0)
            {
                Grid1.DataSource = leaveApplications;
                Grid1.DataBind();
            }
            else
            {
                leaveApplications = null;
                Grid1.DataSource = leaveApplications;
                Grid1.DataBind();
                // Binding a null source gives an empty grid showing "There is no record".
                Grid1.EmptyDataText = "There is no record";
            }
        }
    }

    /// <summary>
    /// Lists only applications with ApprovedBy=1 in the Session["DeptID"] department, with no
    /// branch filter. It is only called after a delete by a user whose uid is "emp".
    /// </summary>
    public void Binddata1()
    {
        DataTable leaveApplications = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select Rwid,e.EmpName,l.Fromdate,CONVERT(VARCHAR(10), l.ApplicationDate, 103) AS ApplicationDate,l.ApprovedStatus,    (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid) as Dept_name,    l.Todate,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   " +
            " from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid and  l.ApprovedBy=1  And e.deptid=" + Session["DeptID"] + " order BY Fromdate     Desc ");
        if (leaveApplications.Rows.Count > 0)
        {
            Grid1.DataSource = leaveApplications;
            Grid1.DataBind();

        }
        else
        {
            leaveApplications = null;
            Grid1.DataSource = leaveApplications;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }

    }
    /// <summary>
    /// Deletes every checked row by its grid data key and counts the calls that return 0. If
    /// nothing is checked it asks for a selection. If at least one delete counted it reports
    /// success and rebinds. If none counted, no message is shown.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        int delcount = 0;
        List<string> DelEmp = new List<string>();
        bool chkrow = false;
        foreach (GridViewRow r in Grid1.Rows)
        {
            System.Web.UI.WebControls.CheckBox chkRow = (r.FindControl("cbRows") as System.Web.UI.WebControls.CheckBox);

            if (chkRow != null)
            {
                if (chkRow.Checked)
                {
                    chkrow = true;
                    int deleteIndex = Convert.ToInt32(Grid1.DataKeys[r.RowIndex].Value);
                    // Assumes cell 1 holds a HyperLink as its first control; any other control
                    // throws an invalid cast.
                    string empName = ((HyperLink)r.Cells[1].Controls[0]).Text;
                    int i = TelreVo.BusinessObject.Delete_Mst_LeaveApplication(deleteIndex);
                    if (i == 0)
                    {
                        delcount = delcount + 1;
                        DelEmp.Add(empName);
                    }
                }
            }
        }
        if (chkrow == false)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Please select at least one record to delete.');", true);
        }
        else
        {
            if (delcount > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('Record Deleted Successfully');", true);
                if (Convert.ToString(Session["uid"]) == "emp")
                {
                    this.Binddata1();
                }
                else
                {
                    // Rights are checked again before rebinding, so a user who lost right 29 is
                    // redirected.
                    this.CheckRights();
                    this.Binddata();

                }
            }
        }
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {

    }
    protected void BtnShowAll_Click(object sender, EventArgs e)
    {
        this.Binddata();
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Button1_Click2(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
}
