/*
 * Lets a user holding permission 26 view and set each employee's yearly opening leave balances in
 * Mst_LeaveOpening. Page_Load fills the year box and the leave-code drop-down, and fills an
 * employee list limited by the branch and department lists kept in session. BindData then draws a
 * grid with one header-only column per non-monthly leave type, fills each cell with that
 * employee's summed opening for the year, and maps up to ten leave types onto fixed label/text-box
 * slots. The add, clear and delete handlers read those slots' Text, ToolTip and Visible values, so
 * BindData must have run on an earlier request before they can act on any leave type. Every query
 * is built as text and sent through Database with the connection string held in Session["con"].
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
using System.Xml.Linq;

public partial class LeaveEntry : System.Web.UI.Page
{
    /// <summary>
    /// Reads the current user's comma-separated permission list from Mst_user and sends the user to
    /// welcome.aspx unless 26 appears in it. The list is scanned one character at a time:
    /// characters pile up in permissionNumber, and each comma closes one number for comparison. A
    /// number therefore counts only when a comma follows it. For "3,26,40" the numbers 3 and 26 are
    /// compared and access is granted. For "3,26" only 3 is compared. When no Mst_user row matches
    /// the session user id, nothing is checked and no redirect happens.
    /// </summary>
    private void CheckRights()
    {

        // Session["uid"] is trimmed and pasted into the WHERE clause as a bare number. Only
        // Rows[0] is read below, so any further matching rows are ignored.
        DataTable dtpermiss = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dtpermiss.Rows.Count > 0)
        {
            // Holds the characters of the number currently being read. It is reset after every
            // comma, so each comparison sees only the characters since the previous comma.
            string permissionNumber = "";
            // This is the single permission value that opens the page. Each number parsed from the
            // list is compared against it, and a match anywhere sets hasRight.
            int requiredPermission = 26;
            // Starts false and only ever flips to true. Later numbers cannot revoke a match that
            // was found earlier.
            bool hasRight = false;
            string permissions = dtpermiss.Rows[0]["per"].ToString();
            // Walks every character once, from index 0 to Length - 1. An empty per value skips the
            // loop, leaves hasRight false and leads to the redirect.
            for (int a = 0; a <= permissions.Length - 1; a++)
            {
                object chr = permissions[a];
                if (chr.ToString() == ",")
                {
                    // Convert.ToInt32 on an empty accumulator throws FormatException, which
                    // nothing in this method catches. Two commas in a row or a leading comma
                    // produce an empty accumulator.
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        hasRight = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trim turns a space character into an empty string, so spaces are dropped.
                    // For example "3, 26," still yields 26 for the second comparison.
                    permissionNumber = permissionNumber + chr.ToString().Trim();
                }
            }
            // Decided only after the whole string has been scanned. A matching number anywhere
            // earlier in the list is enough to avoid the redirect.
            if ((hasRight == false))
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    /// <summary>
    /// Runs on every request, but all of its work sits inside the !IsPostBack branch. On postbacks
    /// the grid, the list box, the drop-down and the slot controls keep their state through view
    /// state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Tells browsers and proxies not to cache the response. Returning to the page with Back
        // then asks the server again instead of showing old balances.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!Page.IsPostBack)
        {
            // Defaults the year box to the current four-digit year. BindData reads this box for
            // the opening lookup, and the add and clear handlers read it for the year they change
            // and the year before it.
            txtyear.Text = DateTime.Now.ToString("yyyy");
            // Without a connection string in session every Database call below would fail. The
            // user is therefore sent to default.aspx before any query runs.
            if (HttpContext.Current.Session["con"] == null)
            {
                Response.Redirect("default.aspx");
                return;
            }


            // Both columns are LTypeCode, the first aliased as LeaveTypeId. As a result the
            // drop-down's value and text are both the leave code, and Button1_Click1 receives a
            // code from SelectedValue, not a numeric id.
            DataTable dtLeave = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " SELECT LTypeCode as [LeaveTypeId],[LTypeCode] FROM [Mst_LeaveType]  Order by [LTypeCode]  ");
            cboleavename.DataSource = dtLeave;
            // The fields are chosen by column position: column 0 becomes the value and column 1
            // the text.
            cboleavename.DataValueField = dtLeave.Columns[0].ToString();
            cboleavename.DataTextField = dtLeave.Columns[1].ToString();
            cboleavename.DataBind();



            // Database.menutype "H" gives the wrapper element the full-width container-fluid
            // class. Any other value gets the fixed-width container class.
            if (Database.menutype == "H")
            {
                // container-fluid
                paysetuplist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                paysetuplist12.Attributes.Add("class", "container");
            }
            try
            {
                string connstr = HttpContext.Current.Session["con"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }
            // Runs after the connection check because CheckRights sends its query through
            // Session["con"]. A failed check redirects before the grid and the employee list are
            // built.
            CheckRights();
            // A missing user id sends the user to Default.aspx before the grid is bound.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Lists every employee that the branch and department limits allow. lstBoxTest is
            // bound only further down, so no selection could narrow the grid at this point.
            BindData(1);


            try
            {
                string branchIds = "";
                // Session["Branch_per"] holds the text pasted into an SQL IN list. An empty string
                // is replaced by "0" so the clause reads in(0) and is not left empty.
                if (Session["Branch_per"] != null)
                {
                    branchIds = Session["Branch_per"].ToString();
                    object branchIdsLength = branchIds.Length;
                    if ((branchIds.Length == 0))
                    {
                        branchIds = "0";
                    }
                }
                else
                {
                    // A missing key is stored as "0" for later requests. branchIds itself stays
                    // empty for the query built in this pass.
                    Session["Branch_per"] = "0";
                }


                // Department limits follow the same rules as branches. An empty session value
                // becomes "0", and a missing key is stored as "0" for later requests while the
                // local string stays empty.
                string departmentIds = "";
                if (Session["Department_per"] != null)
                {
                    departmentIds = Session["Department_per"].ToString();
                    object departmentIdsLength = departmentIds.Length;
                    if ((departmentIds.Length == 0))
                    {
                        departmentIds = "0";
                    }
                }
                else
                {
                    Session["Department_per"] = "0";
                }

                // Each list item's text is built in SQL as name/code/department joined with
                // slashes, and its value is empid. Employees must match both IN lists and are
                // sorted by name. Any failure in this block, the query included, is swallowed by
                // the empty catch and leaves the list box unbound.
                DataTable employees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select empname+'/'+EmpCode+'/'+ Dept_Names as EMpname,empid    from  mst_employee a where    a.branchId in(" + branchIds + ") and   a.DeptId in(" + departmentIds + ")  order by  empname    ");
                lstBoxTest.DataSource = employees;
                // DataTable column lookup by name ignores case, so "EmpName" finds the column
                // aliased "EMpname" in the query.
                lstBoxTest.DataTextField = employees.Columns["EmpName"].ToString() ;
                lstBoxTest.DataValueField = employees.Columns["empid"].ToString();


                lstBoxTest.DataBind();
            }
            catch (Exception ex)
            {

            }
        }

    }
    /// <summary>
    /// Rebuilds the employee grid and, when it has rows, the leave columns, the ten slots and every
    /// opening cell. With leave == 0 the grid is narrowed to the employees selected in lstBoxTest,
    /// when any are selected. Any other value, such as the 1 passed by Page_Load and the three
    /// data-changing handlers, lists every employee the session limits allow. Every exception
    /// inside is swallowed, so a failed query or a non-numeric year stops the fill at that point
    /// without any message.
    /// </summary>
    public void BindData(int leave)
    {
        // Selected values that parse as int are joined with commas, and the trailing comma is cut
        // below. Selecting 12 and 15 gives "12,15," and then "12,15".
        string selectedEmpIds = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            // Values that do not parse as integers are skipped, so only digits and a sign reach
            // the IN list.
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                selectedEmpIds = selectedEmpIds + selectedId.ToString() + ",";
            }
        }
        // Length > 1 also covers a single id: "5," becomes "5". With nothing selected the string
        // stays empty and the next step drops the filter.
        if (selectedEmpIds.Length > 1)
        {
            selectedEmpIds = selectedEmpIds.Remove(selectedEmpIds.Length - 1);
        }

        DataTable dt;

        try
        {
            // Same branch rules as Page_Load: empty becomes "0", and missing is stored as "0" in
            // session while the local string stays empty.
            string branchIds = "";
            if (Session["Branch_per"] != null)
            {
                branchIds = Session["Branch_per"].ToString();
                object branchIdsLength = branchIds.Length;
                if ((branchIds.Length == 0))
                {
                    branchIds = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }


            // Department limits follow the branch rules. An empty value becomes "0", and a missing
            // key is stored as "0" in session while the local list stays empty.
            string departmentIds = "";
            if (Session["Department_per"] != null)
            {
                departmentIds = Session["Department_per"].ToString();
                object departmentIdsLength = departmentIds.Length;
                if ((departmentIds.Length == 0))
                {
                    departmentIds = "0";
                }
            }
            else
            {
                Session["Department_per"] = "0";
            }

            // The empid filter is added only when leave is 0 and something is selected. leave 0
            // with no selection runs the same query as the else branch.
            if (leave == 0)
            {
                if (selectedEmpIds.Length > 0)
                {
                    // Selected ids narrow the result but cannot widen it: an id outside the
                    // allowed branches or departments is still excluded by the two IN lists.
                    dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + branchIds + ") and   DeptId in(" + departmentIds + ")   and empid in(" + selectedEmpIds + ")  order by  EmpName ");
                }
                else
                {
                    dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + branchIds + ") and   DeptId in(" + departmentIds + ")   order by  EmpName ");
                }
            }
            else
            {
                dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + branchIds + ") and   DeptId in(" + departmentIds + ")   order by  EmpName ");
            }







            // The grid is bound once here so its row count exists before the leave-type work.
            // ShowHeaderWhenEmpty and EmptyDataText keep the headers and show a message when no
            // employee matches.
            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No more data found..";
            Grid1.DataBind();
            // Leave columns, slots and balances are built only when at least one employee is
            // listed. With an empty result every slot keeps whatever text, tooltip and visibility
            // it already had.
            if (dt.Rows.Count > 0)
            {
                // Lists the leave types whose AccrualType is not Monthly, ordered by LeaveTypeId.
                // The CASE expressions turn the flag columns into the strings "Yes" and "No". The
                // IsAccrual string is copied into each slot box's ToolTip, and the add handler
                // compares it with "Yes".
                DataTable leaveTypes = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "\tSELECT [LeaveTypeId],[LTypeCode],[LTypeName],[WeekOff]=CASE [WeekOff] WHEN 1 THEN 'Yes' ELSE 'No' END ,[Holiday] = CASE[Holiday] WHEN 1 THEN 'Yes' ELSE 'No' END,[IsAccrual] = CASE[IsAccrual] WHEN 1 THEN 'Yes' ELSE 'No' END FROM [Mst_LeaveType]  where AccrualType <> 'Monthly' Order by[LeaveTypeId]");
                // Once Grid1 has nine or more columns this whole block is skipped. That keeps
                // repeated calls from appending the same leave columns again, but the slot labels,
                // tooltips and visibility are then not refreshed by this call.
                if (leaveTypes.Rows.Count > 0 && Grid1.Columns.Count < 9)
                {
                    // Row i fills slot i + 1. A header-only BoundField is appended to the grid,
                    // the slot's label gets the leave code as Text and the LeaveTypeId as ToolTip,
                    // and its text box gets the Yes/No IsAccrual flag as ToolTip. Only rows 0 to 9
                    // have a branch, so an eleventh leave type gets neither a column nor controls.
                    for (int i = 0; i <= leaveTypes.Rows.Count - 1; i++)
                    {
                        if (i == 0)
                        {
                            // Slot 1 pairs Label1 with txt1. The BoundField has no DataField, so
                            // its cells stay blank until the balance loop writes them.
                            Label1.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label1.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            Label1.Visible = true;
                            txt1.Visible = true;
                            txt1.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 1)
                        {
                            // Slot 2 pairs Label3 with txt2. From here until slot 7 the label
                            // numbers and text-box numbers do not line up, and the add and clear
                            // handlers follow this same pairing.
                            Label3.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label3.Visible = true;
                            Label3.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt2.Visible = true;
                            txt2.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 2)
                        {
                            // Slot 3 pairs Label4 with txt3. Label4.ToolTip later supplies the
                            // LeaveTypeId for rows inserted for this leave type.
                            Label4.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label4.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            Label4.Visible = true;
                            txt3.Visible = true;
                            txt3.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 3)
                        {
                            // Slot 4 pairs Label5 with txt4. txt4.ToolTip holds the "Yes" or "No"
                            // accrual flag that decides carry-over for this type.
                            Label5.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label5.Visible = true;
                            Label5.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt4.Visible = true;
                            txt4.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 4)
                        {
                            // Slot 5 pairs Label6 with txt5. The column header and the label show
                            // the same leave code.
                            Label6.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label6.Visible = true;
                            Label6.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt5.Visible = true;
                            txt5.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 5)
                        {
                            // Slot 6 pairs Label8 with txt6. No Label7 takes part in the slots.
                            Label8.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            Label8.Visible = true;
                            Label8.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt6.Visible = true;
                            txt6.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 6)
                        {
                            // Slot 7 pairs lbltxt7 with txt7. From this slot on, the label and
                            // text-box numbers match again.
                            lbltxt7.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            lbltxt7.Visible = true;
                            lbltxt7.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt7.Visible = true;
                            txt7.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 7)
                        {
                            // Slot 8 pairs lbltxt8 with txt8. Its column is the eighth leave
                            // column appended to the grid.
                            lbltxt8.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            lbltxt8.Visible = true;
                            lbltxt8.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt8.Visible = true;
                            txt8.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 8)
                        {
                            // Slot 9 pairs lbltxt9 with txt9. It is filled only when at least nine
                            // non-monthly leave types exist.
                            lbltxt9.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            lbltxt9.Visible = true;
                            lbltxt9.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt9.Visible = true;
                            txt9.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 9)
                        {
                            // Slot 10 pairs lbltxt10 with txt10. It is the last slot; later
                            // leave-type rows are ignored.
                            lbltxt10.Text = leaveTypes.Rows[i]["LtypeCode"].ToString(); BoundField leaveColumn = new BoundField();
                            leaveColumn.HeaderText = leaveTypes.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(leaveColumn);
                            lbltxt10.Visible = true;
                            lbltxt10.ToolTip = leaveTypes.Rows[i]["LeaveTypeId"].ToString();
                            txt10.Visible = true;
                            txt10.ToolTip = leaveTypes.Rows[i]["isAccrual"].ToString();
                        }
                    }
                }


                // Binds again so the rows are regenerated with the newly added leave columns. The
                // cells written below belong to this second set of rows.
                Grid1.DataBind();
                if (Grid1.Rows.Count > 0)
                {
                    // Counts rows in the same order as the foreach loop, so it equals row.RowIndex
                    // for each row.
                    int rowIndex = 0;
                    foreach (GridViewRow row in Grid1.Rows)
                    {
                        int EmpId;
                        // The employee id comes from Grid1.DataKeys for this row and is converted
                        // with Convert.ToInt32 before it goes into every balance query for the
                        // row.
                        EmpId = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                        string year = "";

                        // An empty year box falls back to the current year. A non-numeric one
                        // throws in Convert.ToInt32, and the outer catch ends the fill for this
                        // row and all later rows.
                        if (txtyear.Text == "")
                        {
                            year = System.DateTime.Now.Year.ToString();
                        }
                        else
                        {
                            year = System.Convert.ToInt32(txtyear.Text).ToString();
                        }

                        // Leave type index n is written to grid cell n + 5, so type 0 lands in
                        // cell 5 and type 3 in cell 8. Only indexes 0 to 9 have a branch; any
                        // higher index writes nothing.
                        for (int leaveIndex = 0; leaveIndex <= leaveTypes.Rows.Count - 1; leaveIndex++)
                        {
                            if (leaveIndex == System.Convert.ToInt32(0))
                            {
                                // Sums Opening over this employee's Mst_LeaveOpening rows for the
                                // year and the first leave code, grouped by code. Two rows of 5
                                // and 3 give a cell of 8. The Consume and Balance columns the
                                // query also returns are not read. With no row for that employee,
                                // year and code the result is empty and the cell shows "0".
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(1))
                            {
                                // Same opening lookup for the second leave type, written to cell
                                // 6. Each leave type costs one query per employee row.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");


                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(2))
                            {
                                // Third leave type, written to cell 7. It uses the same year and
                                // employee id as the other lookups in this row.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(3))
                            {


                                // Fourth leave type, written to cell 8. The cell shows the summed
                                // Opening, or "0" when there is no row.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(4))
                            {
                                // Fifth leave type, written to cell 9.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(5))
                            {
                                // Sixth leave type, written to cell 10.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(6))
                            {
                                // Seventh leave type, written to cell 11.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(7))
                            {
                                // Eighth leave type, written to cell 12.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(8))
                            {
                                // Ninth leave type, written to cell 13.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }
                            else if (leaveIndex == System.Convert.ToInt32(9))
                            {
                                // Tenth leave type, written to cell 14. This is the last index
                                // with a branch in the loop.
                                DataTable leaveBalance = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + " and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + year + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + year + "  and m.LTypeCode='" + leaveTypes.Rows[leaveIndex]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (leaveBalance.Rows.Count > 0) { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = leaveBalance.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[rowIndex].Cells[leaveIndex + 5].Text = "0"; }
                            }

                        }


                        // Advanced after every row so the next row's writes go to the next grid
                        // row.
                        rowIndex = rowIndex + 1;
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }

    }
    /// <summary>
    /// Adds the amounts typed in the visible slot boxes to the chosen year's opening balances of
    /// every selected employee. The steps run in this order: selection check, character screening,
    /// schema preparation, one pass per visible slot over all selected employees, then a reset of
    /// the boxes and a grid refresh. Statements run one by one with no transaction, so an exception
    /// part-way leaves the earlier employees and slots already changed.
    /// </summary>
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        // Collects selected numeric ids the same way BindData does, producing a string such as
        // "12,15".
        string selectedEmpIds = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                selectedEmpIds = selectedEmpIds + selectedId.ToString() + ",";
            }
        }
        if (selectedEmpIds.Length > 1)
        {
            selectedEmpIds = selectedEmpIds.Remove(selectedEmpIds.Length - 1);
        }
        // With nothing selected, an alert is registered and nothing in the database is touched.
        // Every alert on this page uses the key "vv", and Page keeps only the first script
        // registered under a key, so one request shows at most one of them.
        if (selectedEmpIds.Length < 1)
        {
            String noSelectionKey = "vv";
            System.Text.StringBuilder noSelectionScript = new System.Text.StringBuilder();
            noSelectionScript.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(noSelectionKey, noSelectionScript.ToString());

            return;
        }
        // The year box and then txt1 to txt10 are checked in order. The first box containing '=',
        // '<', '>' or '/' is blanked, and the handler returns with no save and no message.
        char[] forbiddenChars = new [] { '=', '<', '>', '/' };
        if ((txtyear.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txtyear.Text = "";
            return;
        }
        if ((txt1.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt1.Text = "";
            return;
        }
        if ((txt2.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt2.Text = "";
            return;
        }

        if ((txt3.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt3.Text = "";
            return;
        }

        if ((txt4.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt4.Text = "";
            return;
        }

        if ((txt5.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt5.Text = "";
            return;
        }
        if ((txt6.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt6.Text = "";
            return;
        }

        if ((txt7.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt7.Text = "";
            return;
        }

        if ((txt8.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt8.Text = "";
            return;
        }

        if ((txt9.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt9.Text = "";
            return;
        }

        if ((txt10.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt10.Text = "";
            return;
        }

        try
        {
            // Adds the Temp1 column that marks previous-year rows already carried forward. When
            // the column already exists the ALTER fails and the empty catch moves on, so this runs
            // on every click.
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_LeaveOpening Add    Temp1 Nvarchar(10) ");
        }
        catch (Exception ex)
        {

        }
        try
        {
            // Drops PK_Mst_LeaveOpening. After the first successful drop this statement fails on
            // every later click, and the failure is ignored.
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening  ");
        }
        catch (Exception ex)
        {

        }
        // Parsed with no guard, so an empty or non-numeric year throws outside any try block. The
        // year-box character check above does not reject letters.
        int YearNo = System.Convert.ToInt32(txtyear.Text);
        // Re-reads the selected ids from Mst_employee, so only ids that exist there are processed.
        // The branch and department limits are not applied to this query.
        DataTable employees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select empid from Mst_employee where empid in(" + selectedEmpIds + ") ");
        // Slot 1 (txt1 with Label1) is processed only when BindData made it visible, which needs
        // at least one non-monthly leave type and a non-empty grid on an earlier request.
        if (txt1.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                // A typed year Y gives Y - 1. That earlier year's unused balance is the only one
                // considered for carry-over.
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;

                // For this employee and Label1's code, returns each previous-year opening row with
                // its Temp1 mark. Balance is that row's Opening minus the sum of LeaveValue booked
                // in TRan_Attendance for the same code in the previous year. When there is no row,
                // nothing is carried.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,  m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label1.Text + "' ");
                // Reset to 0 for each employee, so one employee's carry never leaks into the next
                // one's amount.
                decimal carriedBalance = 0;
                // More than one previous-year row for the same code can exist now that the primary
                // key is dropped. Each qualifying row adds its own Balance.
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // A row is carried only when three things hold: its Balance is above zero,
                        // the slot's type is an accrual type (txt1.ToolTip "Yes"), and the row is
                        // not already marked Temp1 = '1'. For example, opening 12 with 4 of
                        // LeaveValue gives Balance 8, which is added to carriedBalance. A
                        // conversion error on one row is swallowed and that row is skipped.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks every previous-year row of this employee and code with Temp1 =
                            // '1'. A later click therefore finds them marked and carries nothing
                            // again.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Looks for an existing current-year row for this employee and code. Its presence
                // decides between adding to that row and inserting a new one.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ").Rows.Count > 0)
                {
                    // Adds the typed amount plus the carry to the existing Opening, so clicks
                    // accumulate. Typing 10 with a carry of 8 adds 18; clicking again with 10 adds
                    // 10 more, because the carry is now marked. Convert.ToDecimal throws on an
                    // empty or non-numeric box.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt1.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label1.Text + "'");
                }
                else
                {
                    // A new row takes its LeaveTypeId from Label1.ToolTip and its code from
                    // Label1.Text, both set by BindData. Its Opening starts at the typed amount
                    // plus the carry.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label1.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt1.Text) + carriedBalance) + ",'" + Label1.Text + "') ");

                }
            }
        }

        // Slot 2 repeats the slot-1 steps with txt2 for the amount and the accrual flag, and
        // Label3 for the leave code and LeaveTypeId.
        if (txt2.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year rows for Label3's code, each with Balance equal to Opening minus
                // that year's LeaveValue total in TRan_Attendance.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label3.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Carries a positive, unmarked balance only when txt2.ToolTip reads "Yes".
                        // A failure on one row is swallowed and that row is skipped.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt2.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks this employee's previous-year rows for Label3's code so later
                            // clicks skip them.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Looks for an existing current-year row for this employee and Label3's code, to
                // choose between update and insert.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt2's amount plus the carry to the existing Opening. Repeated clicks
                    // keep adding.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt2.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label3.Text + "'");
                }
                else
                {
                    // Inserts with Label3.ToolTip as LeaveTypeId and txt2's amount plus the carry
                    // as Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt2.Text) + carriedBalance) + ",'" + Label3.Text + "') ");

                }
            }

        }
        // Slot 3 runs the same add pass with txt3 and Label4.
        if (txt3.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label4's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label4.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt3.ToolTip as the accrual flag for this slot; only "Yes" allows
                        // carry.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt3.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Sets Temp1 = '1' on the carried previous-year rows for Label4's
                            // code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of Label4's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt3 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt3.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label4.Text + "'");
                }
                else
                {
                    // Inserts a new row with Label4.ToolTip as LeaveTypeId.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt3.Text) + carriedBalance) + ",'" + Label4.Text + "') ");

                }
            }
        }
        // Slot 4 runs the same add pass with txt4 and Label5.
        if (txt4.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label5's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label5.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt4.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt4.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for Label5's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of Label5's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt4 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt4.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label5.Text + "'");
                }
                else
                {
                    // Inserts with Label5.ToolTip and Label5.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt4.Text) + carriedBalance) + ",'" + Label5.Text + "') ");
                }
            }
        }
        // Slot 5 runs the same add pass with txt5 and Label6.
        if (txt5.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {

                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label6's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label6.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt5.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt5.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for Label6's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of Label6's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt5 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt5.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label6.Text + "'");
                }
                else
                {
                    // Inserts with Label6.ToolTip and Label6.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt5.Text) + carriedBalance) + ",'" + Label6.Text + "') ");
                }
            }
        }
        // Slot 6 runs the same add pass with txt6 and Label8.
        if (txt6.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label8's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label8.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt6.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt6.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for Label8's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of Label8's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt6 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt6.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label8.Text + "'");
                }
                else
                {
                    // Inserts with Label8.ToolTip and Label8.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt6.Text) + carriedBalance) + ",'" + Label8.Text + "') ");
                }
            }
        }
        // Slot 7 runs the same add pass with txt7 and lbltxt7.
        if (txt7.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt7's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt7.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt7.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt7.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for lbltxt7's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of lbltxt7's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt7 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt7.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt7.Text + "'");
                }
                else
                {
                    // Inserts with lbltxt7.ToolTip and lbltxt7.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt7.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt7.Text) + carriedBalance) + ",'" + lbltxt7.Text + "') ");
                }
            }
        }
        // Slot 8 runs the same add pass with txt8 and lbltxt8.
        if (txt8.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt8's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt8.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt8.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt8.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for lbltxt8's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of lbltxt8's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt8 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt8.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt8.Text + "'");
                }
                else
                {
                    // Inserts with lbltxt8.ToolTip and lbltxt8.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt8.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt8.Text) + carriedBalance) + ",'" + lbltxt8.Text + "') ");
                }
            }
        }
        // Slot 9 runs the same add pass with txt9 and lbltxt9.
        if (txt9.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt9's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt9.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt9.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt9.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for lbltxt9's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of lbltxt9's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt9 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt9.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt9.Text + "'");
                }
                else
                {
                    // Inserts with lbltxt9.ToolTip and lbltxt9.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt9.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt9.Text) + carriedBalance) + ",'" + lbltxt9.Text + "') ");
                }
            }
        }
        // Slot 10, the last, runs the same add pass with txt10 and lbltxt10.
        if (txt10.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt10's code and this employee.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt10.Text + "'");
                decimal carriedBalance = 0;
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Uses txt10.ToolTip as this slot's accrual flag.
                        if (System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt10.ToolTip.Trim() == "Yes" && previousBalances.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carriedBalance = carriedBalance + System.Convert.ToDecimal(previousBalances.Rows[ii]["Balance"].ToString().Trim());
                            // Marks the carried rows for lbltxt10's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Existence check for the current-year row of lbltxt10's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "' ").Rows.Count > 0)
                {
                    // Adds txt10 plus the carry to the existing Opening.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt10.Text) + carriedBalance) + " where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt10.Text + "'");
                }
                else
                {
                    // Inserts with lbltxt10.ToolTip and lbltxt10.Text.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt10.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt10.Text) + carriedBalance) + ",'" + lbltxt10.Text + "') ");
                }
            }
        }
        // The boxes go back to "0" so the next click starts from a numeric value. An accidental
        // repeat click then adds 0 to rows whose carry is already marked.
        txt1.Text = "0";
        txt2.Text = "0";
        txt3.Text = "0";
        txt4.Text = "0";
        txt5.Text = "0";
        txt6.Text = "0";
        txt7.Text = "0";
        txt8.Text = "0";
        txt9.Text = "0";
        txt10.Text = "0";
        // Refreshes the grid for every allowed employee, dropping any selection filter applied
        // earlier by Button2_Click.
        BindData(1);
        // Shown whenever the slot loops finish, including when no slot was visible and nothing
        // changed.
        string script = "<script> alert('Message: Leave Balance Successfully update')</script>";
        Page.RegisterStartupScript("vv", script.ToString());

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Leaves the page for Welcome.aspx.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Limits the grid to the selected employees. Any selected item is enough here, with no parsing
    /// of values, and BindData(0) then builds the empid filter from the items that do parse.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {


        int cont = 0;
        foreach (ListItem li in lstBoxTest.Items)
        {
            if (li.Selected)
            {
                cont = 1;
            }
        }

        // With nothing selected, the same "vv" alert is shown and the grid is left as it was.
        if (cont == 0)
        {
            String noSelectionKey = "vv";
            System.Text.StringBuilder noSelectionScript = new System.Text.StringBuilder();
            noSelectionScript.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(noSelectionKey, noSelectionScript.ToString());

            return;
        }

        // Passing 0 is what turns on the selection filter inside BindData.
        BindData(0);

    }
    
    protected void BtnAdd_Click1(object sender, EventArgs e)
    {

    }

    protected void BtnAdd1_Click(object sender, EventArgs e)
    {


    }

    /// <summary>
    /// Zeroes the chosen year's opening for every selected employee in each visible slot. It uses
    /// the same selection check, character screening and schema preparation as BtnAdd_Click, then
    /// clears the text boxes and rebinds the grid for all allowed employees.
    /// </summary>
    protected void Btn_Remove_Click(object sender, EventArgs e)
    {
        // Builds the comma-joined list of selected numeric ids, as in the add handler.
        string selectedEmpIds = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                selectedEmpIds = selectedEmpIds + selectedId.ToString() + ",";
            }
        }
        if (selectedEmpIds.Length > 1)
        {
            selectedEmpIds = selectedEmpIds.Remove(selectedEmpIds.Length - 1);
        }
        // With no selection an alert is registered and nothing is changed.
        if (selectedEmpIds.Length < 1)
        {
            String noSelectionKey = "vv";
            System.Text.StringBuilder noSelectionScript = new System.Text.StringBuilder();
            noSelectionScript.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(noSelectionKey, noSelectionScript.ToString());
           
            return;
        }
        // Same screening as the add handler: the first box holding '=', '<', '>' or '/' is blanked
        // and the handler returns without a message.
        char[] forbiddenChars = new [] { '=', '<', '>', '/' };
        if ((txtyear.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txtyear.Text = "";
            return;
        }
        if ((txt1.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt1.Text = "";
            return;
        }
        if ((txt2.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt2.Text = "";
            return;
        }

        if ((txt3.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt3.Text = "";
            return;
        }

        if ((txt4.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt4.Text = "";
            return;
        }

        if ((txt5.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt5.Text = "";
            return;
        }
        if ((txt6.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt6.Text = "";
            return;
        }

        if ((txt7.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt7.Text = "";
            return;
        }

        if ((txt8.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt8.Text = "";
            return;
        }

        if ((txt9.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt9.Text = "";
            return;
        }

        if ((txt10.Text.IndexOfAny(forbiddenChars) >= 0))
        {
            txt10.Text = "";
            return;
        }

        try
        {

            // Makes sure Temp1 exists; the error raised when it already exists is ignored.
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_LeaveOpening Add    Temp1 Nvarchar(10) ");
        }
        catch (Exception ex)
        {

        }
        try
        {
            // Same constraint drop as the add handler, with any failure ignored.
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening  ");
        }
        catch (Exception ex)
        {

        }
        // The year is parsed unguarded, so an empty or non-numeric year throws here.
        int YearNo = System.Convert.ToInt32(txtyear.Text);
        // Only ids found in Mst_employee are processed; branch and department limits are not
        // applied.
        DataTable employees = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select empid from Mst_employee where empid in(" + selectedEmpIds + ") ");
        // Slot 1 only zeroes an existing current-year row. Unlike slots 2 to 10, it inserts
        // nothing when no row exists.
        if (txt1.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                // Works from the year before the typed one for the Temp1 step below.
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;

                // Same previous-year balance query as the add handler, for Label1's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,  m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label1.Text + "' ");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        // Tests the balance, txt1's accrual flag and the Temp1 mark; any exception
                        // is swallowed.
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // When the test holds, the previous-year balance is added to the
                            // number already in txt1.
                            txt1.Text = (System.Convert.ToDecimal(txt1.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // When the test holds, this employee's previous-year rows for Label1's
                            // code get Temp1 set to NULL.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                // Checks for a current-year row of Label1's code.
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ").Rows.Count > 0)
                {
                    // The current-year Opening becomes 0, whatever it held before, including any
                    // carry added by the add handler.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label1.Text + "'");
                }
            }
        }

        // Slot 2 zeroes an existing current-year row, or inserts one whose Opening is txt2's
        // current value.
        if (txt2.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label3's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label3.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt2.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // When the test holds, the previous-year balance is added to txt2's
                            // text.
                            txt2.Text = (System.Convert.ToDecimal(txt2.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on this employee's previous-year rows for
                            // Label3's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ").Rows.Count > 0)
                {
                    // Existing current-year row for Label3's code is set to Opening 0.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label3.Text + "'");
                }
                else
                {
                    // The inserted Opening is txt2.Text as it stands after the step above, using
                    // Label3.ToolTip as LeaveTypeId.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt2.Text) + ",'" + Label3.Text + "') ");
                }
            }

        }
        // Slot 3 does the same with txt3 and Label4.
        if (txt3.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label4's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label4.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt3.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt3's text when the test holds.
                            txt3.Text = (System.Convert.ToDecimal(txt3.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for Label4's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for Label4's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label4.Text + "'");
                }
                else
                {
                    // Inserts with txt3's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt3.Text) + ",'" + Label4.Text + "') ");
                }
            }
        }
        // Slot 4 does the same with txt4 and Label5.
        if (txt4.Visible == true)
        {

            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label5's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label5.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt4.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt4's text when the test holds.
                            txt4.Text = (System.Convert.ToDecimal(txt4.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for Label5's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for Label5's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label5.Text + "'");
                }
                else
                {
                    // Inserts with txt4's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt4.Text) + ",'" + Label5.Text + "') ");
                }
            }
        }
        // Slot 5 does the same with txt5 and Label6.
        if (txt5.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {

                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label6's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label6.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt5.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt5's text when the test holds.
                            txt5.Text = (System.Convert.ToDecimal(txt5.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for Label6's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for Label6's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label6.Text + "'");
                }
                else
                {
                    // Inserts with txt5's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt5.Text) + ",'" + Label6.Text + "') ");
                }
            }
        }
        // Slot 6 does the same with txt6 and Label8.
        if (txt6.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for Label8's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + Label8.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt6.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt6's text when the test holds.
                            txt6.Text = (System.Convert.ToDecimal(txt6.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for Label8's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for Label8's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label8.Text + "'");
                }
                else
                {
                    // Inserts with txt6's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt6.Text) + ",'" + Label8.Text + "') ");
                }
            }
        }
        // Slot 7 does the same with txt7 and lbltxt7.
        if (txt7.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt7's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt7.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt7.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt7's text when the test holds.
                            txt7.Text = (System.Convert.ToDecimal(txt7.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for lbltxt7's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for lbltxt7's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt7.Text + "'");
                }
                else
                {
                    // Inserts with txt7's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt7.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt7.Text) + ",'" + lbltxt7.Text + "') ");
                }
            }
        }
        // Slot 8 does the same with txt8 and lbltxt8.
        if (txt8.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt8's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt8.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt8.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt8's text when the test holds.
                            txt8.Text = (System.Convert.ToDecimal(txt8.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for lbltxt8's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for lbltxt8's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt8.Text + "'");
                }
                else
                {
                    // Inserts with txt8's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt8.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt8.Text) + ",'" + lbltxt8.Text + "') ");
                }
            }
        }
        // Slot 9 does the same with txt9 and lbltxt9.
        if (txt9.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt9's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt9.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt9.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt9's text when the test holds.
                            txt9.Text = (System.Convert.ToDecimal(txt9.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for lbltxt9's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for lbltxt9's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt9.Text + "'");
                }
                else
                {
                    // Inserts with txt9's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt9.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt9.Text) + ",'" + lbltxt9.Text + "') ");
                }
            }
        }
        // Slot 10 does the same with txt10 and lbltxt10.
        if (txt10.Visible == true)
        {
            for (int p = 0; p <= employees.Rows.Count - 1; p++)
            {
                int previousYear = System.Convert.ToInt32(txtyear.Text) - 1;
                // Previous-year balance rows for lbltxt10's code.
                DataTable previousBalances = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + employees.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + previousYear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + previousYear + "  and m.LtypeCode='" + lbltxt10.Text + "'");
                for (int ii = 0; ii <= previousBalances.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim()) > 0 && txt10.ToolTip.Trim() == "Yes" && previousBalances.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            // Adds the previous-year balance to txt10's text when the test holds.
                            txt10.Text = (System.Convert.ToDecimal(txt10.Text) + System.Convert.ToDecimal(previousBalances.Rows[p]["Balance"].ToString().Trim())).ToString();
                            // Sets Temp1 to NULL on the previous-year rows for lbltxt10's code.
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "'  and YearNo=" + previousYear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + employees.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "' ").Rows.Count > 0)
                {
                    // Zeroes the existing current-year row for lbltxt10's code.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + employees.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt10.Text + "'");
                }
                else
                {
                    // Inserts with txt10's current value when no current-year row exists.
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + employees.Rows[p]["Empid"].ToString() + "," + lbltxt10.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt10.Text) + ",'" + lbltxt10.Text + "') ");
                }
            }
        }
        // Every box goes back to "0", discarding any amount added to it during the pass above.
        txt1.Text = "0";
        txt2.Text = "0";
        txt3.Text = "0";
        txt4.Text = "0";
        txt5.Text = "0";
        txt6.Text = "0";
        txt7.Text = "0";
        txt8.Text = "0";
        txt9.Text = "0";
        txt10.Text = "0";
        // Rebinds the grid for all allowed employees so the zeroed cells show.
        BindData(1);
        // Shown whenever the slot loops finish, even when no slot was visible.
        string script = "<script> alert('Message: Leave balance has been successfully cleared.')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    protected void Btn_OLd_leaveEntry_Click(object sender, EventArgs e)
    {
        // Leaves for LeaveBalance_Entry.aspx; the return after it is never reached.
        Response.Redirect("LeaveBalance_Entry.aspx");
        return;
    }
    /// <summary>
    /// Deletes every Mst_LeaveOpening row for the leave code chosen in cboleavename and the
    /// selected employees. No YearNo condition is applied, so rows of every year go, not just the
    /// year typed in the box.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        string selectedEmpIds = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                selectedEmpIds = selectedEmpIds + selectedId.ToString() + ",";
            }
        }
        if (selectedEmpIds.Length > 1)
        {
            selectedEmpIds = selectedEmpIds.Remove(selectedEmpIds.Length - 1);
        }
        // With nothing selected the alert is shown and nothing is deleted.
        if (selectedEmpIds.Length < 1)
        {
            String noSelectionKey = "vv";
            System.Text.StringBuilder noSelectionScript = new System.Text.StringBuilder();
            noSelectionScript.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(noSelectionKey, noSelectionScript.ToString());

            return;
        }
        try
        {
            // Single quotes in the code are doubled so the value stays inside one SQL string
            // literal. The id list holds only parsed integers. A failed delete is swallowed.
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete from Mst_LeaveOpening where  LTypeCode='" + cboleavename.SelectedValue.ToString().Replace("'", "''") + "' and empid in(" + selectedEmpIds + ")");
        }
        catch (Exception ex)
        {

        }
        // Registered whether or not the delete succeeded.
        string script = "<script> alert('Message: Leave balances have been successfully cleared..')</script>";
        Page.RegisterStartupScript("vv", script.ToString());

        // Refreshes the grid so the removed openings show as "0".
        BindData(1);
    }
    /// <summary>
    /// Leaves the page for Monthly_LeaveForward.aspx.
    /// </summary>
    protected void Button2_Click1(object sender, EventArgs e)
    {
        Response.Redirect("Monthly_LeaveForward.aspx");
    }

}
