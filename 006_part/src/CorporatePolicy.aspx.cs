/*
 * Shows and edits the attendance and payroll policy kept in Mst_CorpPolicy. On the first request,
 * Page_Load sends a visitor with no session user to Default.aspx and runs CheckRights. It then
 * copies the first policy row into text boxes, check boxes and radio groups. BtnAdd_Click reads
 * those controls back, turns the time boxes into decimals and passes everything to
 * UpdateMst_CorpPolicy. The TextChanged handlers only check that a time box parses, and raise a
 * browser alert if it does not. Every query uses the connection string held in Session["con"].
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
public partial class CorporatePolicy : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off caching, so the browser does not show a stored copy of the settings page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Controls are filled only on the first request. On postbacks the posted values stay in
        // place, so BtnAdd_Click reads the user's edits and not the database values.
        if (!IsPostBack)
        {
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Runs before the policy query. Response.Redirect ends the response, so a user without
            // rights never reaches the query.
            CheckRights();
            // Only the first row is read below. dbo.FmtTime turns the three stored time limits
            // into display text, and isnull makes a null SalCalMode read as 0.
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(),
                "SELECT dbo.FmtTime([DuplidatePunchMin]) AS [DuplidatePunchMin],dbo.FmtTime([MaxEarlyComming]) AS [MaxEarlyComming],dbo.FmtTime([MaxLateGoing]) AS [MaxLateGoing],[MinPresentForWO],[AWAasAAA],[OTFormula],[WorkHrCalc],[ShowPayroll],isnull(SalCalMode,0)as SalCalMode,AbsentonSinglePunch  FROM dbo.Mst_CorpPolicy Order by [DuplidatePunchMin] ");

            // With no policy row, every control keeps the value its markup gives it.
            if (dt.Rows.Count > 0)
            {
                // Only the exact text False clears the box; any other text, including an empty
                // value, checks it.
                if (dt.Rows[0]["SalCalMode"].ToString() == "False")
                {
                    Chkfix.Checked = false;
                }
                else
                {
                    Chkfix.Checked = true;
                }
                txtchekmin.Text = dt.Rows[0]["DuplidatePunchMin"].ToString();
                // Adds a leading zero to a one-digit hour so the box shows two hour digits, e.g.
                // 9:15 becomes 09:15.
                if (txtchekmin.Text.Length == 4)
                {
                	txtchekmin.Text = "0" + txtchekmin.Text;
                }
                txtmaxearly.Text = dt.Rows[0]["MaxEarlyComming"].ToString();
                if (txtmaxearly.Text.Length == 4)
                {
                	txtmaxearly.Text = "0" + txtmaxearly.Text;
                }
                txtmaxrate.Text = dt.Rows[0]["MaxLateGoing"].ToString();
                if (txtmaxrate.Text.Length == 4)
                {
                	txtmaxrate.Text = "0" + txtmaxrate.Text;
                }
                txtnoofweek.Text = dt.Rows[0]["MinPresentForWO"].ToString();


                // bool.Parse accepts only True or False text, so any other stored value throws and
                // the page load fails.
                chkaaa.Checked = bool.Parse(dt.Rows[0]["AWAasAAA"].ToString());

                chkpayroll.Checked = bool.Parse(dt.Rows[0]["ShowPayroll"].ToString());

                // OTFormula values 1, 2 and 3 each check exactly one overtime option. Any other
                // value leaves the radio buttons as the markup sets them.
                if (int.Parse(dt.Rows[0]["OTFormula"].ToString()) == 1)
                {
                    optout.Checked = true;
                    optearly.Checked = false;
                    optworking.Checked = false;
                }
                else
                    if (int.Parse(dt.Rows[0]["OTFormula"].ToString()) == 2)
                    {
                        optworking.Checked = true;
                        optout.Checked = false;
                        optearly.Checked = false;
                    }
                    else
                        if (int.Parse(dt.Rows[0]["OTFormula"].ToString()) == 3)
                        {
                            optearly.Checked = true;
                            optworking.Checked = false;
                            optout.Checked = false;
                        }

                // WorkHrCalc 1, 2 and 3 select all-in-out, first-in-last-out and
                // first-in-last-out-with-lunch in that order. Other values leave the radio buttons
                // unchanged.
                if (int.Parse(dt.Rows[0]["WorkHrCalc"].ToString()) == 1)
                {
                    RdCalFirstinLastOut.Checked = false;
                    RdCalFirstInLastOutWithLunch.Checked = false;
                    rdcalallinout.Checked = true;

                }
                else if (int.Parse(dt.Rows[0]["WorkHrCalc"].ToString()) == 2)
                {
                    RdCalFirstinLastOut.Checked = true;
                    RdCalFirstInLastOutWithLunch.Checked = false;
                    rdcalallinout.Checked = false;
                }
                else if (int.Parse(dt.Rows[0]["WorkHrCalc"].ToString()) == 3)
                {
                    RdCalFirstInLastOutWithLunch.Checked = true;
                    RdCalFirstinLastOut.Checked = false;
                    rdcalallinout.Checked = false;
                }
                // Only the stored text 1 checks this box.
                chk2.Checked = (dt.Rows[0]["AbsentonSinglePunch"].ToString() == ("1")) ? true : false;
            }

        }
    }
    /// <summary>
    /// Lets the user stay only if id 6 appears in the comma-separated per column of their Mst_user
    /// row; otherwise it redirects to welcome.aspx. When no user row matches, the method returns
    /// without redirecting.
    /// </summary>
    private void CheckRights()
    {

        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        if (dt.Rows.Count > 0)
        {
            string currentId = "";
            int pageId = 6;

            bool Found = false;

            string rights = dt.Rows[0]["per"].ToString();
            // Digits build up in currentId, and each id is compared when its trailing comma is
            // reached, so text after the last comma is never compared. For example, per 3,6,9,
            // matches on the second comma, but 3,6 does not match. Two commas in a row make
            // Convert.ToInt32 throw on the empty id.
            for (int i = 0; i < rights.Length; i++)
            {
                object ch;
                ch = rights[i];
                if (ch.ToString() == ",")
                {
                    if (pageId == System.Convert.ToInt32(currentId))
                        Found = true;

                    currentId = "";
                }
                else
                    currentId = currentId + ch.ToString().Trim();
            }
            if (Found == false)
            {

                Response.Redirect("welcome.aspx");

            }
        }
    }

    /// <summary>
    /// OTOption stays 0 when no overtime option is checked; that 0 is passed to the update as it
    /// is.
    /// </summary>
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        int OTOption = 0;
        if (optout.Checked == true)
        {
            OTOption = 1;
        }
        else if (optworking.Checked == true)
        {
            OTOption = 2;
        }
        else if (optearly.Checked == true)
        {
            OTOption = 3;
        }
        string Hours_Worked = "";
        // These are separate ifs, so the last checked option would win. If none is checked,
        // Hours_Worked stays empty, Convert.ToInt32 below throws, and the catch shows the alert
        // that names the hours option.
        if (rdcalallinout.Checked == true)
        {
            Hours_Worked = "1";
        }
        if (RdCalFirstinLastOut.Checked == true)
        {
            Hours_Worked = "2";
        }
        if (RdCalFirstInLastOutWithLunch.Checked == true)
        {
            Hours_Worked = "3";
        }
        // The time boxes show hh:mm, but Decimal.Parse needs a dot, so 05:30 becomes 05.30 and is
        // read as 5.30. The changed text is written back to the box, so a failed save leaves the
        // dotted form on screen.
        string text = txtchekmin.Text;
        text = text.Replace(':', '.');
        txtchekmin.Text = text;

        text = txtmaxearly.Text;
        text = text.Replace(':', '.');
        txtmaxearly.Text = text;

        text = txtmaxrate.Text;
        text = text.Replace(':', '.');
        txtmaxrate.Text = text;

        // The count box gets the same replacement, so a colon typed there is also read as a
        // decimal point.
        text = txtnoofweek.Text;
        text = text.Replace(':', '.');
        txtnoofweek.Text = text;

        try
        {
            // A parse failure in any box and any exception from the update both fall through to
            // the single alert below.
            TelreVo.BusinessObject.UpdateMst_CorpPolicy(Decimal.Parse(txtchekmin.Text.ToString()), Decimal.Parse(txtmaxearly.Text.ToString()), Decimal.Parse(txtmaxrate.Text.ToString()), Decimal.Parse(txtnoofweek.Text.ToString()), chkaaa.Checked, OTOption, System.Convert.ToInt32(Hours_Worked), chkpayroll.Checked, chk2.Checked, Chkfix.Checked);
            Response.Redirect("Welcome.aspx");

        }
        catch (Exception ex)
        {
            string script = "<script> alert('Message: Settings could not be saved. Check the values entered and the hours calculation option :')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Only checks that the text parses as a TimeSpan; the parsed value is thrown away and nothing
    /// is saved. On failure it registers an alert under the key vv, the same key the other handlers
    /// here use.
    /// </summary>
    protected void txtchekmin_TextChanged(object sender, EventArgs e)
    {
        TimeSpan time;
        try
        {
            time = TimeSpan.Parse(txtchekmin.Text);
        }
        catch (Exception ex)
        {
            string script = "<script> alert('Message: Check Time for Remove Duplicate Punch :')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Same check as txtchekmin_TextChanged, applied to the early-arrival limit.
    /// </summary>
    protected void txtmaxearly_TextChanged(object sender, EventArgs e)
    {
        TimeSpan time;
        try
        {
            time = TimeSpan.Parse(txtmaxearly.Text);
        }
        catch (Exception ex)
        {
            string script = "<script> alert('Message: Check Time for Max.Early Hour :')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Same check again, applied to the late-departure limit.
    /// </summary>
    protected void txtmaxrate_TextChanged(object sender, EventArgs e)
    {
        TimeSpan time;
        try
        {
            time = TimeSpan.Parse(txtmaxrate.Text);
        }
        catch (Exception ex)
        {
            string script = "<script> alert('Message: Check Time Max Late departure :')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
}
