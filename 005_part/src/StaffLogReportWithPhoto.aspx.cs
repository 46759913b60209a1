/*
 * Reports one day's raw machine punches, with employee, branch, department and designation names,
 * the recorded temperature in Celsius and Fahrenheit, and the punch photo. Rows whose photo file
 * does not exist are hidden. On first load the page runs a series of schema statements, each
 * inside its own try, so it can add an attendance index, extra columns and the Temprature_data
 * table. It then copies lookup names into Mst_employee, because the report reads Dept_Names and
 * Desig_names from there. After a rights check the grid is bound. Btnadd renders the whole unpaged
 * grid as an Excel attachment, and VerifyRenderingInServerForm is overridden to allow that.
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
using System.Data.SqlClient;
using System.Web.Mail;
using System.IO;
using Microsoft.Reporting.WebForms;
using Microsoft.SqlServer.Server;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.Script.Serialization;

public partial class StaffLogReportWithPhoto : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by every request and user in the application domain.
    /// Page_Load stores 38 in it on each path.
    /// </summary>
    public static int temp_Alert = 38;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so each load queries the punches again.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Session["uid"] == null) { Response.Redirect("Default.aspx"); return; }
            else
            {
                try
                {
                    // Runs on the connection string in Database._WF_APPLICATION, not the
                    // session's. The unique index allows one Tran_Attendance row per EmpId and
                    // DateOFFICE. When the index already exists the CREATE fails, and the catch
                    // lets loading continue.
                    Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
                }
                catch (Exception dr)
                {
                }

                try
                {
                    // Adding columns that already exist throws, which the catch absorbs. The same
                    // statement is repeated after binding.
                    string sqlcheck = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                    Database.ExecuteText(Context.Session["con"].ToString(), sqlcheck);
                }
                catch (Exception dr)
                {
                }
                // These four UPDATE…FROM joins refresh the copied names on every first load. They
                // share one try, so a failure in one skips the ones after it.
                try
                {
                    Database.ExecuteText(Context.Session["con"].ToString(), "Update   Mst_employee  set       Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
                    Database.ExecuteText(Context.Session["con"].ToString(), " Update   Mst_employee  set       desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");
                    Database.ExecuteText(Context.Session["con"].ToString(), "Update   Mst_employee  set       CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN  mst_company dept on emp.companyid=dept.companyid ");
                    Database.ExecuteText(Context.Session["con"].ToString(), " Update   Mst_employee  set       Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN  mst_branch dept on emp.Branchid=dept.Branchid  ");
                }
                catch (Exception dr)
                {
                }
                // The statements in this block run in order, so once Temprature_data exists the
                // CREATE fails and the temperature-column additions after it are skipped.
                try
                {
                    Database.ExecuteText(Context.Session["con"].ToString(), "ALTER TABLE tran_machinerawpunch ALTER COLUMN punchdatetime Datetime");
                    Database.ExecuteText(Context.Session["con"].ToString(), "CREATE TABLE [dbo].[Temprature_data]( [id][bigint] IDENTITY(1, 1) NOT NULL,[Imagedata][nvarchar](max) NULL, [tran_machinerawpunch][bigint] NULL) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");
                    Database.ExecuteText(Context.Session["con"].ToString(), " alter table  tran_attendance  add in_temp  Nvarchar(20),out_temp Nvarchar(20)");
                    Database.ExecuteText(Context.Session["con"].ToString(), " alter table  tran_machinerawpunch add temp  Nvarchar(30)");
                }
                catch (Exception dr)
                {
                }

                // Binddata rebuilds the yyyyMMdd key from the fixed positions of this MM/dd/yyyy
                // text.
                txtdate.Text = DateTime.Parse(Session["ClientDate1"].ToString()).ToString("MM/dd/yyyy");
                CheckRights();
                Binddata(txtdate.Text);
                // A missing connection string sends the user to the login page.
                if (Session["con"] == null)
                { Response.Redirect("Default.aspx"); return; }

                try
                {
                    string sqlcheck = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                    Database.ExecuteText(Context.Session["con"].ToString(), sqlcheck);

                }
                catch (Exception dr)
                {
                }


                DataTable corpPolicy = new DataTable();
                // The WorkHrCalc parse only decides which branch runs, since every branch,
                // including a missing policy row or a parse error, stores 38.
                corpPolicy = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select    WorkHrCalc,OTFormula from   Mst_CorpPolicy ");
                if (corpPolicy.Rows.Count > 0)
                {
                    try
                    {
                        int wrktime = int.Parse(corpPolicy.Rows[0]["WorkHrCalc"].ToString());
                        temp_Alert = 38;
                    }
                    catch (Exception ex)
                    {
                        temp_Alert = 38;
                    }

                }
                else
                {
                    temp_Alert = 38;
                }
                // Database.menutype "H" gives a full-width container. Any other value gives a
                // fixed-width one.
                if (Database.menutype == "H")
                {
                    approvemanualpunch.Attributes.Add("class", "container-fluid");
                }
                else
                {
                    approvemanualpunch.Attributes.Add("class", "container");
                }

                if (Session["language"] == "Persian")
                {
                    txtdate.Visible = false;
                    Panel6.Visible = true;
                }
                Title = "Transaction->Approval GPS Punch";
            }


        }
    }

    /// <summary>
    /// Same check as on the approval page: the comma-terminated numbers in the user's per column
    /// must include 332, or the user goes to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {

        DataTable dtrights = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dtrights.Rows.Count > 0)
        {

            string permissionNumber = "";
            int formid = 332;
            Boolean isrighst = false;
            String permissions = dtrights.Rows[0]["per"].ToString();
            for (int i = 0; i < permissions.Length; i++)
            {

                Object c = permissions[i];
                if (c.ToString() == ",")
                {

                    if (formid == Convert.ToInt32(permissionNumber))
                    {
                        isrighst = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    permissionNumber = permissionNumber + c.ToString().Trim();
                }
            }
            if (isrighst == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }


    }


    /// <summary>
    /// Rebinds the grid for a date given as MM/dd/yyyy. Text of 5 characters or fewer leaves the
    /// grid as it was.
    /// </summary>
    public void Binddata(string date1)
    {
        if (date1.Length > 5)
        {


            try
            {
                // Tries to create Temprature_data on every bind so the left join below has a table
                // to read. Once the table exists the error is ignored.
                Database.ExecuteText(Context.Session["con"].ToString(), "create Table Temprature_data(id Bigint identity(1,1), Imagedata NVarchar(Max),tran_machinerawpunch Bigint)");
            }
            catch (Exception dr)
            {

            }
            DataTable dt;
            string branchper = Session["Branch_per"].ToString();
            string query = "";

            // Reorders MM/dd/yyyy into yyyyMMdd by position, to match SQL style 112. Text of 6 to
            // 9 characters makes Substring throw.
            string date = date1.Substring(6, 4) + date1.Substring(0, 2) + date1.Substring(3, 2);
            // Fahrenheit strips the letter C and applies ×9/5+32, so "36.5C" gives 97.7. The left
            // join keeps punches that have no stored image data. The date, branch, card and
            // department conditions sit in the Mst_Branch join, which as an inner join filters the
            // whole result.
            query = "select    a.Machineno as DeviceID, b.CardNo as 'Biometric ID',EmpName as 'Emp Name',bs.branch_Name as branchName, EmpCode as 'Emp Code', Dept_Names as Department,Desig_names as Designation, convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,temp as Temp_In_Celsius, "
     + " (cast( REPLACE(temp, 'C','') as float  )*9)/5+32  as 'Temp_In_Fahrenheit',Tran_MachineRawPunchid,ImageData  from "
     + " Tran_MachineRawPunch a inner join Mst_Employee b on a.CardNo=b.CardNo left join Temprature_data c on a.Tran_MachineRawPunchid=c.Tran_MachineRawPunch "
     + " inner join Mst_Branch bs on b.Branchid=bs.branchid "
     + "   and convert(char(10),a.punchdatetime,112)='" + date.Replace("'", "''") + "'  "
     + "    and b.branchid in(" + branchper + ")  and b.CardNo<>'00000000'  "
     + "    and  b.Deptid in(" + Session["Department_per"].ToString() + ")  order by  PunchDatetime desc ";

            dt = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), query);
            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }



    /// <summary>
    /// Builds a filter row under the header. Column 0 gets a 30-pixel label, column 1 a 50-pixel
    /// box, columns 2–5 105-pixel boxes and columns 6–10 70-pixel boxes. Columns past 10 get no
    /// cell, and any exception leaves the grid without the row.
    /// </summary>
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {
            GridViewRow gr = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);


            for (int i = 0; i < Grid1.Columns.Count; i++)
            {
                TableHeaderCell cell = new TableHeaderCell();
                TextBox txtsearch = new TextBox();
                Label lblsearch = new Label();
                if (i == 0)
                {
                    lblsearch.Attributes["placeholder"] = "";
                    lblsearch.Width = 30;
                    lblsearch.CssClass = "search_textbox";

                    cell.Controls.Add(lblsearch);
                    gr.Controls.Add(cell);
                }
                if (i == 1)
                {
                    txtsearch.Attributes["placeholder"] = "";
                    txtsearch.Width = 50;
                    txtsearch.Height = 24;
                    txtsearch.CssClass = "search_textbox";

                    cell.Controls.Add(txtsearch);
                    gr.Controls.Add(cell);
                }

                else if (i == 6 || i == 7 || i == 8 || i == 9 || i == 10)
                {
                    txtsearch.Attributes["placeholder"] = "";
                    txtsearch.Width = 70;
                    txtsearch.Height = 24;
                    txtsearch.CssClass = "search_textbox";

                    cell.Controls.Add(txtsearch);
                    gr.Controls.Add(cell);
                }

                else if (i == 2 || i == 3 || i == 4 || i == 5 )
                {
                    txtsearch.Attributes["placeholder"] = "";
                    txtsearch.Width =105;
                    txtsearch.Height = 24;
                    txtsearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtsearch);
                    gr.Controls.Add(cell);
                }
            }

            // Inserted at index 1 of the header's parent, directly below the real header.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, gr);
        }
        catch (Exception dr)
        {
        }
    }


    protected void BtSelect_Click(object sender, EventArgs e)
    {

    }

    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void txtdate_TextChanged(object sender, EventArgs e)
    {
        Binddata(txtdate.Text);

    }

    /// <summary>
    /// Any checkbox change just rebinds with the current date.
    /// </summary>
    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        Binddata(txtdate.Text);
    }
    /// <summary>
    /// For Persian input, positions 0–3, 5–6 and 8–9 of txtdate1 are year, month and day. A failed
    /// conversion leaves txtdate unchanged before rebinding.
    /// </summary>
    protected void txtdate1_TextChanged(object sender, EventArgs e)
    {
        if (Session["language"] == "Persian")
        {
            try
            {
                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "MM/dd/yyyy");
            }
            catch (Exception dr)
            {


            }
        }

        Binddata(txtdate.Text);
    }


    /// <summary>
    /// The photo path is ~/AttendancePhoto/&lt;database&gt;/&lt;Tran_MachineRawPunchid&gt;.Jpg. The
    /// database name is the Initial Catalog of the session connection string, so each database has
    /// its own folder.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView dr = (DataRowView)e.Row.DataItem;

            // The connection string is parsed once for every data row.
            SqlConnectionStringBuilder sqlb = new SqlConnectionStringBuilder(Context.Session["con"].ToString());

            string databasename = sqlb.InitialCatalog;

            try
            {



                string photoUrl = "~/AttendancePhoto/" + databasename + "/" + dr["Tran_MachineRawPunchid"].ToString().Trim() + ".Jpg";

                // A row with no photo file on disk is hidden.
                if (!File.Exists(Server.MapPath("~/AttendancePhoto/" + databasename + "/" + dr["Tran_MachineRawPunchid"].ToString() + ".Jpg")))
                {
                    (e.Row.FindControl("Image1") as System.Web.UI.WebControls.Image).ImageUrl = "~/images/profile-icon.png";
                    e.Row.Visible = false;
                }
                else
                {
                    (e.Row.FindControl("Image1") as System.Web.UI.WebControls.Image).ImageUrl = photoUrl;
                }



                (e.Row.FindControl("Image1") as System.Web.UI.WebControls.Image).ImageUrl = photoUrl;





            }
            catch (Exception dr1)
            {
            }

        }
    }

    /// <summary>
    /// The empty override stops the base check that would throw when Grid1.RenderControl runs
    /// outside a server form during the Excel export.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {


    }

    /// <summary>
    /// Exports the grid as HTML served with the Excel content type and an attachment file name,
    /// with column 7 hidden for the export.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {

       
        Grid1.Columns[7].Visible = false;


        Response.Clear();
        // The response is cleared and buffered so only the rendered grid reaches the download.
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TempratureReport.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            // Paging is turned off and the grid rebound so every row of the day is rendered, not
            // just the current page.
            Grid1.AllowPaging = false;
            Binddata(txtdate.Text);


            Grid1.HeaderRow.BackColor = Color.White;
            foreach (TableCell cell in Grid1.HeaderRow.Cells)
            {
                cell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in Grid1.Rows)
            {
                row.BackColor = Color.White;
                foreach (TableCell cell in row.Cells)
                {
                    // Even RowIndex values take AlternatingRowStyle's back colour and odd ones
                    // RowStyle's, so the colours stay in the exported sheet.
                    if (row.RowIndex % 2 == 0)
                    {
                        cell.BackColor = Grid1.AlternatingRowStyle.BackColor;
                    }
                    else
                    {
                        cell.BackColor = Grid1.RowStyle.BackColor;
                    }
                }
            }

            Grid1.RenderControl(hw);

            Response.Output.Write(sw.ToString());
            Response.Flush();
            // Response.End ends the request by throwing ThreadAbortException, so the statement
            // after the using block is not reached on this path.
            Response.End();
        }
        Grid1.Columns[7].Visible = true;
    }
    /// <summary>
    /// Uses the selected index as the new page index, then rebinds.
    /// </summary>
    protected void Grid1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        Grid1.PageIndex = e.NewSelectedIndex;

        Binddata(txtdate.Text);
    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Rebinds for the current date. Any exception leaves the grid as it was.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            Binddata(txtdate.Text);
        }
        catch (Exception dr)
        {


        }

    }
}
