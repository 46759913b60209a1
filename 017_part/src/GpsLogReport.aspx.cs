/*
 * Shows one day's GPS punches from Tran_MachineRawPunch in a grid, can fill in a street address
 * for each punch by reverse geocoding its coordinates, and exports the grid as HTML with a
 * spreadsheet content type. On first load it checks for a signed-in user and for permission 332,
 * and runs schema statements whose errors are ignored, so they behave as create-if-missing steps.
 * The date box holds MM/dd/yyyy text, which Binddata and Binddata1 rearrange into yyyyMMdd to
 * match SQL Server's style 112. Persian users enter the date in a second box that is converted
 * first. Binddata only reads and binds the grid; Binddata1 writes the GpsAddress values that a
 * later Binddata shows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Net;
using System.Text;
using Heidarpour.WebControlUI;
using System.Data.SqlClient;

public partial class GpsLogReport : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one value is shared by all requests. Every branch in Page_Load sets it to 38.
    /// </summary>
    public static int temp_Alert = 38;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Applies to every response, postbacks included.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!IsPostBack)
        {
            if (Session["uid"] == null)
            {

                Response.Redirect("Default.aspx");
                return;

            }
            try
            {

                // Runs against Database._WF_APPLICATION rather than the session's connection. Once
                // the index exists the statement fails, and the error is ignored.
                Database.ExecuteText(Database._WF_APPLICATION, "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
            }
            catch (Exception ex)
            {

            }
            try
            {
                // If the procedure runs, the setup below is skipped. A failure triggers column,
                // procedure and table creation, each group in its own try. The last four
                // statements share one try, so the first of them to fail skips the rest.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Exec updateallemp ");
            }
            catch (Exception Ex)
            {
                try
                {
                    string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                }
                catch (Exception Ex1)
                {
                }

                try
                {

                    // The procedure copies department, designation, company and branch names into
                    // the matching mst_employee text columns by joining on their ids.
                    string sql = "create Proc updateallemp as begin Update Mst_employee  set Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN Mst_department dept on emp.deptid = dept.deptid; Update Mst_employee  set desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN Mst_designation dept on emp.desigid = dept.desigid; Update Mst_employee  set CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN mst_company dept on emp.companyid = dept.companyid; Update Mst_employee  set Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN mst_branch dept on emp.Branchid = dept.Branchid;  end";

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
                }
                catch (Exception Ex2)
                {
                }
                try
                {
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE tran_machinerawpunch ALTER COLUMN punchdatetime Datetime");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "CREATE TABLE [dbo].[Temprature_data]( [id][bigint] IDENTITY(1, 1) NOT NULL,[Imagedata][nvarchar](max) NULL, [tran_machinerawpunch][bigint] NULL) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");
                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " alter table  tran_attendance  add in_temp  Nvarchar(20),out_temp Nvarchar(20)");

                    Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " alter table  tran_machinerawpunch add temp  Nvarchar(30)");

                }
                catch (Exception Ex1)
                {
                }

            }
            // Today's date in the MM/dd/yyyy form that the binders slice by character position.
            txtdate.Text = DateTime.Now.ToString("MM/dd/yyyy");

            // When the user lacks the permission, CheckRights redirects and the request ends
            // before Binddata runs.
            CheckRights();
            Binddata(txtdate.Text);
            if ((Session["con"] == null))
            {
                Response.Redirect("Default.aspx");
                return;

            }
            try
            {
                string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
            }
            catch (Exception Ex)
            {
            }
            DataTable corpPolicy = new DataTable();
            corpPolicy = null;
            corpPolicy = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select    WorkHrCalc,OTFormula from   Mst_CorpPolicy ");
            if (corpPolicy.Rows.Count > 0)
            {
                try
                {
                    int workHrCalc = int.Parse(corpPolicy.Rows[0]["WorkHrCalc"].ToString());
                    temp_Alert = 38;

                }
                catch (Exception Ex)
                {
                    temp_Alert = 38;
                }
            }
            else
            {
                temp_Alert = 38;

            }

            if (Database.menutype == "H")
            {
                // A menu type of "H" selects the full-width container class.
                approvemanualpunch.Attributes.Add("class", "container-fluid");
            }
            else
            {
                approvemanualpunch.Attributes.Add("class", "container");
            }

            if (Session["language"] == "Persian")
            {
                // Persian users get the alternate date panel in place of txtdate.
                txtdate.Visible = false;
                Panel6.Visible = true;
            }
            Title = "Transaction->Approval GPS Punch";
        }

    }
    /// <summary>
    /// For every punch of the given day that has a non-empty V_name, looks up an address and stores
    /// it in GpsAddress. The grid is not rebound here.
    /// </summary>
    public void Binddata1(string date1)
    {
        if (date1.Length > 5)
        {
            string Branch_per = Session["Branch_per"].ToString();


            DataTable punches;
            string sql = "";


            // Characters 6–9 hold the year, 0–1 the month and 3–4 the day, so MM/dd/yyyy becomes
            // yyyyMMdd.
            string date = date1.Substring(6, 4) + date1.Substring(0, 2) + date1.Substring(3, 2);

            // v_Address and V_Phoneno are read as latitude and longitude.
            sql = "select  Tran_MachineRawPunchid, machineno as deviceID,cardno,convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,V_name as status,v_Address as latitude ,V_Phoneno as longitude  from Tran_MachineRawPunch  where convert(char(10),punchdatetime,112)='" + date.Replace("'", "''") + "'   and len(V_name)>0 order by  PunchDatetime desc ";


            punches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);
            for (int i = 0; i <= punches.Rows.Count - 1; i++)
            {
                // Any geocoding, parsing or update failure skips only this punch, and the loop
                // continues.
                try
                {
                    // Latitude goes first and longitude second, the order in which ReverseGeoLoc
                    // places them in the request.
                    string address = ReverseGeoLoc(punches.Rows[i]["latitude"].ToString(), punches.Rows[i]["longitude"].ToString());
                    // Addresses longer than 500 characters are cut to 490, which fits the
                    // Nvarchar(500) column.
                    if (address.Length > 500)
                    {
                        address = address.Substring(0, 490);
                    }
                    try
                    {
                        Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "update   Tran_MachineRawPunch set  GpsAddress='" + address.Replace("'", "''") + "' where Tran_MachineRawPunchid=" + Convert.ToInt64(punches.Rows[i]["Tran_MachineRawPunchid"]));
                    }
                    catch (Exception Ex)
                    {
                        try
                        {
                            // If the update fails, the column is added and its errors are ignored.
                            // This row's address is not written again until the next run.
                            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter table   Tran_MachineRawPunch Add GpsAddress Nvarchar(500)");
                        }
                        catch(Exception Ex2)

                        {
                        }

                    }
                }
                catch (Exception Ex)
                {
                }
            }
        }
    }

    /// <summary>
    /// Reads and binds the day's punches with their stored addresses.
    /// </summary>
    public void Binddata(string date1)
    {
        try
        {
            // Adds GpsAddress so the SELECT below can name it. On later calls the ALTER fails and
            // the error is ignored.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter table   Tran_MachineRawPunch Add GpsAddress Nvarchar(500)");
        }
        catch (Exception Ex)
        {

        }
        // A date of 5 characters or fewer leaves the grid unchanged.
        if (date1.Length > 5)
        {
            string Branch_per = Session["Branch_per"].ToString();


            DataTable punches;
            string sql = "";


            string date = date1.Substring(6, 4) + date1.Substring(0, 2) + date1.Substring(3, 2);

            sql = "select  GpsAddress, machineno as deviceID,cardno,convert(char(10),PunchDatetime,103) as Punch_Date,convert(char(8),PunchDatetime,108) as Punch_Time,V_name as status,v_Address as latitude ,V_Phoneno as longitude  from Tran_MachineRawPunch  where convert(char(10),punchdatetime,112)='" + date.Replace("'", "''") + "'   and len(V_name)>0 order by  PunchDatetime desc ";

            punches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), sql);

            Grid1.DataSource = punches;
            // The header, and with it the search row from Grid1_DataBound, still appears when the
            // day has no punches.
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();
        }
    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("welcome.aspx");

    }
    /// <summary>
    /// Adds a second header row of search boxes: a 30-px label for column 0, a 50-px text box for
    /// column 1, 105-px boxes for columns 2–5 and 70-px boxes for columns 6–10. Columns past 10 get
    /// no cell. Any exception is swallowed, and the grid then renders without the row.
    /// </summary>
    protected void Grid1_DataBound(object sender, EventArgs e)
    {
        try
        {
            GridViewRow row = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Normal);
            
            for (int i = 0; i < Grid1.Columns.Count; i++)
            {
                TableHeaderCell headerCell = new TableHeaderCell();
                TextBox txtSearch = new TextBox();
                Label lblDate = new Label();
                if (i == 0)
                {                  
                    lblDate.Attributes["placeholder"] = "";
                    lblDate.Width = 30;
                    lblDate.CssClass = "search_textbox";
                    headerCell.Controls.Add(lblDate);
                    row.Controls.Add(headerCell);
                }
                else if (i==1)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 50;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    headerCell.Controls.Add(txtSearch);
                    row.Controls.Add(headerCell);
                }
                else if(i == 6 || i == 7 || i == 8 || i == 9 || i == 10)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 70;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    headerCell.Controls.Add(txtSearch);
                    row.Controls.Add(headerCell);
                }
                else if (i == 2 || i == 3 || i == 4 || i == 5)
                {
                    txtSearch.Attributes["placeholder"] = "";
                    txtSearch.Width = 105;
                    txtSearch.Height = 24;
                    txtSearch.CssClass = "search_textbox";
                    headerCell.Controls.Add(txtSearch);
                    row.Controls.Add(headerCell);
                }
            }
            // The header row's parent is the grid's inner table, so index 1 places the new row
            // directly after the header.
            Grid1.HeaderRow.Parent.Controls.AddAt(1, row);
        }
        catch { }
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
    protected void txtdate1_TextChanged(object sender, EventArgs e)
    {
        if (Session["language"] == "Persian")
        {
            try
            {
                // The Persian value is read by position as yyyy?MM?dd (characters 0–3, 5–6 and
                // 8–9). A short or unconvertible value leaves txtdate unchanged.
                txtdate.Text = Database.getEnglishDate(txtdate1.Text.Substring(0, 4), txtdate1.Text.Substring(5, 2), txtdate1.Text.Substring(8, 2), "MM/dd/yyyy");
            }
            catch (Exception Ex)
            {
            }
        }
        Binddata(txtdate.Text);
    }

    protected void Grid1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    /// <summary>
    /// The empty override stops ASP.NET from throwing when Btnadd_Click renders Grid1 outside the
    /// page's server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    /// <summary>
    /// Hides column 7, then writes the grid's HTML as an attachment named TempratureReport.xls with
    /// a spreadsheet content type. Response.End finishes the request after the flush.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {

        Grid1.Columns[7].Visible = false;
        Response.Clear();
        Response.Buffer = true;
        Response.AddHeader("content-disposition",
         "attachment;filename=TempratureReport.xls");
        Response.Charset = "";
        Response.ContentType = "application/vnd.ms-excel";
        using (StringWriter sw = new StringWriter())
        {
            HtmlTextWriter hw = new HtmlTextWriter(sw);

            //To Export all pages
            Grid1.AllowPaging = false;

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
                    // Rows with an even RowIndex get the alternating colour and odd rows the
                    // normal one. The colour is set on each cell so it appears in the written
                    // HTML.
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
            Response.End();
        }
        Grid1.Columns[7].Visible = true;


    }

    protected void Grid1_SelectedIndexChanging(object sender, GridViewSelectEventArgs e)
    {
        // Uses the newly selected row index as the page index, then rebinds.
        Grid1.PageIndex = e.NewSelectedIndex;
        Binddata(txtdate.Text);
    }

    protected void Grid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Requests a geocoding result for latlng=first,second and scans the JSON text line by line
    /// instead of parsing it, so it relies on each key starting its own line. Returns an empty
    /// string when no formatted_address line appears.
    /// </summary>
    public static string ReverseGeoLoc(string longitude, string latitude)
    {


        int j = 0;
        string address = "";

        HttpWebRequest request =
            (HttpWebRequest)WebRequest.Create("https://maps.googleapis.com/maps/api/geocode/json?latlng=" + longitude + "," + latitude + "&sensor=true&key=YOUR_GOOGLE_MAPS_API_KEY");

        using (WebResponse response = (HttpWebResponse)request.GetResponse())
        {
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                DataSet ds = new DataSet();

                string line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    j = j + 1;

                    if (line.Length > 3)
                    {
                        line = line.Trim();
                        // After trimming, the first character, the key's opening quote, is dropped
                        // so StartsWith can match the bare key name.
                        line = line.Substring(1, line.Length - 1);

                        if (line.StartsWith("formatted_address"))
                        {

                            // Trace: the line formatted_address" : "A, B, C, D, E", loses its key
                            // and colons, then its quotes become spaces and it is trimmed, giving
                            // A, B, C, D, E ,. Note that colons inside the address are removed
                            // too.
                            address = line.Replace("formatted_address", "");
                            address = address.Replace(":", "");
                            address = address.Trim();
                            address = address.Replace('"', ' ');
                            address = address.Trim();
                         string[] parts = null;
                            parts = address.Split(new char[] { ',' });
                            // Part 0 is dropped and parts 1 and 2 are joined with no separator, so
                            // the example gives " B C ,  D ,  E ". An address with fewer than five
                            // parts throws IndexOutOfRangeException, which Binddata1's per-row
                            // catch absorbs.
                            address = parts[1].ToString() + parts[2].ToString() + " , " + parts[3].ToString() + " , " + parts[4].ToString();

                            break;
                        }

                    }
                }
            }

        }

        return address;

    }
    /// <summary>
    /// Reads the session user's per string, a comma-separated list of numbers, and redirects to
    /// welcome.aspx unless 332 appears in it. A number is checked only when a comma follows it:
    /// "12,332," passes while "12,332" does not. If no user row is found, there is no redirect.
    /// </summary>
    private void CheckRights()
    {

        DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (userRows.Rows.Count > 0)
        {

            string permissionNumber = "";
            int requiredPermission = 332;
            bool found = false;
            string per = userRows.Rows[0]["per"].ToString();
            for (int i = 0; i < per.Length; i++)
            {
                string chr = per[i].ToString();




                if (chr.ToString() == ",")
                {

                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Each character is trimmed, so spaces inside the list are dropped.
                    permissionNumber = permissionNumber + chr.ToString().Trim();

                }
            }

            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
           // Rebinds for the current date and ignores any error.
           Binddata(txtdate.Text);

        }
        catch (Exception Ex)
        {

        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            // Fills GpsAddress for the current date. The grid shows the new addresses only after
            // the next Binddata.
            Binddata1(txtdate.Text);

        }
        catch (Exception Ex)
        {
        }
    }
}
