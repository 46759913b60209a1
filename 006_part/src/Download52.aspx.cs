/*
 * Lets a signed-in user pick an attendance device, probe it through a remote HTTP endpoint, start
 * log downloads on it, and view the raw punches already stored for it. Page_Load sends users
 * without Session["uid"] to Default.aspx. On first load it applies localized captions, fills
 * Device_List from devices in the user's permitted branches and listed device types, and puts
 * today's date in both date boxes as dd/MM/yyyy. CheckRights runs on every request. The remote
 * calls share one pattern: a GET with a 5-second timeout whose reply's first character is read as
 * a status digit, where 0 means failure.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using System.Data.OleDb;
using System.IO;
using System.Net;
using System.Data;
using System.Configuration;

public partial class Download52 : System.Web.UI.Page
{
    /// <summary>
    /// Reads the comma-separated per column of the current user's Mst_user row and redirects to
    /// welcome.aspx unless page id 101 is in it. An id is compared only when a comma follows it, so
    /// "5,101," grants access but "5,101" does not, because the trailing 101 is never compared. Two
    /// commas in a row give an empty id, which Convert.ToInt32 cannot parse and throws on. When no
    /// user row exists, no redirect happens.
    /// </summary>
    private void CheckRights()
    {
        DataTable dt;
        dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select * from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dt.Rows.Count > 0)
        {
            string currentId = "";
            int CurrentPageId;
            Boolean IsRight = false;
            string Pages;
            Pages = dt.Rows[0]["per"].ToString();
            CurrentPageId = 101;

            for (int i = 0; i < Pages.Length; i++)
            {
                char c;
                c = Pages[i];
                if (c.ToString() == ",")
                {
                    if (CurrentPageId == Convert.ToInt32(currentId))
                    {
                        IsRight = true;
                    }
                    currentId = "";
                }
                else
                {
                    // Trimming each character drops spaces, so "5, 101," still yields the id 101.
                    currentId = currentId + c.ToString().Trim();
                }
            }
            if (IsRight == false)
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Response.Redirect ends the response, so nothing below runs for a request without a user
        // id.
        if (Session["uid"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        if (!IsPostBack)
        {
            // A menutype of "H" picks Bootstrap's full-width container-fluid class; any other
            // value uses the fixed-width container.
            if (Database.menutype == "H")
            {
                download52.Attributes.Add("class", "container-fluid");
            }
            else
            {
                download52.Attributes.Add("class", "container");
            }

            // Captions come from App_Data/<language>.xml, with each one read from the first row of
            // its Download52 element; a file without that element throws when indexed.
            if (Session["language"] != null)
            {
                string lanChoose = Session["language"].ToString().Trim();
                System.Xml.XmlTextReader xmlreader = new System.Xml.XmlTextReader(Server.MapPath("~/App_Data/" + lanChoose + ".xml"));
                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(xmlreader);
                xmlreader.Close();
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

            DataTable dt;
            // The union puts a placeholder row whose value is '0' ahead of the devices. Real rows
            // use MachineIp as the value and "MachineIp / pwd" as the shown text. Branch_per and
            // timmydevicelist are spliced into IN lists, so each must be a comma-separated list of
            // ids.
            dt = Database.ExecuteTextDataTable(Session["con"].ToString().Trim(), " select '0' as Machineno, 'Select Device' as MachineIp  union all " +
                          "Select  MachineIp +' / '+ pwd  as  Machineno , MachineIp " +
                          "from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId " +
                          "and b.BranchId in(" + Session["Branch_per"].ToString() + ") " +
                          "and MachineType in("+ WebSocketLoader.timmydevicelist + ") " +
                          "order by MachineNo  ");

            Device_List.DataSource = dt;
            Device_List.DataValueField = "MachineIp";
            Device_List.DataTextField = "Machineno";
            Device_List.DataBind();
            // The download and view handlers slice these dates by fixed character positions, so
            // the dd/MM/yyyy format must stay as it is.
            txtdate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            txttodate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            CheckRights();
        }
        else
        {
            // Rights are checked again on postbacks, so every handler below runs only for users
            // holding page 101.
            CheckRights();
        }
    }

    /// <summary>
    /// Probes the selected device by calling the remote Default.aspx with Devicesrno set to the
    /// selected IP. Any exception, such as a timeout, an empty reply or a first character that is
    /// not a digit, returns without touching the lamp image or the buttons.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        String URL;
        URL = ConfigurationManager.ConnectionStrings["RT_Series_Url"].ConnectionString;

        URL = URL + "Default.aspx?Devicesrno=" + Device_List.SelectedValue.ToString();
        int status = 0;
        HttpWebResponse httpWebResponse;

        try
        {
            WebRequest webRequest = WebRequest.Create(URL);
            webRequest.Timeout = 5000; // timeout 5s
            httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream objStream;
            objStream = httpWebResponse.GetResponseStream();
            StreamReader sr = new StreamReader(objStream);
            // Only the first character of the trimmed reply counts: " 1OK" gives 1, "0" gives 0,
            // and "12" gives 1.
            status = int.Parse(sr.ReadToEnd().Trim().ToString().Substring(0, 1));
            objStream.Close();
            sr.Close();
        }
        catch (Exception ex)
        {

            return;
        }
        // Status 0 hides both download buttons and shows the red lamp. Any other digit shows the
        // green lamp and Button4 (new logs), while Button3 stays hidden.
        if (status == 0)
        {
            Button3.Visible = false;
            Button4.Visible = false;
            StatusImg.ImageUrl = "~/images/redon.png";
        }
        else
        {
            StatusImg.ImageUrl = "~/images/greenon.png";
            Button3.Visible = false;
            Button4.Visible = true;
            String script;
            Type cstype = this.GetType();
            script = "<script> alert('Message:  Device Connected Successfully')</script>";
            // Every alert on this page registers under the key "vv"; each request path here
            // registers at most one.
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }

    protected void btnrefreash_Click(object sender, EventArgs e)
    {

    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Asks the remote service to download all logs of the selected device between the two dates.
    /// Both date boxes must be non-empty. Text shorter than ten characters makes Substring throw,
    /// and this happens outside the try.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        if (txtdate.Text != "" && txttodate.Text != "")
        {
            String URL;
            String fromDate;
            String toDate;
            URL = ConfigurationManager.ConnectionStrings["RT_Series_Url"].ConnectionString;
            // Reorders dd/MM/yyyy into yyyy-MM-dd by taking characters 6–9, then 3–4, then 0–1.
            fromDate = txtdate.Text.Substring(6, 4) + "-" + txtdate.Text.Substring(3, 2) + "-" + txtdate.Text.Substring(0, 2);
            toDate = txttodate.Text.Substring(6, 4) + "-" + txttodate.Text.Substring(3, 2) + "-" + txttodate.Text.Substring(0, 2);
            URL = URL + "Default.aspx?Download_All_log=" + Device_List.SelectedValue.ToString() + "&from_date=" + fromDate + "&to_date=" + toDate;
            int status = 0;
            HttpWebResponse httpWebResponse;
            try
            {
                WebRequest webRequest = WebRequest.Create(URL);
                webRequest.Timeout = 5000; // timeout 5s
                httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
                Stream objStream;
                objStream = httpWebResponse.GetResponseStream();
                StreamReader sr = new StreamReader(objStream);
                status = int.Parse(sr.ReadToEnd().Trim().ToString().Substring(0, 1));
                objStream.Close();
                sr.Close();
            }
            catch (Exception ex)
            {
                return;
            }
            // A reply of 0 is reported as an error. Any other digit only means the download was
            // started, which is why the message warns that it takes minutes.
            if (status == 0)
            {
                String script;
                Type cstype = this.GetType();
                script = "<script> alert('Message:Error While Downloading Attendance Log')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else
            {
                String script;
                Type cstype = this.GetType();
                script = "<script> alert('Message:  Attendance Log Downloading take few Minutus')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
        }
        else
        {
            String script;
            Type cstype = this.GetType();
            script = "<script> alert('Message:  Please Select from Date & To Date First')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }

    /// <summary>
    /// Uses the same request pattern as Button3_Click, but with Download_Newlog and no date range;
    /// any exception inside the try returns silently.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        String URL;
        URL = ConfigurationManager.ConnectionStrings["RT_Series_Url"].ConnectionString;
        URL = URL + "Default.aspx?Download_Newlog=" + Device_List.SelectedValue.ToString();
        int status = 0;
        HttpWebResponse httpWebResponse;
        try
        {
            WebRequest webRequest = WebRequest.Create(URL);
            webRequest.Timeout = 5000; // timeout 5s
            httpWebResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream objStream;
            objStream = httpWebResponse.GetResponseStream();
            StreamReader sr = new StreamReader(objStream);
            status = int.Parse(sr.ReadToEnd().Trim().ToString().Substring(0, 1));
            objStream.Close();
            sr.Close();
        }
        catch (Exception ex)
        {
            return;
        }
        if (status == 0)
        {
            String script;
            Type cstype = this.GetType();
            script = "<script> alert('Message:Error While Downloading Attendance Log')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
        else
        {
            String script;
            Type cstype = this.GetType();
            script = "<script> alert('Message:  Attendance Log Downloading take few Minutus')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }

    /// <summary>
    /// Shows the selected device's MachineType and MachineIP from mst_machineType1; single quotes
    /// are doubled so the value stays inside the SQL literal. The placeholder value '0' matches no
    /// row and leaves the labels unchanged, and any exception is swallowed.
    /// </summary>
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            String deviceSerial;
            deviceSerial = Device_List.SelectedValue.ToString();
            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP='" + deviceSerial.Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                LDev_ID.Text = dt.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = dt.Rows[0]["MachineIP"].ToString();
            }
        }
        catch (Exception ex)
        {

        }
    }
    /// <summary>
    /// Reads stored punches from tran_machinerawpunch rather than from the device. The dates become
    /// yyyyMMdd so they compare as text against CONVERT style 112, which renders the same
    /// eight-digit form, and BETWEEN includes both end days. Nothing happens when either date box
    /// is empty.
    /// </summary>
    protected void BtnViewAttendnace_Click(object sender, EventArgs e)
    {
        if (txtdate.Text != "" && txttodate.Text != "")
        {
            String fromDate;
            String toDate;
            fromDate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
            toDate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);

            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select t1.Cardno,CONVERT(VARCHAR(26), PunchDateTime, 109) as PunchDateTime,DeviceIp_SRNo as Device_Srno from  dbo.tran_machinerawpunch t1 where    convert(char(10),PunchDateTime,112)   between '" + fromDate.Trim().Replace("'", "''") + "' and '" + toDate.Trim().Replace("'", "''") + "'  and DeviceIp_SRNo  = '" + Device_List.SelectedValue.ToString().Replace("'", "''") + "'  order by  convert(char(10),PunchDateTime,112)");

            Grid1.DataSource = dt;
            Grid1.EmptyDataText = "No Data Found";
            Grid1.DataBind();
            // Holds the request thread for 200 ms before the completion alert is registered.
            System.Threading.Thread.Sleep(200);
            String script;
            Type cstype = this.GetType();
            script = "<script> alert('Message: Data Download Complete')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }
}
