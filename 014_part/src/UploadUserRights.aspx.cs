/*
 * Lets a signed-in user pick a device model and either sends the choice to a matching user-rights
 * upload page or shows an alert. On the first, non-postback load, CheckRights reads the user's row
 * and sends anyone lacking permission code 103 to welcome.aspx. Next, a missing session uid sends
 * the visitor to Default.aspx; otherwise the model list is bound from mst_machineType1.
 * Btnadd_Click then compares the selected model against fixed groups of names: two groups
 * redirect, and every other model, listed or not, gets the same not-supported alert.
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
using System.Globalization;


public partial class Deviceselection_UploadUserRights : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Sent on every request, postbacks included, so the browser does not reuse a cached copy
        // of the page.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!Page.IsPostBack)
        {
            // Runs before the uid check below; with no uid, CheckRights returns at once and the
            // redirect to Default.aspx deals with the visitor.
            CheckRights();
            // The menutype value only chooses the width of the userlist12 wrapper: container-fluid
            // for "H", the fixed container for any other value.
            if (Database.menutype == "H")
            {
                userlist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                userlist12.Attributes.Add("class", "container");
            }

                Page.Title = "Device selection";

            if (Session["uid"] == null)
            {
                // Response.Redirect with one argument ends the response, so no list is bound for a
                // visitor without a session.
                Response.Redirect("Default.aspx");
            }
            else
            {
                // Text and value both come from MachineType, so DropDownList1.Text in Btnadd_Click
                // is the exact model name that the fixed groups compare against.
                DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select distinct MachineType from mst_machineType1");
                DropDownList1.DataSource = dt;
                DropDownList1.DataTextField = "MachineType";
                DropDownList1.DataValueField = "MachineType";
                DropDownList1.DataBind();
            }           
          }
    }
    /// <summary>
    /// Redirects to welcome.aspx unless code 103 is among the entries of the per column in the
    /// user's Mst_user row. It returns without checking when there is no uid, and when no row
    /// matches the id the page keeps loading.
    /// </summary>
    void CheckRights()
    {
        if (Session["uid"] == null)
        {
            return;
        }
        long userId = System.Convert.ToInt64(Session["uid"].ToString().Trim(), CultureInfo.InvariantCulture);
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + userId.ToString(CultureInfo.InvariantCulture) + "");
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            // Code 103 in the user's comma-separated "per" list grants this page. For "5,103,",
            // the second entry sets found.
            int requiredPermission = 103;
            bool found = false;
            string rights = dt.Rows[0]["per"].ToString();
            // Builds each entry one character at a time and compares it only when a comma ends it,
            // so the list must end with a comma for its last entry to count: for "5,103" the 103
            // is never compared. An empty entry, as in "5,,103,", makes Convert.ToInt32 throw
            // FormatException.
            for (int i = 0; i < rights.Length; i++)
            {
                if (rights[i].ToString() == ",")
                {
                    if (requiredPermission == System.Convert.ToInt32(permissionNumber))
                    {
                        found = true;
                    }
                    permissionNumber = "";
                }
                else
                {
                    // Trim on a single character drops a space, so "5, 103," still yields the
                    // entry 103.
                    permissionNumber = permissionNumber + rights[i].ToString().Trim();
                }
            }
            // Once an entry matches, found stays true; later entries cannot clear it.
            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }


        }
    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Leaves for Welcome.aspx without using the selection.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Tests the selected model against fixed groups in order, and the first group that matches
    /// decides the outcome. Each alert branch returns and each redirect ends the response, so later
    /// groups are not reached.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        // Matching is exact and case-sensitive, so "PRO 1800" and "Pro1800+" fall into different
        // groups below.
        if (DropDownList1.Text == "S04 Controler(T)" || DropDownList1.Text == "S02 Controler(T)" || DropDownList1.Text == "T60" || DropDownList1.Text == "C101W" || DropDownList1.Text == "C121"
            || DropDownList1.Text == "T61N" || DropDownList1.Text == "RS10 Old" || DropDownList1.Text == "RS70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "T16" || DropDownList1.Text == "T28-Old"
            || DropDownList1.Text == "T62" || DropDownList1.Text == "T61" || DropDownList1.Text == "RS20 Old")
        {
            // Every branch uses the same script key "dd", and only one branch registers per click,
            // so a single alert reaches the browser.
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        if (DropDownList1.Text == "PRO 1400" || DropDownList1.Text == "PRO 1400T" || DropDownList1.Text == "T52 F(Wifi)" || DropDownList1.Text == "T52F +(Wifi)"
      || DropDownList1.Text == "RS 9" || DropDownList1.Text == "RS 20 New(Wifi)" || DropDownList1.Text == "T401F+ (Wifi)" || DropDownList1.Text == "PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "PRO 1800"
      || DropDownList1.Text == "T401F +" || DropDownList1.Text == "T401F (New)" || DropDownList1.Text == "RS20+" || DropDownList1.Text == "C101(NRT) WIFI" || DropDownList1.Text == "T62 F"
      || DropDownList1.Text == "T61 F" || DropDownList1.Text == "T71F" || DropDownList1.Text == "Pro1100+")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        if (DropDownList1.Text == "Pro1100 Mini" || DropDownList1.Text == "RS 910(18 Digit)" || DropDownList1.Text == "RS 910" || DropDownList1.Text == "T501 Mini" || DropDownList1.Text == "T304F Mini" || DropDownList1.Text == "RS 9N" || DropDownList1.Text == "RS 9W" || DropDownList1.Text == "T 304F+" || DropDownList1.Text == "RS 70F"|| DropDownList1.Text=="T 28F")
        {

            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;

        }
        // These models go to F_uploadUserRights.aspx; the redirect ends the response, so the
        // checks below do not run for them.
        if (DropDownList1.Text == "PRO 2 K" || DropDownList1.Text == "PRO 1400+" || DropDownList1.Text == "PRO 1500" || DropDownList1.Text == "Pro1800+" || DropDownList1.Text == "Pro 1900" || DropDownList1.Text=="Pro T52F")
        {
            Response.Redirect("F_uploadUserRights.aspx");

        }
        if (DropDownList1.Text == "PRO 1600")
        {

            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;

        }

        // Models in this group go to UserManager_52.aspx, again ending the response.
        if (DropDownList1.Text == "S04 Controler(HF)" || DropDownList1.Text == "S02 Controler(HF)" || DropDownList1.Text == "HF60" || DropDownList1.Text == "HF101W" || DropDownList1.Text == "HF121"
           || DropDownList1.Text == "HF61N" || DropDownList1.Text == "HF10 Old" || DropDownList1.Text == "HF70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "HF16" || DropDownList1.Text == "HF28-Old"
           || DropDownList1.Text == "HF62" || DropDownList1.Text == "HF61" || DropDownList1.Text == "HF20 Old")
        {
            Response.Redirect("UserManager_52.aspx");
        }
        if (DropDownList1.Text == "HF PRO 1400" || DropDownList1.Text == "HF PRO 1400T" || DropDownList1.Text == "HF52 F(Wifi)" || DropDownList1.Text == "HF52F +(Wifi)"
      || DropDownList1.Text == "HF 9" || DropDownList1.Text == "HF 20 New(Wifi)" || DropDownList1.Text == "HF401F+ (Wifi)" || DropDownList1.Text == "HF PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "HF PRO 1800"
      || DropDownList1.Text == "HF401F +" || DropDownList1.Text == "HF401F (New)" || DropDownList1.Text == "HF20+" || DropDownList1.Text == "HF101(NRT) WIFI" || DropDownList1.Text == "HF61 F"
      || DropDownList1.Text == "HF71F" || DropDownList1.Text == "HF Pro1100+")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        if (DropDownList1.Text == "HF Pro 1900T" || DropDownList1.Text == "HF Pro 1900" || DropDownList1.Text == "HF PRO 1001" || DropDownList1.Text == "HF70 New" || DropDownList1.Text == "HF28 New"
            || DropDownList1.Text == "HF PRO 1500" || DropDownList1.Text == "HF PRO 2 K")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        if (DropDownList1.Text == "AMF 20" || DropDownList1.Text == "AMF 70")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        if (DropDownList1.Text == "AMF 1100 Mini" || DropDownList1.Text == "AMF 60" || DropDownList1.Text == "AMF 23+" || DropDownList1.Text == "AMF 30"
          || DropDownList1.Text == "AMF 23" || DropDownList1.Text == "AMF T52F+" || DropDownList1.Text == "AMF T52F" || DropDownList1.Text == "AMF 800" || DropDownList1.Text == "AMF 22" || DropDownList1.Text == "AMF 40" || DropDownList1.Text == "AMF 50"
          || DropDownList1.Text == "AMF 1400T" || DropDownList1.Text == "AMF 1800" || DropDownList1.Text == "AMF 1001" || DropDownList1.Text == "AMF 1100" || DropDownList1.Text == "AMF 1400" || DropDownList1.Text == "AMF 1700" || DropDownList1.Text == "AMF 700")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
            return;
        }
        // Any model name not in the groups above, including one newly added to mst_machineType1,
        // ends here with the same alert.
        ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Access Control in Cloud !')", true);
    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
