/*
 * Lists employee conveyance claims within the session's branch and department permissions and lets
 * a user approve or delete the ones ticked in a grid. On first load the page checks the session
 * and page rights, tries to create the register table and insert procedure, binds the grid through
 * BindData and fills the employee list box. BindData, Button2_Click and both action handlers share
 * one date rule: a typed dd/MM/yyyy range, or else the last 60 days. Every grid bind also
 * recomputes the approved total in TextBox4 from a separate SUM query built with the same filters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

/// <summary>
/// Code-behind page whose protected fields are wired to markup controls; every query reads the
/// connection string from Session["con"].
/// </summary>
public class ConveyanceApproved : System.Web.UI.Page
{
    /// <summary>
    /// Multi-select list whose item values are empid, used by Button2_Click to narrow the grid.
    /// </summary>
    protected ListBox lstBoxTest;
    /// <summary>
    /// Read as dd/MM/yyyy; it takes part in filtering only when both date boxes hold more than nine
    /// characters.
    /// </summary>
    protected TextBox txtfromdate;
    protected TextBox txttodate;
    protected Button Button2;
    /// <summary>
    /// Each row carries a CheckBox named "cbRows" and a data key that the approve and delete
    /// handlers use as the register id.
    /// </summary>
    protected GridView Grid1;
    protected TextBox TextBox3;
    protected TextBox TextBox4;
    protected Button BtnAdd;
    protected Button BtnDel;
    protected Button Button1;
    /// <summary>
    /// Receives a layout CSS class on first load, chosen by Database.menutype.
    /// </summary>
    protected HtmlGenericControl paysetuplist12;

    /// <summary>
    /// Grants access only when page id 34 appears in the user's comma-separated "per" string;
    /// otherwise it redirects to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string currentId = "";
            int pageId = 34;
            bool blnFound = false;
            string rights = dt.Rows[0]["per"].ToString();
            for (int i = 0; i < rights.Length; i++)
            {
                // A token is compared only when a comma follows it, so "12,34," grants access
                // while "12,34" does not.
                object ch = rights[i];
                if (ch.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        blnFound = true;
                    }
                    currentId = "";
                }
                else
                {
                    // Trimming each character drops whitespace, so " 34 ," still yields the token
                    // "34".
                    currentId += ch.ToString().Trim();
                }
            }
            // When no Mst_user row matches, the else branch below sends the user away too.
            if (blnFound == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
        else
        {
            Response.Redirect("welcome.aspx");
        }
    }

    /// <summary>
    /// Keeps only decimal digits, so stray separators in a sliced date part do not reach the SQL
    /// text.
    /// </summary>
    private static string DigitsOnly(string value)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char ch in value)
        {
            if (char.IsDigit(ch))
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so the grid and total are rebuilt on each request instead of being
        // served from a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                paysetuplist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                paysetuplist12.Attributes.Add("class", "container");
            }
            // This session check runs before the two DDL calls below, which read Session["con"].
            if (Session["uid"] == null || Session["con"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            string strcon = HttpContext.Current.Session["con"].ToString();
            // Runs on every first load; an exception, such as SQL Server refusing a table that
            // already exists, is swallowed.
            try
            {
                Database.ExecuteText(strcon, "Create Table mst_convence_Register(id Bigint identity(1,1),Empid int,Remakr1 Nvarchar(255),convinceDate datetime ,Amount int,Description Nvarchar(255),ISimage int, Approvedby int ,Approved_Desc Nvarchar(255), on_date datetime,Approveddate datetime)");
            }
            catch (Exception ex1)
            { }

            try
            {
                // The procedure stores @STATUS as the highest id plus one, read before its insert,
                // and sets it to -1 after rolling back on error.
                Database.ExecuteText(strcon, "   CREATE  PROCEDURE [dbo].[Insert_convence_Register] @Empid Nvarchar(15),@PunchDatetime Nvarchar(25), @Remakr1 Nvarchar(255), @Amount int, @STATUS Bigint OUTPUT   AS SET NOCOUNT ON DECLARE @ErrorNo INT Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = isnull(max(id), 0) + 1   from mst_convence_Register insert into mst_convence_Register(Empid, convinceDate, Remakr1, Amount) Values(@Empid, @PunchDatetime, @Remakr1, @Amount) COMMIT TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH ");
            }
            catch (Exception ex1)
            { }
            // Runs after the session check, because it reads Session["uid"] and Session["con"].
            CheckRights();
            BindData();
            try
            {
                string branchIds = "";
                // An empty permission string becomes "0", a value that matches no branch id inside
                // IN(...). When the key is missing it is set to "0" for later requests, but
                // branchIds stays empty for this one.
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    int length;
                    length = branchIds.Length;
                    if (branchIds.Length == 0)
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                }

                string departmentIds = "";
                if (Session["Department_per"] != null)
                {
                    departmentIds = Session["Department_per"].ToString();
                    int length;
                    length = departmentIds.Length;
                    if (departmentIds.Length == 0)
                    {
                        departmentIds = "0";
                    }
                }
                else
                {
                    Session["Department_per"] = "0";
                }

                DataTable employees = new DataTable();

                // Each item shows "name/code/department" and carries empid as its value,
                // restricted to the permitted branches and departments.
                employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select empname+'/'+EmpCode+'/'+ Dept_Names as EMpname,empid    from  mst_employee a where    a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  order by  empname    ");

                lstBoxTest.DataSource = employees;
                lstBoxTest.DataValueField = "empid";

                lstBoxTest.DataTextField = "EMpname";

                lstBoxTest.DataBind();
            }
            catch (Exception ex)
            {

            }
        }
    }

    /// <summary>
    /// Rebinds the grid and the approved total for all permitted employees, with no employee
    /// filter, and swallows any failure so the page still renders.
    /// </summary>
    public void BindData()
    {


        try
        {
            string branchIds = "";
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                int length;
                length = branchIds.Length;
                if (branchIds.Length == 0)
                {
                    branchIds = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }

            string departmentIds = "";
            if (Session["Department_per"] != null)
            {
                departmentIds = Session["Department_per"].ToString();
                int length;
                length = departmentIds.Length;
                if (departmentIds.Length == 0)
                {
                    departmentIds = "0";
                }
            }
            else
            {
                Session["Department_per"] = "0";
            }


            string dateFilter = "";


            // Expects dd/MM/yyyy, for example "05/03/2024". The slices 6-4, 3-2 and 0-2 give
            // "2024", "03" and "05", which join to "20240305".
            if (txtfromdate.Text.Length > 9 && txttodate.Text.Length > 9)
            {
                string frmdt;
                string todt;
                frmdt = DigitsOnly(txtfromdate.Text.ToString().Substring(6, 4) + txtfromdate.Text.ToString().Substring(3, 2) + txtfromdate.Text.ToString().Substring(0, 2));
                todt = DigitsOnly(txttodate.Text.ToString().Substring(6, 4) + txttodate.Text.ToString().Substring(3, 2) + txttodate.Text.ToString().Substring(0, 2));

                // Style 112 turns convinceDate into yyyymmdd text, so comparing the strings with
                // BETWEEN follows date order and includes both end days.
                dateFilter = "  and  convert(char(10),convinceDate,112) between   '" + frmdt + "' and '" + todt + "'";




            }
            else
            {

                string toDate;
                // For four-digit years "yyy" prints the full year, so both bounds are eight-digit
                // strings comparable with style 112.
                toDate = DateTime.Now.ToString("yyyMMdd");

                string fromDate;
                // Without a typed range the window covers today and the 60 days before it.
                fromDate = DateTime.Now.AddDays(-60).ToString("yyyMMdd");
                dateFilter = "  and  convert(char(10),convinceDate,112) between   '" + fromDate + "' and '" + toDate + "'";
            }

            DataTable dt = new DataTable();
           // Joins claims to employees on empid. Claims with isImage = 1 are labelled 'Approved'
           // and all others 'Not Approved', and dates are shown as dd/mm/yyyy (style 103), newest
           // claim first.
           dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select id,Dept_Names,Desig_Names ,EmpCode  ,Remakr1,Amount, CONVERT(char(10), convinceDate,103) as dd, case  when isImage =1 then 'Approved' else 'Not Approved' End as Convence_Approved_Status,CONVERT(char(10),approvedDate,103) as Approved_Date,empname    from mst_convence_Register r,mst_employee a where  r.empid=a.empid and    a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  " + dateFilter + " order by  convinceDate desc  ");

            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No more data found..";
            Grid1.DataBind();

            // The total resets first, so an earlier value never survives a failed total query.
            TextBox4.Text = "0";

            try
            {
                // Only approved claims are summed, under the same branch, department and date
                // filters as the grid.
                DataTable totals = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  sum(amount) as total   from mst_convence_Register r,mst_employee a where  r.empid=a.empid and  a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  and isImage =1   " + dateFilter + " ");

                if (totals.Rows.Count > 0)
                {
                    // SUM over no matching rows still returns one row holding NULL, which prints
                    // as an empty string here.
                    TextBox4.Text = totals.Rows[0]["total"].ToString();

                }
            }
            catch (Exception ex)
            {
                TextBox4.Text = "0";
            }



        }
        catch (Exception ex)
        {

        }


    }





    /// <summary>
    /// Approves each ticked row by setting isImage to 1 and recording the session user and the
    /// server time. Afterwards BindData rebinds without any employee selection from Button2_Click.
    /// </summary>
    protected void BtnAdd_Click(object sender, EventArgs e)
    {

        foreach (GridViewRow gvRow in this.Grid1.Rows)
        {
            if (((CheckBox)gvRow.FindControl("cbRows")).Checked)
            {

                decimal Autoid;
                // The row's data key becomes the id in the UPDATE's where clause.
                Autoid = Convert.ToDecimal(this.Grid1.DataKeys[gvRow.RowIndex].Value);
                 Database.ExecuteText(HttpContext.Current.Session["con"].ToString()," Update mst_convence_Register  set  isImage =1  ,Approvedby='" + Session["uid"].ToString().Trim() + "', Approveddate=getdate()   from mst_convence_Register where id="+Autoid+"" );

            }


        }

        BindData();


    }
    /// <summary>
    /// Deletes ticked rows only while they are not approved. A row whose isImage is NULL also fails
    /// the &lt;&gt; 1 test and is kept.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {


        foreach (GridViewRow gvRow in this.Grid1.Rows)
        {
            if (((CheckBox)gvRow.FindControl("cbRows")).Checked)
            {

                decimal Autoid;
                Autoid = Convert.ToDecimal(this.Grid1.DataKeys[gvRow.RowIndex].Value);
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Delete from  mst_convence_Register  where   isImage <>1  and  id=" + Autoid + "");

            }


        }



        BindData();



    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Navigates back to the welcome page without saving anything.
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Shows claims only for the employees selected in the list box, using the same permission and
    /// date rules as BindData.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {

        string empIds = "";

        foreach (ListItem item in lstBoxTest.Items)
        {
            if (item.Selected)
            {

                long empId;
                // Values that do not parse as a long are skipped, so only digits and commas enter
                // the IN list.
                if (long.TryParse(item.Value.ToString().Trim(), out empId))
                {
                    empIds = empIds + empId.ToString() + ",";
                }

            }
        }
        // Removes the trailing comma, turning "12,15," into "12,15". Any collected id leaves at
        // least two characters, so this always runs when something was selected.
        if (empIds.Length > 1)
        {

            empIds = empIds.Remove(empIds.Length - 1);

        }



        // With no valid selection the page falls back to the unfiltered BindData view.
        if (empIds.Length > 0)
        {

            try
            {

                string branchIds = "";
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    int length;
                    length = branchIds.Length;
                    if (branchIds.Length == 0)
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                }

                string departmentIds = "";
                if (Session["Department_per"] != null)
                {
                    departmentIds = Session["Department_per"].ToString();
                    int length;
                    length = departmentIds.Length;
                    if (departmentIds.Length == 0)
                    {
                        departmentIds = "0";
                    }
                }
                else
                {
                    Session["Department_per"] = "0";
                }



                string dateFilter = "";


                if (txtfromdate.Text.Length > 9 && txttodate.Text.Length > 9)
                {
                    string frmdt;
                    string todt;
                    frmdt = DigitsOnly(txtfromdate.Text.ToString().Substring(6, 4) + txtfromdate.Text.ToString().Substring(3, 2) + txtfromdate.Text.ToString().Substring(0, 2));
                    todt = DigitsOnly(txttodate.Text.ToString().Substring(6, 4) + txttodate.Text.ToString().Substring(3, 2) + txttodate.Text.ToString().Substring(0, 2));

                    dateFilter = "  and  convert(char(10),convinceDate,112) between   '" + frmdt + "' and '" + todt + "'";




                }
                else
                {

                    string toDate;
                    toDate = DateTime.Now.ToString("yyyMMdd");

                    string fromDate;
                    fromDate = DateTime.Now.AddDays(-60).ToString("yyyMMdd");
                    dateFilter = "  and  convert(char(10),convinceDate,112) between   '" + fromDate + "' and '" + toDate + "'";
                }

                DataTable dt = new DataTable();

                // Same query as BindData with an extra empid IN(...) condition taken from the list
                // selection.
                dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select id,Dept_Names,Desig_Names ,EmpCode  ,Remakr1,Amount, CONVERT(char(10), convinceDate,103) as dd, case  when isImage =1 then 'Approved' else 'Not Approved' End as Convence_Approved_Status,CONVERT(char(10),approvedDate,103) as Approved_Date,empname    from mst_convence_Register r,mst_employee a where r.empid=a.empid and   a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  " + dateFilter + "  and a.empid in(" + empIds + ") order by  convinceDate desc  ");

                Grid1.DataSource = dt;
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No more data found..";
                Grid1.DataBind();

                TextBox4.Text = "0";

                try
                {
                    // The total is filtered by the same employee list, so it matches the rows
                    // shown in the grid.
                    DataTable totals = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  sum(amount) as total   from mst_convence_Register r,mst_employee a where  r.empid=a.empid and  a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  and a.empid in(" + empIds + ")  and isImage =1   " + dateFilter + " ");

                    if (totals.Rows.Count > 0)
                    {
                        TextBox4.Text = totals.Rows[0]["total"].ToString();

                    }
                }
                catch (Exception ex)
                {
                    TextBox4.Text = "0";
                }



            }
            catch (Exception ex)
            {

            }

        }

        else
        {
            BindData();

        }


    }
}
