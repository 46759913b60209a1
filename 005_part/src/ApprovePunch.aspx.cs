/*
 * Lists one day's manual punches from Tran_ManualPunch_loc that are still pending (Temp2 null,
 * AttendanceType 1), limited to the branch and department id lists held in session, and lets the
 * user approve or delete the checked rows. Approval copies a punch into Tran_MachineRawPunch,
 * recomputes that employee's attendance for the punch day through AttendanceCalculation, and then
 * sets Temp2 to 1 so the row leaves the pending list. Page_Load does the first bind from the
 * session's client date. Every later rebind goes through Binddata with the MM/dd/yyyy text in
 * txtdate, which Persian-language users fill through txtdate1.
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
using Microsoft.Reporting.WebForms;
using Microsoft.SqlServer.Server;
using System.Drawing.Imaging;
using System.Xml;
using System.Web.Script.Serialization;

public partial class ApprovePunch : System.Web.UI.Page
{
    /// <summary>
    /// Only the first request localizes captions, checks rights and binds. Postbacks keep the grid
    /// from view state until a handler calls Binddata.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off caching so that a pending punch approved in one request does not reappear from
        // a cached page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                approvepunch.Attributes.Add("class", "container-fluid");
            }
            else
            {
                approvepunch.Attributes.Add("class", "container");
            }

            if (Session["language"] != null)
            {

                string language = Session["language"].ToString().Trim();
                // The caption file is App_Data/<language>.xml. Every caption below reads row 0 of
                // its Approvepunch table, so that table and each named column must exist or the
                // lookup throws.
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + language + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();



                if (ds.Tables.Count != 0)
                {
                    lblApprovedEmployeeManualPunch.Text = ds.Tables["Approvepunch"].Rows[0]["lblApprovedEmployeeManualPunch"].ToString();
                    Btnadd.Text = ds.Tables["Approvepunch"].Rows[0]["cmdadd"].ToString();
                    BtnDel.Text = ds.Tables["Approvepunch"].Rows[0]["cmddel"].ToString();
                    Button1.Text = ds.Tables["Approvepunch"].Rows[0]["cmdclose"].ToString();
                    Grid1.Columns[0].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns0"].ToString();

                    Grid1.Columns[1].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns1"].ToString();
                    Grid1.Columns[2].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns2"].ToString();
                    Grid1.Columns[3].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns3"].ToString();
                    Grid1.Columns[4].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns4"].ToString();
                    Grid1.Columns[5].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns5"].ToString();
                    Grid1.Columns[6].HeaderText = ds.Tables["Approvepunch"].Rows[0]["Grid1.Columns6"].ToString();
                    lblSelectMonth.Text = ds.Tables["Approvepunch"].Rows[0]["lblSelectMonth"].ToString();
                }
            }

            // Persian users get Panel6, whose txtdate1 field is converted into txtdate by
            // txtdate1_TextChanged. The hidden txtdate still holds the date used for rebinding.
            if (Convert.ToString(Session["language"]) == "Persian")
            {
                txtdate.Visible = false;
                Panel6.Visible = true;
            }
            Title = "Transaction->Approved Manual Punch";
            // With no logged-in user id, the page sends the user to the login page before it
            // touches any other session value.
            if (Session["uid"] == null) { Response.Redirect("Default.aspx"); return; }
            else
            {

                // txtdate must hold MM/dd/yyyy text because Binddata compares it with SQL style
                // 101, which produces the same layout.
                txtdate.Text = DateTime.Parse(Session["ClientDate1"].ToString()).ToString("MM/dd/yyyy");

                CheckRights();

                DataTable dt;
                string branchper = Session["Branch_per"].ToString();


                // This first load compares style 112 (yyyyMMdd) with the client date formatted the
                // same way. Binddata uses style 101 against the text box instead. Both queries
                // must select t.id, because the grid's data key is read from it on approve and
                // delete.
                string query = "Select t.id, e.cardno,e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchper + ")  "
                    + " And  Temp2 is NUll and  AttendanceType=1 and  COnvert(Char(10),t.Punchdatetime,112) ='" + DateTime.Parse(Session["ClientDate1"].ToString()).ToString("yyyyMMdd") + "' "
                     + "  and  E.Deptid in(" + Session["Department_per"].ToString() + ")  Order By  Punchdatetime  Desc  ";



                dt = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), query);
                Grid1.DataSource = dt;
                Grid1.EmptyDataText = "No Data Found";
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.DataBind();




            }
        }
    }

    /// <summary>
    /// Looks up the user's row and scans its per column, a comma-separated list of form numbers,
    /// for 332.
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
            // Characters are collected until a comma is reached, and the collected number is then
            // compared. A final number with no comma after it is never compared, and two commas in
            // a row pass an empty string to Convert.ToInt32, which throws.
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
            // The redirect happens only when a user row exists and lacks 332. With no matching
            // row, the page stays open.
            if (isrighst == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }


    }
    /// <summary>
    /// Rebinds the grid for a date given as MM/dd/yyyy. Quotes are doubled before the date goes
    /// into the SQL literal.
    /// </summary>
    public void Binddata(string date1)
    {
        DataTable dt;
        string branchper = Session["Branch_per"].ToString();


        string query = "Select t.id, e.cardno,e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno=e.cardNo and e.BranchId in(" + branchper + ")  "
            + " And  Temp2 is NUll and  AttendanceType=1 and  COnvert(Char(10),t.Punchdatetime,101) ='" + date1.Trim().Replace("'", "''") + "' "
             + "  and  E.Deptid in(" + Session["Department_per"].ToString() + ")  Order By  Punchdatetime  Desc  ";



        dt = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), query);
        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataBind();

    }

    /// <summary>
    /// Approves each checked row on its own, so one row that fails does not stop the others.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gr in Grid1.Rows)
        {
            if (((CheckBox)gr.FindControl("cbRows")).Checked)
            {
                // The data key is the Tran_ManualPunch_loc id selected as t.id. The punch is
                // reloaded by that id, and a row deleted meanwhile is skipped.
                int autoid = Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value);

                DataTable dtpunch = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), " Select *  from Tran_ManualPunch_loc Where id=" + autoid + "");

                if (dtpunch.Rows.Count > 0)
                {
                    try
                    {
                        // The raw punch is written with p_Day 'N', IsManual 'Y' and MachineNo '1'.
                        // Its datetime goes in as the string form of the DataRow value.
                        Database.ExecuteText(Context.Session["con"].ToString(), "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues('" + dtpunch.Rows[0]["Cardno"].ToString().Replace("'", "''") + "','"
                        + dtpunch.Rows[0]["PunchDatetime"].ToString() + "','N','Y','1')");

                        DataTable dtrows = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select  * from  Dbo.Mst_Employee where  cardno='" + dtpunch.Rows[0]["Cardno"].ToString().Replace("'", "''") + "'");
                        if (dtrows.Rows.Count > 0)
                        {

                            try
                            {
                                // From and to are the same date, so both attendance calls cover
                                // just the punch day.
                                DateTime dtfrom = DateTime.Parse(dtpunch.Rows[0]["PunchDatetime"].ToString());

                                // The duty register is generated first, and the attendance
                                // calculation then runs on it with the shift, SMS API and
                                // office-time tables loaded just before. Errors in this block are
                                // ignored, so the punch is still marked approved.
                                AttendanceCalculation.GenerateDutyRegisterforMonth(int.Parse(dtrows.Rows[0]["Empid"].ToString()),
                                      dtfrom, dtfrom, Context.Session["con"].ToString());
                                DataTable dtsms_Api = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select * from  Sms_Api");
                                DataTable dtShifts = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select * from mst_shift order by shiftcode");
                                DataTable dtEmpOffice = Database.ExecuteTextDataTable(Context.Session["con"].ToString(), "Select * from Mst_EmpOfficeTime");
                                AttendanceCalculation.CalculateAttendanceFast(int.Parse(dtrows.Rows[0]["Empid"].ToString()),
                                    dtfrom, dtfrom, Context.Session["con"].ToString(), dtShifts, dtsms_Api, 0, dtEmpOffice);
                            }
                            catch (Exception dr)
                            {
                            }

                        }

                        // Temp2 = 1 removes the punch from the pending query. If the raw-punch
                        // insert throws, the outer catch skips this update and the row stays
                        // pending.
                        Database.ExecuteText(Context.Session["con"].ToString(), " Update Tran_ManualPunch_loc Set temp2=1  Where id=" + autoid + "");
                    }
                    catch (Exception dreer)
                    {


                    }
                }

            }
        }

        // Rebinds from txtdate so the approved rows disappear from the list.
        Binddata(txtdate.Text);
    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Deletes each checked pending punch by its data-key id without copying it anywhere, then
    /// rebinds.
    /// </summary>
    protected void BtnDel_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gr in Grid1.Rows)
        {
            if (((CheckBox)gr.FindControl("cbRows")).Checked)
            {
                int autoid = Convert.ToInt32(Grid1.DataKeys[gr.RowIndex].Value);



                Database.ExecuteText(Context.Session["con"].ToString(), " Delete from Tran_ManualPunch_loc Where id=" + autoid + "");


            }
        }
        Binddata(txtdate.Text);
    }

    /// <summary>
    /// Adds a second header row of filter inputs under the grid header. Any exception leaves the
    /// grid without this row.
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
                CheckBox check1 = new CheckBox();
                // Column 0 gets the select-all checkbox with ID chkallop plus an empty label.
                if (i == 0)
                {
                    check1.ID = "chkallop";

                    cell.Controls.Add(check1);
                    gr.Controls.Add(cell);

                }
                if (i == 0)
                {
                    lblsearch.Attributes["placeholder"] = "";

                    lblsearch.Width = 30;
                    lblsearch.CssClass = "search_textbox";
                    cell.Controls.Add(lblsearch);
                    gr.Controls.Add(cell);
                }

                else if (i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6)
                {
                    // Columns 1 to 6 each get a 140-pixel text box with class search_textbox.
                    txtsearch.Attributes["placeholder"] = "";
                    txtsearch.Width = 140;
                    txtsearch.Height = 24;
                    txtsearch.CssClass = "search_textbox";
                    cell.Controls.Add(txtsearch);
                    gr.Controls.Add(cell);
                }
            }

            // Index 1 in the header's parent table places the new row right after the real header
            // row.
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
    /// For Persian input, characters 0–3, 5–6 and 8–9 of txtdate1 are taken as year, month and day,
    /// and getEnglishDate turns them into MM/dd/yyyy. If the text is too short or conversion fails,
    /// txtdate keeps its old value and the old date is rebound.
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
}
