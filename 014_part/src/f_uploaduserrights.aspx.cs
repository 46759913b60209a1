/*
 * Lets an operator manage users on access-control devices from a grid backed by the user_info
 * table. On first load the page fills two device pickers, filtered by the session's branch list,
 * binds the grid and runs schema statements whose failures are ignored. Most buttons gather the
 * checked grid rows and post the chosen device plus a comma-separated user list to a hardware web
 * service through webPostMethod or webPost_JsonMethod. They then read the "status" field of the
 * JSON reply to pick the alert. A separate path decodes stored enrollment buffers through getdata
 * into static FKWebTools fields and copies the photos into user_info. Session "con" must hold the
 * connection string and "Branch_per" the branch id list before the page loads.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.IO.Ports;
using System.IO;
using System.Drawing;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using FKWeb;
using System.Drawing.Imaging;

public partial class F_uploadUserRights : System.Web.UI.Page
{
    /// <summary>
    /// 51200 bytes is 50 × 1024. ConvertImage uses this value twice: a source file above it forces
    /// the resize check, and each JPEG pass must come out at or below it.
    /// </summary>
    private const int ImageSizeMax = 51200; // note: 50k
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the checkbox is hidden before any click
        // handler reads it.
        checkd.Visible = false;

        // Everything below runs only on the first request. Postbacks keep the lists and grid as
        // they were bound here.
        if (!IsPostBack)
        {
            try
            {
                // Session "Branch_per" and WebSocketLoader.Fcarddevicelist are pasted straight
                // into the two IN lists, so each must be a comma-separated list of values. The
                // union adds a leading row whose aliases are paired the other way round from the
                // data rows: its text is '0' and its value is 'Select Device'. For the data rows,
                // the text is "MachineIp / pwd" and the value is MachineIp. ORDER BY MachineNo
                // sorts on the union's first column, which holds the display text.
                DataTable dtMachineNo = Database.ExecuteTextDataTable(Session["con"].ToString().Trim(), " select '0' as Machineno, 'Select Device' as MachineIp  union all  Select  MachineIp +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  and b.BranchId in(" + Session["Branch_per"].ToString() + ")   and MachineType in(" + WebSocketLoader.Fcarddevicelist + ")  order by MachineNo  ");

                // Device_List is the single-device picker. Its SelectedValue is the DeviceSrNo
                // that most handlers post.
                Device_List.DataSource = dtMachineNo;
                Device_List.DataValueField = "MachineIp";
                Device_List.DataTextField = "Machineno";
                Device_List.DataBind();

                // Gives the same devices as a multi-select list with no placeholder row, shown as
                // "MachineIp-MachineType / pwd". Button6_Click and btnuploadPhoto_Click post once
                // to each selected item.
                DataTable dtMachineNoText = Database.ExecuteTextDataTable(Session["con"].ToString().Trim(), "  Select  MachineIp +'-'+MachineType+ +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + ")  and MachineType in (" + WebSocketLoader.Fcarddevicelist + ") order by MachineNo ");

                lstBoxTest.DataSource = dtMachineNoText;
                lstBoxTest.DataValueField = "MachineIp";
                lstBoxTest.DataTextField = "Machineno";
                lstBoxTest.DataBind();

                // Loads the grid. Button2_Click swallows its own errors, so only the two list
                // queries above can reach the redirect below.
                Button2_Click(null, null);
            }
            catch (Exception)
            {
                // Any failure above, including a missing "con" or "Branch_per" (ToString on null
                // throws), sends the user to default.aspx. Response.Redirect(url) ends the
                // response, so the schema statements below don't run in that case.
                Response.Redirect("default.aspx");
            }

            // Each schema statement has its own try, so one that fails doesn't stop the next.
            // Adding a column that already exists throws, and the empty catch turns that into a
            // no-op, which lets these run on every first load.
            try
            {
                Database.ExecuteText(Session["con"].ToString(), "alter table  user_info Add  Finger_Data  Nvarchar(max) ");
            }
            catch (Exception)
            {

            }
            // Widens imagedata so it can hold the base64 photo strings that
            // BtnuploadPhotofromOthermodel_Click inserts.
            try { Database.ExecuteText(Session["con"].ToString(), "ALTER TABLE user_info ALTER COLUMN imagedata nvarchar(max)"); }

            catch (Exception)
            {

            }

            try
            {
                // All four columns are added in one ALTER statement. If any of them already exists
                // the whole statement fails, and no column from it is added.
                string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
                Database.ExecuteText(Session["con"].ToString(), sql);
            }
            catch (Exception)
            {

            }
            try
            {
                // Copies the display names from the department, designation, company and branch
                // tables into the columns added above, using UPDATE ... FROM joins. Rows with no
                // matching id keep their old value. All four updates share one try, so a failure
                // skips the ones after it.
                Database.ExecuteText(Session["con"].ToString(), "Update   Mst_employee  set       Dept_Names = dept.Dept_Name  from Mst_employee emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
                Database.ExecuteText(Session["con"].ToString(), " Update   Mst_employee  set       desig_names = dept.desig_name  from Mst_employee emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");
                Database.ExecuteText(Session["con"].ToString(), "Update   Mst_employee  set       CompanyNames = dept.CompanyName  from Mst_employee emp  INNER JOIN  mst_company dept on emp.companyid=dept.companyid ");
                Database.ExecuteText(Session["con"].ToString(), " Update   Mst_employee  set       Branch_Names = dept.Branch_Name  from Mst_employee emp  INNER JOIN  mst_branch dept on emp.Branchid=dept.Branchid  ");
            }
            catch (Exception) { }

            try
            {
                // Creates user_info only when it is absent; otherwise the CREATE throws and is
                // ignored. It runs after the ALTER statements on user_info above, so a table
                // created here gets Finger_Data only on a later first load.
                Database.ExecuteText(Session["con"].ToString(), "CREATE TABLE [dbo].[user_info]([UserNo] [nvarchar](250) NULL,[UserName] [nvarchar](250) NULL,[UserDepartment] [nvarchar](250) NULL,[UserPosition] [nvarchar](250) NULL,[CardNo] [nvarchar](250) NULL,[Password_1] [nvarchar](250) NULL,[ExpirationDate] [nvarchar](250) NULL,[OpeningTimePeriod] [nvarchar](250) NULL,[EffectiveTimes] [nvarchar](250) NULL,[UserID] [nvarchar](250) NULL,[Normallyopenprivilege] [nvarchar](250) NULL,[Status] [nvarchar](250) NULL,[Face] [nvarchar](250) NULL,[Numberoffingerprint] [nvarchar](250) NULL,[DeviceSrno] [nvarchar](100) NULL,[imagedata] [nvarchar](max) NULL,[Id] [int] IDENTITY(1,1) NOT NULL) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            }
            catch (Exception)
            {
            }
        }
    }


    #region Database Setting

    /// <summary>
    /// Bound as a click handler but does nothing.
    /// </summary>
    protected void btnref_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Reads every row of tbl_realtime_enroll_data and decodes each user_data buffer with getdata.
    /// When the decoded photo is large enough, it re-encodes the photo and inserts a user_info row
    /// for that user_id, but only if UserNo isn't already there. Each row is wrapped in its own
    /// try, so a bad row is skipped and the loop goes on. The outer try also hides connection or
    /// query errors, so the button gives no feedback either way.
    /// </summary>
    protected void BtnuploadPhotofromOthermodel_Click(object sender, EventArgs e)
    {
        byte[] Photobype = new byte[0];
        try
        {
            SqlConnection SqlCon = new SqlConnection(Session["con"].ToString());
            SqlCon.Open();
            // Loads the whole table into a DataSet and closes the connection before the per-row
            // work. Each later query opens its own connection.
            SqlDataAdapter SqlAdap = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data   ", SqlCon);
            DataSet ds = new DataSet();
            SqlAdap.Fill(ds, "s");
            SqlCon.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        // The enroll data's user_id becomes both UserNo in user_info and the card
                        // number looked up in mst_employee.
                        string strEmpId = ds.Tables[0].Rows[i]["user_id"].ToString();

                        int operation = 1;
                        Session["operation"] = operation.ToString();


                        JObject jsonData = new JObject();
                        JArray jsonarray = new JArray();

                        FKWebCmdTrans objCmd = new FKWebCmdTrans();

                        // getdata writes its results into static fields shared by the whole
                        // process; the lines below read the photo it just left in
                        // FKWebTools1.mPhoto. The (Byte[]) cast throws on a NULL user_data, and
                        // the per-row catch then skips that row.
                        getdata((Byte[])ds.Tables[0].Rows[i]["user_data"], strEmpId);

                        string userName = "";
                        try
                        {
                            DataTable employeeRows = new DataTable();
                            // Matches the employee by casting cardno to int. If any cardno can't
                            // be cast, the query fails and the catch leaves userName as "". If the
                            // query runs but finds no employee, userName falls back to the user
                            // id.
                            using (SqlDataAdapter EmpAdap = new SqlDataAdapter(" Select empname  from  mst_employee  where cast(cardno as int)=@EmpId", Session["con"].ToString()))
                            {
                                EmpAdap.SelectCommand.Parameters.AddWithValue("@EmpId", strEmpId);
                                EmpAdap.Fill(employeeRows);
                            }

                            userName = strEmpId;
                            if (employeeRows.Rows.Count > 0)
                            {
                                userName = employeeRows.Rows[0]["empname"].ToString();
                            }
                        }

                        catch (Exception) { }

                        // An empty photo gives "". More than 100 base64 characters means more than
                        // 75 decoded bytes (4 characters per 3 bytes), so users with no photo or
                        // only a tiny one are skipped.
                        String base64Photo = Convert.ToBase64String(FKWeb.FKWebTools1.mPhoto, 0, FKWeb.FKWebTools1.mPhoto.Length);
                        if (base64Photo.Length > 100)
                        {
                            // Decodes the string again and passes the bytes through the library
                            // ImageTool.ConvertImage with the arguments as written, then
                            // base64-encodes the result. The page's own ConvertImage isn't used on
                            // this path.
                            base64Photo = Convert.ToBase64String(DoNetDrive.Protocol.Fingerprint.Test.ImageTool.ConvertImage(Convert.FromBase64String(base64Photo), 320, 420, 42880, true));

                            try
                            {
                                DataTable existingUser = new DataTable();
                                // Existing users are left untouched. Running the button twice
                                // neither duplicates rows nor refreshes their photos.
                                using (SqlDataAdapter UserAdap = new SqlDataAdapter("Select UserNO from  user_info where UserNO=@UserNo", Session["con"].ToString()))
                                {
                                    UserAdap.SelectCommand.Parameters.AddWithValue("@UserNo", strEmpId);
                                    UserAdap.Fill(existingUser);
                                }
                                if (existingUser.Rows.Count <= 0)
                                {
                             
                                    // Takes the device from Device_List. If nothing was picked,
                                    // this is the placeholder row's value.
                                    string deviceSrNo = Device_List.SelectedValue.ToString();
                                    // The other columns get fixed literals. Face is 'Yes' and
                                    // Numberoffingerprint is '0', so Button7_Click sends these
                                    // users to the face endpoint only. Button2_Click reports them
                                    // as photo-downloaded once imagedata exceeds 200 characters.
                                    var insertSql = " Insert into user_info(DeviceSrno,UserNo,           UserName,      UserDepartment,UserPosition,CardNo,Password_1,Face ,Numberoffingerprint,UserID,ExpirationDate,OpeningTimePeriod,EffectiveTimes,status,IMageData)";
                                    var valuesSql = " Values(@DeviceSrno,@UserNo,@UserName,' ','','00000000000000000000(0x0000000000000000)','00000000','Yes','0','Normal User','2030-12-31 23:59:59','No Limit(65535)','1','Normal',@ImageData)";
                                    insertSql = insertSql + " " + valuesSql;

                                    using (SqlConnection InsertCon = new SqlConnection(Session["con"].ToString()))
                                    using (SqlCommand InsertCmd = new SqlCommand(insertSql, InsertCon))
                                    {
                                        InsertCmd.Parameters.AddWithValue("@DeviceSrno", deviceSrNo);
                                        InsertCmd.Parameters.AddWithValue("@UserNo", strEmpId);
                                        InsertCmd.Parameters.AddWithValue("@UserName", userName);
                                        InsertCmd.Parameters.AddWithValue("@ImageData", base64Photo);
                                        InsertCon.Open();
                                        InsertCmd.ExecuteNonQuery();
                                    }

                                }

                              
                            }
                            catch (Exception) { }

                        }

                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Splits a stored command buffer into JSON text and a binary tail. The JSON says which BIN_n
    /// slot holds each backup number. The method then walks the slots in order, reading one
    /// size-prefixed blob from the tail per used slot. Photo, face and fingerprint blobs go into
    /// static FKWebTools and FKWebTools1 fields. Password and card blobs are read but not kept. The
    /// method returns nothing, so callers read those static fields after it.
    /// </summary>
    private void getdata(byte[] bytCmdResult,String mUserId)
    {
        FKWebCmdTrans FKCMDTRANS = new FKWebCmdTrans();
        int index = 0;
        byte[] bytParam0 = new byte[0];
        string strResultText;
        FKCMDTRANS.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, out strResultText, out bytParam0);

        // Every "null" substring in the text, including any inside string values, becomes a
        // one-element array naming slot BIN_2. A null enroll_data_array therefore still parses as
        // an array.
        strResultText = strResultText.Replace("null", "[{\"backup_number\":30,\"enroll_data\":\"BIN_2\"}]");
        JObject resultData = JObject.Parse(strResultText);

        index = 0;
        // intBackupNum[i] holds the backup number stored in slot BIN_(i+1), or -1 when that slot
        // is unused. For example, enroll_data "BIN_3" fills index 2.
        int intNumOfFinger = (int)FKWebTools.BACKUP_MAX + 1;
        int[] intBackupNum = new int[intNumOfFinger];
        for (int i = 0; i < intNumOfFinger; i++)
        {
            intBackupNum[i] = -1;
            // Only mFinger entries 0 through BACKUP_FP_9 are cleared, matching the fingerprint
            // indexes written further down.
            if (i <= (int)FKWebTools.BACKUP_FP_9)
                FKWebTools.mFinger[i] = new byte[0];
        }
        // The outputs are cleared first, so a user with no photo or face leaves empty arrays
        // rather than the previous user's data. BtnuploadPhotofromOthermodel_Click depends on this
        // for its length check.
        FKWeb.FKWebTools.mFace = new byte[0];
        FKWeb.FKWebTools.mPhoto = new byte[0];
        FKWeb.FKWebTools1.mPhoto = new byte[0];


        try
        {
            // A missing "user_photo" key yields null, and ToString then throws. The catch treats
            // that as "no photo slot". Subtracting 1 turns the BIN number into a zero-based slot
            // index.
            string serUserPhoto = ((System.Object)resultData["user_photo"]).ToString();
            if (serUserPhoto.Length != 0)
            {
                index = FKWebTools.GetBinIndex(serUserPhoto) - 1;
                intBackupNum[index] = (int)FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception) { }



        string lblMessageMsg;
        lblMessageMsg = "";

        JArray items = null;
        try
        {
            // If this parse fails, items stays null and the foreach below throws, which ends
            // getdata. In BtnuploadPhotofromOthermodel_Click the per-row catch then skips that
            // user.
            items = JArray.Parse(((System.Object)resultData["enroll_data_array"]).ToString());
           
        }
            catch(Exception ex)
            { };

        // Each entry writes its backup number into its slot, so a later entry naming the same slot
        // replaces an earlier one, including the photo marker. A BIN number outside
        // 1..BACKUP_MAX+1 throws IndexOutOfRangeException.
        foreach (JObject item in items.Children<JObject>())
        {
            int backup_number = Convert.ToInt32(((System.Object)item["backup_number"]).ToString());

            index = FKWebTools.GetBinIndex(((System.Object)item["enroll_data"]).ToString()) - 1;
            intBackupNum[index] = backup_number;

            // Builds a trace string such as ":1-0" for an entry with enroll_data "BIN_2" and
            // backup_number 0.
            lblMessageMsg = lblMessageMsg + ":" + index + "-" + backup_number;
        }

        // The order matters. Each GetBinarySize/GetBinaryData pair reads one blob and hands back
        // the remainder in bytParam0, so the k-th used slot must match the k-th blob in the tail.
        // Unused slots read nothing.
        for (int i = 0; i < intNumOfFinger; i++)
        {
            if (intBackupNum[i] != -1)
            {
                if (intBackupNum[i] == (int)FKWebTools.BACKUP_USER_PHOTO)
                {
                    byte[] bytUserPhoto = new byte[0];
                    // After the copy, FKWebTools1.mPhoto is pointed at the same array as
                    // FKWebTools.mPhoto, so both fields refer to one photo buffer.
                    int user_photo_size = FKWebTools.GetBinarySize(bytParam0, out bytParam0);
                    FKWebTools.GetBinaryData(bytParam0, user_photo_size, out bytUserPhoto, out bytParam0);
                    FKWeb.FKWebTools.mPhoto = new byte[user_photo_size];
                    FKWeb.FKWebTools1.mPhoto = new byte[user_photo_size];

                    Array.Copy(bytUserPhoto, FKWeb.FKWebTools.mPhoto, user_photo_size);

                    FKWeb.FKWebTools1.mPhoto = FKWeb.FKWebTools.mPhoto;


                }

                // The password blob is read into a local and not stored. Reading it still moves
                // bytParam0 past that blob so later slots line up.
                if (intBackupNum[i] == (int)FKWebTools.BACKUP_PSW)
                {
                    byte[] bytPSD = new byte[0];
                    FKCMDTRANS.GetStringFromBSCommBuffer(bytParam0);
                    int psd_size = FKWebTools.GetBinarySize(bytParam0, out bytParam0);
                    FKWebTools.GetBinaryData(bytParam0, psd_size, out bytPSD, out bytParam0);
                }

                // Like the password, the card blob is read only to move past it in bytParam0.
                if (intBackupNum[i] == (int)FKWebTools.BACKUP_CARD)
                {
                    byte[] bytCard = new byte[0];
                    FKCMDTRANS.GetStringFromBSCommBuffer(bytParam0);
                    int card_size = FKWebTools.GetBinarySize(bytParam0, out bytParam0);
                    FKWebTools.GetBinaryData(bytParam0, card_size, out bytCard, out bytParam0);
                }

                // Copies exactly face_size bytes into a fresh array in FKWebTools.mFace.
                if (intBackupNum[i] == (int)FKWebTools.BACKUP_FACE)
                {
                    byte[] bytFace = new byte[0];
                    int face_size = FKWebTools.GetBinarySize(bytParam0, out bytParam0);
                    FKWebTools.GetBinaryData(bytParam0, face_size, out bytFace, out bytParam0);
                    FKWebTools.mFace = new byte[face_size];
                    Array.Copy(bytFace, FKWebTools.mFace, face_size);
                }

                // Fingerprints are stored under their backup number, so mFinger[n] holds the
                // template for backup number n.
                if (intBackupNum[i] >= (int)FKWebTools.BACKUP_FP_0 && intBackupNum[i] <= (int)FKWebTools.BACKUP_FP_9)
                {
                    byte[] bytFinger = new byte[0];
                    int finger_size = FKWebTools.GetBinarySize(bytParam0, out bytParam0);
                    FKWebTools.GetBinaryData(bytParam0, finger_size, out bytFinger, out bytParam0);
                    FKWebTools.mFinger[intBackupNum[i]] = new byte[finger_size];
                    Array.Copy(bytFinger, FKWebTools.mFinger[intBackupNum[i]], finger_size);

 
                }
            }
        }

    }


    /// <summary>
    /// Builds a length-prefixed, zero-terminated UTF-8 buffer: 4 bytes of BitConverter output for
    /// (byte count + 1), then the bytes, then 0x00. For example, "ab" gives length 3 and, on a
    /// little-endian machine, 03 00 00 00 61 62 00. An empty string returns four zero bytes and
    /// true. A null string throws on Length, and the catch returns four zero bytes and false.
    /// </summary>
    public bool CreateBSCommBufferFromString(string asCmdParamText, out byte[] abytBuffer)
    {
        abytBuffer = new byte[4];
        Array.Clear(abytBuffer, 0, 4);

        try
        {
            if (asCmdParamText.Length == 0) return true;

            // Creation of string for buffer output
            byte[] byteData = Encoding.UTF8.GetBytes(asCmdParamText);
            byte[] byteDataLen = BitConverter.GetBytes(Convert.ToUInt32(byteData.Length + 1));
            abytBuffer = new byte[4 + byteData.Length + 1];
            byteDataLen.CopyTo(abytBuffer, 0);
            byteData.CopyTo(abytBuffer, 4);
            abytBuffer[4 + byteData.Length] = 0x00;
            return true;
        }
        catch (Exception)
        {
            abytBuffer = new byte[4];
            Array.Clear(abytBuffer, 0, 4);
            return false;
        }
    }

    #endregion

    /// <summary>
    /// Leaves the page for welcome.aspx.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
       Response.Redirect("welcome.aspx");
    }

    /// <summary>
    /// Bound as a click handler but does nothing.
    /// </summary>
    protected void btnsetuser_Click(object sender, EventArgs e)
    {

     
    }
    private void Enables(bool flag)
    {
        

    }

    /// <summary>
    /// Checks the device against the service's connectdevice call and shows a green or red status
    /// image with a matching alert. An unreachable service gives webPostMethod's error status and
    /// the red path. A reply that isn't JSON makes JObject.Parse throw out of the handler. A reply
    /// without "status" makes replyStatus null, and ToString then throws.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        LDev_Name.Text = Device_List.SelectedValue.ToString();
       

        LDev_Name.Text =Device_List.SelectedValue.ToString();



        // The base URL is appended to directly, so the configured value must end with "/".
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;

        bool flag = false;
        String ApiUrl = FcardServiceUrl + "api/Hardware/connectdevice";
        String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
        // The device value goes into the form body unencoded, so it must not contain '&' or '='.
        JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), ApiUrl));
        var replyStatus = root.Value<string>("status");
        if (replyStatus.ToString() == "success")
        {
            flag = true;
        }

        if (flag)
        {
            StatusImg.ImageUrl = "~/images/greenon.png";
            var script = "<script> alert('Message:  Device Connected Successfully')</script>";
            // Every alert on this page is registered under the key "vv". A second registration
            // with the same key in one request is ignored, which is fine here because each handler
            // registers only one.
            this.Page.RegisterStartupScript("vv", script.ToString());

        }
        else
        {
            var script = "<script> alert('Message:  Device Not Connected')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            StatusImg.ImageUrl = "~/images/redon.png";
        }
    }

    /// <summary>
    /// Deletes the checked users from user_info, then reloads the grid. Convert.ToInt32 on each
    /// data key makes every list entry numeric before it goes into the IN clause; a non-numeric key
    /// throws out of the handler. With nothing checked the list is empty, "in( )" fails, the catch
    /// hides it and the grid is still reloaded. The reload orders by userno as text, so '10' sorts
    /// before '9', and it has no CommandStad column.
    /// </summary>
    protected void btndeletefromdb_Click(object sender, EventArgs e)
    {
        String userIds = "";

        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked)
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        // Strips the trailing comma, so "5,12," becomes "5,12".
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);

        }


        try
        {
            Database.ExecuteText(Session["con"].ToString(), " Delete from  user_info   where userno in( " + userIds + ")");

        }
        catch (Exception) { }

        DataTable users = Database.ExecuteTextDataTable(Session["con"].ToString(), " select cast(1 as bit) as [Select], id,UserNo,UserName,UserDepartment,UserPosition,CardNo,Password_1,Face ,Numberoffingerprint,UserID,ExpirationDate,OpeningTimePeriod,EffectiveTimes,status from  user_info  order by userno ");
        Grid1.DataSource = users;
        Grid1.DataBind();
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.EmptyDataText = "No Data Found";
    }
    /// <summary>
    /// Shows the type and IP of the chosen device in the two labels. A device not found in
    /// mst_machineType1, including the placeholder, leaves the labels unchanged.
    /// </summary>
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string serMachinIp = Device_List.SelectedValue.ToString();


            DataTable dtMachine = new DataTable();
            using (SqlDataAdapter MachineAdap = new SqlDataAdapter(" select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP=@MachineIP", Session["con"].ToString()))
            {
                MachineAdap.SelectCommand.Parameters.AddWithValue("@MachineIP", serMachinIp);
                MachineAdap.Fill(dtMachine);
            }
            if (dtMachine.Rows.Count > 0)
            {
                LDev_ID.Text = dtMachine.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = dtMachine.Rows[0]["MachineIP"].ToString();
            }


        }
        catch (Exception)
        {

        }
    }
    /// <summary>
    /// Left-pads with zeros to maxlength, so ("42", 5) gives "00042". The pad count uses the
    /// untrimmed length but the trimmed value is returned, so (" 42", 5) gives "0042". A value
    /// already at or over maxlength comes back unpadded and untruncated.
    /// </summary>
    public static string sReplicate1(string sVal, int maxlength)
    {
        int padLength = 0;
        string padding = "";

        padLength = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padLength; i++)
        {
            padding = padding + "0";
        }
        return padding + sVal.ToString().Trim();
    }
    /// <summary>
    /// Binds the grid to all of user_info. CommandStad shows 'Photo Downloded' only when Face is
    /// 'Yes' and imagedata is longer than 200 characters. Ordering by cast(userno as int) makes the
    /// query fail if any UserNo isn't numeric. The catch then leaves the grid and label as they
    /// were. Label16 shows the row count.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try {
             DataTable dtUser = Database.ExecuteTextDataTable(Session["con"].ToString(), " select cast(1 as bit) as [Select], id,UserNo,UserName,UserDepartment,UserPosition,CardNo,Password_1,Face ,Numberoffingerprint,UserID,ExpirationDate,OpeningTimePeriod,EffectiveTimes,status,CASE WHEN Face='Yes'  AND len(imagedata)>200  THEN 'Photo Downloded' ELSE 'Photo Not download' END   as CommandStad from  user_info  order by cast( userno as int )");
             Grid1.DataSource = dtUser;
             try { Label16.Text = "                           ( " + dtUser.Rows.Count.ToString() + " : Record )"; } catch (Exception) { }
             Grid1.DataBind();
             Grid1.ShowHeaderWhenEmpty = true;
             Grid1.EmptyDataText = "No Data Found";
        } catch (Exception) { }
    }


    /// <summary>
    /// Posts form-encoded data and returns the body. Any error returns a "status" of "Device service error". The timeout
    /// is 600000 ms, or 10 minutes, because device operations behind the service can be slow.
    /// Callers parse the result as JSON and read "status".
    /// </summary>
    public static string webPostMethod(string postData, string URL)
    {
        string responseText = "";
        try
        {
            HttpWebRequest rqst = (HttpWebRequest)WebRequest.Create(URL);
            rqst.Timeout = 600000;
            rqst.Method = "POST";
            // Sends the process's default Windows credentials to both the service and the proxy.
            rqst.Credentials = CredentialCache.DefaultCredentials;
            rqst.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 7.1; Trident/5.0)";
            rqst.Accept = "/";
            rqst.UseDefaultCredentials = true;
            rqst.Proxy.Credentials = CredentialCache.DefaultCredentials;
            // The body is sent as given, with no URL encoding. Field values therefore must not
            // contain '&' or '='; a comma-separated UserList passes through unchanged.
            byte[] PostByte = System.Text.Encoding.UTF8.GetBytes(postData);
            rqst.ContentType = "application/x-www-form-urlencoded";
            rqst.ContentLength = PostByte.Length;
            Stream reqStream = rqst.GetRequestStream();
            reqStream.Write(PostByte, 0, PostByte.Length);
            reqStream.Close();

            // GetResponse throws a WebException on error HTTP status codes as well as on network
            // failures and timeouts, so all of these end in the fallback status below.
            WebResponse webresponse = rqst.GetResponse();
            Stream webstream = webresponse.GetResponseStream();
            StreamReader sreader = new StreamReader(webstream);

            responseText = sreader.ReadToEnd();

            sreader.Close();
            webstream.Close();
            webresponse.Close();
        }
        catch (Exception ex)
        {
            // Produces {"status": "Device service error"}. Callers that show replyStatus in an
            // alert display this text.
            responseText = new JObject(new JProperty("status", "Device service error")).ToString();
        }
        return responseText;
    }

    /// <summary>
    /// Posts the selected device to SetTime and alerts either completion or the returned status
    /// text. It is the same request that Btn_set_Time_Click sends.
    /// </summary>
    protected void Timer_Watch(Object sender, EventArgs e)
    {
         String ApiUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString + "api/Hardware/SetTime";
         String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
         JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim(), ApiUrl));
         var replyStatus = root.Value<string>("status");
        if (replyStatus.ToString() == "success")
        {
            var script = "<script> alert('Message: Device Time Set Complete.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        { var script = "<script> alert('Message: " + replyStatus + " ')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Asks the service to pull users from the device. The grid isn't rebound here, so new rows
    /// appear only after Button2_Click or a fresh first load.
    /// </summary>
    protected void BtnDownloaduser_Click(object sender, EventArgs e)
    {
        String ApiUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString + "api/Hardware/DownloadUsers";
        String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
        JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim(), ApiUrl));
        var replyStatus = root.Value<string>("status");
        if (replyStatus.ToString() == "success")
        {
            var script = "<script> alert('Message: User List Downloading in Process take few second.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            var script = "<script> alert('Message: " + replyStatus + " ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Bound as a handler but does nothing.
    /// </summary>
    protected void checkid_CheckedChanged(object sender, EventArgs e)
    {

    }

    #region

    /// <summary>
    /// Returns the first codec whose FormatID equals the format's Guid. The search runs over the
    /// decoder list, and null comes back when nothing matches.
    /// </summary>
    private ImageCodecInfo GetEncoder(ImageFormat format)
    {
        ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();

        foreach (ImageCodecInfo codec in codecs)
        {
            if (codec.FormatID == format.Guid)
            {
                return codec;
            }
        }
        return null;
    }

    /// <summary>
    /// Scales the image down to fit within 480×640 while keeping its shape, then encodes JPEG at
    /// quality 100, 95, 90 and so on until the output is at most ImageSizeMax bytes. Example:
    /// 1000×500 gives ratios 0.48 and 1.28, the smaller wins, and the result is 480×240. A 300×400
    /// file of 80,000 bytes gets ratio 1.6, capped to 1.0, so only the quality loop shrinks it. The
    /// caller owns the returned newImage bitmap.
    /// </summary>
    private byte[] ConvertImage(byte[] bImage, out Bitmap newImage)
    {
        System.Drawing.Image img = System.Drawing.Image.FromStream(new System.IO.MemoryStream(bImage));
        float resizeRatio = 1.0f;

        // Restrict the image size :
        //   Width:  480 pixels(max)
        //   Height: 640 pixels(max)
        if (img.Width > 480 || img.Height > 640 || bImage.Length > ImageSizeMax)
        {
            float resizeRatioWidth = 480.0f / (float)img.Width;
            float resizeRatioHeight = 640.0f / (float)img.Height;
            // Takes the smaller of the two ratios so both limits hold. The cap at 1.0 stops a
            // small but heavy file from being enlarged.
            resizeRatio = resizeRatioWidth > resizeRatioHeight ? resizeRatioHeight : resizeRatioWidth;
            if (resizeRatio > 1.0f)
                resizeRatio = 1.0f;
        }
        int newWidth = img.Width;
        int newHeight = img.Height;
        newWidth = (int)(newWidth * resizeRatio);
        newHeight = (int)(newHeight * resizeRatio);

        byte[] tempImage = null;

        ImageCodecInfo myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
        System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
        EncoderParameters myEncoderParameters = new EncoderParameters(1);

        using (Bitmap tempBitmap = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb))
        {
            using (Graphics g = Graphics.FromImage(tempBitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, new Rectangle(0, 0, newWidth, newHeight));
                g.Dispose();
            }
            // newImage is a separate copy, so it outlives tempBitmap, which is disposed when the
            // using block ends.
            newImage = new Bitmap(tempBitmap);

            long getQuality = 100;
            bool flagEncoded = false;
            do
            {
                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, getQuality);
                myEncoderParameters.Param[0] = myEncoderParameter;
                using (MemoryStream ms = new MemoryStream())
                {
                    tempBitmap.Save(ms, myImageCodecInfo, myEncoderParameters);
                    myEncoderParameter.Dispose();

                    if (ms.Length <= ImageSizeMax)
                    {
                        // GetBuffer returns the stream's internal array, so the returned byte[]
                        // can be longer than ms.Length, with unused bytes after the JPEG data.
                        tempImage = ms.GetBuffer();
                        flagEncoded = true;
                    }
                    ms.Close();
                    ms.Dispose();
                    getQuality = getQuality - 5;
                }
            }
            while (flagEncoded == false);
        }

        return tempImage;
    }

    #endregion

    /// <summary>
    /// Sends one UploadUserList request per checked row whose key isn't "0", pausing one second
    /// after each. With 5 rows checked that adds 5 seconds to the request. The replies aren't
    /// checked, and the closing alert appears whatever they were.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {


                var strUserList = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();
                
                String ApiUrl = FcardServiceUrl + "api/Hardware/UploadUserList";
                String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
                JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + strUserList, ApiUrl));
                var replyStatus = root.Value<string>("status");
                System.Threading.Thread.Sleep(1000);

            }
        }
        var script = "<script> alert('Message: Upload user successfully')</script>";
        this.Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Uploads enrollment data per checked row. It uses the face endpoint when the row's fourth
    /// cell reads "Yes" and the finger endpoint otherwise, with a two-second pause after each.
    /// Cells[5] and status are set to "success" before the reply is parsed. As a result, "Try
    /// again" appears only when no row was checked.
    /// </summary>
    protected void BtnuploadEnroll_Click(object sender, EventArgs e)
    {
        String status = "";
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String strUserList = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked) 
            {
                strUserList =Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();
                String ApiUrl = FcardServiceUrl + (Grid1.Rows[row.RowIndex].Cells[3].Text == "Yes" ? "api/Hardware/UploadUserEnrolldataFace" : "api/Hardware/UploadUserEnrolldataFinger");
                String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
                String Resultdata = webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + strUserList, ApiUrl);

                Grid1.Rows[row.RowIndex].Cells[5].Text = "success";
                // A reply that isn't JSON throws here and ends the loop. Rows already handled have
                // their cell set, but no alert is registered.
                JObject root = JObject.Parse(Resultdata);
                var replyStatus = root.Value<string>("status");
                status = "success";
                System.Threading.Thread.Sleep(2000);
            }
        }
        if (status.ToString() == "success")
        {
            var script = "<script> alert('Message: Upload user successfully')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            var script = "<script> alert('Message:  Try again ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }
    /// <summary>
    /// Pushes each checked user to every device selected in lstBoxTest. It sends face data when the
    /// fourth cell is "Yes" and finger data when the sixth cell parses above 0, with a one-second
    /// pause per device and five seconds after each kind. With 2 users, 3 devices and both kinds,
    /// that is 2 × (3 + 5 + 3 + 5) = 32 seconds of sleep alone.
    /// </summary>
    protected void Button6_Click(object sender, EventArgs e)
    {
        var anySelected = 0;
        foreach (ListItem item in lstBoxTest.Items)
        {
            if (item.Selected == true)
            {
                anySelected = 1;
            }
        }
        // Stops early with a prompt when no target device is selected, before any grid row is
        // read.
        if (anySelected == 0)
        {
            var script = "<script> alert('Message: Please select Device from Device List')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        String status = "";
        foreach (GridViewRow row in Grid1.Rows) {
            CheckBox active = (CheckBox)row.FindControl("cbRows");
            
            if (active.Checked) 
            {
                try
                {

                    var strUserList = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();

                    // The || short-circuits, so a face user's sixth cell isn't parsed here. It is
                    // parsed at the finger check below, though, and a non-numeric value there
                    // throws into the row's catch after the face upload has been sent.
                    if (Grid1.Rows[row.RowIndex].Cells[3].Text == "Yes" || int.Parse(Grid1.Rows[row.RowIndex].Cells[5].Text) > 0)
                    {
                        if (Grid1.Rows[row.RowIndex].Cells[3].Text == "Yes")
                        {
                            foreach (ListItem item in lstBoxTest.Items)
                            {
                                if (item.Selected == true)
                                {
                                    var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
                                    var strUserList1 = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();

                                    String ApiUrl = FcardServiceUrl + "api/Hardware/UploadUserEnrolldataFace";
                                    String postData = "{\"DeviceSrNo\":\"" + item.Value.Trim() + "\"}";
                                    String Resultdata = webPostMethod("DeviceSrNo=" + item.Value.Trim().Trim() + "&UserList=" + strUserList1, ApiUrl);
                                    JObject root = JObject.Parse(Resultdata);

                                    var replyStatus = root.Value<string>("status");
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            System.Threading.Thread.Sleep(5000);
                        }
                        if (int.Parse(Grid1.Rows[row.RowIndex].Cells[5].Text) > 0)
                        {
                            foreach (ListItem item in lstBoxTest.Items)
                            {
                                if (item.Selected == true)
                                {
                                    var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
                                    var strUserList1 = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();

                                    String ApiUrl = FcardServiceUrl + "api/Hardware/UploadUserEnrolldataFinger";
                                    String postData = "{\"DeviceSrNo\":\"" + item.Value.Trim() + "\"}";
                                    String Resultdata = webPostMethod("DeviceSrNo=" + item.Value.Trim().Trim() + "&UserList=" + strUserList1, ApiUrl);
                                    JObject root = JObject.Parse(Resultdata);

                                    var replyStatus = root.Value<string>("status");
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            System.Threading.Thread.Sleep(5000);
                        }

                    }
                }
                catch (Exception) { }
                // Set after the try, so a row whose upload threw is still counted and marked
                // "success" in its seventh cell.
                status = "success";
                try
                {
                    Grid1.Rows[row.RowIndex].Cells[6].Text = "success";
                }
                catch (Exception) { }
            }
        }
        if (status.ToString() == "success")
        {
            var script = "<script> alert('Message: Upload user successfully')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            var script = "<script> alert('Message:  Try again ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    /// <summary>
    /// Posts the selected device to SetTime and alerts success or the returned status text.
    /// </summary>
    protected void Btn_set_Time_Click(object sender, EventArgs e)
    {
        String ApiUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString + "api/Hardware/SetTime";
       String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
       JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim(), ApiUrl));
       var replyStatus = root.Value<string>("status");
       if (replyStatus.ToString() == "success")
       {
           var script = "<script> alert('Message: Device Datetime Successfully. Update ')</script>";
           this.Page.RegisterStartupScript("vv", script.ToString());
       }
       else
       {
           var script = "<script> alert('Message: " + replyStatus + " ')</script>";
           this.Page.RegisterStartupScript("vv", script.ToString());
       }
    }
    /// <summary>
    /// When checkd is on, the grid is first rebound to users whose imagedata is shorter than 200
    /// characters. The loop then walks those new rows, not the ones the user saw. For each checked
    /// row it reads Face and Numberoffingerprint from user_info and asks the service to download
    /// the face photo, the fingerprints or both, pausing five seconds after each request.
    /// </summary>
    protected void Button7_Click(object sender, EventArgs e)
    {

        if (checkd.Checked)
        {
            #region reload data
            try
            {
                // len(imagedata)<200 is false for NULL, so rows still NULL are left out. They
                // become '' only through the update just below, after this query has already run.
                DataTable dtUser = Database.ExecuteTextDataTable(Session["con"].ToString(), " select cast(1 as bit) as [Select], id,UserNo,UserName,UserDepartment,UserPosition,CardNo,Password_1,Face ,Numberoffingerprint,UserID,ExpirationDate,OpeningTimePeriod,EffectiveTimes,status,CASE WHEN Face='Yes'  AND len(imagedata)>200  THEN 'Photo Downloded' ELSE 'Photo Not download' END   as CommandStad from  user_info where  len(imagedata)<200        order by cast( userno as int )");
                Grid1.DataSource = dtUser;
                try { Label16.Text = "                           ( " + dtUser.Rows.Count.ToString() + " : Record )"; } catch (Exception) { }
                Grid1.DataBind();
                Grid1.ShowHeaderWhenEmpty = true;
                Grid1.EmptyDataText = "No Data Found";
            }
            catch (Exception) { }
            #endregion
        }
        try
        {
            // Turns NULL imagedata into '', so the len()<200 filter includes those rows next time.
            Database.ExecuteText(Session["con"].ToString(), "update user_info  set   imagedata=''   where  imagedata   is null");
        }
        catch { }

        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;

       { 
            foreach (GridViewRow row in Grid1.Rows)
            {
                CheckBox active = (CheckBox)row.FindControl("cbRows");

                if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
                {
                    var strUserList =Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString();
                    // The key has already passed Convert.ToInt32, so only digits go into the
                    // quoted UserNo.
                    DataTable dtUserdata = Database.ExecuteTextDataTable(Session["con"].ToString(), "select      Face,Numberoffingerprint     from   user_info  Where    UserNo='" + strUserList + "'");
                    if (dtUserdata.Rows.Count > 0)
                    {
                        if(dtUserdata.Rows[0]["Face"].ToString()=="Yes")
                        {

                        try
                        {
                            String ApiUrl = FcardServiceUrl + "api/Hardware/DownloadPhotosFace";
                            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
                            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + strUserList, ApiUrl));
                            var replyStatus = root.Value<string>("status");
                            System.Threading.Thread.Sleep(5000);
                        }catch(Exception){ }
                        }
                        // Sits outside the try, so an empty or non-numeric Numberoffingerprint
                        // makes int.Parse throw out of the handler, and the closing alert isn't
                        // shown.
                        if (int.Parse(dtUserdata.Rows[0]["Numberoffingerprint"].ToString())>0)
                        { try
                            {
                            String ApiUrl = FcardServiceUrl + "api/Hardware/DownloadPhotosFinger";
                            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
                            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + strUserList, ApiUrl));
                            var replyStatus = root.Value<string>("status");
                            System.Threading.Thread.Sleep(5000);
                        }catch(Exception){ }
                        }

                    }

                }

            }
            // Shown after the loop no matter which requests succeeded.
            var script = "<script> alert('Message: Upload Download successfully Complete')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
    }

    /// <summary>
    /// Same as webPostMethod but sends a JSON body and uses the default timeout. Any error returns
    /// the same "status" of "Device service error".
    /// </summary>
    public static string webPost_JsonMethod(string PostJsonData, string URL)
    {
        string responseText = "";

        try
        {
            HttpWebRequest rqst = (HttpWebRequest)WebRequest.Create(URL);
            rqst.Method = "POST";
            rqst.Credentials = CredentialCache.DefaultCredentials;
            rqst.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 7.1; Trident/5.0)";
            rqst.Accept = "/";
            rqst.UseDefaultCredentials = true;
            rqst.Proxy.Credentials = CredentialCache.DefaultCredentials;
            byte[] PostByte = System.Text.Encoding.UTF8.GetBytes(PostJsonData);
            // With no Timeout set, HttpWebRequest's default of 100 seconds applies, unlike the 10
            // minutes in webPostMethod.
            rqst.ContentType = "application/json";
            rqst.ContentLength = PostByte.Length;
            Stream reqStream = rqst.GetRequestStream();
            reqStream.Write(PostByte, 0, PostByte.Length);
            reqStream.Close();

            WebResponse webresponse = rqst.GetResponse();
            Stream webstream = webresponse.GetResponseStream();
            StreamReader sreader = new StreamReader(webstream);

            responseText = sreader.ReadToEnd();

            sreader.Close();
            webstream.Close();
            webresponse.Close();
        }
        catch (Exception ex)
        {
            responseText = new JObject(new JProperty("status", "Device service error")).ToString();
        }
        return responseText;
    }

    /// <summary>
    /// Uploads one photo file as a new user to each device selected in lstBoxTest. It requires an
    /// enroll number and a user name first; when no file is attached it does nothing and shows no
    /// message. The body is built as a JObject, so the name and image are JSON-escaped, unlike the
    /// form posts elsewhere.
    /// </summary>
    protected void btnuploadPhoto_Click(object sender, EventArgs e)
    {
        if (txtuserid.Text.Trim() == "")
        {
            var script = "<script> alert('Message: Required Enroll Number')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;

        }
        if(txtusername.Text.Trim()=="")
        {
            var script = "<script> alert('Message: Required User Name')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
            return;
        }


        if (FileUpload1.HasFile)
        {
            Stream fs = FileUpload1.PostedFile.InputStream;
            BinaryReader br = new BinaryReader(fs);
            // Reads the whole upload in one call and sends it without resizing. The base64 text is
            // about 4/3 the file size, so a 300,000-byte file becomes 400,000 characters.
            Byte[] bytes = br.ReadBytes((Int32)fs.Length);
            string strImage = Convert.ToBase64String(bytes, 0, bytes.Length);



            try
            {
                foreach (ListItem item in lstBoxTest.Items)
                {
                    if (item.Selected == true)
                    {

                        String ApiUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString + "api/Hardware/UploadUserfromphoto";
                        JObject photoRequest = new JObject();
                        photoRequest["DeviceSrNo"] = item.Value.ToString();
                        photoRequest["Empid"] = txtuserid.Text.ToString();
                        photoRequest["UserName"] = txtusername.Text.ToString();
                        photoRequest["Imagedata"] = strImage;
                        JObject root = JObject.Parse(webPost_JsonMethod(photoRequest.ToString(Newtonsoft.Json.Formatting.None), ApiUrl));
                        // The reply status isn't checked, so a failing device doesn't stop the
                        // loop or change the final label.
                        var replyStatus = root.Value<string>("status");
                    }
                }


            }
            catch (Exception ex)
            {

                Label16.Text = ex.ToString();
            }
            // Runs after the catch, so it replaces any exception text the catch just put in
            // Label16.
            Label16.Text = "Enroll Photo successfully upload in Device";

        }
    }
    /// <summary>
    /// Sends every checked user to RemoveCardList in one request as a single comma-separated list,
    /// such as "5,12". With nothing checked, no request is sent and no alert appears.
    /// </summary>
    protected void BtnRemovecard_Click(object sender, EventArgs e)
    {
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String userIds = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0)
        {
            String ApiUrl = FcardServiceUrl + "api/Hardware/RemoveCardList";
            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds, ApiUrl));
            var replyStatus = root.Value<string>("status");


            if (replyStatus.ToString() == "success")
            {
                var script = "<script> alert('Message: Card Remove successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else
            {
                var script = "<script> alert('Message: "+replyStatus+" ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }
        }
    }
    /// <summary>
    /// Same selection and single request as card removal, but to UploadCardindevice.
    /// </summary>
    protected void Btn_uploadcard_Click(object sender, EventArgs e)
    {
       
            var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
            String userIds = "";
            foreach (GridViewRow row in Grid1.Rows)
            {
                CheckBox active = (CheckBox)row.FindControl("cbRows");

                if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
                {
                    userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
                }
            }
            if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
            {
                userIds = userIds.Remove(userIds.Length - 1);
            }
            if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
            {
                userIds = userIds.Remove(userIds.Length - 1);
            }
            if (userIds.Length > 0)
            {


                String ApiUrl = FcardServiceUrl + "api/Hardware/UploadCardindevice";
                String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
                JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds, ApiUrl));
                var replyStatus = root.Value<string>("status");


                if (replyStatus.ToString() == "success")
                {
                    var script = "<script> alert('Message: Card Upload successfully')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;
                }
                else
                {
                    var script = "<script> alert('Message: " + replyStatus + " ')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                    return;

                }
            }
    }
    /// <summary>
    /// Posts the checked users to Set_Remove_Admin with Type=1. BtnRemoveAdmin_Click calls the same
    /// endpoint with Type=0.
    /// </summary>
    protected void BtnSetAdmin_Click(object sender, EventArgs e)
    {
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String userIds = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0)
        {
            String ApiUrl = FcardServiceUrl + "api/Hardware/Set_Remove_Admin";
            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds + "&Type=1", ApiUrl));
            var replyStatus = root.Value<string>("status");


            if (replyStatus.ToString() == "success")
            {
                var script = "<script> alert('Message: Admin Set successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else
            {
                var script = "<script> alert('Message: " + replyStatus + " ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }
        }
    }
    /// <summary>
    /// Posts the checked users to Set_Remove_Admin with Type=0, the counterpart of
    /// BtnSetAdmin_Click.
    /// </summary>
    protected void BtnRemoveAdmin_Click(object sender, EventArgs e)
    {
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String userIds = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0)
        {
            String ApiUrl = FcardServiceUrl + "api/Hardware/Set_Remove_Admin";
            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds + "&Type=0", ApiUrl));
            var replyStatus = root.Value<string>("status");


            if (replyStatus.ToString() == "success")
            {
                var script = "<script> alert('Message: Admin Remove successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else
            {
                var script = "<script> alert('Message: " + replyStatus + " ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;

            }
        }
    }
    /// <summary>
    /// Asks the service to delete the checked users from the chosen device. user_info is untouched;
    /// btndeletefromdb_Click removes the database rows.
    /// </summary>
    protected void Btn_Deleteuser_Click(object sender, EventArgs e)
    {
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String userIds = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0)
        {
            String ApiUrl = FcardServiceUrl + "api/Hardware/DeleteUserList";
            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds, ApiUrl));
            var replyStatus = root.Value<string>("status");


            if (replyStatus.ToString() == "success")
            {
                var script = "<script> alert('Message: User deleted successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else { 
                var script = "<script> alert('Message: "+replyStatus+" ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
                
            }
        }
    }
    /// <summary>
    /// Asks the service to run RepairLogIndex for the chosen device. Like connectdevice, it posts
    /// the device value without Trim.
    /// </summary>
    protected void BtnResetIndex_Click(object sender, EventArgs e)
    {
        String ApiUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString + "api/Hardware/RepairLogIndex";
        String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
        JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString(), ApiUrl));
        var replyStatus = root.Value<string>("status");
        if (replyStatus.ToString() == "success")
        {
            var script = "<script> alert('Message: Log Index Repair Complete.')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
        else
        {
            var script = "<script> alert('Message: " + replyStatus + " ')</script>";
            this.Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    /// <summary>
    /// Sends the same DeleteUserList request and shows the same alerts as Btn_Deleteuser_Click.
    /// </summary>
    protected void Btn_Deleteuser_Click1(object sender, EventArgs e)
    {
        var FcardServiceUrl = ConfigurationManager.ConnectionStrings["FcardServiceUrl"].ConnectionString;
        String userIds = "";
        foreach (GridViewRow row in Grid1.Rows)
        {
            CheckBox active = (CheckBox)row.FindControl("cbRows");

            if (active.Checked && Grid1.DataKeys[row.RowIndex].Value.ToString() != "0")
            {
                userIds = userIds + Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value).ToString() + ",";
            }
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0 && userIds.Substring(userIds.Length - 1, 1).ToString() == ",")
        {
            userIds = userIds.Remove(userIds.Length - 1);
        }
        if (userIds.Length > 0)
        {
            String ApiUrl = FcardServiceUrl + "api/Hardware/DeleteUserList";
            String postData = "{\"DeviceSrNo\":\"" + Device_List.SelectedValue.ToString() + "\"}";
            JObject root = JObject.Parse(webPostMethod("DeviceSrNo=" + Device_List.SelectedValue.ToString().Trim() + "&UserList=" + userIds, ApiUrl));
            var replyStatus = root.Value<string>("status");
             if (replyStatus.ToString() == "success")
            {
                var script = "<script> alert('Message: User deleted successfully')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
            }
            else { 
                var script = "<script> alert('Message: "+replyStatus+" ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
                return;
                
            }
        }
    }
}
