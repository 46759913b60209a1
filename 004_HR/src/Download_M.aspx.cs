/*
 * Lets a user pick attendance devices and pull punch logs from them into the HR database. On first
 * load it binds the device list for the user's branches, marks each device Online or Offline from
 * its last status update, localises labels from an XML file, pre-fills the date range and checks
 * the page right. Button1 tests the selected device's link and reveals the download button when
 * the device is fresh. Button3 queues a GET_LOG_DATA command for each selected online device,
 * waits, then shows the raw punches stored for those devices between the two dates.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Data.SqlClient;
using AjaxControlToolkit;
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using System.Web.UI.WebControls;
using System.Threading;
using System.Xml;
using System.Configuration;
using System.Text;
using System.Web.UI.HtmlControls;

public partial class Download_M : System.Web.UI.Page
{
    protected Label lblDownloadAttendanceFrom;
    protected Label Label1;
    protected ListBox Device_List;
    protected Label lblFromDate;
    protected TextBox txtdate;
    protected CalendarExtender cal1;
    protected Label lblToDate;
    protected TextBox txttodate;
    protected CalendarExtender CalendarExtender1;
    protected Label lblDeviceInfo;
    protected Label Label2;
    protected Label LDev_ID;
    protected Label Label3;
    protected Label LDev_Name;
    protected Label Label11;
    protected Image StatusImg;
    protected GridView Grid1;
    protected Button Button1;
    protected Button Button3;
    protected Button Button4;
    protected Button Button2;
    protected Label UpdateTimeTxt;
    protected Label StatusTxt;
    protected Label mTransIdTxt;
    protected Label lblConnectDevice;
    protected HtmlGenericControl download52;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)(this.Context.Profile); }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(this.Context.ApplicationInstance); }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string ConnectionString = System.Web.HttpContext.Current.Session["con"].ToString().Trim();
        }
        catch (Exception )
        {
        }
        try
        {
            string clientDate = System.Web.HttpContext.Current.Session["ClientDate1"].ToString();
        }
        catch (Exception)
        {
        }
        if (!IsPostBack)
        {
            Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            // Menu type "H" gives the wrapper the fluid container class; any other value gives the
            // fixed-width container class.
            if (Database.menutype == "H")
            download52.Attributes.Add("class", "container-fluid");
            else
            download52.Attributes.Add("class", "container");
            if (Session["language"] != null)
            {

                // Only the file-name part of the session language is used, so the XML file is
                // always looked up directly under App_Data.
                string language = Session["language"].ToString().Trim();
                //loading xml from file
                XmlTextReader xmlreader = new XmlTextReader(Server.MapPath("~/App_Data/" + Path.GetFileName(language) + ".xml"));

                //Read XML dataset
                DataSet ds = new DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
                // Every caption comes from the first row of the Download52 table in the language
                // file.
                if (ds.Tables.Count != 0)
                {
                    lblConnectDevice.Text = ds.Tables["Download52"].Rows[0]["lblConnectDevice"].ToString();
                    lblDownloadAttendanceFrom.Text = ds.Tables["Download52"].Rows[0]["lblDownloadAttendanceFrom"].ToString();
                    Label1.Text = ds.Tables["Download52"].Rows[0]["label1device"].ToString();
                    lblFromDate.Text = ds.Tables["Download52"].Rows[0]["lblFromDate"].ToString();
                    lblToDate.Text = ds.Tables["Download52"].Rows[0]["lblToDate"].ToString();
                    lblDeviceInfo.Text = ds.Tables["Download52"].Rows[0]["lblDeviceInfo"].ToString();
                    Button1.Text = ds.Tables["Download52"].Rows[0]["cmdconnect"].ToString();
                    Button2.Text = ds.Tables["Download52"].Rows[0]["lblclose"].ToString();
                    Label2.Text = ds.Tables["Download52"].Rows[0]["lblid"].ToString();
                    Label3.Text = ds.Tables["Download52"].Rows[0]["lbl3"].ToString();

                }

            }
            DataTable dtdevicelist;
            // Each item shows "ip-type / pwd" and carries MachineIp as its value. The query keeps
            // only machines in the user's permitted branches (Session Branch_per) whose type is in
            // WebSocketLoader.M60devicelist; both lists are spliced in as comma-separated text.
            dtdevicelist = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), "  Select  " +
                     "MachineIp +'-'+MachineType+ +' / '+ pwd  as  Machineno , " +
                   "MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where " +
                    "m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + ") " +
                   " and MachineType in (" + WebSocketLoader.M60devicelist + ") order by MachineNo "
                     );
            if (dtdevicelist.Rows.Count > 0)
            {

                // The " - Online" suffix added here is what Button3_Click later checks, so a
                // device that was stale when the page first loaded stays excluded from downloads
                // until the page is reloaded.
                for (int i = 0; i <= dtdevicelist.Rows.Count - 1; i++)
                {
                    DataTable dtstatus = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  device_id,last_update_time  from  tbl_fkdevice_status where device_id='" + dtdevicelist.Rows[i]["MachineIp"].ToString().Replace("'", "''") + "'");
                    if (dtstatus.Rows.Count > 0 && dtstatus.Rows.Count > 0)
                    {
                        DateTime now = System.DateTime.Now;
                        // last_update_time is round-tripped through its string form, so the parse
                        // depends on the server culture.
                        DateTime lastupdat = System.DateTime.Parse(dtstatus.Rows[0]["last_update_time"].ToString());
                        long diff = now.Ticks - lastupdat.Ticks;
                        // 1,800,000,000 ticks of 100 ns is 180 seconds, so a device counts as
                        // online only if its status was updated within the last three minutes; an
                        // update four minutes old gives diff = 2,400,000,000 and the device is
                        // shown Offline.
                        if (diff < 1800000000)
                        {
                            dtdevicelist.Rows[i]["Machineno"] = dtdevicelist.Rows[i]["Machineno"].ToString() + " - Online";
                        }
                        else
                        {
                            dtdevicelist.Rows[i]["Machineno"] = dtdevicelist.Rows[i]["Machineno"].ToString() + " - Offline";

                        }
                    }
                    else
                    {
                        // A device with no status row is always listed as Offline.
                        dtdevicelist.Rows[i]["Machineno"] = dtdevicelist.Rows[i]["Machineno"].ToString()  + " - Offline";
                    }

                }
            }
            Device_List.DataSource = dtdevicelist;
            Device_List.DataValueField = "MachineIp";
            Device_List.DataTextField = "Machineno";
            Device_List.DataBind();

            try
            {
                // Both dates default to the client date in dd/MM/yyyy; if that session value is
                // missing or cannot be parsed, the server's current date is used instead.
                txtdate.Text = DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy");
                txttodate.Text = DateTime.Parse(System.Web.HttpContext.Current.Session["ClientDate1"].ToString()).ToString("dd/MM/yyyy"); 
            }
            catch (Exception )
            {
                txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy");
                txttodate.Text = DateTime.Now.ToString("dd/MM/yyyy"); ;
            }
            
            CheckRights();
        }
    }
    /// <summary>
    /// Reads the user's comma-separated "per" string and redirects to welcome.aspx unless right 101
    /// is in it. Ids are compared only when a comma is reached, so for per "12,101," the match
    /// happens at the second comma. If no user row is found, no redirect happens.
    /// </summary>
    private void CheckRights()
    {
        DataTable dtrights = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
           "Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");


        if (dtrights.Rows.Count > 0)
        {
            string menuid = "";
            int requiredPermission = 101;
            bool find = false;

            string perstr = dtrights.Rows[0]["per"].ToString();
            for (int j = 0; j < perstr.Length; j++)
            {

                object chr = perstr[j];

                if (chr.ToString() == ",")
                {
                    if (requiredPermission == Convert.ToInt32(menuid))
                    {

                        find = true;

                    }
                    menuid = "";

                }
                else
                {
                    menuid += chr.ToString().Trim();
                }
            }
            if (find == false)
            {
                Response.Redirect("welcome.aspx");
            }

        }

    }
    /// <summary>
    /// Shows the device's name, update time and status for the given serial number. Both the stale
    /// path and the normal path end in CheckDeviceLives; the stale path just returns early.
    /// </summary>
    private void select_device(string deviceSerialNo)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection con;
        con = new SqlConnection(Database._WF_APPLICATION);
        con.Open();
        string deviceId = deviceSerialNo;

        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;
        int exist = 0;

        SqlCommand command = new SqlCommand("select * from tbl_fkdevice_status where device_id=@device_id", con);
        command.Parameters.AddWithValue("@device_id", deviceId);
        SqlDataReader reader = command.ExecuteReader();
        DateTime now = DateTime.Now;
        try
        {

            if (reader.HasRows)
            {
                if (reader.Read())
                {
                    exist = 1;
                    // Column 1 of the status row replaces the list text as the displayed name.
                    LDev_Name.Text = reader.GetString(1);
                    // If column 5 is not valid JSON, the exception skips CheckDeviceLives, and the
                    // catch only closes the reader.
                    JObject recdata = JObject.Parse(reader.GetString(5));
                    DateTime lastupdat = reader.GetDateTime(3);
                    long diff = now.Ticks - lastupdat.Ticks;
                    UpdateTimeTxt.Text = Convert.ToString(lastupdat);

                    // Same three-minute threshold (1,800,000,000 ticks) as the list marking in
                    // Page_Load.
                    if (diff > 1800000000)
                    {
                        // The reader is closed first because CheckDeviceLives reuses the same
                        // connection, and ADO.NET does not allow a new command on a connection
                        // while a reader is still open on it.
                        reader.Close();
                        FKWeb.FKWebTools.CheckDeviceLives(con, StatusImg, UpdateTimeTxt, deviceId);
                        con.Close();
                        return;
                    }
                }
            }
            if (exist == 0)
            {
                LDev_ID.Text = deviceId;
                LDev_Name.Text = Device_List.SelectedItem.Text;

            }
            reader.Close();
            FKWeb.FKWebTools.CheckDeviceLives(con, StatusImg, UpdateTimeTxt, deviceId);
        }
        catch (Exception)
        {
            reader.Close();
        }
        con.Close();
    }
    public void devicestatus(string Devicesrno)
    {
        try
        {
            String query = "select  FK_URL from tbl_fkdevice_status where device_id='" + Devicesrno.ToString().Replace("'", "''") + "' and last_update_fk_time>  DATEADD( MINUTE , -3, GETDATE()) ";
            DataTable dtdevices = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, query);
            if (dtdevices.Rows.Count > 0)
            {
                string URLString=dtdevices.Rows[0]["FK_URL"].ToString();
                URLString = "http://" + URLString + "/UpdateDevice.aspx?DeviceSrno=" + Devicesrno.ToString().Trim();
                WebRequest request = WebRequest.Create(URLString);
                request.Timeout = 5000;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();
                dataStream.Close();
                reader.Close();

            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Tests the link to the selected device. A fresh, connected status row turns the icon green
    /// and shows Button3; a stale one resets connected to 0; a missing row shows "Not Connected". A
    /// row whose connected flag is not 1 ends without any message.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        devicestatus(Device_List.SelectedValue.ToString());
        SqlConnection con;
        con = new SqlConnection(Database._WF_APPLICATION);
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        try
        {
            // Adds the FK_URL column when it is absent. Once the column exists, the ALTER throws
            // and the empty catch ignores it, so this runs harmlessly on every click.
            Database.ExecuteTextDataTable(Database._WF_APPLICATION, "ALter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(500)");
        }
        catch (Exception )
        {
            
        }
        con.Open();
        SqlCommand command = new SqlCommand("select connected,last_update_time,FK_URL from tbl_fkdevice_status where device_id=@device_id", con);
        command.Parameters.AddWithValue("@device_id", Device_List.SelectedValue.ToString());
        SqlDataReader reader = command.ExecuteReader();
        try
        {
            if (reader.HasRows)
            {
                // Only connected = 1 counts; the freshness test below then uses the same
                // 180-second window as Page_Load.
                if (reader.Read() && reader.GetInt32(0) == 1)
                {
                    DateTime now = DateTime.Now;
                    DateTime lastupdat = reader.GetDateTime(1);

                    if (now.Ticks - lastupdat.Ticks > 1800000000)
                    {
                        reader.Close();
                        // A stale device is written back as disconnected, so later status reads
                        // see it as not connected until it reports again.
                        string query = "UPDATE tbl_fkdevice_status SET connected='0' where device_id='" + Device_List.SelectedValue.ToString().Replace("'", "''") + "'";
                        FKWeb.FKWebTools.ExecuteSimpleCmd(con, query);
                        Button3.Visible = false;
                        Button4.Visible = false;
                        StatusImg.ImageUrl = "~/images/redon.png";
                        string script = "<script> alert('Message:  Device Not  Connected')</script>";
                        // Every alert is registered under the key "vv", so at most one alert
                        // script is emitted per request.
                        this.Page.RegisterStartupScript("vv", script.ToString());
                        con.Close();
                        return;
                    }
                    else
                    {
                        StatusImg.ImageUrl = "~/images/greenon.png";
                        Button3.Visible = true;
                        Button4.Visible = false;
                        try
                        {
                            byte[] binCmd = new byte[0];
                            JObject jCmd = new JObject();
                            FKWeb.FKWebCmdTrans cmdTrans = new FKWeb.FKWebCmdTrans();
                            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(System.Web.HttpContext.Current.Session["con"].ToString());
                            string databaseName = builder.InitialCatalog;

                            try
                            {
                                // A NULL FK_URL makes GetString throw; the inner catch skips the
                                // relay call but still reports success.
                                String DeviceURL = reader.GetString(2);
                                String URLString = null;
                                URLString = "http://" + DeviceURL + "/UpdateDevice.aspx?DeviceSrno=" + Device_List.SelectedValue.ToString().Trim();
                                WebRequest request = WebRequest.Create(URLString);
                                request.Timeout = 5000;
                                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                Stream dataStream = response.GetResponseStream();
                                StreamReader responseReader = new StreamReader(dataStream);
                                string responseFromServer = responseReader.ReadToEnd();
                                dataStream.Close();
                                responseReader.Close();
                            }
                            catch (Exception)
                            {
                            }

                        }
                        catch (Exception)
                        {
                        }
                        string script = "<script> alert('Message:  Device Connected Successfully')</script>";
                        this.Page.RegisterStartupScript("vv", script.ToString());
                        reader.Close();
                        con.Close();
                        return;
                    }

                }
            }
            else
            {
                Button3.Visible = false;
                Button4.Visible = false;
                StatusImg.ImageUrl = "~/images/redon.png";
                string script = "<script> alert('Message:  Device Not  Connected')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                reader.Close();
                con.Close();
                return;
            }
            reader.Close();
        }
        catch
        {
           reader.Close();
        }
        con.Close();
    }
    protected void btnrefreash_Click(object sender, EventArgs e)
    {
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Queues a log download for each selected device whose list text contains "- Online", then
    /// shows the stored punches for those devices. Both date boxes must hold exactly dd/MM/yyyy;
    /// shorter text makes Substring throw, and nothing here catches that.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        int anySelected = 0;
        string dates;
        string sdate;
        string endSQLdate;
        string enddatess;
        string deviceStr="";
        foreach (ListItem list in Device_List.Items)
        {
            if (list.Selected == true)
            {
                anySelected = 1;
            }
        }
        // With nothing selected, an alert is shown and no command is queued.
        if (anySelected == 0)
        {
            string script = "<script> alert('Message: Please select Device from Device List')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        foreach (ListItem list in Device_List.Items)
        {
            if (list.Selected == true && list.Text.Contains("- Online"))
            {
                devicestatus(list.Value.ToString());
                // Builds a quoted SQL list of the processed devices, for example 'A','B', with a
                // trailing comma that is removed further down.
                deviceStr = deviceStr + "'" + list.Value.ToString().Replace("'", "''") + "',";
                DateTime dtime;
                // Rearranges dd/MM/yyyy into yyyy/MM/dd so that Convert.ToDateTime reads the year,
                // month and day in a fixed order.
                dates = txtdate.Text.Substring(6, 4) + "/" + txtdate.Text.Substring(3, 2) + "/" + txtdate.Text.Substring(0, 2);
                enddatess = txttodate.Text.Substring(6, 4) + "/" + txttodate.Text.Substring(3, 2) + "/" + txttodate.Text.Substring(0, 2);

                JObject jCmdInput = new JObject();
                FKWeb.FKWebCmdTrans cmdTrans = new FKWeb.FKWebCmdTrans();
                
                if (dates.Length > 0)
                {
                    try
                    {
                        // If a date fails to convert, begin_time or end_time is simply left out of
                        // the JSON command.
                        dtime = Convert.ToDateTime(dates);
                        sdate = FKWeb.FKWebTools.GetFKTimeString14(dtime);
                        jCmdInput.Add("begin_time", sdate);
                    }
                    catch
                    {
                    }
                }

                if (enddatess.Length > 0)
                {
                    try
                    {

                        dtime = Convert.ToDateTime(enddatess);
                        endSQLdate = FKWeb.FKWebTools.GetFKTimeString14(dtime);
                        jCmdInput.Add("end_time", endSQLdate);
                    }
                    catch
                    {
                    }

                }

                try
                {
                    // The compact JSON is packed into the binary buffer format the device command
                    // expects. MakeCmd2024 then queues GET_LOG_DATA for this device and returns a
                    // transaction id. The label keeps only the id of the last device processed.
                    String sJSONout = jCmdInput.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] binOut = new byte[0];
                    cmdTrans.CreateBSCommBufferFromString(sJSONout, ref binOut);
                    if (Database.ismultiusers == "1")
                    {
                        WebSocketLoader.devicestatus(list.Value.ToString());

                    }
                    mTransIdTxt.Text = FKWeb.FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "GET_LOG_DATA", list.Value.ToString(), binOut);
                    
                }
                catch (Exception ex)
                {
                    StatusTxt.Text = "Fail! Get Log Data! " + ex.ToString();
                }
            }

        }
        // A quoted single-character serial plus its comma is four characters, so this test is true
        // whenever at least one online device was processed.
        if (deviceStr.Length > 3)
        {
            String trimmedDevices = "" + deviceStr;
            if (trimmedDevices[trimmedDevices.Length - 1].ToString() == ",")
            {
                trimmedDevices = trimmedDevices.Remove(trimmedDevices.Length - 1);
            }
            deviceStr = trimmedDevices;
            // Blocks the request for ten seconds so that devices have time to upload their logs
            // before the punch table is queried.
            System.Threading.Thread.Sleep(10000);

            // The yyyyMMdd strings match CONVERT style 112 on PunchDateTime. BETWEEN is inclusive,
            // so both the first and the last day are included in the result.
            sdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            dates = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);
            DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(),
              "Select t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime,DeviceIp_SRNo as Device_Srno from  dbo.tran_machinerawpunch t1 " +
            "where    convert(char(10),PunchDateTime,112)  between '" + sdate.Trim().Replace("'", "''") + "' and '" + dates.Trim().Replace("'", "''") + "' " +
            " and DeviceIp_SRNo in (" + deviceStr.ToString()  + ")  order by  convert(char(10),PunchDateTime,112)");



            Grid1.DataSource = dt;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
           
            System.Threading.Thread.Sleep(200);
            string script = "<script> alert('Message: Data Download Complete')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

        }
        
    }
    protected void Button4_Click(object sender, EventArgs e)
    {

        
    }
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
    }
}
