/*
 * Lists employees who have an attendance row with no in-punch on the session's client date,
 * limited to the branch and department ids held in session, and exports the same list as a CSV
 * download. On the first load it tries to add four name columns to mst_employee and refill them
 * from the department, designation, company and branch tables, so the grid and export queries can
 * read names straight from the employee row. It then sets the layout class, sends a visitor with
 * no session user id to Default.aspx, binds the grid and checks the permission list. Grid events
 * add a search row under the header and choose each employee's photo.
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


public partial class DailyAbsentEmployee : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {



        // No-cache headers make the browser request the list again instead of reusing a stored
        // copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {

            #region
            try
            {
                // Adds the four name columns. Once they exist, SQL Server rejects the statement,
                // and the empty catch lets every later load carry on.
                string strsql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), strsql);
            }
            catch (System.Exception ex)
            { }

            try
            {
             // Each update copies a name from its lookup table through an id join; an employee
             // whose id has no match is not touched and keeps its old value. All four updates
             // share one try, so an error in one skips the ones after it.
             String  deptQuery = "Update   Mst_employee  set       Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid "; 
                Database.ExecuteText(Session["con"].ToString(), deptQuery); 
                string desigQuery = " Update   Mst_employee  set       desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ";
                Database.ExecuteText(Session["con"].ToString(), desigQuery);
                string companyQuery = "Update   Mst_employee  set       CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN  mst_company dept on emp.companyid=dept.companyid ";
                Database.ExecuteText(Session["con"].ToString(), companyQuery);
                string branchQuery = " Update   Mst_employee  set       Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN  mst_branch dept on emp.Branchid=dept.Branchid  ";
                Database.ExecuteText(Session["con"].ToString(), branchQuery);


            }
            catch (System.Exception ex)
            { }
            #endregion



            
            #region

            // Menu type "H" gets the full-width fluid container; any other value gets the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                dailyabsent123.Attributes.Add("class", "container-fluid");
            }
            else
            {
                dailyabsent123.Attributes.Add("class", "container");
            }

            
            
            
            #endregion



            Title = "Realtime-Employee List";
            if (Session["uid"] == null)
            {
                // Response.Redirect with only a URL ends the response, so the binding and rights
                // check below never run without a user id.
                Response.Redirect("Default.aspx");
            }
            // The grid is bound before the rights check, so a user lacking the permission is
            // redirected only after the query has run.
            Binddata();
            CheckRights();
        }
    }

    /// <summary>
    /// Reads the user's per field, a comma-separated list of permission numbers, and redirects to
    /// welcome.aspx unless the required number is in it. If no user row matches, nothing happens
    /// and the page stays.
    /// </summary>
    private void CheckRights()
    {

        
        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() );

        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            string requiredPermission = "8";
            bool found = false;
            string rights = dt.Rows[0]["per"].ToString();
            // Digits build up in permissionNumber until a comma, then that number is compared and
            // reset. For "3,8,12," the numbers 3, 8 and 12 are compared and 8 sets found. A number
            // is compared only when a comma follows it, so in "3,8" the 8 is never checked, and
            // two commas in a row pass an empty string to Convert.ToInt32, which throws.
            for (int i = 0; i < rights.Length; i++)
            {
                if (rights[i].ToString() == ",")
                {
                    if (Convert.ToInt32(requiredPermission) == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Each character is trimmed, so spaces vanish and "3, 8," reads the same as
                    // "3,8,".
                    permissionNumber = permissionNumber + rights[i].ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

   
    public void Binddata()
    {
        string branchIds = "";
        // An empty branch list becomes "0" so the IN clause stays valid. If the key is missing,
        // both branchIds and the session are set to "0".
        if (Session["Branch_per"]!=null)
        {
            branchIds = Session["Branch_per"].ToString();
            if(branchIds.Length==0)
            {
                branchIds = "0";
            }
        }
        else
        {
            Session["Branch_per"] = "0";
            branchIds = "0";
        }
        // The department list goes into the IN clause as it stands, so it has to hold
        // comma-separated ids.
        string departmentIds = Session["Department_per"].ToString();
        // Selects attendance rows with a null IN1 on the client date, formatted yyyyMMdd to match
        // dateoffice under SQL style 112. The 45-day test keeps an employee whose ReginDate is
        // longer than eight characters only until 45 days after that date: one 30 days back is
        // listed, one 50 days back is not. A shorter or null ReginDate compares GETDATE plus 45
        // days with GETDATE and always passes. EmpId is selected for the photo lookup in
        // Grid1_RowDataBound.
        DataTable absentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT me.EmpId, Branch_Names as Branch,   me.EmpCode, me.EmpName AS [EmployeeName], Dept_Names  as   [Dept_Name],Desig_Names as [Desig_Name], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime],  Ta.STATUS AS Status  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department where    me.DeptId = dbo.Mst_Department.DeptId  and  Ta.IN1  is null and  Ta.EmpId = me.EmpId  and   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()  and  me.branchId in(" + branchIds + ")  and me.DeptId in(" + departmentIds + ") and convert(varchar(10),ta.dateoffice,112)='" + DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "' order by dateoffice");
        
        if (Session["language"] == "Chiness")
        {
            Grid1.EmptyDataText = "无数据";
        }
        else
        {
            Grid1.EmptyDataText = "No Data Found";
        }
        Grid1.DataSource = absentRows;
        Grid1.DataBind();
    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Employee.aspx?RowId=0");
    }
   
    protected void BtnDel_Click(object sender, EventArgs e)
    {

        // Every checked row's data key is converted to an int employee id and passed to
        // Deletemst_employee.
        foreach (GridViewRow gr in Grid1.Rows)
        {
            bool selected = ((CheckBox)gr.FindControl("cbRows")).Checked;
            if (selected)
            {
                int id = Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value);
                int deleted = TelreVo.BusinessObject.Deletemst_employee( id);
            }
        }
        // Rebinding after the loop drops the removed employees from the grid.
        Binddata();
    }
    protected void BtnImportFromExcel_Click(object sender, EventArgs e)
    {
        string csv = string.Empty;
        string branchIds = "";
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
        string departmentIds = Session["Department_per"].ToString();
        // Uses the same filter as Binddata but leaves out EmpId and moves Branch after the name,
        // so the eight result columns line up with the eight header labels below.
        DataTable absentRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "SELECT     me.EmpCode, me.EmpName AS [EmployeeName],Branch_Names as Branch , Dept_Names  as   [Dept_Name],Desig_Names as [Desig_Name], Right(CONVERT(VARCHAR(5),Ta.IN1,108),7) AS [InTime],Right(CONVERT(VARCHAR(7),Ta.OUT2,108),7)   AS [OutTime],  Ta.STATUS AS Status  FROM dbo.Tran_Attendance AS Ta ,dbo.Mst_Employee AS me, dbo.Mst_Department where    me.DeptId = dbo.Mst_Department.DeptId and    Ta.IN1  is null and   (case when   len(ReginDate)>8 then  DATEADD(DAY , 45, cast (ReginDate as datetime)) else DATEADD(DAY , 45, cast ( GETDATE() as datetime)) end ) >=GETDATE()   and  Ta.EmpId = me.EmpId  and  me.branchId in(" + branchIds + ")    and me.DeptId in(" + departmentIds + ") and convert(varchar(10),ta.dateoffice,112)='" + DateTime.Parse(HttpContext.Current.Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "' order by dateoffice");
        string[] headers = "Employee Code,Employee Name,Branch,Dept_Name,Desig_Name,In Time,Out-Time,Status".Split(',');
        foreach (string header in headers)
        {
            // Every header and cell is followed by a comma, so each line ends in a trailing comma,
            // and lines are separated by CRLF.
            csv += header + ",";
        }
        
        csv += "\r\n";
        // With no rows, the file still holds the header line.
        if (absentRows.Rows.Count > 0)
        {


            foreach (DataRow dr in absentRows.Rows)
            {
                
                foreach (DataColumn dc in absentRows.Columns)
                {
                    // Commas inside a value become semicolons so the value stays in one column,
                    // e.g. "Sales, North" is written as "Sales; North".
                    string cellValue = dr[dc.ColumnName].ToString().Replace(",", ";");
                    csv += cellValue + ",";
                }
                csv += "\r\n";

            }
            
        }
        // Clearing the buffer keeps page markup out of the download, and Response.End stops the
        // page from rendering after the CSV is written.
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TotalDailyAbsent.csv");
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
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Builds a second header row with one filter control per column and inserts it at index 1 of
    /// the grid table, just below the real header. Columns 0 and 6 get an empty 70-pixel label,
    /// columns 1 to 5 a 140-pixel text box, and any higher column gets no cell.
    /// </summary>
    protected void Grid1_DataBound(object sender, System.EventArgs e)
    {
        try
        {
            GridViewRow row = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);

            for (int i = 0; i < Grid1.Columns.Count; i++)
            {
                TableHeaderCell cell = new TableHeaderCell();
                TextBox txtSearch = new TextBox();
                Label searchLabel = new Label();
                if (i == 0 || i==6 )
                {
                    searchLabel.Attributes["placeholder"] = "";
                    searchLabel.Width = Unit.Pixel(70);
                    searchLabel.CssClass = "search_textbox";
                    cell.Controls.Add(searchLabel);
                    row.Controls.Add(cell);
                }
                
                else if (i ==1 || i == 2 || i == 3 || i == 4 || i == 5 )
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = Unit.Pixel(140);
                    txtSearch.Height = Unit.Pixel(22);
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    row.Controls.Add(cell);
                }
                
            }
            // If this throws, for example when HeaderRow is null, the empty catch leaves the grid
            // without the search row.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, row);
        }

        catch
        {

        }


    }
    /// <summary>
    /// For each data row, looks for ~/UserPhoto/&lt;database&gt;/&lt;EmpId&gt;.Jpg, where the
    /// database is the Initial Catalog of the session connection string, and uses
    /// ~/images/profile-icon.png when that file is missing. With catalog "Attend" and EmpId "42 ",
    /// the path is ~/UserPhoto/Attend/42.Jpg.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;

            System.Data.SqlClient.SqlConnectionStringBuilder ConnBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());

            string empId = drv["EmpId"].ToString();
            string Dbname = ConnBuilder.InitialCatalog;
            string photoUrl = "~/UserPhoto/" + Dbname + "/" + empId.Trim() + ".Jpg";
            if (!System.IO.File.Exists(Server.MapPath("~/UserPhoto/" + Dbname + "/" + empId.Trim() + ".Jpg")))
            {
                    ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image1")).ImageUrl = "~/images/profile-icon.png";
            }
            else
            {
                ((System.Web.UI.WebControls.Image)e.Row.FindControl("Image1")).ImageUrl = photoUrl;
            } 

        }
    }
   
}
