/*
 * Serves a device selection page where a signed-in user picks a machine type and is sent to the
 * setup page for that model's family. On first load, Page_Load runs CheckRights against the user's
 * comma-separated permission string, sets the layout width from Database.menutype, redirects
 * guests to Default.aspx and fills DropDownList1 with distinct machine types from
 * mst_machineType1. Btnadd_Click then reads that selection and redirects to Upload_TimeZone.aspx
 * or Pro2kAccesscontrol.aspx, or shows a browser alert for models that do not support hardware
 * setup. Session supplies the user id and the connection string used by both database reads.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
public partial class DeviceselectionAccess : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off response caching so the rights check and session test run on every visit.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        // Postbacks skip the rights check and the reload of the list, so the user's selection is
        // not reset by a rebind before Btnadd_Click reads it.
        if (!this.IsPostBack)
        {

            // CheckRights runs before the session test below; it returns without doing anything
            // when uid is missing, so guests still reach the Default.aspx redirect.
            CheckRights();
            if (Database.menutype == "H")
            {
                userlist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                userlist12.Attributes.Add("class", "container");
            }
            string lang = Convert.ToString(Session["language"]);
            Page.Title = "Device selection";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            // Text and value are bound to the same column, so DropDownList1.Text later returns the
            // machine type name exactly as stored, which is what Btnadd_Click compares against.
            System.Data.DataTable machineTypes = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select distinct MachineType from mst_machineType1");

            DropDownList1.DataSource = machineTypes;
            DropDownList1.DataTextField = "MachineType";
            DropDownList1.DataValueField = "MachineType";

            DropDownList1.DataBind();

        }

    }
    /// <summary>
    /// Redirects to welcome.aspx when the session user id is not a number or when the user's per
    /// column lacks page code 103; if no Mst_user row matches, it returns without redirecting.
    /// </summary>
    private void CheckRights()
    {
        if (Session["uid"] == null)
        {
            return;
        }
        long userId;
        if (!long.TryParse(Session["uid"].ToString().Trim(), out userId))
        {
            Response.Redirect("welcome.aspx");
            return;
        }

        // The id has already been parsed to a long, so only a formatted number is joined into the
        // SQL text.
        System.Data.DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select * from  Mst_user Where  User_Id=" + userId.ToString(CultureInfo.InvariantCulture));
        if (userRows.Rows.Count > 0)
        {

            string permissionNumber = "";
            int pagecode = 103;
            bool Iscode = false;
            string UserCodes = userRows.Rows[0]["per"].ToString();
            // Builds each number character by character and compares it only when a comma is
            // reached, so the last entry counts only if a comma follows it: "101,103," grants
            // access, while "101,103" does not.
            for (int i = 0; i < UserCodes.Length; i++)
            {
                object s = UserCodes[i];
                if (s.ToString() == ",")
                {
                    if (pagecode == Convert.ToInt32(permissionNumber))
                    {
                        Iscode = true;
                    }
                    permissionNumber = "";
                }
                else
                {

                    permissionNumber = permissionNumber + s.ToString().Trim();
                }
            }

            if (Iscode == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }




    protected void BtnDel_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Returns the user to the welcome page without reading the selection.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    /// <summary>
    /// Each group compares the selected name by exact, case-sensitive match. Response.Redirect ends
    /// the request, so the first matching redirect wins and later tests are never reached; the
    /// alert groups return explicitly. A model found in no list leaves the page unchanged.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        // T52 also appears in the HF redirect group, but this earlier test catches it first; both
        // groups send it to the same page.
        if (DropDownList1.Text == "S04 Controler(T)" || DropDownList1.Text == "S02 Controler(T)" || DropDownList1.Text == "T60" || DropDownList1.Text == "C101W" || DropDownList1.Text == "C121"|| DropDownList1.Text == "T61N" || DropDownList1.Text == "RS10 Old" || DropDownList1.Text == "RS70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "T16" || DropDownList1.Text == "T28-Old" || DropDownList1.Text == "T62"|| DropDownList1.Text == "T61" || DropDownList1.Text == "RS20 Old")
        {
            Response.Redirect("Upload_TimeZone.aspx");
        }
        if (DropDownList1.Text == "PRO 1400" || DropDownList1.Text == "PRO 1400T" || DropDownList1.Text == "T52 F(Wifi)" || DropDownList1.Text == "T52F +(Wifi)" || DropDownList1.Text == "RS 9" || DropDownList1.Text == "RS 20 New(Wifi)" || DropDownList1.Text == "T401F+ (Wifi)" || DropDownList1.Text == "PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "PRO 1800" || DropDownList1.Text == "T401F +" || DropDownList1.Text == "T401F (New)" || DropDownList1.Text == "RS20+" || DropDownList1.Text == "C101(NRT) WIFI" || DropDownList1.Text == "T61 F" || DropDownList1.Text == "T71F" || DropDownList1.Text == "Pro1100+")
        {
            // The alert script is registered for this response only, and the handler then stops
            // without navigating.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
            return;
        }
        if (DropDownList1.Text == "Pro 1900T" || DropDownList1.Text == "Pro 1900" || DropDownList1.Text == "PRO 1001" || DropDownList1.Text == "RS70 New" || DropDownList1.Text == "T28 New" || DropDownList1.Text == "PRO 1500" || DropDownList1.Text == "PRO 2 K")
        {
            Response.Redirect("Pro2kAccesscontrol.aspx");
        }

        if (DropDownList1.Text == "S04 Controler(HF)" || DropDownList1.Text == "S02 Controler(HF)" || DropDownList1.Text == "HF60" || DropDownList1.Text == "HF101W" || DropDownList1.Text == "HF121" || DropDownList1.Text == "HF61N" || DropDownList1.Text == "HF10 Old" || DropDownList1.Text == "HF70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "HF16" || DropDownList1.Text == "HF28-Old" || DropDownList1.Text == "HF62" || DropDownList1.Text == "HF61" || DropDownList1.Text == "HF20 Old")
        {
            Response.Redirect("Upload_TimeZone.aspx");
        }
        // PRO 1700, without the HF prefix, is also listed in the earlier unsupported group, so
        // that earlier check stops it first.
        if (DropDownList1.Text == "HF PRO 1400" || DropDownList1.Text == "HF PRO 1400T" || DropDownList1.Text == "HF52 F(Wifi)" || DropDownList1.Text == "HF52F +(Wifi)" || DropDownList1.Text == "HF 9" || DropDownList1.Text == "HF 20 New(Wifi)" || DropDownList1.Text == "HF401F+ (Wifi)" || DropDownList1.Text == "HF PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "HF PRO 1800" || DropDownList1.Text == "HF401F +" || DropDownList1.Text == "HF401F (New)" || DropDownList1.Text == "HF20+" || DropDownList1.Text == "HF101(NRT) WIFI" || DropDownList1.Text == "HF61 F" || DropDownList1.Text == "HF71F" || DropDownList1.Text == "HF Pro1100+")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
            return;
        }
        if (DropDownList1.Text == "HF Pro 1900T" || DropDownList1.Text == "HF Pro 1900" || DropDownList1.Text == "HF PRO 1001" || DropDownList1.Text == "HF70 New" || DropDownList1.Text == "HF28 New" || DropDownList1.Text == "HF PRO 1500" || DropDownList1.Text == "HF PRO 2 K")
        {
            Response.Redirect("Pro2kAccesscontrol.aspx");
        }

        // AMF models follow the same three outcomes: the time zone upload page, an alert, or the
        // access control page.
        if (DropDownList1.Text == "AMF 20" || DropDownList1.Text == "AMF 70")
        {
            Response.Redirect("Upload_TimeZone.aspx");
        }
        if (DropDownList1.Text == "AMF 30" || DropDownList1.Text == "AMF 23" || DropDownList1.Text == "AMF T52F+" || DropDownList1.Text == "AMF T52F" || DropDownList1.Text == "AMF 800" || DropDownList1.Text == "AMF 22" || DropDownList1.Text == "AMF 40" || DropDownList1.Text == "AMF 50" || DropDownList1.Text == "AMF 1400T" || DropDownList1.Text == "AMF 1800" || DropDownList1.Text == "AMF 1001" || DropDownList1.Text == "AMF 1100" || DropDownList1.Text == "AMF 1400" || DropDownList1.Text == "AMF 1700")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
            return;
        }
        if (DropDownList1.Text == "AMF 28" || DropDownList1.Text == "AMF 2K" || DropDownList1.Text == "AMF 1900T" || DropDownList1.Text == "AMF 1500" || DropDownList1.Text == "AMF 1900")
        {
            Response.Redirect("Pro2kAccesscontrol.aspx");
        }

    }
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
