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
    public static string Base64Image = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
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
    public static string SendAnSMSMessage(string data, string url)
    {
        string responsestring = "";
        try
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            string x = "YOUR_API_TOKEN";

            httpWebRequest.Headers.Add("Authorization", "Bearer " + x);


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
        if (aadhaar.Value.Length == 12)
        {
            string json = "{\"aadhaar_no\":\"" + this.aadhaar.Value.Trim() + "\"}";
            string url1 = "https://api.cra.kychub.com/kyc/india/v3/initiate-aadhaar";
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url1);
                string x = "YOUR_API_TOKEN";

                httpWebRequest.Headers.Add("Authorization", "Bearer " + x);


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
                    jObject = JObject.Parse(JObject.Parse(JObject.Parse(responsestring).Root["data"].ToString()).ToString());
                    string abc1 = jObject.ToString();
                    try
                    {
                        Session["reference_id"] = jObject.Root["referenceId"].ToString();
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

    public void devicestatus(string Devicesrno)
    {
        try
        {
            string sqlstr1 = "select  FK_URL from tbl_fkdevice_status where device_id=@device_id";

            DataTable dt11 = new DataTable();
            using (SqlDataAdapter da11 = new SqlDataAdapter(sqlstr1, ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
            {
                da11.SelectCommand.Parameters.AddWithValue("@device_id", Devicesrno.ToString());
                da11.Fill(dt11);
            }
            if (dt11.Rows.Count > 0)
            {
                String fkurl1 = dt11.Rows[0]["FK_URL"].ToString();
                fkurl1 = "http://" + fkurl1 + "/UpdateDevice.aspx?DeviceSrno=" + Devicesrno.ToString().Trim();

                System.Net.WebRequest request1 = System.Net.WebRequest.Create(fkurl1);
                request1.Timeout = 5000;
                System.Net.HttpWebResponse response1 = (System.Net.HttpWebResponse)request1.GetResponse();
                System.IO.Stream s1 = response1.GetResponseStream();
                System.IO.StreamReader readStream1 = new System.IO.StreamReader(s1);
                string dataString1 = readStream1.ReadToEnd();
                s1.Close();
                readStream1.Close();


            }
        }
        catch (Exception)
        {



        }

    }
    protected void Btn_UpdateImagein_device_Click(object sender, EventArgs e)
    {
        using (SqlConnection myConnFKWEB1 = new SqlConnection(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString))
        {
        if (myConnFKWEB1.State == ConnectionState.Open)
        { myConnFKWEB1.Close(); }
        myConnFKWEB1.Open();

        byte[] bphoto = System.Convert.FromBase64String(Convert.ToString(Session["Base64Image"]).Replace("data:image/jpeg;base64,", ""));
        bphoto = Database.resizeimage_withsize(bphoto, 300, 400);
        if (bphoto.Length > 32768)
        {
            string cc1 = "<script> alert('File Size to to Big (Size will be less then 32 KB and Image size less then 1280 X800)')</script>";
            this.Page.RegisterStartupScript("vv", cc1.ToString());
            return;
        }

        FKWebTools.mPhoto = bphoto;


        Session["operation"] = "ENROLL_USER_PHOTO";
        try
        {
            JObject oJsonObject = new JObject();
            JArray vJsonArray = new JArray();
            FKWebCmdTrans vCmdTrans1 = new FKWebCmdTrans();
            string vT10Data1 = ""; string vT12Data1 = "";
            int vBinPos1 = 1; string Emp_Code1 = "";
            try
            {
                string aadhar = LblAdharNo.InnerText;
                Emp_Code1 = aadhar.Substring(3, 8);
            }
            catch (Exception)
            { }
            string Emp_Name1 = Names.InnerText;

            string UserPrivilege_Rights = "USER";
            FKWebTools.BACKUP_FP_9 = 9;

            oJsonObject.Add("user_id", Emp_Code1);
            oJsonObject.Add("user_name", Emp_Name1);
            oJsonObject.Add("user_privilege", UserPrivilege_Rights);
            if (FKWebTools.mPhoto.Length > 0)
                oJsonObject.Add("user_photo", FKWebTools.GetBinIndexString(vBinPos1++));
            if (vT10Data1.Length > 0)
            {
                JObject vObj = new JObject();
                vObj.Add("backup_number", FKWebTools.BACKUP_PSW);
                vObj.Add("enroll_data", FKWebTools.GetBinIndexString(vBinPos1++));
                vJsonArray.Add(vObj);
            }
            if (vT12Data1.Length > 0)
            {
                JObject vObj = new JObject();
                vObj.Add("backup_number", FKWebTools.BACKUP_CARD);
                vObj.Add("enroll_data", FKWebTools.GetBinIndexString(vBinPos1++));
                vJsonArray.Add(vObj);
            }
            oJsonObject.Add("enroll_data_array", vJsonArray);
            string cmdStr = oJsonObject.ToString(Newtonsoft.Json.Formatting.None);
            byte[] vBuffer2 = new byte[0], vBuffer3 = new byte[0];
            if (FKWebTools.mPhoto.Length > 0)
                FKWebTools.AppendBinaryData(ref vBuffer2, bphoto);
            if (vT10Data1.Length > 0)
            {
                byte[] vBuffer1 = new byte[0];
                vCmdTrans1.CreateBSCommBufferFromString(vT10Data1, ref vBuffer1);
                FKWebTools.ConcateByteArray(ref vBuffer2, vBuffer1);
            }
            if (vT12Data1.Length > 0)
            {
                byte[] vBuffer1 = new byte[0];
                vCmdTrans1.CreateBSCommBufferFromString(vT12Data1, ref vBuffer1);
                FKWebTools.ConcateByteArray(ref vBuffer2, vBuffer1);
            }
            vCmdTrans1.CreateBSCommBufferFromString(cmdStr, ref vBuffer3);
            FKWebTools.ConcateByteArray(ref vBuffer3, vBuffer2);


            DataTable dt11 = new DataTable();
            dt11 = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  MachineIp  from  mst_machineType1 ");
            if (dt11.Rows.Count > 0)
            {
                for (int i = 0; i <= dt11.Rows.Count - 1; i++)
                {

                    devicestatus(dt11.Rows[i]["MachineIp"].ToString().Trim());
                    FKWebTools.MakeCmd(myConnFKWEB1, "ENROLL_USER_PHOTO", dt11.Rows[i]["MachineIp"].ToString().Trim(), vBuffer3);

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
        string reference_id = Convert.ToString(Session["reference_id"]);
        if (reference_id.Length > 10)
        {
            string json = "{\"share_code\":\"2345\",\"aadhaar_otp\":\"" + otp.Text.Trim() + "\",\"reference_id\":\"" + reference_id + "\"}";
            string url1 = "https://api.cra.kychub.com/kyc/india/v3/submit-aadhaar";
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url1);
                string x = "YOUR_API_TOKEN";

                httpWebRequest.Headers.Add("Authorization", "Bearer " + x);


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
                        Names.InnerText = jObject.Root["name"].ToString();
                        this.output.Src = jObject.Root["photo_link"].ToString();
                        LblAdharNo.InnerText = aadhaar.Value.ToString();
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
