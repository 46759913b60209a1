/*
 * Lists, filters, adds, edits and deletes employee bonus records, and exports a filtered list as a
 * PDF report, all through SQL queries on a connection string kept in the session. A bonus counts
 * as processed in salary when its Remarks1 text is longer than five characters. Processed bonuses
 * cannot be edited or deleted. Grid and form are two panels, loanList and loanForm, and each
 * handler shows one and hides the other. Save, edit and delete end with a JavaScript alert that
 * sets window.location to Bonus.aspx, so the browser loads the page fresh and the first-load
 * branch of Page_Load runs again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using iTextSharp.text;
using iTextSharp.text.pdf;

public partial class Bonus : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request. It first checks for a session connection string, then picks the
    /// layout class, and on the first load fills the dropdown and the grid.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Throws when Session["con"] is missing. The catch then redirects to Default.aspx, and
            // by default Response.Redirect ends the response, so nothing below runs without a
            // connection.
            Session["con"].ToString();
        }
        catch (Exception)
        {
            Response.Redirect("Default.aspx");
        }
        // "H" selects the full-width container class; any other value selects the fixed-width one.
        if (Database.menutype == "H")
        {
            branchlist.Attributes.Add("class", "container-fluid");
        }
        else
        {
            branchlist.Attributes.Add("class", "container");
        }

        // Postbacks skip this block so that grid and form state from the previous request are not
        // overwritten before the event handlers run.
        if (!IsPostBack)
        {
            LoadEmployees();
            BindEmployeeBonusGrid(1);
            Btnadd.Visible = true;
            loanForm.Visible = false;
            loanList.Visible = true;
            // A query string id, such as one from a link back to this page, loads that bonus into
            // the form fields through the same path the grid's Edit command uses.
            if (Request.QueryString["id"] != null)
            {
                int bonusIdToEdit = Convert.ToInt32(Request.QueryString["id"]);
                LoadBonusForEdit(bonusIdToEdit);
            }

            // The Save label is restored here because the Edit row command changes the same
            // button's HTML to Update.
            btnSave.InnerHtml = "<i class='bi bi-save'></i> Save";
        }
    }


    /// <summary>
    /// Returns bonuses whose BonusDate lies in the inclusive range, optionally narrowed by status,
    /// joined with employee and company names for the filtered grid and the PDF export. The status
    /// codes are "1" for not processed and "2" for processed; any other value returns both kinds.
    /// </summary>
    private DataTable GetFilteredBonusData(DateTime fromDate, DateTime toDate, string bonusStatus)
    {
        using (SqlConnection conFilter = new SqlConnection(Session["con"].ToString()))
        {
            // ISNULL turns a NULL Remarks1 into an empty string, so a missing remark counts as
            // length 0 and shows as pending. Remarks1 is overwritten in the result by the status
            // text, so callers never see the raw remark.
            string query = @"SELECT b.BonusID,e.EmpName,e.EmpId,e.Dept_Names,b.BonusAmount,b.BonusType,b.Remarks,b.BonusDate,CASE WHEN LEN(ISNULL(b.Remarks1, '')) > 5 THEN 'Bonus Process in Salary' ELSE 'Pending In Salary' END AS Remarks1,c.CompanyName FROM EmployeeBonus b JOIN Mst_Employee e ON b.EmployeeID = e.EmpId JOIN Mst_Company c ON e.CompanyId = c.CompanyId WHERE b.BonusDate BETWEEN @FromDate AND @ToDate";

            // Optional filter on Remarks1
            if (bonusStatus == "1")  // Not Processed
            {
                // Only fixed text is appended to the query, and the dates travel as parameters. A
                // remark of 3 characters passes this filter, while one of 6 passes the processed
                // filter instead.
                query += " AND LEN(ISNULL(b.Remarks1, '')) <= 5 ";
            }
            else if (bonusStatus == "2")  // Processed
            {
                query += " AND LEN(ISNULL(b.Remarks1, '')) > 5 ";
            }

            // Newest entries come first, by insert time rather than by bonus date.
            query += " ORDER BY b.ON_Date DESC;";
            using (SqlCommand cmd = new SqlCommand(query, conFilter))
            {
                cmd.Parameters.AddWithValue("@FromDate", fromDate);
                cmd.Parameters.AddWithValue("@ToDate", toDate);

                // Fill opens and closes the connection by itself, so no explicit Open is needed
                // here.
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);

                // Add EmpDisplay for PDF template
                if (!dt.Columns.Contains("EmpDisplay"))
                {
                    // The guard avoids a duplicate-column exception. The query returns no
                    // EmpDisplay column, so the column is always added here, with a value such as
                    // "Name / 12" that the export uses as its Name cell.
                    dt.Columns.Add("EmpDisplay", typeof(string));
                    foreach (DataRow row in dt.Rows)
                    {
                        row["EmpDisplay"] = row["EmpName"] + " / " + row["EmpId"];
                    }
                }

                return dt;
            }
        }

    }

    /// <summary>
    /// Binds the grid to GetFilteredBonusData for the typed date range and the selected status, and
    /// toggles the export button based on the message left in lblNoData.
    /// </summary>
    protected void btnSearchDate_Click(object sender, EventArgs e)
    {
        DateTime fromDate, toDate;
        // The text must match dd/MM/yyyy exactly, with a two-digit day and month. A single-digit
        // day or a dash separator makes TryParseExact return false.
        bool isValidFrom = DateTime.TryParseExact(
            txtFromDate.Text.Trim(), "dd/MM/yyyy",
            null, System.Globalization.DateTimeStyles.None, out fromDate);

        bool isValidTo = DateTime.TryParseExact(
            txtToDate.Text.Trim(), "dd/MM/yyyy",
            null, System.Globalization.DateTimeStyles.None, out toDate);

        // Both dates must parse. The grid is not rebound otherwise, so it keeps whatever rows it
        // showed before.
        if (isValidFrom && isValidTo)
        {
            // ✅ Always get filtered data
            DataTable dt = GetFilteredBonusData(fromDate, toDate, ddlBonusStatus.SelectedValue);

            gvLoans.DataSource = dt;
            gvLoans.DataBind();

            // The two messages in this method are compared literally below to decide export
            // visibility, so changing this text also needs the comparison changed.
            lblNoData.Text = dt.Rows.Count == 0 ? "No records found in selected date range." : "";
            lblTotalRecords.Text = "Total Records: " + dt.Rows.Count.ToString();
        }
        else
        {
            lblNoData.Text = "Invalid date format. Use dd/mm/yyyy.";
        }

        // ✅ Export button visibility
        btnExportPdf.Visible = !(lblNoData.Text == "No records found in selected date range." ||
                                 lblNoData.Text == "Invalid date format. Use dd/mm/yyyy.");
    }


    /// <summary>
    /// Looks up an employee's name by id and returns an empty string for a null or DBNull id or
    /// when no row matches. A NULL name in the row becomes an empty string through DBNull's
    /// ToString.
    /// </summary>
    public string GetEmployeeName(object empId)
    {
        // The check runs before any connection is opened, so empty grid cells cost no query.
        if (empId == null || empId == DBNull.Value)
        {
            return string.Empty;
        }

        string query = "SELECT EmpName FROM MSt_Employee WHERE EmpId = @EmpId";
        using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
        {
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@EmpId", empId);
                conn.Open();
                object result = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches, which the ternary maps to an
                // empty string.
                return result != null ? result.ToString() : string.Empty;
            }
        }
    }
    
    /// <summary>
    /// Binds the unfiltered list of every bonus with its employee display text and status. If the
    /// EmployeeBonus table does not exist yet, it creates the table. The activeStatus argument is
    /// not read in the body.
    /// </summary>
    private void BindEmployeeBonusGrid(int activeStatus)
    {
        try
        {
            // Unlike the filtered query, this one builds EmpDisplay in SQL and has no company
            // join. Its CASE has no ISNULL, but LEN(NULL) > 5 is not true, so a NULL remark still
            // falls to 'Pending In Salary'.
            DataTable dt = Database.ExecuteTextDataTable(
                Session["con"].ToString(),
                @"SELECT 
                    b.BonusID,
                    e.EmpName + ' / ' + CAST(e.EmpId AS VARCHAR(10)) AS EmpDisplay,
                    e.Dept_Names,
                    b.BonusAmount,
                    b.BonusType,
                    b.Remarks,
                    b.BonusDate,
                    CASE 
    WHEN LEN(b.Remarks1) > 5 THEN 'Bonus Process in Salary'
    ELSE 'Pending In Salary'
END AS Remarks1

                  FROM EmployeeBonus b
                  JOIN Mst_Employee e ON b.EmployeeID = e.EmpId
                   ORDER BY b.ON_Date DESC; ");

            gvLoans.DataSource = dt;
            gvLoans.DataBind();

            lblNoData.Text = dt.Rows.Count == 0 ? "No Record Found." : "";
            lblTotalRecords.Text = "Total Records: " + dt.Rows.Count.ToString();
        }
        catch (Exception ex)
        {
            // Matches SQL Server's exact missing-table message. After the table is created the
            // grid stays unbound for this request, and the next load finds the table empty.
            if (ex.Message.ToString() == "Invalid object name 'EmployeeBonus'.")
            {
                Database.ExecuteText(Session["con"].ToString(),
                    "CREATE TABLE [dbo].[EmployeeBonus](" +
                    "[BonusID] [int] IDENTITY(1,1) NOT NULL," +
                    "[EmployeeID] [int] NULL," +
                    "[BonusAmount] [decimal](10, 2) NULL," +
                    "[BonusType] [nvarchar](100) NULL," +
                    "[BonusDate] [date] NULL," +
                    "[Remarks] [nvarchar](255) NULL," +
                    "[Remarks1] [nvarchar](255) NULL," +
                    "[ON_Date] [datetime] NULL   DEFAULT (getdate())," +
                    "[ISApproved] [int] NULL   DEFAULT ((0))," +
                    "[ApprovedBy] [int] NULL," +
                    "PRIMARY KEY CLUSTERED " +
                    "( [BonusID] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON)" +
                    " ON [PRIMARY]) ON [PRIMARY]");
            }
        }
    }

    /// <summary>
    /// Rebinds the grid with all dates when the status dropdown changes, using the same status
    /// codes and length rule as GetFilteredBonusData.
    /// </summary>
    protected void ddlBonusStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        // An empty clause means no filter. This is the case for any value other than "1" or "2".
        string whereClause = "";

        if (ddlBonusStatus.SelectedValue == "1")
        {
            whereClause = "WHERE LEN(ISNULL(b.Remarks1, '')) <= 5";
        }
        else if (ddlBonusStatus.SelectedValue == "2")
        {
            whereClause = "WHERE LEN(ISNULL(b.Remarks1, '')) > 5";
        }

        // whereClause can only be one of the fixed literals above, so string.Format inserts no
        // user text into the SQL.
        string cmdText = string.Format(@"
        SELECT 
            b.BonusID,
            e.EmpName + ' / ' + CAST(e.EmpId AS VARCHAR(10)) AS EmpDisplay,
            e.Dept_Names,
            b.BonusAmount,
            b.BonusType,
            b.Remarks,
            b.BonusDate,
            CASE 
                WHEN LEN(ISNULL(b.Remarks1, '')) > 5 THEN 'Bonus Process in Salary' 
                ELSE 'Pending In Salary' 
            END AS Remarks1
        FROM EmployeeBonus b
        JOIN Mst_Employee e ON b.EmployeeID = e.EmpId
        {0}
        ORDER BY b.ON_Date DESC;", whereClause);

        DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), cmdText);
        gvLoans.DataSource = dt;
        gvLoans.DataBind();

        lblNoData.Text = dt.Rows.Count == 0 ? "No Record Found." : "";
        lblTotalRecords.Text = "Total Records: " + dt.Rows.Count.ToString();
    }

    /// <summary>
    /// Opens the form in add mode. Clearing hdnBonusID is what later makes btnSave_Click choose
    /// Insert.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        ClearFormFields();
        loanList.Visible = false;
        loanForm.Visible = true;
        lblLoanFormTitle.Text = "Add New Bonus";
        LoadEmployees();
        ddlEmployee.Enabled = true;
    }

    /// <summary>
    /// Validates the form, then updates or inserts. An update is refused when the bonus is already
    /// processed. An insert is skipped when a row with the same employee, amount, type, month and
    /// year exists. Each outcome ends in an alert that reloads Bonus.aspx.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }

        try
        {
            // These checks return before any parsing, so an empty type or date never reaches the
            // Substring calls below.
            if (ddlLoanType.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('select Bonus Type.');", true);
                return;
            }
            if (txtStartFrom.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('select Bonus Process Date.');", true);
                return;
            }
            // Throws on the empty placeholder value or on a non-numeric amount. The catch below
            // then shows the exception message as an alert.
            int empId = Convert.ToInt32(ddlEmployee.SelectedValue);
            string bonusType = ddlLoanType.SelectedValue;
            decimal bonusAmount = Convert.ToDecimal(txtAmount.Text);
            // The mode comes only from the hidden field: LoadBonusForEdit fills it with the
            // BonusID, and ClearFormFields empties it.
            string mode = string.IsNullOrEmpty(hdnBonusID.Value) ? "Insert" : "Update";

            // Rebuilds the text as yyyy-MM-dd by position: characters 6–9 are the year, 3–4 the
            // month and 0–1 the day. Either '/' or '-' as separator works because those characters
            // are skipped, which is how the dd-MM-yyyy text written by LoadBonusForEdit is
            // accepted.
            DateTime bonusDate = Convert.ToDateTime(txtStartFrom.Text.Trim().Substring(6, 4) + "-" + txtStartFrom.Text.Trim().Substring(3, 2) + "-" + txtStartFrom.Text.Trim().Substring(0, 2));
            
            // Shows an alert when the employee already has a bonus on that exact date, but does
            // not return. The insert still goes through the month-based duplicate check further
            // down.
            if (HasAlreadyBonusEnter(empId, bonusDate, bonusAmount) && mode == "Insert")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('This employee already has already enter Bonus.');", true);
            }

            // 0 is used in insert mode, where no existing row is looked up.
            int bonusId = string.IsNullOrEmpty(hdnBonusID.Value) ? 0 : Convert.ToInt32(hdnBonusID.Value);
            using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
            {
                if (mode == "Update")
                {
                    conn.Open();
                    // Returns the BonusID only if that row is processed. Otherwise ExecuteScalar
                    // gives null, Convert.ToString turns it into "", and the equality check below
                    // fails.
                    string checkQuery = "SELECT BonusID FROM EmployeeBonus WHERE BonusID = @BonusID and len(Remarks1)>5";
                    using (SqlCommand cmdCheck = new SqlCommand(checkQuery, conn))
                    {
                        cmdCheck.Parameters.AddWithValue("@BonusID", bonusId);

                        string paidBonusId = Convert.ToString(cmdCheck.ExecuteScalar());
                        // For example, editing bonus 42 with a long Remarks1 returns 42, the
                        // strings match, and the save stops before any UPDATE runs.
                        if (paidBonusId == bonusId.ToString())
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Bonus can cannot be changed after Salary Process.');", true);
                            conn.Close();
                            return;
                        }
                    }
                    conn.Close();
                }
            }

            // The employee is not updated; only amount, type, date and remark change for the
            // existing BonusID.
            if (mode == "Update")
            {
                // Perform an UPDATE operation
                using (SqlConnection connUpdate = new SqlConnection(Session["con"].ToString()))
                using (SqlCommand cmdUpdate = new SqlCommand(
                    "UPDATE EmployeeBonus " +
                    "SET BonusAmount=@BonusAmount, " +
                    "BonusType=@BonusType, " +
                    "BonusDate=@BonusDate,Remarks=@Remarks  " +
                    "WHERE BonusID=@BonusID", connUpdate))
                {
                    cmdUpdate.Parameters.AddWithValue("@BonusAmount", bonusAmount);
                    cmdUpdate.Parameters.AddWithValue("@BonusType", ddlLoanType.Text.Trim());
                    cmdUpdate.Parameters.AddWithValue("@BonusDate", bonusDate.Date);
                    cmdUpdate.Parameters.AddWithValue("@Remarks", TxtRemark.Text);
                    cmdUpdate.Parameters.AddWithValue("@BonusID", bonusId);
                    connUpdate.Open();
                    cmdUpdate.ExecuteNonQuery();
                }

                // The mode is always Update in this branch, so the updated message is the one
                // shown.
                string message = mode == "Insert" ? "Bonus added successfully!" : "Bonus updated successfully!";
                ScriptManager.RegisterStartupScript(
                    this,
                    this.GetType(),
                    "redirectAfterAlert",
                    string.Format("alert('{0}'); window.location='Bonus.aspx';", message),
                    true
                );
            }
            // The duplicate rule is per calendar month: the same employee, amount and type in the
            // same month and year blocks a second insert, even on a different day.
            if (mode == "Insert")
            {
                // A DataTable is used only to count matches; any row at all means a duplicate.
                DataTable dtExisting = new DataTable();
                using (SqlConnection connCheck = new SqlConnection(Session["con"].ToString()))
                using (SqlCommand cmdExisting = new SqlCommand(
                    "select EmployeeID from  EmployeeBonus where EmployeeID=@EmployeeID and  BonusAmount=@BonusAmount and  " +
                    "BonusType=@BonusType and month(BonusDate)=@BonusMonth" +
                    " and   year(BonusDate)=@BonusYear", connCheck))
                {
                    cmdExisting.Parameters.AddWithValue("@EmployeeID", empId);
                    cmdExisting.Parameters.AddWithValue("@BonusAmount", bonusAmount);
                    cmdExisting.Parameters.AddWithValue("@BonusType", ddlLoanType.Text.Trim());
                    cmdExisting.Parameters.AddWithValue("@BonusMonth", bonusDate.Month);
                    cmdExisting.Parameters.AddWithValue("@BonusYear", bonusDate.Year);
                    using (SqlDataAdapter daExisting = new SqlDataAdapter(cmdExisting))
                    {
                        daExisting.Fill(dtExisting);
                    }
                }

                // Remarks1 is left out of the insert, so new rows start as pending in salary.
                // ON_Date and ISApproved take their column defaults.
                if (dtExisting.Rows.Count == 0)
                {
                    using (SqlConnection connInsert = new SqlConnection(Session["con"].ToString()))
                    using (SqlCommand cmdInsert = new SqlCommand(
                        "insert into  EmployeeBonus(EmployeeID, BonusAmount, BonusType, BonusDate,Remarks)  Values(@EmployeeID,@BonusAmount,@BonusType,@BonusDate,@Remarks)", connInsert))
                    {
                        cmdInsert.Parameters.AddWithValue("@EmployeeID", empId);
                        cmdInsert.Parameters.AddWithValue("@BonusAmount", bonusAmount);
                        cmdInsert.Parameters.AddWithValue("@BonusType", ddlLoanType.Text.Trim());
                        cmdInsert.Parameters.AddWithValue("@BonusDate", bonusDate.Date);
                        cmdInsert.Parameters.AddWithValue("@Remarks", TxtRemark.Text);
                        connInsert.Open();
                        cmdInsert.ExecuteNonQuery();
                    }

                    string message = mode == "Insert" ? "Bonus added successfully!" : "Bonus updated successfully!";
                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "redirectAfterAlert",
                        string.Format("alert('{0}'); window.location='Bonus.aspx';", message),
                        true
                    );
                    ddlEmployee.Enabled = true;
                }
                else
                {
                    // The duplicate alert reloads the page through the same window.location
                    // redirect as a successful save.
                    string message = "This Employee Bonus with Same Amount Name Same Bonus Type Already Added in same Month";
                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "redirectAfterAlert",
                        string.Format("alert('{0}'); window.location='Bonus.aspx';", message),
                        true
                    );
                    ddlEmployee.Enabled = true;
                }
            }
            // Returns the page to the list view and rebinds it. This is what the page shows until
            // the alert script runs the client-side reload.
            btnCancel_Click(sender, e);
            BindEmployeeBonusGrid(1);
        }
        catch (Exception ex)
        {
            // JavaScriptStringEncode escapes quotes and line breaks in the message so it fits
            // inside the single-quoted alert literal.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "alert",
                "alert('Message: " + HttpUtility.JavaScriptStringEncode(ex.Message) + "');", true);
        }
    }

    /// <summary>
    /// Reports whether the employee already has any bonus on the exact same date. Only employee and
    /// date are compared, and the amount argument is not used in the query.
    /// </summary>
    private bool HasAlreadyBonusEnter(int empId, DateTime BonusDate, decimal BonusAmount)
    {
        // BonusDate is a date column and the parameter passes .Date, so the time of day cannot
        // cause a mismatch.
        string checkQuery = @"SELECT count(EmployeeID) FROM EmployeeBonus WHERE EmployeeID = @EmployeeID AND BonusDate = @BonusDate  ";
        using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
        using (SqlCommand cmd = new SqlCommand(checkQuery, conn))
        {
            cmd.Parameters.AddWithValue("@EmployeeID", empId);
            cmd.Parameters.AddWithValue("@BonusDate", BonusDate.Date);

            conn.Open();
            // COUNT returns an int, so the direct cast works, and an empty match gives 0 rather
            // than null.
            int count = (int)cmd.ExecuteScalar();
            return count > 0;
        }
    }

    /// <summary>
    /// Switches back to the list panel. It also clears the employee dropdown, which is why both the
    /// Add button and LoadBonusForEdit repopulate it before showing the form.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // The list is cleared here and refilled by LoadEmployees when the form opens again.
        ddlEmployee.Items.Clear();
        loanList.Visible = true;
        loanForm.Visible = false;
        btnSave.InnerHtml = "<i class='bi bi-save'></i> Save";
    }

    /// <summary>
    /// Emptying hdnBonusID is what puts the next save into Insert mode. The type dropdown and the
    /// employee selection are not reset here.
    /// </summary>
    private void ClearFormFields()
    {
        hdnBonusID.Value = "";
        txtAmount.Text = "";
        txtStartFrom.Text = "";
        TxtRemark.Text = "";
    }

    /// <summary>
    /// Dispatches grid row buttons by command name. The CommandArgument carries the BonusID of the
    /// clicked row.
    /// </summary>
    protected void gvLoans_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "EditBonus")
        {
            // For a processed bonus, LoadBonusForEdit only queues the refusal alert and reload
            // script, and the form panel shown below is replaced when the page reloads.
            int bonusId = Convert.ToInt32(e.CommandArgument);
            LoadBonusForEdit(bonusId);
            loanList.Visible = false;
            loanForm.Visible = true;
            btnSave.InnerHtml = "<i class='bi bi-pencil-square'></i> Update";
        }
        else if (e.CommandName == "DeleteBonus")
        {
            int bonusId = Convert.ToInt32(e.CommandArgument);
            LoadBonusForDelete(bonusId);
        }
    }

    /// <summary>
    /// Rebinding through BindEmployeeBonusGrid means paging uses the all-bonus query, without the
    /// date range or status filter.
    /// </summary>
    protected void gvLoans_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvLoans.PageIndex = e.NewPageIndex;
        BindEmployeeBonusGrid(0);
    }

    /// <summary>
    /// Deletes a bonus by id unless it is processed, then alerts and reloads. The name says load,
    /// but this method performs the delete itself.
    /// </summary>
    private void LoadBonusForDelete(int bonusId)
    {
        string query = "select BonusID,EmployeeID,BonusAmount,BonusType,BonusDate,Remarks,Remarks1 " +
                       "from EmployeeBonus where BonusID =@BonusID";

        using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
        {
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@BonusID", bonusId);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // This is the same more-than-five-characters processed rule used in the grid
                    // queries. A DBNull remark gives "" here and so counts as pending.
                    if (reader["Remarks1"].ToString().Length > 5)
                    {
                       
                        string refusalMessage = "After Bonus Process in Payroll, Bonus Cannot be Delete";
                        ScriptManager.RegisterStartupScript(
                            this,
                            this.GetType(),
                            "redirectAfterAlert",
                            string.Format("alert('{0}'); window.location='Bonus.aspx';", refusalMessage),
                            true
                        );
                        return;
                    }
                    // A second connection is used because the first one still has the open reader
                    // on it.
                    using (SqlConnection connDelete = new SqlConnection(Session["con"].ToString()))
                    using (SqlCommand cmdDelete = new SqlCommand("Delete from EmployeeBonus where BonusID=@BonusID", connDelete))
                    {
                        cmdDelete.Parameters.AddWithValue("@BonusID", bonusId);
                        connDelete.Open();
                        cmdDelete.ExecuteNonQuery();
                    }
                    string message = "Bonus delete successfully";
                    // Show JS alert and then redirect
                    ScriptManager.RegisterStartupScript(
                        this,
                        this.GetType(),
                        "redirectAfterAlert",
                        string.Format("alert('{0}'); window.location='Bonus.aspx';", message),
                        true
                    );
                }
            }
        }
    }


    /// <summary>
    /// Fills the employee dropdown with active employees sorted by name. Each item shows "Name /
    /// EmpId" and carries EmpId as its value.
    /// </summary>
    private void LoadEmployees()
    {
            // The active = '1' filter means a bonus whose employee was deactivated will not find
            // its id among these items when edited.
            string query = "SELECT EmpId, EmpName, EmpCode FROM MSt_Employee WHERE active = '1' ORDER BY EmpName";
            using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
            using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                // Create combined display text
                dt.Columns.Add("EmpDisplay", typeof(string));
                foreach (DataRow row in dt.Rows)
                {
                    row["EmpDisplay"] = row["EmpName"] + " / " + row["EmpId"];
                }
                // The existing items are cleared first and the "-- Select Employee --"
                // placeholder, with an empty value, is added before DataBind.
                ddlEmployee.Items.Clear();
                ddlEmployee.Items.Add(new System.Web.UI.WebControls.ListItem("-- Select Employee --", ""));
                ddlEmployee.DataSource = dt;
                ddlEmployee.DataTextField = "EmpDisplay";  // Shows EmpName / EmpId on screen
                ddlEmployee.DataValueField = "EmpId";         // Stores EmpId when selected
                ddlEmployee.DataBind();
            }

    }



    /// <summary>
    /// Rebuilds the employee list, then selects the given id only if such an item exists. This
    /// avoids the exception ASP.NET throws when SelectedValue is set to a value not in the list.
    /// </summary>
    private void ReloadEmployeeDropdown(string empIdToSelect = "")
    {
        LoadEmployees();
        // An empty or unknown id leaves the dropdown on its default selection.
        if (!string.IsNullOrEmpty(empIdToSelect) && ddlEmployee.Items.FindByValue(empIdToSelect) != null)
        {
            ddlEmployee.SelectedValue = empIdToSelect;
        }
    }

    /// <summary>
    /// Fills the form from one bonus row and stores its id in hdnBonusID for an Update save. A
    /// processed bonus is refused with an alert and a reload, and no fields are filled.
    /// </summary>
    private void LoadBonusForEdit(int bonusId)
    {
        string query = @"SELECT BonusID, EmployeeID, BonusAmount, BonusType, BonusDate, Remarks, Remarks1 
                     FROM EmployeeBonus WHERE BonusID = @BonusID";

        using (SqlConnection conn = new SqlConnection(Session["con"].ToString()))
        {
            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@BonusID", bonusId);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // The check runs before hdnBonusID is set, so a refused bonus never puts the
                    // form into Update mode.
                    if (reader["Remarks1"].ToString().Length > 5)
                    {
                        string message = "After Bonus Process in Payroll, Bonus Cannot Be Edited";
                        ScriptManager.RegisterStartupScript(
                            this,
                            this.GetType(),
                            "redirectAfterAlert",
                            string.Format("alert('{0}'); window.location='Bonus.aspx';", message),
                            true
                        );
                        return;
                    }
                    
                    // The id written here is what later makes btnSave_Click run in Update mode for
                    // this BonusID.
                    hdnBonusID.Value = bonusId.ToString();
                    // Employee id stored with the bonus
                    string empCode = reader["EmployeeID"].ToString().Trim();
                    // Set ddlEmployee selected value based on EmpId
                    if (ddlEmployee.Items.FindByValue(empCode) != null)
                        ddlEmployee.SelectedValue = empCode;
                    // The dropdown is rebuilt here, which discards the selection made just above.
                    // The selection is then applied again inside ReloadEmployeeDropdown.
                    ReloadEmployeeDropdown(empCode);
                    ddlLoanType.SelectedValue = reader["BonusType"].ToString();
                    txtAmount.Text = Convert.ToDecimal(reader["BonusAmount"]).ToString("N2");
                    // This dd-MM-yyyy text keeps day, month and year at the character positions
                    // that btnSave_Click's Substring parsing reads.
                    txtStartFrom.Text = Convert.ToDateTime(reader["BonusDate"]).ToString("dd-MM-yyyy");
                    TxtRemark.Text = reader["Remarks"].ToString();
                    lblLoanFormTitle.Text = "Edit Bonus";
                    // The dropdown is disabled so the bonus stays attached to the same employee;
                    // the UPDATE does not write EmployeeID.
                    ddlEmployee.Enabled = false;
                }
            }
        }
    }


    // ================= EXPORT PDF ====================
    protected void btnExportPdf_Click(object sender, EventArgs e)
    {
        // Both dates must parse as dd/MM/yyyy before any file is created. On failure only the
        // message label is set.
        DateTime fromDate, toDate;
        if (!DateTime.TryParseExact(txtFromDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out fromDate) ||
            !DateTime.TryParseExact(txtToDate.Text.Trim(), "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out toDate))
        {
            lblNoData.Text = "Generate pdf : Invalid date format. Use dd/mm/yyyy.";
            return;
        }

        // 1️⃣ Get company name from connection string
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(Session["con"].ToString());
        // The database name from the connection string serves as the company key for the folder
        // and file names.
        string companyName = builder.InitialCatalog;

        // 2️⃣ Create folder path based on company code
        string folderName = string.Format("PDF_{0}", companyName);
        string relativeFolderPath = string.Format("~/PDF/{0}", folderName);
        string physicalFolderPath = Server.MapPath(relativeFolderPath);
        // CreateDirectory does nothing if the folder already exists, so repeated exports reuse the
        // same per-database folder.
        Directory.CreateDirectory(physicalFolderPath);

        // 3️⃣ Define file name
        string pdfFileName = string.Format("BonusReport_{0}_{1:yyyyMMddHHmmss}.pdf", companyName, DateTime.Now);
        // The timestamp in the file name goes down to seconds, so exports in different seconds do
        // not overwrite each other. FileMode.Create replaces a file that has the same name.
        string fullPath = Path.Combine(physicalFolderPath, pdfFileName);
        string relativePdfPath = string.Format("{0}/{1}", relativeFolderPath, pdfFileName);

        // 4️⃣ Prepare data
        DataTable dt = GetFilteredBonusData(fromDate, toDate, ddlBonusStatus.SelectedValue);
        // The export table holds strings laid out in PDF column order. These headers become the
        // table header cells, and the amount and date are preformatted as text.
        DataTable exportTable = new DataTable();
        exportTable.Columns.Add("ID");
        exportTable.Columns.Add("Bonus Type");
        exportTable.Columns.Add("Name");
        exportTable.Columns.Add("Department");
        exportTable.Columns.Add("Amount");
        exportTable.Columns.Add("Bonus Date");
        exportTable.Columns.Add("Remark");
        exportTable.Columns.Add("Company");

        decimal totalAmount = 0;

        // The total is added up from the unrounded decimal amounts before each one is formatted
        // with N2.
        foreach (DataRow row in dt.Rows)
        {
            decimal amount = Convert.ToDecimal(row["BonusAmount"]);
            totalAmount += amount;

            exportTable.Rows.Add(
                row["BonusID"],
                row["BonusType"],
                row["EmpDisplay"],   // ✅ Combined Name / ID
                row["Dept_Names"],
                amount.ToString("N2"),
                Convert.ToDateTime(row["BonusDate"]).ToString("dd/MM/yyyy"),
                row["Remarks"],
                row["CompanyName"]);
        }

        // 5️⃣ Create PDF in code-behind
        using (FileStream fs = new FileStream(fullPath, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            // The page is A4 with 20-point margins on each side.
            Document document = new Document(PageSize.A4, 20, 20, 20, 20);
            // GetInstance binds the document to the file stream and must come before Open, or
            // nothing is written to the file.
            PdfWriter.GetInstance(document, fs);
            document.Open();

            // Title
            Font titleFont = FontFactory.GetFont("Arial", 16, Font.BOLD);
            // The title shows the visible status text, for example the dropdown entry for
            // processed bonuses, not the numeric value.
            string bonusStatusText = ddlBonusStatus.SelectedItem.Text;
            string titleText = string.Format("Bonus Report ({0})", bonusStatusText);

            document.Add(new Paragraph(titleText, titleFont)
            {
                Alignment = Element.ALIGN_CENTER,
                SpacingAfter = 10
            });

            Font rangeFont = FontFactory.GetFont("Arial", 10, Font.NORMAL);
            document.Add(new Paragraph(string.Format("From: {0:dd/MM/yyyy}   To: {1:dd/MM/yyyy}", fromDate, toDate), rangeFont)
            {
                Alignment = Element.ALIGN_CENTER,
                SpacingAfter = 20
            });

            // Add Company Name (Header)
            string company = dt.Rows.Count > 0 ? "Company: " + dt.Rows[0]["CompanyName"].ToString() : "Company Name";
            Font companyFont = FontFactory.GetFont("Arial", 10, Font.BOLD, BaseColor.Blue);
            document.Add(new Paragraph(company, companyFont)
            {
                Alignment = Element.ALIGN_LEFT,
                SpacingAfter = 5
            });

            // Table setup
            PdfPTable table = new PdfPTable(exportTable.Columns.Count) { WidthPercentage = 100 };
            // SetWidths takes relative widths, one for each of the eight columns. The ID and
            // Company columns get 0, so they receive no share of the page width.
            float[] columnWidths = new float[] { 0, 2.6f, 3.6f, 2f, 1.6f, 2f, 3.6f, 0 };
            table.SetWidths(columnWidths);

            // Header style
            Font headerFont = FontFactory.GetFont("Arial", 10, Font.BOLD, BaseColor.White);
            foreach (DataColumn column in exportTable.Columns)
            {
                PdfPCell headerCell = new PdfPCell(new Phrase(column.ColumnName, headerFont))
                {
                    BackgroundColor = new BaseColor(52, 73, 94),
                    HorizontalAlignment = Element.ALIGN_CENTER,
                    Padding = 5
                };
                table.AddCell(headerCell);
            }

            // Row alternate color
            Font cellFont = FontFactory.GetFont("Arial", 9, Font.NORMAL, BaseColor.Black);
            // The flag flips after each full row, so the first data row is white, the second gray,
            // and so on.
            bool alternate = false;
            foreach (DataRow row in exportTable.Rows)
            {
                foreach (object value in row.ItemArray)
                {
                    // A null value becomes an empty cell. DBNull's ToString also gives an empty
                    // string.
                    PdfPCell cell = new PdfPCell(new Phrase(value?.ToString() ?? "", cellFont))
                    {
                        BackgroundColor = (alternate ? new BaseColor(230, 230, 230) : BaseColor.White),
                        Padding = 5
                    };
                    table.AddCell(cell);
                }
                // The flip happens per row, not per cell, so all cells of a row share one
                // background.
                alternate = !alternate;
            }

            document.Add(table);

            // Footer - Total
            Font totalFont = FontFactory.GetFont("Arial", 11, Font.BOLD);
            document.Add(new Paragraph(string.Format("Total Bonus Amount: {0:N2}", totalAmount), totalFont)
            {
                Alignment = Element.ALIGN_RIGHT,
                SpacingBefore = 15
            });

            // Close writes the rest of the PDF to the stream and must run before the using block
            // disposes the FileStream.
            document.Close();
        }

        // 6️⃣ Open PDF
        string script = string.Format("window.open('{0}', '_blank');", ResolveUrl(relativePdfPath));
        // ResolveUrl turns the ~/PDF path into an application-relative URL, and the startup script
        // opens it in a new browser tab.
        ScriptManager.RegisterStartupScript(this, GetType(), "OpenPDF", script, true);
    }

}
