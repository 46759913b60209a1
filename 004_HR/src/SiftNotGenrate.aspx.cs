/*
 * Lists employees with no Tran_Attendance rows in the current month and lets the user rebuild
 * attendance for the ticked ones. For each checked row, Btnadd deletes that month's attendance,
 * regenerates the duty register, recalculates the whole month, and then rebinds the list.
 * Grid1_DataBound inserts a second header row holding search boxes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;

public partial class SiftNotGenrate : System.Web.UI.Page
{
    protected Label Label3;
    protected GridView Grid1;
    protected Button BtSelect;
    protected Button Btnadd;
    protected Button Button1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)(this.Context.Profile); }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(this.Context.ApplicationInstance); }
    }
    

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so the browser does not show an outdated list when the page is
        // revisited.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            Title = "Realtime-Branch List";


            // The return stops CheckRights and Binddata from running without a user id in the
            // session.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;

            }
            CheckRights();
            Binddata();

        }
    }
    /// <summary>
    /// Redirects to welcome.aspx unless right 43 appears in the user's comma-separated "per"
    /// string. Ids are compared only when a comma is reached.
    /// </summary>
    private void CheckRights()
    {
        DataTable dtrights = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
           "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");


        if (dtrights.Rows.Count > 0)
        {
            string menuid = "";
            int rightId = 43;
            bool find = false;

            string perstr = dtrights.Rows[0]["per"].ToString();
            for (int j = 0; j < perstr.Length; j++)
            {

                object chr = perstr[j];

                if (chr.ToString() == ",")
                {
                    if (rightId == Convert.ToInt32(menuid))
                    {

                        find = true;

                    }
                    menuid = "";

                }
                else
                {
                    menuid += chr.ToString().Trim();
                }
            }
            if (find == false)
            {
                Response.Redirect("welcome.aspx");
            }

        }

    }
    public void Binddata()
    {
        string branchIds = Session["Branch_per"].ToString();
        DataTable dt=new DataTable();
       
            // Keeps employees whose regindate is shorter than eight characters and who have no
            // attendance row in the current year and month. The results are grouped per employee,
            // with shift start shown as dd/MM/yyyy (style 103).
            string cmdText = "select   distinct    empid,count(empid) as count ,"+
           "Empcode,EmpName,convert(char(10),shiftstartdate,103) as ShiftStartDate from mst_employee where "+
           "len(regindate)<8 and  empid not in (select distinct  empid from tran_attendance where year(dateoffice)="+DateTime.Now.Year+"   and month(dateoffice)="+DateTime.Now.Month+"  ) "+
            "group by empid,empcode,EmpName,ShiftStartDate ";
            dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), cmdText);
        
        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
         Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataBind();

        

    }
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow row in Grid1.Rows)
        {

            // Only rows whose cbRows checkbox is ticked are rebuilt; the row's data key is read as
            // the employee id.
            if(((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int empid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                try
                {
                    // The day count sets the last day of the recalculation range, for example 29
                    // for February in a leap year.
                    int daysCount = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                    // Clears the month's existing attendance for this employee first, so the
                    // regeneration below does not add rows on top of old ones.
                    string Txtsql = "Delete from  Tran_Attendance WHere empid=" + empid + "  and year(dateoffice)=" + DateTime.Now.Year + 
                        "  and month(dateoffice)=" + DateTime.Now.Month + " ";
                    Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), Txtsql);
                    AttendanceCalculation.GenerateDutyRegisterforMonth(empid, DateTime.Now, DateTime.Now, System.Web.HttpContext.Current.Session["con"].ToString());
                    DataTable dtsms = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Sms_Api");
                    DataTable shifts = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");
                    DataTable dtOfftime = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from Mst_EmpOfficeTime");
                    // Recalculates the month from the first day to the last day, using the SMS,
                    // shift and office-time tables loaded just above. A failure for one employee
                    // is swallowed so that the remaining ticked rows still run.
                    AttendanceCalculation.CalculateAttendanceFast(empid, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, daysCount), System.Web.HttpContext.Current.Session["con"].ToString(), shifts, dtsms, 0, dtOfftime);
                }
                catch (Exception)
                {
                }
            }
           
        }
        Binddata();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
    {


        try
        {
            // Builds an extra header-type row: column 0 gets an empty label, and columns 1 to 6
            // each get a search textbox. Columns beyond index 6 get no cell.
            GridViewRow searchRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
            for (int i = 0; i < Grid1.Columns.Count; i++)
            {

                TableHeaderCell headerCell = new TableHeaderCell();
                TextBox txtSearch = new TextBox();
                Label lblSearch = new Label();

                if (i == 0)
                {
                    
                    lblSearch.Attributes["placeholder"] = "";
                    lblSearch.Width = 70;
                    
                    lblSearch.CssClass = "search_textbox";
                    headerCell.Controls.Add(lblSearch);
                    searchRow.Controls.Add(headerCell);
                }
                else if (i == 1 || i == 2 || i==3||i==4||i==5|| i==6)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 140;
                    txtSearch.Height = 24;
                   
                    txtSearch.CssClass = "search_textbox";
                    
                    headerCell.Controls.Add(txtSearch);
                   
                    searchRow.Controls.Add(headerCell);
                }
               
               
            }
            // Index 1 places the search row directly below the real header row in the grid's
            // table. Any failure, such as a missing header row, is ignored.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, searchRow);

        }
        catch (Exception )
        {
        }
    }
}
