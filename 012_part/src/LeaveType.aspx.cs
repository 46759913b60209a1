/*
 * Add/edit form for one leave type in Mst_LeaveType, chosen by the RowId query value, where 0
 * means a new record. The first load localizes the labels and redirects users with no session uid
 * to Default.aspx. It then fills the controls from SelectMst_LeaveType, or defaults the accrual
 * choice to Yearly when nothing matches. Saving validates the code and name, then either inserts
 * (capped at 10 leave types) or updates (refused once the type has applications this year). It
 * maps the business-layer result code to an alert and goes back to LeaveTypeList.aspx. The accrual
 * choice shows the carry-leave box only for Monthly.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TelreVo;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Device;
using System.Device.Location;
using System.Net.NetworkInformation;
using System.Web.Security;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using TelreVo;
using System.Linq;
using System.Web.UI.DataVisualization.Charting;
using System.Web;
using System.Xml;
using System.Data;
using System.Dynamic;

public partial class LeaveType : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!this.IsPostBack)
        {
            // A menutype of "H" gives a full-width container and any other value a fixed one; the
            // header class is the same either way.
            if (Database.menutype == "H")
            {
                Leavetype.Attributes.Add("class", "container-fluid");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            else
            {
                Leavetype.Attributes.Add("class", "container");
                cardheadergreen.Attributes.Add("class", "card-header card-header-warning card-header-green");
            }
            if (Session["language"] != null)
            {
                // The session language value picks App_Data/<value>.xml, whose LeaveType table's
                // first row holds one caption per control name.
                string xmlPath = Session["language"].ToString().Trim();
                XmlTextReader reader = new XmlTextReader(Server.MapPath("~/App_Data/" + xmlPath + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(reader);
                reader.Close();
                if (ds.Tables.Count != 0)
                {
                    lblAddEditLeaveDetails.Text = ds.Tables["LeaveType"].Rows[0]["lblAddEditLeaveDetails"].ToString();
                    lblDefineLeaveDetails.Text = ds.Tables["LeaveType"].Rows[0]["lblDefineLeaveDetails"].ToString();
                    lblLeaveCode.Text = ds.Tables["LeaveType"].Rows[0]["lblLeaveCode"].ToString();
                    lblLeaveTypeName.Text = ds.Tables["LeaveType"].Rows[0]["lblLeaveTypeName"].ToString();
                    lblHolidaysandweeklyOffSummary.Text = ds.Tables["LeaveType"].Rows[0]["lblHolidaysandweeklyOffSummary"].ToString();
                    lblWeeklyoffIncude.Text = ds.Tables["LeaveType"].Rows[0]["lblWeeklyoffIncude"].ToString();
                    lblHolidayIncude.Text = ds.Tables["LeaveType"].Rows[0]["lblHolidayIncude"].ToString();
                    Label1.Text = ds.Tables["LeaveType"].Rows[0]["label1"].ToString();
                    lblPaidLeave.Text = ds.Tables["LeaveType"].Rows[0]["lblPaidLeave"].ToString();
                    cmdsave.Text = ds.Tables["LeaveType"].Rows[0]["cmdsave"].ToString();
                    cmdcancel.Text = ds.Tables["LeaveType"].Rows[0]["cmdcancel"].ToString();
                }
            }

            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                // RowId must be present and numeric for Convert.ToInt32 to succeed. A value with
                // no matching row, such as 0, leaves the fields empty and only presets Yearly.
                DataTable dt = BusinessObject.SelectMst_LeaveType(Convert.ToInt32(Request.QueryString["RowId"].ToString()));

                if (dt.Rows.Count > 0)
                {
                    // The code as loaded is kept in OLdLeaveCOde, separate from the editable
                    // txtleavecode.
                    OLdLeaveCOde.Text = dt.Rows[0]["LTypeCode"].ToString();
                    txtleavecode.Text = dt.Rows[0]["LTypeCode"].ToString();
                    txtleavename.Text = dt.Rows[0]["LTypeName"].ToString();
                    txtLeaveType.Text = dt.Rows[0]["AccrualType"].ToString();
                    txtleaveleave.Text = dt.Rows[0]["CarryLeave"].ToString();
                    // The carry-leave box and Label3 are shown only when the trimmed AccrualType
                    // is exactly "Monthly", the same rule txtLeaveType_SelectedIndexChanged
                    // applies.
                    if (dt.Rows[0]["AccrualType"].ToString().Trim() == "Monthly")
                    {
                        txtleaveleave.Visible = true;
                        Label3.Visible = true;
                    }
                    else
                    {
                        txtleaveleave.Visible = false;
                        Label3.Visible = false;
                    }
                    // bool.Parse expects the True/False text that a bit column's ToString
                    // produces.
                    Chkweekly.Checked = bool.Parse(dt.Rows[0]["WeekOff"].ToString());
                    ChkHoliday.Checked = bool.Parse(dt.Rows[0]["Holiday"].ToString());
                    Chkpaid.Checked = bool.Parse(dt.Rows[0]["Paid"].ToString());
                    chkleavecarryforward.Checked = bool.Parse(dt.Rows[0]["isAccrual"].ToString());
                }
                else
                {
                    txtLeaveType.Text = "Yearly";
                }
            }
        }
    }
    /// <summary>
    /// Checks run in order, and each failure returns without saving. An empty code only takes
    /// focus, and a code longer than 3 characters alerts. Any of = &lt; &gt; / in the code or name
    /// clears that box silently. The remaining steps save, check the result code, and redirect.
    /// </summary>
    protected void cmdsave_Click(object sender, EventArgs e)
    {
        string accrualType;
        accrualType = txtLeaveType.Text.Trim();
        decimal dg = 0.0M;
        if (txtleavecode.Text.ToString().Trim().Length == 0)
        {
            txtleavecode.Focus();
            return;
        }

        if (txtleavecode.Text.ToString().Trim().Length > 3)
        {
            string script = "<script> alert('Message: Leave Code Must be 3 Char Only')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtleavecode.Focus();
            return;
        }
        // If the carry amount cannot be parsed, dg keeps its initial 0, so "abc" saves as 0, and
        // so does an empty box.
        try
        {
            if (txtleaveleave.Text.ToString().Trim().Length == 0)
            {
                dg = 0.0M;
            }
            else
            {
                dg = decimal.Parse(txtleaveleave.Text.ToString());
            }
        }
        catch (Exception ex)
        {

        }
        // These four characters are rejected rather than stripped: the offending box is emptied
        // and no message is shown.
        char[] remove = new char[] { '=', '<', '>', '/' };
        if (!(txtleavecode.Text.IndexOfAny(remove) < 0))
        {
            txtleavecode.Text = "";
            return;
        }
        if (!(txtleavename.Text.IndexOfAny(remove) < 0))
        {
            txtleavename.Text = "";
            return;
        }

        int iResult;
        iResult = 0;

        int newid;
        // 0 inserts a new leave type, and any other value updates the row with that id.
        newid = Convert.ToInt32(Request.QueryString["RowId"].ToString());
        if (newid == 0)
        {


            try
            {
                // The cap counts non-null codes in Mst_LeaveType: with 9 existing, one more is
                // inserted; with 10, the limit alert is shown instead.
                DataTable dt13 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select  count(LTypeCode ) as  LTypeCode from   Mst_LeaveType");
                if (int.Parse(dt13.Rows[0]["LTypeCode"].ToString()) < 10)
                {
                    // The carry amount dg goes in the fourth decimal slot, and the other four
                    // decimals are 0. The user id and connection string come from session.
                    iResult = BusinessObject.InsertMst_LeaveType(txtleavecode.Text.ToString().Trim(),
                        txtleavename.Text.ToString().Trim(),
                        Chkweekly.Checked, ChkHoliday.Checked, chkleavecarryforward.Checked, accrualType,
                            0.0M, 0.0M, 0.0M, dg, 0.0M, Chkpaid.Checked, Convert.ToInt32(Session["uid"].ToString()), System.Web.HttpContext.Current.Session["con"].ToString());
                }
                else
                {
                    string script = "<script> alert('Message: Maximum 10 leave can be add')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }



            }
            catch (Exception ex)
            {
                // Any exception while counting or inserting, including a non-numeric uid, ends in
                // this generic alert with nothing saved.
                string script = "<script> alert('Message: Please check your input')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
                return;
            }

        }
        else
        {
            // An update is refused once any leave application with this LeaveId has a Fromdate in
            // the current calendar year. An application dated earlier this year blocks it, but one
            // from the previous year does not.
            string chkSql = @" SELECT COUNT(1) AS Cnt FROM Mst_LeaveApplication WHERE LeaveId = @LeaveId
                               AND YEAR(Fromdate) = YEAR(GETDATE())";
            SqlParameter[] chkParams = { new SqlParameter("@LeaveId", newid) };
            DataTable dtChk = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), chkSql, chkParams);
            int usedCnt = 0;
            if (dtChk != null && dtChk.Rows.Count > 0) usedCnt = Convert.ToInt32(dtChk.Rows[0]["Cnt"]);
            if (usedCnt > 0) { Page.RegisterStartupScript("msg", "<script>alert('This leave is already used in current year. Update not allowed.');</script>"); return; }
            iResult = BusinessObject.UpdateMst_LeaveType(txtleavecode.Text.ToString().Trim(),
                    txtleavename.Text.ToString().Trim(),
                    Chkweekly.Checked, ChkHoliday.Checked, chkleavecarryforward.Checked, accrualType,
                        decimal.Parse("0.0"), decimal.Parse("0.0"), decimal.Parse("0.0"), dg, decimal.Parse("0.0"), Chkpaid.Checked, Convert.ToInt32(Session["uid"].ToString()), newid, System.Web.HttpContext.Current.Session["con"].ToString());
        }



        // Result codes from the business layer: 1 means the record already exists and 9 means a
        // query error; any other value falls through as success.
        if (iResult == 1)
        {
            string script = "<script> alert('Message: This Record Alaready Exist')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtleavecode.Focus();
            return;

        }
        if (iResult == 9)
        {
            string script = "<script> alert('Message: Error In Executing Query')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            txtleavecode.Focus();
            return;

        }

        string savedScript = "<script> alert('Message: Your Record Successfully Saved')</script>";
        Page.RegisterStartupScript("vv", savedScript.ToString());

        Response.Redirect("LeaveTypeList.aspx");
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("LeaveTypeList.aspx");
    }
    /// <summary>
    /// Keeps the carry box in step with the accrual choice. Leaving Monthly resets the amount to
    /// "00.00", which cmdsave parses as 0, and hides the box and Label3.
    /// </summary>
    protected void txtLeaveType_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (txtLeaveType.Text.Trim() == "Monthly")
            {
                txtleaveleave.Visible = true;
                Label3.Visible = true;
            }
            else
            {
                txtleaveleave.Text = "00.00";
                txtleaveleave.Visible = false;
                Label3.Visible = false;
            }
        }
        catch (Exception ex)
        {

        }
    }
}
