/*
 * Lists employees whose ReginDate is shorter than eight characters and who have fewer than 28
 * attendance rows in the current month, and rebuilds that month's attendance for the rows the user
 * ticks. The first load sends a visitor with no session user id to Default.aspx, checks the
 * permission list and binds the grid. The rebuild button deletes each chosen employee's rows for
 * the month, regenerates the duty register, recalculates attendance, reports any ids that failed
 * and rebinds, so an employee who now has 28 or more rows drops off the list.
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
public partial class GenrateErrorSift : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            Title = "Realtime-Branch List";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            // Rights are checked before binding here, so a user without the permission is
            // redirected before the query runs.
            CheckRights();
            Binddata();
        }
    }
    /// <summary>
    /// Same comma-list test as the absent list, with 43 as the required number; the per field must
    /// end in a comma for its last number to be compared.
    /// </summary>
    private void CheckRights()
    {
        DataTable dtUser = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());

        if (dtUser.Rows.Count > 0)
        {
            string permissionNumber = "";
            string requiredPermission = "43";
            bool found = false;
            string rights = dtUser.Rows[0]["per"].ToString();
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
        string strbranch = Session["Branch_per"].ToString();
        DataTable dtemployee;
        // Counts each employee's attendance rows in the server's current year and month, grouped
        // by employee and shift start date, and keeps groups under 28. An employee with 25 rows
        // this month is listed and one with 30 is not. Two different shift start dates give two
        // separate rows with separate counts. Style 103 shows the date as dd/mm/yyyy.
        string sql = "Select distinct    t.empid,count(t.empid) as count ,Empcode,EmpName,convert(char(10),shiftstartdate,103) as ShiftStartDate  from tran_attendance  t, mst_employee e where year(dateoffice)=" + DateTime.Now.Year + "  and month(dateoffice)=" + DateTime.Now.Month + " and  e.empid=t.empid  and  len(regindate)<8 group by t.empid,Empcode,EmpName,shiftstartdate  HAVING COUNT(t.empid) <28 ";
        dtemployee= Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);       
        Grid1.DataSource = dtemployee;
        Grid1.EmptyDataText = "No Data Found";
        // ShowHeaderWhenEmpty keeps a header row even with no results, which Grid1_DataBound needs
        // to place its search row.
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataBind();
    }
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        string failed = "";
        foreach (GridViewRow gr in Grid1.Rows)
        {
            bool selected = ((CheckBox)gr.FindControl("cbRows")).Checked;

            if (selected == true)
            {
                
                int id = Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value);
                try
                {
                    // DaysInMonth supplies the last day of the range, e.g. 29 for February in a
                    // leap year.
                    int days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                    // All of the month's attendance rows for the employee are deleted first, so
                    // the register is generated from scratch. If a later step throws, the catch
                    // records the id, and the deleted rows are not put back.
                    string deleteMonthSql = "Delete from  Tran_Attendance WHere empid=" + id + "  and year(dateoffice)=" + DateTime.Now.Year + "  and month(dateoffice)=" + DateTime.Now.Month + " ";
                    Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), deleteMonthSql );

                    AttendanceCalculation.GenerateDutyRegisterforMonth(id, System.DateTime.Now, System.DateTime.Now, HttpContext.Current.Session["con"].ToString());

                    // The SMS API settings, the shifts ordered by shift code and the office times
                    // are passed to the calculation, and they are reloaded for every selected
                    // employee.
                    DataTable dtSmsApi = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Sms_Api");
                    DataTable dtsifttable = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");
                    DataTable officedtl = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from Mst_EmpOfficeTime");
                    // The range is the first to the last day of the current month. A failure for
                    // one employee is recorded and reported, and the loop moves to the next.
                    AttendanceCalculation.CalculateAttendanceFast(id, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, days), System.Web.HttpContext.Current.Session["con"].ToString(), dtsifttable, dtSmsApi, 0, officedtl);
                }
                catch (Exception ex)
                {
                    // Failed ids build up as "5,9,", and the trailing comma is trimmed before the
                    // alert.
                    failed += id + ",";

                }
            }
        }
        if (failed != "")
        {
            // The alert runs in the browser when the page renders after this postback.
            ClientScript.RegisterStartupScript(GetType(), "rebuildfailed", "alert('Attendance could not be rebuilt for employee ids: " + failed.TrimEnd(',') + "');", true);
        }
        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Same search row as the absent list: column 0 gets an empty label, columns 1 to 6 get
    /// 24-pixel-high text boxes, and any error is swallowed.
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
                if (i == 0)
                {
                    searchLabel.Attributes["placeholder"] = "";
                    searchLabel.Width = Unit.Pixel(70);
                    searchLabel.CssClass = "search_textbox";
                    cell.Controls.Add(searchLabel);
                    row.Controls.Add(cell);
                }

                else if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = Unit.Pixel(140);
                    txtSearch.Height = Unit.Pixel(24);
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    row.Controls.Add(cell);
                }
            }
            Grid1.HeaderRow.Parent.Controls.AddAt(1, row);
        }

        catch
        {

        }


    }   

}
