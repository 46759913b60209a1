/*
 * Lists the departments the session allows, with label and heading text taken from a language
 * file, and lets a user who holds right 3 add or delete departments. On the first load Page_Load
 * sets the layout classes, replaces the labels and grid headings with text from
 * App_Data/<language>.xml, binds the grid and then checks rights. Binddata reads Department_per
 * from session as the list of visible department ids. The delete handler calls Binddata again to
 * reload the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

public partial class DepartmentList : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Label lblListofDepartments;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardheadergreen;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.Button BtnAdd;
    protected global::System.Web.UI.WebControls.Button BtnDel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl departmentlist;
    #region Functions and Errors 

    #region page events
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                departmentlist.Attributes.Add("class", "container-fluid");
                // The card header gets the same classes in both layouts; only the container class
                // depends on menutype.
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");

            }
            else
            {
                departmentlist.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");

            }
            if (Session["language"] != null)
            {
                string language = Session["language"].ToString().Trim();
                // The file name comes from the session language, so a file must exist for each
                // language value in use. With XmlResolver set to null, the reader does not fetch
                // external resources that the file refers to.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                xmlreader.XmlResolver = null;
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // If the file has any table, it must contain a DepartmentList table with these
                // columns in its first row, or the lookup throws here. Grid columns 0 to 2 must
                // also exist.
                if (ds.Tables.Count != 0)
                {
                    lblListofDepartments.Text = ds.Tables["DepartmentList"].Rows[0]["lblListofDepartments"].ToString();
                    BtnAdd.Text = ds.Tables["DepartmentList"].Rows[0]["cmdsave"].ToString();
                    BtnDel.Text = ds.Tables["DepartmentList"].Rows[0]["cmddelete"].ToString();
                    Button1.Text = ds.Tables["DepartmentList"].Rows[0]["cmdcancel"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["DepartmentList"].Rows[0]["cmdselect"].ToString();
                    Grid1.Columns[1].HeaderText = ds.Tables["DepartmentList"].Rows[0]["cmddepartmentname"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["DepartmentList"].Rows[0]["cmdDeptHeadEmailId"].ToString();
                }

            }
            Title = "Realtime- Department List";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            Binddata();

            // The grid is bound before the rights check. A user without right 3 is sent to
            // welcome.aspx after the grid has been filled.
            CheckRights();
        }
    }

    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 3;
            bool blnRight = false;
            string rights = dt.Rows[0]["per"].ToString();
            // A token of per is compared with 3 only when a comma ends it. So "1,3," grants access
            // and "1,3" does not, and an empty token such as ",," throws.
            for (int i = 0; i < rights.Length; i++)
            {
                if (rights[i].ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        blnRight = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + rights[i].ToString().Trim();
                }
            }
            if (!blnRight)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    #endregion
    #endregion

    public void Binddata()
    {
        // Department_per is a comma-separated id list that goes straight into the IN clause. A
        // missing or empty value becomes "0", and a missing value is also saved back to session.
        string department = "0";
        if (Session["Department_per"] != null)
        {
            department = Session["Department_per"].ToString();
            if (department.Length == 0)
            {
                department = "0";
            }
        }
        else
        {
            Session["Department_per"] = "0";
        }
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT [DeptId],[Dept_Name],[Dept_Description]  FROM [Mst_Department]  where deptid in(" + department + ") Order by [Dept_Name]");
        

        // When the query returns no rows, the grid is bound to null, which clears any rows from an
        // earlier bind.
        if (dt.Rows.Count > 0)
        {
            Grid1.DataSource = dt;
            Grid1.DataBind();
        }
        else
        {
            dt = null;
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.EmptyDataText = "There is no record";
        }
    }


    #region Events
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Department.aspx?RowId=0");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // Each checked row is deleted using its data key as the department id, and Binddata then
        // reloads the grid.
        foreach (GridViewRow gr in Grid1.Rows)
        {
            CheckBox chk = (CheckBox)gr.FindControl("cbRows");
            if (chk.Checked == true)
            {
                int i = TelreVo.BusinessObject.DeleteMst_Department(Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value));
            }
        }
        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
   

    #endregion
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
