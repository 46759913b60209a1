/*
 * Runs an Aadhaar e-KYC flow and pushes the verified photo to attendance devices. Btn_sendOtp
 * posts the 12-digit number to the initiate endpoint, keeps the returned referenceId in session
 * and enables the OTP controls. Btn_verify_otp then sends the OTP with that reference to the
 * submit endpoint, fills the name, photo and number fields, and stores the photo in session and in
 * a static field. Btn_UpdateImagein_device reads that session photo and builds a JSON enroll
 * command followed by the photo bytes. It queues that command for every machine in
 * mst_machineType1, calling devicestatus for each machine first, so the three buttons only work in
 * that order.
 */
using System;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using Newtonsoft.Json.Linq;
using System.Xml;
using Newtonsoft.Json;
using System.Data;
using System.Web.UI.HtmlControls;
using FKWeb;
using System.Net;
using System.IO;
public partial class Adhar_E_Kyc : System.Web.UI.Page
{
    /// <summary>
    /// Being static, this one value is shared by every request and user of the application;
    /// Btn_UpdateImagein_device reads the per-session copy instead.
    /// </summary>
    public static string Base64Image = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Tells browsers and proxies not to cache the response, so identity data shown after
        // verification is fetched again rather than replayed from cache.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            // menutype is a static value set to "H" or "V" by the menu buttons on DeskAttendance;
            // "H" gives a full-width layout, and any other value, including null, gives the
            // fixed-width container.
            if (Database.menutype == "H")
            {
                userlist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                userlist12.Attributes.Add("class", "container");
            }
            object sessionlang = Session["language"];


