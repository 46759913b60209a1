/*
 * Lists, for one chosen day, the employees who have desk attendance entries, joined with their
 * device punches from Tran_Attendance, in a GridView with thumbnails of the desk check-in and
 * check-out photos. On first load Page_Load requires a session user, tries to create the
 * DeskAttendance table, fills the date box from the session client date, checks menu rights and
 * binds the grid. Binddata turns an MM/dd/yyyy string into yyyyMMdd and queries by that day and
 * the session branch list, and the date and filter events all call it again. Grid events add a row
 * of search boxes under the header and resolve per-row image paths, while Btnadd_Click sends the
 * rendered grid as an Excel-typed HTML download.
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
using System.IO;
using System.Web.SessionState;


public partial class DeskAttendanceReport : System.Web.UI.Page, IRequiresSessionState
{
    public static int temp_Alert = 38;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the response as not cacheable, so each view of the report is fetched from the
        // server again.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // This guard runs only on the first request, since postbacks skip the whole block.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Runs the create statement on every first load; once the table exists SQL Server
            // raises an error, which the empty catch swallows, so it works as create-if-missing.
            try
            {
                Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "create Table  DeskAttendance(id int identity(1, 1), Empid int, EntryTime Datetime, ExitTime Datetime, Remark1 Nvarchar(255)) ");
            }
            catch (Exception ex) { }
            // The session date is parsed with the current culture and rewritten as MM/dd/yyyy, the
            // layout Binddata slices by character position.
            txtdate.Text = DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("MM/dd/yyyy");
            // A failed rights check redirects, and Response.Redirect(string) ends the response by
            // default, so binding is not reached.
            CheckRights();

            Binddata(txtdate.Text);
            if (Session["con"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }

            // A menutype of "H" gives the full-width fluid container; any other value gives the
            // fixed-width one.
            if (Database.menutype == "H")
            {
                approvemanualpunch.Attributes.Add("class", "container-fluid");

            }
            else
            {
                approvemanualpunch.Attributes.Add("class", "container");

            }

            if (Convert.ToString(Session["language"]) == "Persian")
            {
                // txtdate stays on the page hidden and still holds the Gregorian date Binddata
                // reads; txtdate1_TextChanged keeps it in step.
                txtdate.Visible = false;
                Panel6.Visible = true;

            }

            this.Title = "Transaction->Desk Attendance Report";

        }
      
    }
    /// <summary>
    /// Loads the user's Mst_user row and scans its per column, a comma-separated list of menu ids,
    /// for 332. For "12,332,7," the tokens are 12, 332 and 7, so found becomes true.
    /// </summary>
    private void CheckRights()
    {
        DataTable userRows = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (userRows.Rows.Count > 0)
        {
            string permissionNumber = "";
            int mnuid = 332;
            bool found = false;
            string permissions = userRows.Rows[0]["per"].ToString();
            for (int i = 0; i < permissions.Length; i++)
            {
                if (permissions[i].ToString() == ",")
                {
                    // A token is compared only when a comma follows it, so in "12,332" the id 332
                    // is never checked. An empty token, as in ",,", makes Convert.ToInt32 throw.
                    if (mnuid == Convert.ToInt32(permissionNumber))
                        found = true;
                    permissionNumber = "";
                }
                else
                {
                    // Spaces are trimmed character by character, so "12, 332," still yields 332.
                    permissionNumber += permissions[i].ToString().Trim();
                }
            }
            // With no Mst_user row, found is never checked and the page stays open.
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    public void Binddata(string date1)
    {
        // Strings of five characters or fewer leave the grid as it was.
        if (date1.Length > 5)
        {
            // Branch_per goes straight into the IN list, so it must be a comma-separated list of
            // branch ids.
            string Branch_per = Session["Branch_per"].ToString();
            // Takes characters 6-9 as year, 0-1 as month and 3-4 as day, giving the yyyyMMdd form
            // that SQL style 112 produces. Input longer than five but shorter than ten characters
            // makes Substring throw.
            string selectedDate = (date1.Substring(6, 4) + date1.Substring(0, 2) + date1.Substring(3, 2)).Replace("'", "''");

            // Two dates are filtered: the desk entry and the Tran_Attendance row must both fall
            // on the picked day.
            string sql = " select  Dept_Names,Desig_Names, convert(char(5), entrytime, 108) as Desk_Check_In  ,convert(char(5), Exittime, 108) as Desk_Check_Out, convert(char(5), in1, 108) as Device_In_Punch  ,convert(char(5), out2, 108) as Device_Out_Punch ,EmpCode,EmpName ,t.EmpId, D.id from  Mst_Employee m, Tran_Attendance  t , DeskAttendance D  where m.empid = t.empid and m.empid = d.empid  and  convert(char(10), dateoffice,112)='" + selectedDate + "' and convert(char(10), Entrytime,112)='" + selectedDate + "'      and Branchid in(" + Branch_per + ")   order by  entrytime Desc";

            DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), sql);
            Grid1.DataSource = dt;
            Grid1.DataBind();
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No Data Found";
        }
    }
   
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Builds an extra header row with one cell per grid column: a 30px label for column 0, a 50px
    /// text box for column 1, 105px boxes for columns 2-5 and 70px boxes for 6-10. Columns past 10
    /// get no cell. The empty catch swallows the error when there is no header row to attach to.
    /// </summary>
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {
            GridViewRow row = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
            for (int j = 0; j < Grid1.Columns.Count; j++)
            {
                TableHeaderCell cell = new TableHeaderCell();
                TextBox txtSearch = new TextBox();
                Label txtSerialNo = new Label();
                if (j == 0)
                {
                    txtSerialNo.Attributes["placeholder"] = "";
                    txtSerialNo.Width = 30;
                    txtSerialNo.CssClass = "search_textbox";
                    cell.Controls.Add(txtSerialNo);
                    row.Controls.Add(cell);

                }
                else if (j == 1)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 50;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    row.Controls.Add(cell);

                }
                else if (j == 6 || j == 7 || j == 8 || j == 9 || j == 10)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 70;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    row.Controls.Add(cell);

                }

                else if (j == 2 || j == 3 || j == 4 || j == 5)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 105;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtSearch);
                    row.Controls.Add(cell);

                }
            }
            // Index 0 of the header's parent is the header row itself, so inserting at 1 places
            // the search row directly beneath it.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, row);


        }
        catch (Exception ex) { }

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

    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        Binddata(txtdate.Text);

    }

    /// <summary>
    /// For Persian users txtdate1 is read with the year at characters 0-3, the month at 5-6 and the
    /// day at 8-9, and Database.getEnglishDate converts it into txtdate. If conversion fails,
    /// txtdate keeps its earlier value and the grid is rebound for that day.
    /// </summary>
    protected void txtdate1_TextChanged(object sender, EventArgs e)
    {
        if (Convert.ToString(Session["language"]) == "Persian")
        {
            try
            {

                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "MM/dd/yyyy");


            }
            catch (Exception ex)
            {

            }

        }


        Binddata(txtdate.Text);

    }

    /// <summary>
    /// Photos live at ~/DeskAttendance/&lt;InitialCatalog&gt;/&lt;id&gt;In.Jpg and
    /// &lt;id&gt;Out.Jpg, so each database has its own folder. For id 15 in catalog X the check-in
    /// photo is ~/DeskAttendance/X/15In.Jpg. A missing file falls back to the profile icon.
    /// </summary>
    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
            var defCatalog = conn.InitialCatalog;
            try
            {


                string imgname = ("~/DeskAttendance/" + defCatalog + "/" + drv["id"].ToString().Trim() + "In.Jpg");

                if ((System.IO.File.Exists(Server.MapPath("~/DeskAttendance/" + defCatalog + "/" + drv["id"].ToString() + "In.Jpg"))) == false)

                {
                    (e.Row.FindControl("Image1") as Image).ImageUrl = ("~/images/profile-icon.png");
                }
                else
                {
                    (e.Row.FindControl("Image1") as Image).ImageUrl = imgname;

                }

            }
            catch (Exception ex)
            {
            }

            // A separate try means a failure on the check-in image still lets the check-out image
            // be set.
            try
            {


                string imgname = ("~/DeskAttendance/" + defCatalog + "/" + drv["id"].ToString().Trim() + "Out.Jpg");

                if ((System.IO.File.Exists(Server.MapPath("~/DeskAttendance/" + defCatalog + "/" + drv["id"].ToString() + "Out.Jpg"))) == false)

                {
                    (e.Row.FindControl("Image2") as Image).ImageUrl = ("~/images/profile-icon.png");
                }
                else
                {
                    (e.Row.FindControl("Image2") as Image).ImageUrl = imgname;

                }

            }
            catch (Exception ex)
            {
            }






        }
    }

    /// <summary>
    /// The empty override turns off the check that the GridView sits inside a server form, which
    /// Grid1.RenderControl in Btnadd_Click would otherwise fail.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
    /// <summary>
    /// Column 7 is hidden before rendering so it is left out of the exported sheet.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        Grid1.Columns[7].Visible = false;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment;filename=TempratureReport.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            Grid1.AllowPaging = false;

            // Explicit back colours are written into the HTML because the downloaded file has no
            // stylesheet. Rows with an even RowIndex take the alternating colour and odd ones the
            // plain row colour.
            Grid1.HeaderRow.BackColor = System.Drawing.Color.White;
            foreach (TableCell cell in Grid1.HeaderRow.Cells)
            {
                cell.BackColor = Grid1.HeaderStyle.BackColor;
            }
            foreach (GridViewRow row in Grid1.Rows)
            {
                row.BackColor = System.Drawing.Color.White;
                foreach (TableCell cell in row.Cells)
                {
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
            // Response.End stops the request here, so nothing after the download is sent.
            Response.End();
        }
        Grid1.Columns[7].Visible = true;
    }

    protected void Grid1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        // Uses the selected row's index as the new page index, then rebinds for the current date.
        Grid1.PageIndex = e.NewSelectedIndex;
        Binddata(txtdate.Text);

    }
    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Any error from binding, such as a malformed date, is swallowed and the grid keeps
            // its previous contents.
            Binddata(txtdate.Text);
        }

        catch (Exception ex) { }
    }
}
