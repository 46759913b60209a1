/*
 * Lets a signed-in user who holds permission 103 pick a device model, then sends them to the
 * hardware setup page that serves that model. On the first load the page checks the session and
 * the user's rights, sets the layout class and fills DropDownList1 with each distinct MachineType
 * in mst_machineType1. The add button compares the selected name against fixed lists and against
 * WebSocketLoader.M60devicelist to choose a redirect target, or shows an alert. Postbacks skip all
 * of the loading.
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


using System.Net.Sockets;
using System.Data;
public partial class DeviceselectionH : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {

        // Turning off caching makes a Back navigation request the page again, so the session and
        // rights checks run again instead of the browser showing a stored copy.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // This runs before the session check, so it runs on each first visit, even for a
            // request that is about to be redirected.
            WebSocketLoader.loaddevice();
            if (Session["uid"] == null)
            {
                // Redirect with one argument ends the request. CheckRights relies on this, because
                // it converts Session["uid"] without checking it for null.
                Response.Redirect("Default.aspx");
                return;
            }
            // This must follow the uid check. A user without the permission is sent to
            // welcome.aspx before the list is filled.
            CheckRights();
            // Database.menutype picks the width: "H" gives the full-width container-fluid class,
            // and any other value gives the fixed-width container class.
            if (Database.menutype == "H")
            {
                userlist12.Attributes.Add("class", "container-fluid");

            }
            else
            {
                userlist12.Attributes.Add("class", "container");
            }

            Title = "Device selection";
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }


            // DISTINCT keeps each machine type once in the list, even if the table holds it on
            // several rows.
            string machineTypeSql = "select distinct MachineType from mst_machineType1";

            DataTable dtMachineTypes = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), machineTypeSql);
            DropDownList1.DataSource = dtMachineTypes;
            DropDownList1.DataTextField = "MachineType";
            // Text and value come from the same column, so DropDownList1.Text, which returns the
            // selected value, is the machine type name that Btnadd_Click matches.
            DropDownList1.DataValueField = "MachineType";
            DropDownList1.DataBind();



        }

    }

    /// <summary>
    /// Reads the current user's Mst_User row and looks for the code 103 in its comma-separated per
    /// column. A user without it is sent to welcome.aspx.
    /// </summary>
    private void CheckRights()
    {

        // Convert.ToInt32 throws on a uid that is not a number, so only a number ends up in the
        // SQL text.
        string strsqlper = "Select * from  Mst_user Where  User_Id=" + Convert.ToInt32(Session["uid"].ToString().Trim());
        DataTable dtuser = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), strsqlper);

        // When no row matches the uid, nothing is checked and the page keeps loading.
        if (dtuser.Rows.Count > 0)
        {
            string permissionNumber = "";
            Int32 requiredPermission = 103;
            bool permit = false;
            string percode = dtuser.Rows[0]["per"].ToString();
            // Each code is built up character by character and tested only when a comma arrives.
            // For example, "5,103," yields 5 and then 103, so permit becomes true. With "5,103"
            // the final 103 has no comma after it and is never tested. Two commas in a row leave
            // permissionNumber empty, and Convert.ToInt32 then throws.
            for (int i = 0; i < percode.Length; i++)
            {
                if (percode[i].ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(permissionNumber))
                    {
                        permit = true;
                    }
                    permissionNumber = "";

                }
                else
                {
                    // Trim turns a space into an empty string, so "5, 103," still parses as 5 and
                    // 103.
                    permissionNumber = permissionNumber + percode[i].ToString().Trim();
                }

            }

            if (!permit)
            {
                Response.Redirect("welcome.aspx");
                return;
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
        // Branches are tested in order, the first match wins, and comparisons are exact and
        // case-sensitive. A name listed in two branches takes the earlier one: T52 is in this list
        // and in the HF group below, so it always gets this alert. PRO 1700 sits in two lists that
        // both lead to Pro_PHardware.aspx.
        if (DropDownList1.Text == "AT-Series" || DropDownList1.Text == "RT-Series" || DropDownList1.Text == "S04 Controler(T)" || DropDownList1.Text == "S02 Controler(T)" || DropDownList1.Text == "T60" || DropDownList1.Text == "C101W" || DropDownList1.Text == "C121" || DropDownList1.Text == "T61N" || DropDownList1.Text == "RS10 Old" || DropDownList1.Text == "RS70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "T16" || DropDownList1.Text == "T28-Old" || DropDownList1.Text == "T62" || DropDownList1.Text == "T61" || DropDownList1.Text == "RS20 Old")
        {


            // The script is registered under key "dd" and runs in the browser when the postback
            // response loads, so the user stays on this page.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
            
        }
        else if (DropDownList1.Text == "All Finger/Face Device" || DropDownList1.Text == "AP-Series" || DropDownList1.Text == "RP-Series" || DropDownList1.Text == "PRO 1400" || DropDownList1.Text == "PRO 1400T" || DropDownList1.Text == "T52 F(Wifi)" || DropDownList1.Text == "T52F +(Wifi)" || DropDownList1.Text == "RS 9" || DropDownList1.Text == "RS 20 New(Wifi)" || DropDownList1.Text == "T401F+ (Wifi)" || DropDownList1.Text == "PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "PRO 1800" || DropDownList1.Text == "T401F +" || DropDownList1.Text == "T401F (New)" || DropDownList1.Text == "RS20+" || DropDownList1.Text == "C101(NRT) WIFI" || DropDownList1.Text == "T62 F" || DropDownList1.Text == "T61 F" || DropDownList1.Text == "T71F" || DropDownList1.Text == "Pro1100+")
        {


            Response.Redirect("Pro_PHardware.aspx");
        }
        else if (WebSocketLoader.M60devicelist.Contains(DropDownList1.Text))
        {
            // This is reached only for names that neither list above matched. Which models land
            // here depends on what WebSocketLoader.M60devicelist holds when the button is clicked.
            Response.Redirect("S_Hardware.aspx");
        }
        else if (DropDownList1.Text == "AB-Series" || DropDownList1.Text == "RB-Series" || DropDownList1.Text == "PRO 1100F" || DropDownList1.Text == "PRO 1400F" || DropDownList1.Text == "Pro1100 Mini" || DropDownList1.Text == "RS 910(18 Digit)" || DropDownList1.Text == "RS 910" || DropDownList1.Text == "T501 Mini" || DropDownList1.Text == "T304F Mini" || DropDownList1.Text == "RS 9N" || DropDownList1.Text == "RS 9W" || DropDownList1.Text == "T 304F+" || DropDownList1.Text == "RS 70F" || DropDownList1.Text == "T 28F")
        {


            Response.Redirect("S_Hardware.aspx");

        }

        else if (DropDownList1.Text == "EN-Face/Finger" || DropDownList1.Text == "EN-Finger")
        {
            Response.Redirect("S_Hardware.aspx");
        }
        else if (DropDownList1.Text == "AF-Series" || DropDownList1.Text == "RF-Series" || DropDownList1.Text == "PRO 2 K" || DropDownList1.Text == "PRO 1400+" || DropDownList1.Text == "PRO 1500" || DropDownList1.Text == "Pro1800+" || DropDownList1.Text == "Pro 1900" || DropDownList1.Text == "Pro T52F")
        {


            Response.Redirect("ProHardwareSetup.aspx");

        }
        else if (DropDownList1.Text == "PRO 1600")
        {


            // Only PRO 1600 goes to this download page.
            Response.Redirect("Download_Pro1600H.aspx");

        }
        ///////////////////HF SERISES HERE////////////////////////////



        else if (DropDownList1.Text == "S04 Controler(HF)" || DropDownList1.Text == "S02 Controler(HF)" || DropDownList1.Text == "HF60" || DropDownList1.Text == "HF101W" || DropDownList1.Text == "HF121" || DropDownList1.Text == "HF61N" || DropDownList1.Text == "HF10 Old" || DropDownList1.Text == "HF70 Old" || DropDownList1.Text == "T52" || DropDownList1.Text == "HF16" || DropDownList1.Text == "HF28-Old" || DropDownList1.Text == "HF62" || DropDownList1.Text == "HF61" || DropDownList1.Text == "HF20 Old")
        {


            Response.Redirect("UserManager_52.aspx");
        }

        else if (DropDownList1.Text == "HF PRO 1400" || DropDownList1.Text == "HF PRO 1400T" || DropDownList1.Text == "HF52 F(Wifi)" || DropDownList1.Text == "HF52F +(Wifi)" || DropDownList1.Text == "HF 9" || DropDownList1.Text == "HF 20 New(Wifi)" || DropDownList1.Text == "HF401F+ (Wifi)" || DropDownList1.Text == "HF PRO 1100" || DropDownList1.Text == "PRO 1700" || DropDownList1.Text == "HF PRO 1800" || DropDownList1.Text == "HF401F +" || DropDownList1.Text == "HF401F (New)" || DropDownList1.Text == "HF20+" || DropDownList1.Text == "HF101(NRT) WIFI" || DropDownList1.Text == "HF61 F" || DropDownList1.Text == "HF71F" || DropDownList1.Text == "HF Pro1100+")
        {



            Response.Redirect("Pro_PHardware.aspx");

        }



        else if (DropDownList1.Text == "HF Pro 1900T" || DropDownList1.Text == "HF Pro 1900" || DropDownList1.Text == "HF PRO 1001" || DropDownList1.Text == "HF70 New" || DropDownList1.Text == "HF28 New" || DropDownList1.Text == "HF PRO 1500" || DropDownList1.Text == "HF PRO 2 K")
        {


            Response.Redirect("ProHardwareSetup.aspx");

        }


        else if (DropDownList1.Text == "AMF 20" || DropDownList1.Text == "AMF 70")
        {

            // AMF 20 and AMF 70 go to the same target as the HF controller group, not to the
            // targets of the other AMF lists.
            Response.Redirect("UserManager_52.aspx");
        }


        else if (DropDownList1.Text == "AMF 1100 Mini" || DropDownList1.Text == "AMF 60" || DropDownList1.Text == "AMF 23+" || DropDownList1.Text == "AMF 30" || DropDownList1.Text == "AMF 23" || DropDownList1.Text == "AMF T52F+" || DropDownList1.Text == "AMF T52F" || DropDownList1.Text == "AMF 800" || DropDownList1.Text == "AMF 22" || DropDownList1.Text == "AMF 40" || DropDownList1.Text == "AMF 50" || DropDownList1.Text == "AMF 1400T" || DropDownList1.Text == "AMF 1800" || DropDownList1.Text == "AMF 1001" || DropDownList1.Text == "AMF 1100" || DropDownList1.Text == "AMF 1400" || DropDownList1.Text == "AMF 1700" || DropDownList1.Text == "AMF 700")
        {



            Response.Redirect("Pro_PHardware.aspx");

        }



        else if (DropDownList1.Text == "AMF 1400+" || DropDownList1.Text == "AMF 1800+" || DropDownList1.Text == "AMF 28" || DropDownList1.Text == "AMF 2K" || DropDownList1.Text == "AMF 1900T" || DropDownList1.Text == "AMF 1500" || DropDownList1.Text == "AMF 1900")
        {


            Response.Redirect("ProHardwareSetup.aspx");

        }

        else
        {
            // Any name found in no list ends here, including a machine type added to
            // mst_machineType1 later. Supporting a new model means adding its exact name to one of
            // the branches above.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "dd", "alert('Message: This Device Model Not support Hardware Setup !')", true);
           
        }




    }

    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