            Title = "Adhar e-Kyc";
            // This login check sits inside the !IsPostBack block, so it runs on the initial
            // request only and postbacks are not rechecked.
            if (Session["uid"] == null)
            { Response.Redirect("Default.aspx"); return; }

        }

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    { }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    public static string reference_id = "";
    /// <summary>
    /// Posts data as a JSON body with a bearer token to url and returns the raw response text; on
    /// any failure it returns the exception message instead, so callers get a string either way and
    /// cannot tell success from error by type.
    /// </summary>
    public static string SendAnSMSMessage(string data, string url)
    {
        string responsestring = "";
        try
        {
            // Sets TLS 1.2 on the process-wide ServicePointManager, so it also applies to every
            // later outgoing request in the application domain.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            string apiToken = "YOUR_API_TOKEN";

            httpWebRequest.Headers.Add("Authorization", "Bearer " + apiToken);


            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(data);
            }
            using (StreamReader streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
            {
                responsestring = streamReader.ReadToEnd();
                // Deserialize JSON
                reference_id = JObject.Parse(responsestring).Root["metadata"]["reference_id"].ToString();

                reference_id = "";

            }
        }
        catch (Exception ex)
        {
            responsestring = ex.Message.ToString();
        }
        return responsestring;
    }
    protected void Btn_sendOtp_Click(object sender, EventArgs e)
    {
        // Length is checked before Trim, so surrounding spaces count toward the 12; any other
        // length does nothing and shows no message.
        if (aadhaar.Value.Length == 12)
        {
            string json = "{\"aadhaar_no\":\"" + this.aadhaar.Value.Trim() + "\"}";
            string apiUrl = "https://api.cra.kychub.com/kyc/india/v3/initiate-aadhaar";
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(apiUrl);
                string apiToken = "YOUR_API_TOKEN";

                httpWebRequest.Headers.Add("Authorization", "Bearer " + apiToken);


                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";

                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                using (StreamReader streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
                {
                    string responsestring = (streamReader.ReadToEnd()).ToString();
                    JObject jObject;
                    // Calling ToString on data and parsing it lets this accept data either as a
                    // nested object or as a string holding JSON; the outer parse round-trips the
                    // same object.
                    jObject = JObject.Parse(JObject.Parse(JObject.Parse(responsestring).Root["data"].ToString()).ToString());
                    string responseJson = jObject.ToString();
                    try
                    {
                        // If referenceId is missing, the previous session value is kept and the
                        // OTP controls below are still enabled.
                        Session["reference_id"] = jObject.Root["referenceId"].ToString();
                    }
                    catch (Exception ex)
                    {
                    }

                    // GetResponse throws on non-success HTTP status codes, so on a network or HTTP
                    // failure control goes to the outer catch and these controls keep their
                    // earlier state.
                    Btn_verify_otp.Enabled = true;
                    otp.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
            }
        }
    }

    public void devicestatus(string Devicesrno)
    {
        try
        {
            string query = "select  FK_URL from tbl_fkdevice_status where device_id=@device_id";

            DataTable deviceRows = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(query, ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@device_id", Devicesrno.ToString());
                adapter.Fill(deviceRows);
            }
            if (deviceRows.Rows.Count > 0)
            {
                String deviceUrl = deviceRows.Rows[0]["FK_URL"].ToString();
                deviceUrl = "http://" + deviceUrl + "/UpdateDevice.aspx?DeviceSrno=" + Devicesrno.ToString().Trim();

                System.Net.WebRequest deviceRequest = System.Net.WebRequest.Create(deviceUrl);
                deviceRequest.Timeout = 5000;
                System.Net.HttpWebResponse deviceResponse = (System.Net.HttpWebResponse)deviceRequest.GetResponse();
                System.IO.Stream responseStream = deviceResponse.GetResponseStream();
                System.IO.StreamReader reader = new System.IO.StreamReader(responseStream);
                string responseText = reader.ReadToEnd();
                responseStream.Close();
                reader.Close();


            }
        }
        catch (Exception)
        {



        }

    }
    protected void Btn_UpdateImagein_device_Click(object sender, EventArgs e)
    {
        // The connection stays open for the whole handler because FKWebTools.MakeCmd receives it;
        // the using block closes it on exit, including the early size-check return.
        using (SqlConnection fkWebConnection = new SqlConnection(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
        {
        if (fkWebConnection.State == ConnectionState.Open)
        { fkWebConnection.Close(); }
        fkWebConnection.Open();

        // Strips a JPEG data-URL prefix and decodes the rest; this sits outside the try block, so
        // a value that is not base64 raises FormatException to the caller.
        byte[] bphoto = System.Convert.FromBase64String(Convert.ToString(Session["Base64Image"]).Replace("data:image/jpeg;base64,", ""));
        bphoto = Database.resizeimage_withsize(bphoto, 300, 400);
        // 32768 bytes is the 32 KB limit; larger output shows an alert and returns before any
        // command is built or queued.
        if (bphoto.Length > 32768)
        {
            string script = "<script> alert('File Size to to Big (Size will be less then 32 KB and Image size less then 1280 X800)')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        // mPhoto is a static on FKWebTools, so its length decides below whether a photo slot and
        // photo bytes are included.
        FKWebTools.mPhoto = bphoto;


        Session["operation"] = "ENROLL_USER_PHOTO";
        try
        {
            JObject oJsonObject = new JObject();
            JArray vJsonArray = new JArray();
            FKWebCmdTrans vCmdTrans = new FKWebCmdTrans();
            // Both strings stay empty here, so the password and card branches below are skipped
            // and only the photo is sent.
            string vT10Data = ""; string vT12Data = "";
            // vBinPos numbers the binary attachments from 1, so the photo, when present, is bin
            // index 1.
            int vBinPos = 1; string empCode = "";
            try
            {
                string aadhar = LblAdharNo.InnerText;
                // Takes eight characters starting at index 3; for "123456789012" that gives
                // "45678901". Text shorter than 11 characters throws, which is caught, and empCode
                // stays empty.
                empCode = aadhar.Substring(3, 8);
            }
            catch (Exception)
            { }
            string empName = Names.InnerText;

            string UserPrivilege_Rights = "USER";
            FKWebTools.BACKUP_FP_9 = 9;

            oJsonObject.Add("user_id", empCode);
            oJsonObject.Add("user_name", empName);
            oJsonObject.Add("user_privilege", UserPrivilege_Rights);
            if (FKWebTools.mPhoto.Length > 0)
                oJsonObject.Add("user_photo", FKWebTools.GetBinIndexString(vBinPos++));
            if (vT10Data.Length > 0)
            {
                JObject vObj = new JObject();
                vObj.Add("backup_number", FKWebTools.BACKUP_PSW);
                vObj.Add("enroll_data", FKWebTools.GetBinIndexString(vBinPos++));
                vJsonArray.Add(vObj);
            }
            if (vT12Data.Length > 0)
            {
                JObject vObj = new JObject();
                vObj.Add("backup_number", FKWebTools.BACKUP_CARD);
                vObj.Add("enroll_data", FKWebTools.GetBinIndexString(vBinPos++));
                vJsonArray.Add(vObj);
            }
            oJsonObject.Add("enroll_data_array", vJsonArray);
            string cmdStr = oJsonObject.ToString(Newtonsoft.Json.Formatting.None);
            byte[] vBuffer2 = new byte[0], vBuffer3 = new byte[0];
            if (FKWebTools.mPhoto.Length > 0)
                FKWebTools.AppendBinaryData(ref vBuffer2, bphoto);
            if (vT10Data.Length > 0)
            {
                byte[] vBuffer1 = new byte[0];
                vCmdTrans.CreateBSCommBufferFromString(vT10Data, ref vBuffer1);
                FKWebTools.ConcateByteArray(ref vBuffer2, vBuffer1);
            }
            if (vT12Data.Length > 0)
            {
                byte[] vBuffer1 = new byte[0];
                vCmdTrans.CreateBSCommBufferFromString(vT12Data, ref vBuffer1);
                FKWebTools.ConcateByteArray(ref vBuffer2, vBuffer1);
            }
            // The final buffer is the encoded JSON command followed by the binary parts in vBinPos
            // order, which is how the bin index strings in the JSON line up with the bytes.
            vCmdTrans.CreateBSCommBufferFromString(cmdStr, ref vBuffer3);
            FKWebTools.ConcateByteArray(ref vBuffer3, vBuffer2);


            DataTable machineRows = new DataTable();
            // Each MachineIp value serves both as the device id for the FK_URL lookup and as the
            // target passed to MakeCmd.
            machineRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  MachineIp  from  mst_machineType1 ");
            if (machineRows.Rows.Count > 0)
            {
                for (int i = 0; i <= machineRows.Rows.Count - 1; i++)
                {

                    devicestatus(machineRows.Rows[i]["MachineIp"].ToString().Trim());
                    FKWebTools.MakeCmd(fkWebConnection, "ENROLL_USER_PHOTO", machineRows.Rows[i]["MachineIp"].ToString().Trim(), vBuffer3);

                }
            }
        }
        catch (Exception)
        {

        }
        }
    }

    protected void Btn_verify_otp_Click(object sender, EventArgs e)
    {
        // Only a reference longer than 10 characters proceeds; otherwise, for example before an
        // OTP was sent, the click does nothing.
        string reference_id = Convert.ToString(Session["reference_id"]);
        if (reference_id.Length > 10)
        {
            // Sends share_code as a fixed "2345" together with the trimmed OTP and the stored
            // reference.
            string json = "{\"share_code\":\"2345\",\"aadhaar_otp\":\"" + otp.Text.Trim() + "\",\"reference_id\":\"" + reference_id + "\"}";
            string apiUrl = "https://api.cra.kychub.com/kyc/india/v3/submit-aadhaar";
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(apiUrl);
                string apiToken = "YOUR_API_TOKEN";

                httpWebRequest.Headers.Add("Authorization", "Bearer " + apiToken);


                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                using (StreamReader streamReader = new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()))
                {
                    string responsestring = (streamReader.ReadToEnd()).ToString();
                    JObject jObject;
                    try
                    {
                        jObject = JObject.Parse(JObject.Parse(JObject.Parse(responsestring).Root["data"].ToString()).ToString());
                        // If any of these fields is missing, the catch leaves the remaining labels
                        // unchanged, but the OTP controls below are enabled anyway.
                        Names.InnerText = jObject.Root["name"].ToString();
                        this.output.Src = jObject.Root["photo_link"].ToString();
                        // The number shown comes from the aadhaar input as posted with this click,
                        // not from the API response.
                        LblAdharNo.InnerText = aadhaar.Value.ToString();
                        // photo_link is stored both in the shared static field and in session;
                        // only the session copy is read when the photo is sent to devices.
                        Base64Image = jObject.Root["photo_link"].ToString();
                        Session["Base64Image"] = Base64Image;

                    }
                    catch (Exception ex)
                    {
                    }
                    Btn_verify_otp.Enabled = true;
                    otp.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message.ToString();
            }
        }
    }
}
