/*
 * Offers the same device page as Download52, but for devices in WebSocketLoader.Fcarddevicelist,
 * driven through a JSON service at the FcardServiceUrl connection string. Each action button posts
 * DeviceSrNo=<selected IP> through webPostMethod to an api/Hardware endpoint and treats a status
 * field of "success" as success. Connecting shows Button3 (DownloadLogs) and Button5
 * (DownloadLogsall), Button4 asks for RepairLogIndex, and BtnViewData reads stored punches from
 * the database. Rights are checked only on first load, and a failure while filling the device list
 * sends the user to default.aspx.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Net;
using System.Web.Configuration;
using System.Drawing;
using System.Xml;
using System.Net.Security;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class DownloadPro2k : System.Web.UI.Page
{
    /// <summary>
    /// These static fields are shared by every request and every user in the application domain;
    /// they are not kept per page or per session.
    /// </summary>
    private static Dictionary<string, string> mCommandClasss;
    private static object lockObj = new object();
    private static object rndLock = new object();
    public static string txtSN = "";
    public static string txtPassword = "";
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {

            if (Database.menutype == "H")
            {
                download52.Attributes.Add("class", "container-fluid");
            }
            else
            {
                download52.Attributes.Add("class", "container");
            }
            // Captions come from the Download52 element of App_Data/<language>.xml, the same
            // element the Download52 page reads.
            if (Session["language"] != null)
            {
                string strLang = Session["language"].ToString().Trim();
                XmlTextReader textReader = new XmlTextReader(Server.MapPath("~/App_Data/" + strLang + ".xml"));
                DataSet ds = new DataSet();
                ds.ReadXml(textReader);
                textReader.Close();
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

            try
            {
                // Runs the same placeholder-plus-devices query as Download52, limited to
                // Fcarddevicelist types; any failure, such as a missing session value, redirects
                // to default.aspx.
                DataTable dtDevice = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), " select '0' as Machineno, 'Select Device' as MachineIp  union all  Select  MachineIp +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  and b.BranchId in("+ Session["Branch_per"].ToString() + ")  and MachineType in(" + WebSocketLoader.Fcarddevicelist     +")   order by MachineNo  ");
                Device_List.DataSource = dtDevice;
                Device_List.DataValueField = "MachineIp";
                Device_List.DataTextField = "Machineno";
                Device_List.DataBind();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }

            txtdate.Text = DateTime.Now.ToString("dd/MM/yyyy"); 
            txttodate.Text = DateTime.Now.ToString("dd/MM/yyyy");

            // Called only on the first request for the page; postbacks skip it.
            CheckRights();

        }
    }

    /// <summary>
    /// Scans the per column the same way Download52.CheckRights does, for page id 101. An id counts
    /// only when a comma follows it, and a missing user row means no redirect.
    /// </summary>
    void CheckRights()
    {

        DataTable userRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim() + "");

        String Rights;

        if (userRows.Rows.Count > 0)
        {
            String currentId = "";
            int pageId = 101;
            Boolean found = false;

            Rights = userRows.Rows[0]["per"].ToString();

            for (int j = 0; j < Rights.Length; j++)
            {
                // The nullable wrapper is always filled from the string, so .Value never throws
                // here.
                char? ch = Rights[j];

                if (ch.Value.ToString() == ",")
                {
                    if (pageId == Convert.ToInt32(currentId))
                    {
                        found = true;
                    }

                    currentId = "";
                }
                else
                {
                    currentId = currentId + ch.Value.ToString().Trim();
                }
            }

            if (found == false)
            {
                Response.Redirect("welcome.aspx");
            }

        }
    }

     /// <summary>
     /// Sends postData as a UTF-8 form-encoded POST with a 6-second timeout and the process's
     /// default credentials, and returns the whole reply body. It catches nothing, so timeouts,
     /// network errors and HTTP error codes surface as exceptions in the calling handler, and none
     /// of the handlers here catches them.
     /// </summary>
     public static string webPostMethod(string postData, string URL)
     {
         string responseData = "";
         HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(URL);
         webRequest.Timeout = 6000;
         webRequest.Method = "POST";
         webRequest.Credentials = CredentialCache.DefaultCredentials;
         webRequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 7.1; Trident/5.0)";
         webRequest.Accept = "/";
         webRequest.UseDefaultCredentials = true;
         webRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
         byte[] byteArray = Encoding.UTF8.GetBytes(postData);
         webRequest.ContentType = "application/x-www-form-urlencoded";
         // ContentLength must equal the number of bytes written; closing the request stream
         // finishes the body before GetResponse reads the reply.
         webRequest.ContentLength = byteArray.Length;
         Stream dataStream = webRequest.GetRequestStream();
         dataStream.Write(byteArray, 0, byteArray.Length);
         dataStream.Close();
         WebResponse webResponse = webRequest.GetResponse();
         Stream stream = webResponse.GetResponseStream();
         StreamReader reader = new StreamReader(stream);
         responseData = reader.ReadToEnd();
         reader.Close();
         stream.Close();
         webResponse.Close();
         return responseData;
     }


  

    /// <summary>
    /// Asks the service's connectdevice endpoint about the selected device. The reply must be a
    /// JSON object with a string status field; without it, Value returns null and the ToString call
    /// throws.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        LDev_Name.Text = Device_List.SelectedValue.ToString();
        LDev_Name.Text = Device_List.SelectedValue.ToString();
        string url = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        url = url + "api/Hardware/connectdevice";

        var data = webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), url);
        var result = JObject.Parse(data);

        bool connected = false;
        if (result.Value<string>("status").ToString() == "success")
        {
            connected = true;
        }

        // Success shows the green lamp and both download buttons. Anything else hides Button3,
        // Button4 and Button5 and shows the red lamp.
        if (connected == true)
        {
            StatusImg.ImageUrl = "~/images/greenon.png";
            Button3.Visible = true;
            Button5.Visible = true;

            String script  = "<script> alert('Message:  Device Connected Successfully')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());


        }
        else
        {
            Button3.Visible = false;
            Button5.Visible = false;
            Button4.Visible = false;
            string script = "<script> alert('Message:  Device Not Connected')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            StatusImg.ImageUrl = "~/images/redon.png";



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
    /// Looks up the selected device with a SQL parameter and fills LDev_ID and LDev_Name.
    /// SqlDataAdapter.Fill opens the closed connection and closes it again, and CommandTimeout is
    /// counted in seconds. Exceptions are swallowed.
    /// </summary>
    protected void Device_List_SelectedIndexChanged1(object sender, EventArgs e)
    {
        try
        {
            string MachineIP = Device_List.SelectedValue.ToString();
            SqlConnection con = new SqlConnection(HttpContext.Current.Session["con"].ToString().Trim());
            SqlCommand cmd = new SqlCommand();
            string sql = "";
            sql = " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP=@MachineIP";
            cmd = new SqlCommand(sql, con);
            cmd.Parameters.AddWithValue("@MachineIP", MachineIP);

            cmd.CommandTimeout = 800000;
            DataTable machines = new DataTable();
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            adapter.Fill(machines);

            if (machines.Rows.Count > 0)
            {
                LDev_ID.Text = machines.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = machines.Rows[0]["MachineIP"].ToString();
            }
        }
        catch (Exception ex)
        {
          
        }
    }

    /// <summary>
    /// Posts to RepairLogIndex. On any status other than "success", the service's own status text
    /// becomes the alert.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {

        LDev_Name.Text = Device_List.SelectedValue.ToString();
        LDev_Name.Text = Device_List.SelectedValue.ToString();
        string url = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        url = url + "api/Hardware/RepairLogIndex";



        var data = webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), url);
        var result = JObject.Parse(data);
        var status = result.Value<string>("status");
        if (status.ToString()== "success")
        {
            string script = "<script> alert('Message: Log Index Repair Complete.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

        }else
        {
            // JavaScriptStringEncode escapes quotes, backslashes and control characters, so the
            // status text stays inside the single-quoted alert argument.
            string script = "<script> alert('Message: "+HttpUtility.JavaScriptStringEncode(status)+" ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

        }

        

    }

    /// <summary>
    /// Inserts one raw punch row into Tran_MachineRawPunch, marked ISManual 'N' and with an empty
    /// temp value. AddMinutes(0) leaves the time as given, and null strings are stored as empty
    /// strings. The using blocks dispose the command and the connection even if the insert throws.
    /// </summary>
    private void savelogindb(string commandResult, string cardno, DateTime punchdate, string  temprature,string DeviceSrno, string attmark,string srno,int machineno,string constr)
    {
      DateTime newtime = punchdate;
        string mas;
        mas = "";
        newtime = newtime.AddMinutes(Convert.ToDouble(0));

        using (SqlConnection con = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand("insert into Tran_MachineRawPunch(cardno,PunchDateTime,machineno,ISManual,senddata,temp,DeviceIp_SRNo,id) values(@cardno,@PunchDateTime,@machineno,'N',@senddata,@temp,@DeviceIp_SRNo,@id)", con))
        {
            cmd.Parameters.AddWithValue("@cardno", cardno ?? "");
            // The time is sent as text for SQL Server to convert. MMM takes the current culture's
            // month abbreviation, so the server has to be able to read that name.
            cmd.Parameters.AddWithValue("@PunchDateTime", newtime.ToString("MMM dd yyyy HH:mm:ss"));
            cmd.Parameters.AddWithValue("@machineno", machineno.ToString());
            cmd.Parameters.AddWithValue("@senddata", attmark ?? "");
            cmd.Parameters.AddWithValue("@temp", mas);
            cmd.Parameters.AddWithValue("@DeviceIp_SRNo", DeviceSrno ?? "");
            cmd.Parameters.AddWithValue("@id", srno ?? "");
            con.Open();
            cmd.ExecuteNonQuery();
        }

    }
    /// <summary>
    /// Starts a full log download on the service (DownloadLogsall). Success only means the job was
    /// accepted, which is why the alert says it takes minutes.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {

        LDev_Name.Text = Device_List.SelectedValue.ToString();
        LDev_Name.Text = Device_List.SelectedValue.ToString();
        string url = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        url = url + "api/Hardware/DownloadLogsall";





        var data = webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), url);
        var result = JObject.Parse(data);
        var status = result.Value<string>("status");
            if (status.ToString() == "success")
            {
            string script = "<script> alert('Message: Data Downloading in Process take few minutes.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());

        }
            else
            {
            string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(status) + " ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }

    }

    /// <summary>
    /// Draws the image into a new Bitmap using bicubic interpolation. With preserveAspectRatio, the
    /// smaller of the two scale factors is used so the result fits inside size: 400x200 into
    /// 100x100 gives factors 0.25 and 0.5, so 0.25 and a 100x50 result. The int casts truncate, and
    /// a zero width or height makes the Bitmap constructor throw. The caller owns the returned
    /// bitmap.
    /// </summary>
    public static System.Drawing.Image ResizeImage(System.Drawing.Image image, Size size, bool preserveAspectRatio = true)
    {
        int newWidth;
        int newHeight;
        if (preserveAspectRatio)
        {
            int originalWidth = image.Width;
            int originalHeight = image.Height;
            float percentWidth = (float)size.Width / (float)originalWidth;
            float percentHeight = (float)size.Height / (float)originalHeight;
            float percent = percentHeight < percentWidth ? percentHeight : percentWidth;
            newWidth = (int)(originalWidth * percent);
            newHeight = (int)(originalHeight * percent);
        }
        else
        {
            newWidth = size.Width;
            newHeight = size.Height;
        }
        System.Drawing.Image newImage = new Bitmap(newWidth, newHeight);
        using (Graphics graphicsHandle = Graphics.FromImage(newImage))
        {
            graphicsHandle.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphicsHandle.DrawImage(image, 0, 0, newWidth, newHeight);
        }
        return newImage;
    }



    /// <summary>
    /// Left-pads a value with zeros up to maxlength, so "42" with 5 gives "00042". A value already
    /// that long or longer comes back unpadded and uncut. The pad count uses the untrimmed length
    /// but the trimmed value is appended, so " 7" with 4 gives "007".
    /// </summary>
    public static string sReplicate(string sVal, int maxlength)
    {
        int padCount = 0;
        string padded = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int j = 0; j < padCount; j++)
        {
            padded = padded + "0";
        }
        padded = padded + sVal.ToString().Trim();
        return padded;
    }

    protected void Button6_Click(object sender, EventArgs e)
    {
      
    }

    /// <summary>
    /// Starts a log download (DownloadLogs) for the selected device and handles the reply the same
    /// way Button5_Click does.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {

        LDev_Name.Text = Device_List.SelectedValue.ToString();
        LDev_Name.Text = Device_List.SelectedValue.ToString();
        string url = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        url = url + "api/Hardware/DownloadLogs";




        var data = webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), url);
        var result = JObject.Parse(data);
        var status = result.Value<string>("status");
        if (status.ToString() == "success")
        {
            string script = "<script> alert('Message: Data Downloading in Process take few minutes.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            string script = "<script> alert('Message: " + HttpUtility.JavaScriptStringEncode(status) + " ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }



    }
    /// <summary>
    /// Shows stored punches for the selected device between the two dates, newest first. The dates
    /// become yyyyMMdd to match CONVERT style 112 as text. There is no empty check, so a date box
    /// holding fewer than ten characters makes Substring throw.
    /// </summary>
    protected void BtnViewData_Click(object sender, EventArgs e)
    {


        string query = "";
        string fdate = txtdate.Text.Substring(6, 4) + txtdate.Text.Substring(3, 2) + txtdate.Text.Substring(0, 2);
        string todate = txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2);


        query = "Select t1.Cardno,    PunchDateTime   from  dbo.tran_machinerawpunch t1 where    convert(char(10),PunchDateTime,112)  between @fdate and @todate  and  DeviceIp_SRNo=@DeviceSrNo order by     PunchDateTime  desc ";

         SqlCommand cmd = new SqlCommand(query, new SqlConnection(HttpContext.Current.Session["con"].ToString()));
         cmd.Parameters.AddWithValue("@fdate", fdate);
         cmd.Parameters.AddWithValue("@todate", todate);
         cmd.Parameters.AddWithValue("@DeviceSrNo", Device_List.SelectedValue.ToString());
         DataTable dt = new DataTable();
         // Fill opens the new connection and closes it again when it is done.
         new SqlDataAdapter(cmd).Fill(dt);

         // This text is replaced by the second assignment below before the page renders.
         lblsms.Text = "Message: Data Download complete";
         
        Grid1.DataSource = dt;
        Grid1.EmptyDataText = "No Data Found";
        Grid1.DataBind();


        lblsms.Text = "Message: Data Download Complete";
    }
}
