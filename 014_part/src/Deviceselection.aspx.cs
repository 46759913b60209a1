/*
 * Lets a user with permission 103 pick a device model and sends them to one of two
 * photo-enrollment pages chosen by that model. On first request Page_Load checks the session, runs
 * the rights check, sets the container style and fills the dropdown with the distinct model names
 * from mst_machineType1. Btnadd_Click compares the selected text against fixed lists of names.
 * Each list leads to EnrollFromPhoto.aspx or EnrollFromPhotoPro2k.aspx, and a name found in none
 * of them shows an alert. Matching is exact and case-sensitive, so a model stored with different
 * spacing or case falls through to the alert.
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

public partial class DeviceselectionEP : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // Response.Redirect with a single argument ends the response, so CheckRights below
            // does not run for a missing session.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            CheckRights();
            if (Database.menutype == "H")
            {
                this.userlist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                this.userlist12.Attributes.Add("class", "container");
            }

            Title = "Device selection";
            // This repeats the session check above; a missing uid has already been redirected by
            // the time this line runs.
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
            }
            else
            {
                DataTable dt;
                // DISTINCT folds a model registered several times into one entry. Text and value
                // are both the model name, which is the string Btnadd_Click compares.
                dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
                    "select distinct MachineType from mst_machineType1");
                DropDownList1.DataSource = dt;
                DropDownList1.DataTextField = "MachineType";
                DropDownList1.DataValueField = "MachineType";
                DropDownList1.DataBind();

            }
        }
    }

    /// <summary>
    /// Reads permission numbers from the comma-separated per column and redirects to welcome.aspx
    /// unless 103 is among them. Only numbers followed by a comma are compared, and when no user
    /// row matches the check is skipped.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
            "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");
        if (dt.Rows.Count > 0)
        {
            string permissionNumber = "";
            int requiredPermission = 103;   //(devise selection)
            bool found = false;
            string rights = dt.Rows[0]["per"].ToString();
            // For 5,103, the loop compares 5 and then 103 and sets found. For 5,103 without the
            // final comma, the last number is never compared and the user is redirected.
            foreach (char chr in rights)
            {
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
                    permissionNumber = permissionNumber + chr.ToString().Trim();
                }
            }
            if (found == false)
            {
                Response.Redirect("welcome.aspx");

            }
        }
    }

    protected void BtnDel_Click(object sender, EventArgs e)
    {

    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }

    protected void Btnadd_Click(object sender, EventArgs e)
    {
        // The selected model name picks the target page. The first, third and fifth groups of
        // names lead to EnrollFromPhoto.aspx, and the second, fourth and sixth to
        // EnrollFromPhotoPro2k.aspx.
        if (DropDownList1.Text == "PRO 1400" || DropDownList1.Text == "PRO 1400T" || DropDownList1.Text == "T52 F(Wifi)" || DropDownList1.Text == "T52F +(Wifi)" ||
               DropDownList1.Text == "RS 9" || DropDownList1.Text == "RS 20 New(Wifi)" || DropDownList1.Text == "T401F+ (Wifi)"
               || DropDownList1.Text == "PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "PRO 1800" ||
               DropDownList1.Text == "T401F +" || DropDownList1.Text == "T401F (New)" ||
               DropDownList1.Text == "RS20+" || DropDownList1.Text == "C101(NRT) WIFI" || DropDownList1.Text == "T62 F" ||
               DropDownList1.Text == "T61 F" || DropDownList1.Text == "T71F" || DropDownList1.Text == "Pro1100+")
        {
            Response.Redirect("EnrollFromPhoto.aspx");
        }
        else if (DropDownList1.Text == "Pro 1900T" || DropDownList1.Text == "Pro 1900" || DropDownList1.Text == "PRO 1001" ||
            DropDownList1.Text == "RS70 New" || DropDownList1.Text == "T28 New"
            || DropDownList1.Text == "PRO 1500" || DropDownList1.Text == "PRO 2 K")
        {
            Response.Redirect("EnrollFromPhotoPro2k.aspx");
        }
        else if (DropDownList1.Text == "AMF 30" || DropDownList1.Text == "AMF 23" || DropDownList1.Text == "AMF T52F+" || DropDownList1.Text == "AMF T52F" ||
            DropDownList1.Text == "AMF 800" || DropDownList1.Text == "AMF 22" || DropDownList1.Text == "AMF 40" || DropDownList1.Text == "AMF 50" || DropDownList1.Text == "AMF 1400T" || DropDownList1.Text == "AMF 1800" || DropDownList1.Text == "AMF 1001" || DropDownList1.Text == "AMF 1100" || DropDownList1.Text == "AMF 1400" || DropDownList1.Text == "AMF 1700")
        {
            Response.Redirect("EnrollFromPhoto.aspx");
        }
        else if (DropDownList1.Text == "AMF 28" || DropDownList1.Text == "AMF 2K" || DropDownList1.Text == "AMF 1900T" || DropDownList1.Text == "AMF 1500" || DropDownList1.Text == "AMF 1900")
        {
            Response.Redirect("EnrollFromPhotoPro2k.aspx");
        }

        else if (DropDownList1.Text == "HF PRO 1400" || DropDownList1.Text == "HF PRO 1400T" || DropDownList1.Text == "HF52 F(Wifi)" || DropDownList1.Text == "HF52F +(Wifi)" ||
               DropDownList1.Text == "HF 9" || DropDownList1.Text == "HF 20 New(Wifi)" || DropDownList1.Text == "HF401F+ (Wifi)"
               || DropDownList1.Text == "HF PRO 1100" || DropDownList1.Text == "HF PRO 1700" || DropDownList1.Text == "HF PRO 1800" ||
               DropDownList1.Text == "HF401F +" || DropDownList1.Text == "HF401F (New)" ||
               DropDownList1.Text == "HF20+" || DropDownList1.Text == "HF101(NRT) WIFI" || DropDownList1.Text == "HF61 F" ||
               DropDownList1.Text == "HF71F" || DropDownList1.Text == "HF Pro1100+")
        {
            Response.Redirect("EnrollFromPhoto.aspx");
        }
        else if (DropDownList1.Text == "HF Pro 1900T" || DropDownList1.Text == "HF Pro 1900" || DropDownList1.Text == "HF PRO 1001" ||
            DropDownList1.Text == "HF70 New" || DropDownList1.Text == "HF28 New"
            || DropDownList1.Text == "HF PRO 1500" || DropDownList1.Text == "HF PRO 2 K")
        {
            Response.Redirect("EnrollFromPhotoPro2k.aspx");
        }
        else
        {
            // The alert is emitted with the response to this postback, so the user stays on the
            // page with the same selection.
            ScriptManager.RegisterStartupScript(this, GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
        }


    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
