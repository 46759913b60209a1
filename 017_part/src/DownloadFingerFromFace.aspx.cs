/*
 * Lists registered terminals from the device status table, shows the details of the chosen one,
 * and redirects to user, log or device pages once that terminal passes a liveness check. Page_Load
 * runs on every request and sets up the shared connection, the current device id from
 * Session["dev_id"] and the working folders. The list is filled only by refresh_page, which the
 * refresh button and the timer call. Selecting an item stores its value in Session["dev_id"], and
 * select_device reads the id back from there, so that session value is the state the handlers
 * share. Before redirecting to either user page, the page queues a GET_USER_ID_LIST command and
 * keeps its transaction id in Session["trans_id"].
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class DownloadFingerFromFace : System.Web.UI.Page
{
    private const string Cardno = "CardNo";
    private const string Date_Time = "DateTime";
  
    /// <summary>
    /// Pooled connection, reassigned on each request. DetectDevice and select_device run readers on
    /// it and close them before the same connection runs another command.
    /// </summary>
    private SqlConnection msqlConn;
    /// <summary>
    /// Current device id. It is set from Session["dev_id"] at load, overwritten by the list
    /// selection in LogManBtn_Click and read from the session again in select_device. It may be
    /// null when the session holds no device.
    /// </summary>
    private string mDeviceId;

    /// <summary>
    /// Runs before the control event handlers on postbacks too, so every handler sees a fresh
    /// connection and the session's device id.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        msqlConn = FKWeb.FKWebTools.GetDBPool();
        mDeviceId = (string)Session["dev_id"];
        makeConfig();
        // Records when this page last loaded.
        Session["run_time"] = DateTime.Now;


    }
    //-------------------------------------------
    // internal function 
    //-------------------------------------------
    public void refresh_page()
    {
       // Session["con"] must be set: if it is null, ToString throws here, before the list is bound
       // and outside the try below.
       Device_List.DataSource = DetectDevice(HttpContext.Current.Session["con"].ToString());
        Device_List.DataTextField = "DeviceNameField";
        Device_List.DataValueField = "DeviceIDField";

        Device_List.DataBind();

        try
        {
            // A null mDeviceId makes Length throw, and the catch selects the first ("none") item.
            // An id missing from the list gives IndexOf -1, which clears the selection;
            // select_device then fails on the null SelectedItem and lands in the same catch.
            if (mDeviceId.Length != 0)
            {
                Device_List.SelectedIndex = Device_List.Items.IndexOf(Device_List.Items.FindByValue(mDeviceId));
                select_device();
            }
        }
        catch
        {
            Device_List.SelectedIndex = 0;

        }
    }
    protected void LogManBtn_Click(object sender, EventArgs e)
    {
        if (Device_List.SelectedItem == null)
        {
            StatusTxt.Text = "You must select device!";
            return;
        }
        // Unlike UserManBtn_Click, this handler takes the id from the current list selection
        // rather than from the session.
        mDeviceId = Device_List.SelectedItem.Value;
        StatusTxt.Text = "ID=" + mDeviceId;
        // The placeholder "none" row was bound with a null value, so choosing it gives a null or
        // empty id, which is rejected here.
        if ((mDeviceId == null) || (mDeviceId == "") || (mDeviceId.Length == 0))
        {
            StatusTxt.Text = "You must select avaiable device!";; return;
        }

        // A result of 0 is treated as a disconnected device, and no command is queued.
        if (FKWeb.FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, mDeviceId) == 0)
        {
            StatusTxt.Text = "Error: Device has been disconnected!";
            return;
        }

       // Must run before the redirect, because Response.Redirect ends the request.
       emptyUserListTable();

        Response.Redirect("UserManage1.aspx");

    }

    /// <summary>
    /// Builds the list source: a leading "none" row with a null value, then one row for each
    /// status-table device whose Device_Name appears as IsDynDns in mst_machineType1 of the
    /// database named by constr. Each row takes column 1 as its text and column 0 as its value.
    /// count includes every status row, matched or not. With 5 devices of which 2 match, the list
    /// has 3 items but the label reads "Device Count: 5".
    /// </summary>
    public ICollection DetectDevice(String constr)
    {
        DataTable dt = new DataTable();
        int count = 0;

        SqlCommand dCmd = new SqlCommand("select * from tbl_fkdevice_status",
          msqlConn);

        SqlDataReader dReader = dCmd.ExecuteReader();

        dt.Columns.Add(new DataColumn("DeviceNameField", System.Type.GetType("System.String")));
        dt.Columns.Add(new DataColumn("DeviceIDField", System.Type.GetType("System.String")));

        dt.Rows.Add(CreateRow("none", null, dt));
        if (dReader.HasRows)
        {
            while (dReader.Read())
            {
                count++;
                // Runs one extra query per device. The name is trimmed and its single quotes are
                // doubled before it goes into the literal.
                if (Database.ExecuteTextDataTable(constr, "select * from mst_machineType1  Where IsDynDns='" + dReader["Device_Name"].ToString().Trim().Replace("'", "''") + "'").Rows.Count > 0)
                {
                    dt.Rows.Add(CreateRow(dReader.GetString(1), dReader.GetString(0), dt));
                }
            }
        }
        // The reader holds the connection until it is closed.
        dReader.Close();

        StatusTxt.Text = "Device Count: " + count;
        return new DataView(dt);

    }

    /// <summary>
    /// Fills a new row of dt by column position (0 is the text, 1 is the value) but does not add
    /// it; the caller adds it.
    /// </summary>
    private DataRow CreateRow(string Text, string Value, DataTable dt)
    {
        DataRow dr = dt.NewRow();
        dr[0] = Text;
        dr[1] = Value;
        return dr;
    }

    //-------------------------------------------
    // evnet function 
    //-------------------------------------------
    protected void RefreshBtn_Click(object sender, System.EventArgs e)
    {
        refresh_page();
    }

    /// <summary>
    /// Fills the detail labels for the device in Session["dev_id"]. The list selection supplies
    /// label text only when no status row exists.
    /// </summary>
    private void select_device()
    {
        mDeviceId = (string)Session["dev_id"];

        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;

        string sqlstr;
        int f_connected = 0;

        sqlstr = "select * from tbl_fkdevice_status where device_id=@device_id";

        SqlCommand dCmd = new SqlCommand(sqlstr, msqlConn);
        // A null id is sent as an empty string; when no row matches, the code falls through to the
        // blank-details branch.
        dCmd.Parameters.AddWithValue("@device_id", mDeviceId ?? "");

        SqlDataReader dReader = dCmd.ExecuteReader();

        DateTime now = DateTime.Now;

        try
        {
            if (dReader.HasRows)
            {
                if (dReader.Read())
                {
                    f_connected = 1;
                    LDev_ID.Text = mDeviceId;
                    LDev_Name.Text = dReader.GetString(1);

                    // Column 5 holds a JSON object. Bad JSON or a missing key throws, and the
                    // catch only closes the reader, so the labels stay partly filled.
                    Newtonsoft.Json.Linq.JObject dev_info = Newtonsoft.Json.Linq.JObject.Parse(dReader.GetString(5));
                    LDev_Firmware.Text = dev_info["firmware"].ToString();
                    LDev_Support.Text = dev_info["supported_enroll_data"].ToString();

                    DateTime time = dReader.GetDateTime(3);
                    long elapsedTicks = now.Ticks - time.Ticks;

                    UpdateTimeTxt.Text = Convert.ToString(time);

                    // Ticks are 100 ns, so 3 × 60 × 1000 × 10000 = 1,800,000,000 ticks, which is
                    // three minutes. A status row older than that is marked connected='0'.
                    if (elapsedTicks > 3L * 60 * 1000 * 10000)
                    {
                        // The reader is closed first because the same connection runs the UPDATE
                        // next.
                        dReader.Close();
                        sqlstr = "UPDATE tbl_fkdevice_status SET connected='0' where device_id='" + mDeviceId.Replace("'", "''") + "'";
                        FKWeb.FKWebTools.ExecuteSimpleCmd(msqlConn, sqlstr);
                        FKWeb.FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, mDeviceId);
                        return;
                    }
                }
            }
            if (f_connected == 0)
            {
                LDev_ID.Text = mDeviceId;
                LDev_Name.Text = Device_List.SelectedItem.Text;
                LDev_Firmware.Text = "";
                LDev_Support.Text = "";
            }
            dReader.Close();
            FKWeb.FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, mDeviceId);
        }
        catch (Exception ex)
        {
            dReader.Close();
        }
    }
    protected void Device_List_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        StatusTxt.Text = Device_List.SelectedItem.Value;

        // Stored in the session first because select_device reads the id from there, not from the
        // list.
        Session["dev_id"] = Device_List.SelectedItem.Value;
        select_device();
    }

    protected void RTLogBtn_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("RTLogView.aspx");
    }

    protected void UserManBtn_Click(object sender, System.EventArgs e)
    {
        if (Device_List.SelectedItem == null)
        {
            StatusTxt.Text = "You must select device!";
            return;
        }
        // Uses the id read from the session in Page_Load, not the current selection.
        if ((mDeviceId == null) || (mDeviceId == "") || (mDeviceId.Length == 0))
        {
            StatusTxt.Text = "You must select avaiable device!";; return;
        }
        if (FKWeb.FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, mDeviceId) == 0)
        {
            StatusTxt.Text = "Error: Device has been disconnected!";
            return;
        }        
        emptyUserListTable();
        Session["operation"] = 0;
        Response.Redirect("UserManage.aspx");
       
    }
    public void emptyUserListTable()
    {
        // The value MakeCmd returns is kept in Session["trans_id"]. Both user-management buttons
        // call this method.
        Session["trans_id"] = FKWeb.FKWebTools.MakeCmd(msqlConn, "GET_USER_ID_LIST", mDeviceId, null);
    }
    /// <summary>
    /// JavaScriptStringEncode keeps quotes or line breaks in msgStr from ending the alert string.
    /// Because the key "alert" is fixed, only the first block registered per request is emitted.
    /// </summary>
    public void ShowMessage(string msgStr)
    {
        System.Text.StringBuilder sbScript = new System.Text.StringBuilder();
        sbScript.Append("<script type = 'text/javascript'>");
        sbScript.Append("window.onload=function(){");
        sbScript.Append("alert('");
        sbScript.Append(HttpUtility.JavaScriptStringEncode(msgStr));
        sbScript.Append("')};");
        sbScript.Append("</script>");
        ClientScript.RegisterClientScriptBlock(this.GetType(), "alert", sbScript.ToString());
    }

    protected void DevManBtn_Click(object sender, System.EventArgs e)
    {
        // No selection check here: only the session device id decides.
        if ((mDeviceId == null) || (mDeviceId == "") || (mDeviceId.Length == 0))
        {
            StatusTxt.Text = "You must select avaiable device!";; return;
        }
        if (FKWeb.FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, mDeviceId) == 0)
        {
            StatusTxt.Text = "Error: Device has been disconnected!";
            return;
        }

        Response.Redirect("DeviceManage.aspx");
    }
    private void Enables(bool flag)
    {
    }
    protected void Timer_Watch(object sender, EventArgs e)
    {
        // Sets the next tick to 3000 ms. The label is then overwritten with the current time,
        // replacing the device count that DetectDevice wrote.
        Timer.Interval = 3000;
        refresh_page();
        StatusTxt.Text = "Current Time  " + Convert.ToString(DateTime.Now);
    
    }

    protected void RTEnrollBtn_Click(object sender, EventArgs e)
    {      
        Response.Redirect("RTEnrollView.aspx");
    }

    /// <summary>
    /// GetDirectoryName keeps the part before the last separator. A setting of C:\a\b\ yields
    /// C:\a\b, while C:\a\b yields C:\a. Each folder is created only when missing, and
    /// CreateDirectory also creates missing parent folders. The photo folder sits under the page's
    /// own folder.
    /// </summary>
    private void makeConfig()
    {
       string dir = System.IO.Path.GetDirectoryName(System.Configuration.ConfigurationManager.AppSettings["DefaultDir"]);
       string img_dir = System.IO.Path.GetDirectoryName(System.Configuration.ConfigurationManager.AppSettings["LogImgRootDir"]);
       string bin_dir = System.IO.Path.GetDirectoryName(System.Configuration.ConfigurationManager.AppSettings["FirmwareBinDir"]);

       string photo_dir = Server.MapPath(".") + "\\photo\\";

        if (!System.IO.Directory.Exists(dir))
            System.IO.Directory.CreateDirectory(dir);
        if (!System.IO.Directory.Exists(img_dir))
            System.IO.Directory.CreateDirectory(img_dir);
        if (!System.IO.Directory.Exists(bin_dir))
            System.IO.Directory.CreateDirectory(bin_dir);
        if (!System.IO.Directory.Exists(photo_dir))
            System.IO.Directory.CreateDirectory(photo_dir);

    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
