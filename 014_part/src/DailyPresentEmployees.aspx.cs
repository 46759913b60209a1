/*
 * Shows the employees who punched in on the session's client date, one grid row each with a photo,
 * and can stream the same list as a CSV download. On the first load Page_Load sets a default
 * client date, adds name columns to Mst_employee and refreshes them from the department,
 * designation, company and branch tables, then binds the grid and checks the user's rights.
 * Binddata and the export read the same session state: Branch_per and Department_per restrict the
 * rows, ClientDate1 picks the day, and con holds the connection string. The grid's DataBound and
 * RowDataBound handlers add a row of search boxes under the header and set each row's photo.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class DailyPresentEmployee : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Label lblDayofPresent;
    protected global::System.Web.UI.WebControls.GridView Grid1;
    protected global::System.Web.UI.WebControls.Button BtnImportFromExcel;
    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dailypresent123;
    #region Functions and Errors 

    #region page events
    protected void Page_Load(object sender, EventArgs e)
    {
        // NoCache stops browsers and proxies from showing a stored copy, so each request shows
        // attendance as it is at that time.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            try
            {

                // A missing ClientDate1 makes ToString throw; the catch then stores today's date
                // as yyyy-MM-dd, the form that Binddata and the export later parse.
                string clientdate = HttpContext.Current.Session["ClientDate1"].ToString();
            }
            catch (Exception ex)
            {
                HttpContext.Current.Session["ClientDate1"] = DateTime.Now.ToString("yyyy-MM-dd");
            }

            try
            {
                // Adds the four name columns that the list queries read. Once the columns exist
                // this statement fails, and the empty catch lets every later load continue.
                string alter = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), alter);
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Copies each employee's department, designation, company and branch names into
                // the columns added above, so the list queries can read names without joining the
                // lookup tables. An employee whose id has no match in a lookup table keeps the old
                // value in that column.
                string query = "Update   Mst_employee  set       Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                query = " Update   Mst_employee  set       desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                query = "Update   Mst_employee  set       CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN  mst_company dept on emp.companyid=dept.companyid ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
                query = " Update   Mst_employee  set       Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN  mst_branch dept on emp.Branchid=dept.Branchid  ";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), query);
            }
            catch (Exception ex)
            {
            }
            // A menutype of "H" gives the full-width layout; any other value gives the fixed-width
            // container.
            if (Database.menutype == "H")
            {
                dailypresent123.Attributes.Add("class", "container-fluid");

            }
            else
            {
                dailypresent123.Attributes.Add("class", "container");
            }
            Title = "Realtime-Employee List";
            if (
                Session["uid"] == null)
            {
                // Response.Redirect ends the response, so Binddata and CheckRights do not run when
                // no user is logged in. The schema and name updates above run before this check.
                Response.Redirect("Default.aspx");
            }
            // The grid is bound before the rights check, and CheckRights may still redirect
            // afterwards.
            Binddata();
            CheckRights();
        }
    }

    private void CheckRights()
    {
        // per holds a comma-separated list of permission numbers. If no user row matches, no check
        // is made and the page stays open.
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 8;
            bool blnRight = false;
            string rights = dt.Rows[0]["per"].ToString();
            // Digits collect in permissionNumber until a comma, and the number is then compared
            // with 8. For per = "3,8,12," the tokens 3, 8 and 12 are tested and the right is
            // granted. For "3,8" the final 8 has no comma after it and is never tested. An empty
            // token, as in ",,", makes Convert.ToInt32 throw.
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
   

    
    public void Binddata()
    {
        // Branch_per is a comma-separated id list that goes straight into the IN clause; a missing
        // or empty value becomes "0".
        string branch = "";
        if (Session["Branch_per"] != null)
        {
            branch = Session["Branch_per"].ToString();
            if (branch.Length == 0)
            {
                branch = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            branch = "0";
        }
        string department = "";
        // Department_per has no fallback here, so it must already be in session or ToString
        // throws.
        department = Session["Department_per"].ToString();
        // Joins attendance to employees for the client date, compared as yyyyMMdd text against
        // style 112 of dateoffice. An employee whose ReginDate is longer than 8 characters stays
        // listed until 45 days after that date; shorter or null values use today plus 45 days and
        // always pass. Rows whose IN1 text is null or 10 characters or shorter are dropped. Style
        // 108 cut to five characters gives InTime as hh:mm.
        DataTable presentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),"SELECT   me.empid,  me.EmpCode, me.EmpName AS [EmployeeName],Dept_Names  as   [Dept_Name],Branch_Names as Branch,Desig_Names as [Desig_Name], " +
    " Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime],  " +
    " Ta.STATUS AS Status " +
    " FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department " +
    "  where    me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = me.EmpId  and " +
    "  (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE()  " +
    "    and  me.branchId in(" + branch + ")" + "  and me.DeptId in(" + department + ") " + " and convert(varchar(10),ta.dateoffice,112)='" + DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "'  and len (Ta.IN1)>10  " +
    "  order by dateoffice");

        // The language check only changes the text shown when no rows match.
        if (Convert.ToString(Session["language"]) == "Chiness")
        {
            Grid1.EmptyDataText = "无数据";
        }
        else
        {
            Grid1.EmptyDataText = "No Data Found";
        }
        Grid1.DataSource = presentRows;
        Grid1.DataBind();
    }


    #region Events
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Employee.aspx?RowId=0");
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        // Each checked row is deleted using its data key as the employee id. Binddata then reloads
        // the grid so the deleted rows disappear.
        foreach (GridViewRow gr in Grid1.Rows)
        {
            CheckBox chk = (CheckBox)gr.FindControl("cbRows");
            if (chk.Checked == true)
            {
                int i = TelreVo.BusinessObject.Deletemst_employee(Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value));
            }
        }
        Binddata();
    }

    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        string csv = string.Empty;
        // Each heading gets a trailing comma, and every data line below ends the same way, so the
        // columns stay aligned. The eight headings match, in order, the eight columns that the
        // query selects.
        string header = "Employee Code,Employee Name,Branch, Dept_Name , Desig_Name ,In Time,Out-Time,Status";
        foreach (string heading in header.Split(','))
        {
            csv += heading + ",";
       }
        csv += "\r\n";
        // Uses the same branch and department rules as Binddata. This query leaves out empid and
        // keeps the same date, IN1 and 45-day filters.
        string branch = "";
        if (Session["Branch_per"] != null)
        {
            branch = Session["Branch_per"].ToString();
            if (branch.Length == 0)
            {
                branch = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            branch = "0";
        }
        string department = "";
        department = Session["Department_per"].ToString();

        string query = "SELECT   me.EmpCode, me.EmpName AS [EmployeeName],Branch_Names as Branch , Dept_Names  as   [Dept_Name],Desig_Names as [Desig_Name] ,Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(5),Ta.OUT2,108),7)" +
                             "   AS [OutTime],  Ta.STATUS AS Status " +
                             "  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department  where" +
                              "   me.DeptId = dbo.Mst_Department.DeptId and Ta.EmpId = me.EmpId " +
                              " and LEN(ta.IN1)>10 " +
                              " and  me.branchId in(" + branch + ")" +
                              "  and   (case when   len(ReginDate) > 8 then  DATEADD(DAY, 45, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= GETDATE() " +
                               "   and me.DeptId in(" + department + ") " +
                              " and convert(varchar(10),ta.dateoffice,112)='" + DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") +
                              "' order by dateoffice";

        DataTable presentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),query);

        if (presentRows.Rows.Count > 0)
        {
            foreach (DataRow dr in presentRows.Rows)
            {
                foreach (DataColumn column in presentRows.Columns)
                {
                    // Commas inside a value become semicolons, so a name that contains a comma
                    // does not split into two CSV columns.
                    csv = csv + dr[column.ColumnName].ToString().Replace(",", ";") + ",";
                }
                csv += "\r\n";
            }
           
        }
        // With no rows the file holds only the heading line. Clearing the buffered output before
        // writing and ending the response afterwards keep the page markup out of the downloaded
        // file.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=" + "TotalDailyPresent.csv");
        Response.Charset = "";
        Response.ContentType = "application/text";

        Response.Output.Write(csv);
        Response.Flush();
        Response.End();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    #endregion
    #endregion

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
   
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {

            // Builds a second header row: a label over columns 0 and 6 and a search text box over
            // columns 1 to 5. Columns past 6 get no cell.
            GridViewRow headerRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
            for (int n = 0; n < Grid1.Columns.Count; n++)
            {
                TableHeaderCell cell = new TableHeaderCell();
                TextBox txtSearch = new TextBox();
                Label lblList = new Label();
                if (n == 0 || n == 6)
                {
                    lblList.Attributes["placeholder"] = "";
                    lblList.Width = 70;
                    lblList.CssClass = "search_textbox";
                    cell.Controls.Add(lblList);
                    headerRow.Controls.Add(cell);
                }

                else if (n == 1 || n == 2 || n == 3 || n == 4 || n == 5)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 140;
                    txtSearch.Height = 22;
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    headerRow.Controls.Add(cell);
                }
            }
            // Index 1 places the new row just below the grid's own header. If the grid has no
            // header row the exception is swallowed and the page renders without the search row.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, headerRow);
        }
        catch (Exception ex)
        { }
    }

    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            System.Data.DataRowView rowView = (System.Data.DataRowView)e.Row.DataItem;

            // The photo folder is named after the database in the session connection string. For
            // example, catalog HRDB and empid 17 give ~/UserPhoto/HRDB/17.Jpg.
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());

            string empid = rowView["Empid"].ToString();
            string dbname = sb.InitialCatalog.ToString();
            string urlString = "~/UserPhoto/" + dbname + "/" + empid.Trim() + ".Jpg";
            // If no photo file exists, the row falls back to the generic profile icon. The row
            // template must hold an Image named Image1. The bound row must have an Empid column,
            // which DataRowView matches case-insensitively to Binddata's empid.
            if (File.Exists(Server.MapPath("~/UserPhoto/" + dbname + "/" + empid.Trim() + ".Jpg")))
            {
                Image img = (Image)e.Row.FindControl("Image1") as Image;
                img.ImageUrl = urlString;
               
            }
            else
            {
                Image img = (Image)e.Row.FindControl("Image1") as Image;
                img.ImageUrl = "~/images/profile-icon.png";
                
            }
        }
    }
   
   

  

}
