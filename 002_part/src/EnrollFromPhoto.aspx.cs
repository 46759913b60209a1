/*
 * Lists the devices a user may pick, checks whether the chosen device is connected, and enrolls a
 * user on it from an uploaded photo. To enroll, a compact JSON header and the photo, password and
 * card blobs are packed into one buffer, which FKWebTools.MakeCmd queues as a SET_USER_INFO
 * command. The returned transaction id goes into mTransIdTxt, and Timer_Watch polls
 * tbl_fkcmd_trans for it until the status is terminal. getdata does the reverse: it unpacks a
 * device reply into the form and into FKWebTools' static buffers. Session keys ("operation",
 * "dev_id", "trans_id") and the static FKWebTools buffers and countis are shared across handlers
 * and requests.
 */
using System;
using System.Web.Profile;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Threading;
using System.Web;
using System.Text;
using System.Data.SqlTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml;
using FKWeb;
public partial class EnrollFromPhoto : System.Web.UI.Page
{
    #region "Declare Veriable"
    private string msDbConn;
    /// <summary>
    /// Each of Button2_Click, Timer_Watch and Button3_Click assigns a fresh connection here and
    /// closes it at the end, so no connection outlives one handler.
    /// </summary>
    private SqlConnection msqlConn;
    #endregion

    #region PROPERTIES_PROJ

    /// <summary>
    /// Gives the page a typed view of the profile by casting Context.Profile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    #endregion

    /// <summary>
    /// Operation codes stored in Session["operation"]; Timer_Watch compares the stored value with
    /// GET_USER_INFO to decide whether to stop early.
    /// </summary>
    private const int GET_USER_LIST = 0;
    /// <summary>
    /// Static, so one counter is shared by every request and user of the application; Button3_Click
    /// resets it to 501 on each run.
    /// </summary>
    public static int countis;
    private const int GET_USER_INFO = 1;
    private const int SET_USER_INFO = 2;
    private const int DEL_USER_INFO = 3;
    private const int ALL_DEL = 4;

    /// <summary>
    /// Page fields exist only for one request, because ASP.NET builds a new page object per
    /// request; getdata's parameters of the same names hide these fields inside that method.
    /// </summary>
    private string mDevId;
    private string mUserId;
    private string mTransId;
   

    protected void Page_Load(object sender, EventArgs e)
    {
        // The device list is bound only on the first load, so view state keeps the user's
        // selection across postbacks.
        if (!IsPostBack)
        {


            // The menu type stored in Database selects a full-width or a fixed-width layout for
            // the main container.
            if (Database.menutype == "H")
            {
                usermanger12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                usermanger12.Attributes.Add("class", "container");
            }

            try
            {

                // The first row is a placeholder with value '0' and text "Select Device". Each
                // real row has MachineIp as its value and "ip / pwd" as its text. The allowed
                // branches come from Session["Branch_per"] and the machine types from
                // WebSocketLoader.Pafisdevicelist, both pasted in as comma lists. Any failure
                // leaves the list empty.
                DataTable dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString().Trim(), " select '0' as Machineno, 'Select Device' as MachineIp  union all  Select  MachineIp +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId  and b.BranchId in(" + Session["Branch_per"].ToString() + ")   and MachineType in(" + WebSocketLoader.Pafisdevicelist + ")  order by MachineNo  ");

                Device_List.DataSource = dt;
                Device_List.DataValueField = "MachineIp";

                Device_List.DataTextField = "Machineno";
                Device_List.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
    }
    /// <summary>
    /// Unpacks a device reply. The buffer holds a JSON string and then a run of binary blobs. Each
    /// JSON "enroll_data" or "user_photo" value is a bin index naming a blob's 1-based position.
    /// The method maps every position to its backup number, then walks the positions in order and
    /// reads one blob per filled slot from ReceiveBinData. It fills the text boxes and check boxes
    /// and writes the photo, face and finger data into the static FKWebTools buffers.
    /// </summary>
    private void getdata(byte[] bytCmdResult, string mDevId, string mUserId)
    {
        FKWebCmdTrans mFkWeb = new FKWebCmdTrans();

        Byte[] ReceiveBinData = new byte[0];
        string ReceiveStrData = null;

        // Splits the reply into the JSON text (ReceiveStrData) and the trailing blob area
        // (ReceiveBinData).
        mFkWeb.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref ReceiveStrData, ref ReceiveBinData);

        var root = JObject.Parse(ReceiveStrData);
        txtuserid.Text = root["user_id"].ToString();
        txtusername.Text = root["user_name"].ToString();

        String Privilage = root["user_privilege"].ToString();

        // The privilege is matched by display text. If no item has that text, FindByText returns
        // null, IndexOf gives -1, and the selection is cleared.
        UserPriv.SelectedIndex = UserPriv.Items.IndexOf(UserPriv.Items.FindByText(Privilage));

        int nIndex = 0;
        // The slots are indexed by 0-based blob position, and -1 marks a position that carries no
        // blob.
        int count = FKWebTools.BACKUP_MAX + 1;

        int[] indexArray = new int[count];

        for (int i = 0; i < count; i++)
        {
            indexArray[i] = -1;
            // The static finger buffers for numbers 0..BACKUP_FP_9 and the face and photo buffers
            // are emptied first, so data from an earlier user does not survive into this one.
            if (i <= FKWebTools.BACKUP_FP_9) FKWebTools.mFinger[i] = new byte[0];
        }

        FKWebTools.mFace = new byte[0];
        FKWebTools.mPhoto = new byte[0];

       
        // A missing "user_photo" key makes the JObject indexer return null, so ToString throws,
        // the catch swallows it, and no photo slot is set.
        try
        {
            String photo = root["user_photo"].ToString();
            if (photo.Length != 0)
            {
                // GetBinIndex yields a 1-based position, so bin index 1 lands in slot 0.
                nIndex = FKWebTools.GetBinIndex(photo) - 1;
                indexArray[nIndex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception e)
        {
        }

        // process face and fp
        String dispStr = "";

        foreach (
            JObject subs in
                JArray.Parse(root["enroll_data_array"].ToString()).Children<JObject>())
        {
            // For example, an entry at bin index 2 with backup number 10 sets indexArray[1] = 10
            // and appends ":1-10" to the status text.
            int nBackupNumber = Convert.ToInt32(subs["backup_number"].ToString());

            nIndex = FKWebTools.GetBinIndex(subs["enroll_data"].ToString()) - 1;

            indexArray[nIndex] = nBackupNumber;
            dispStr = dispStr + ":" + nIndex + "-" + nBackupNumber;
        }

        // Both boxes start unchecked and are set only when a face or finger blob is actually read
        // below.
        Fp.Checked = false;
        Face.Checked = false;

        StatusTxt.Text = dispStr;

        // Blobs are consumed strictly in slot order, because each GetBinarySize/GetBinaryData pair
        // advances ReceiveBinData through its ref argument. Every filled slot must therefore be
        // handled by a branch that reads exactly one blob, or every later blob is read at the
        // wrong offset.
        for (int i = 0; i < count; i++)
        {

            if (indexArray[i] != -1)
            {
                if (indexArray[i] == FKWebTools.BACKUP_USER_PHOTO)
                {
                    Byte[] resizedbytes = new byte[0];

                    // The size has to be read before the data, because GetBinaryData uses it to
                    // cut the blob and advance the buffer.
                    int nSize = FKWebTools.GetBinarySize(ReceiveBinData, ref ReceiveBinData);

                    // The photo is written under the page's photo folder as "<device>_<user>.jpg",
                    // and FileMode.Create overwrites an earlier file for the same pair.
                    String PhyPath = Server.MapPath(".") + "\\photo\\" + mDevId + "_" + mUserId + ".jpg";
                    String FilePath = @".\photo\" + mDevId + "_" + mUserId + ".jpg";

                    FKWebTools.GetBinaryData(ReceiveBinData, nSize, ref resizedbytes, ref ReceiveBinData);

                    // Only the first nSize bytes are copied into the static photo buffer.
                    FKWebTools.mPhoto = new byte[nSize];
                    Array.Copy(resizedbytes, FKWebTools.mPhoto, nSize);
                    try
                    {                        
                        FileStream fileStream = new FileStream(PhyPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);                       
                        fileStream.Write(resizedbytes, 0, resizedbytes.Length);
                        fileStream.Close();
                    }
                    catch
                    {
                    }

                }
                if (indexArray[i] == FKWebTools.BACKUP_PSW)
                {
                    Byte[] resizedbytes = new byte[0];
                    // The password text is decoded from the head of the blob area, and the
                    // size/data pair that follows moves the cursor past that blob.
                    Password.Text = mFkWeb.GetStringFromBSCommBuffer(ReceiveBinData);
                    int nSize = FKWebTools.GetBinarySize(ReceiveBinData, ref ReceiveBinData);
                    FKWebTools.GetBinaryData(ReceiveBinData, nSize, ref resizedbytes, ref ReceiveBinData);
                }
                if (indexArray[i] == FKWebTools.BACKUP_CARD)
                {
                    Byte[] resizedbytes = new byte[0];
                    // Same pattern as the password: decode the text, then skip the blob so the
                    // next slot reads from the right place.
                    CardNum.Text = mFkWeb.GetStringFromBSCommBuffer(ReceiveBinData);
                    int nSize = FKWebTools.GetBinarySize(ReceiveBinData, ref ReceiveBinData);
                    FKWebTools.GetBinaryData(ReceiveBinData, nSize, ref resizedbytes, ref ReceiveBinData);
                }
                if (indexArray[i] == FKWebTools.BACKUP_FACE)
                {
                    Byte[] resizedbytes = new byte[0];

                    int nSize = FKWebTools.GetBinarySize(ReceiveBinData, ref ReceiveBinData);
                    FKWebTools.GetBinaryData(ReceiveBinData, nSize, ref resizedbytes, ref ReceiveBinData);
                    Face.Checked = true;
                    FKWebTools.mFace = new byte[nSize];
                    Array.Copy(resizedbytes, FKWebTools.mFace, nSize);
                }
                // Finger data is stored at mFinger[backup number], the same indices that were
                // emptied at the top for 0..BACKUP_FP_9.
                if ((indexArray[i] >= FKWebTools.BACKUP_FP_0) && (indexArray[i] <= FKWebTools.BACKUP_FP_9))
                {
                    Byte[] resizedbytes = new byte[0];

                    int nSize = FKWebTools.GetBinarySize(ReceiveBinData, ref ReceiveBinData);

                    FKWebTools.GetBinaryData(ReceiveBinData, nSize, ref resizedbytes, ref ReceiveBinData);

                    Fp.Checked = true;

                    FKWebTools.mFinger[indexArray[i]] = new byte[nSize];

                    Array.Copy(resizedbytes, FKWebTools.mFinger[indexArray[i]], nSize);
                }
            }
        }
    }
    //---------------------------------------------------Get User Info---------------------------------------------
    protected void Button1_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Reads the whole file one byte at a time into an array sized to the stream length. Disposing
    /// the BinaryReader also closes its FileStream, and a missing file throws to the caller.
    /// </summary>
    public static byte[] ConvertImageToByteArray(string imagePath)
    {
        byte[] imageBytes = null;
        using (BinaryReader br = new BinaryReader(new FileStream(imagePath, FileMode.Open, FileAccess.Read)))
        {
            imageBytes = new byte[br.BaseStream.Length];
            for (int i = 0; i < br.BaseStream.Length; i++)
            {
                imageBytes[i] = br.ReadByte();
            }
        }
        return imageBytes;
    }

    protected void btnsetuser_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            try
            {
                // TrimEnd followed by "\\" guarantees exactly one trailing separator. That way a
                // path such as "...\UploadedFilesX\a.jpg" does not pass the StartsWith test
                // against "...\UploadedFiles\".
                string uploadDir = Path.GetFullPath(Server.MapPath("/UploadedFiles")).TrimEnd('\\') + "\\";
                // GetFileName strips any folders from the client-supplied name. An empty result,
                // or a full path that resolves outside the upload folder, ends the handler without
                // saving or alerting.
                string uploadName = Path.GetFileName(FileUpload1.FileName);
                string uploadPath = Path.GetFullPath(Path.Combine(uploadDir, uploadName));
                if (uploadName.Length == 0 || !uploadPath.StartsWith(uploadDir, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                FileUpload1.SaveAs(uploadPath);
                byte[] bytes = ConvertImageToByteArray(uploadPath);
                string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);
                string result = "";
                if (result == "Enroll Complete")
                {
                    String successScript = "<script> alert('Message: Enroll from Photo complete')</script>";
                    txtuserid.Text = "";
                    txtusername.Text = "";
                    // Every handler registers its alert under the same key "vv";
                    // Page.RegisterStartupScript ignores a second script with a key already
                    // registered in the same request.
                    Page.RegisterStartupScript("vv", successScript.ToString());
                    return;
                }
                String failScript = "<script> alert('Message: Enroll from Photo  Failed')</script>";
                Page.RegisterStartupScript("vv", failScript.ToString());
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Shows the chosen device's name and refreshes its live status. The method opens its own
    /// connection, reads the status row from tbl_fkdevice_status, and calls
    /// FKWebTools.CheckDeviceLives both when the row is stale and after the normal path. The using
    /// block disposes the connection on the early return and on errors.
    /// </summary>
    private void select_device(string Devicesno)
    {
        // Database._WF_APPLICATION is static, so this assignment changes the value for every
        // request that reads it.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        using (SqlConnection msqlConn = new SqlConnection(Database._WF_APPLICATION))
        {
        msqlConn.Open();
        string devId = Devicesno;
        // This "text:value" label is only a default; a status row replaces it with that row's
        // second column.
        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;
        int found = 0;
        SqlCommand devCmd = new SqlCommand("select * from tbl_fkdevice_status where device_id=@device_id", msqlConn);
        devCmd.Parameters.AddWithValue("@device_id", devId);
        SqlDataReader devReader = devCmd.ExecuteReader();
        DateTime now = DateTime.Now;
        try
        {
            if (devReader.HasRows && devReader.Read())
            {
                found = 1;
                LDev_Name.Text = devReader.GetString(1);
                // The parsed object is discarded, but invalid JSON in the sixth column still
                // throws, which jumps to the catch and skips the live-status check.
                JObject.Parse(devReader.GetString(5));
                DateTime lastUpdate = devReader.GetDateTime(3);
                // Ticks are 100 ns units, so the limit of 7,200,000,000 ticks is 720 seconds, or
                // 12 minutes, since the last update.
                long elapsed = now.Ticks - lastUpdate.Ticks;
                UpdateTimeTxt.Text = Convert.ToString(lastUpdate);
                if (elapsed > 7200000000L)
                {
                    devReader.Close();
                    FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, devId);
                    return;
                }
            }
            // With no status row, the raw device id and the dropdown text are shown instead.
            if (found == 0)
            {
                LDev_ID.Text = devId;
                LDev_Name.Text = Device_List.SelectedItem.Text;
            }
            devReader.Close();
            FKWebTools.CheckDeviceLives(msqlConn, StatusImg, UpdateTimeTxt, devId);
        }
        catch (Exception ex)
        {
            devReader.Close();
        }
        msqlConn.Close();
        }
    }

    /// <summary>
    /// Connects to the selected device. select_device runs first, on its own connection, to refresh
    /// the name and live status. This handler then reads the connected flag. A value of 1 stores
    /// the device in Session["dev_id"], fills the labels and shows the green image and an alert;
    /// any other value shows the red image. With no status row nothing is shown.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        // This local connection hides the msqlConn field for the rest of the handler.
        SqlConnection msqlConn = new SqlConnection(Database._WF_APPLICATION);
        msqlConn.Open();
        // First Select
        select_device(Device_List.SelectedValue.ToString());
        SqlCommand devListCmd = new SqlCommand("select connected,last_update_time " + "from tbl_fkdevice_status where device_id=@device_id", msqlConn);
        devListCmd.Parameters.AddWithValue("@device_id", Device_List.SelectedValue.ToString());
        SqlDataReader devListReader = devListCmd.ExecuteReader();

        try
        {
            if ((devListReader.HasRows) && (devListReader.Read()))
            {
                // GetInt32 requires the connected column to be an int; any other type throws and
                // lands in the catch.
                if (devListReader.GetInt32(0) == 1)
                {
                    devListReader.Close();
                    msqlConn.Close();
                    Session["dev_id"] = Device_List.SelectedValue.ToString();
                    LDev_Name.Text = Device_List.SelectedValue.ToString();
                    deviceSRno.Text = Device_List.SelectedValue.ToString();
                    StatusImg.ImageUrl = "~/images/greenon.png";

                    String script = "<script> alert('Message:  Device Connected Successfully')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
                    
                    return;
                }
                else
                {
                    devListReader.Close();
                    msqlConn.Close();
                   String script = "<script> alert('Message:  Device Not Connected')</script>";
                    Page.RegisterStartupScript("vv", script.ToString());
    
                    StatusImg.ImageUrl = "~/images/redon.png";
                    return;
                }
            }
            devListReader.Close();
        }
        catch
        {
            devListReader.Close();
        }
        msqlConn.Close();
    }

    /// <summary>
    /// Fills the device type and IP labels from mst_machineType1 for the chosen IP, with single
    /// quotes doubled. The placeholder value "0" normally finds no row and leaves the labels
    /// unchanged.
    /// </summary>
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
           
            string deviceIp = Device_List.SelectedValue.ToString();
            DataTable dt = new DataTable();
            dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP='" + deviceIp.Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                LDev_ID.Text = dt.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = dt.Rows[0]["MachineIP"].ToString();

            }
        }
        catch (Exception ex)
        { }
    }

    /// <summary>
    /// Left-pads with zeros to maxlength: ("45", 8) gives "00000045". The pad count uses the
    /// untrimmed length, so (" 45", 8) adds five zeros and returns "0000045". Values already at or
    /// over maxlength come back unchanged.
    /// </summary>
    public static string sReplicate1(string sVal, int maxlength)
    {
        int prelen;
        string pre;
        pre = "";

        prelen = maxlength - sVal.ToString().Length;
        for (int i = 0; i < prelen; i++)
        {
            pre = pre + "0";
        }
        return pre + sVal.ToString().Trim();
    }

    /// <summary>
    /// Enrolls one user from the uploaded photo. It requires a user name, queues SET_USER_INFO for
    /// the selected device and starts the timer that polls the result. It then creates an employee
    /// row keyed by the zero-padded user id, unless one already exists, and stores the photo on
    /// that row.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        string username = txtusername.Text.Trim();
        if (username == "")
        {
            String script = "<script> alert('Message: Required User Name')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }

        msqlConn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
        if (msqlConn.State == System.Data.ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();
        if (FileUpload1.HasFile)
        {
            Stream fs = FileUpload1.PostedFile.InputStream;
            BinaryReader br = new BinaryReader(fs);




            // The whole upload stream is read into memory; the cast limits the length to Int32.
            Byte[] bytes = br.ReadBytes((Int32)fs.Length);
            // Setting the static photo buffer here is what makes the mPhoto length checks below
            // include the photo.
            FKWebTools.mPhoto = bytes;
            string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);


            string mDevId = Device_List.SelectedValue.ToString();
            try
            {
                // SET_USER_INFO is stored so that Timer_Watch does not treat this poll as a
                // GET_USER_INFO request.
                Session["operation"] = SET_USER_INFO;



                JObject reqObj = new JObject();
                JArray enrollArray = new JArray();

                FKWebCmdTrans mFkWeb = new FKWebCmdTrans();

                String mPassword = Password.Text;
                String mCardNumber = CardNum.Text;
                // Bin indexes are 1-based and handed out in the order photo, password, card. With
                // a photo and a card but no password, the photo gets index 1 and the card index 2.
                // The blobs must be appended below in the same order.
                int currentIndex = 1;

                String mUserId = txtuserid.Text;
                String mUserName = txtusername.Text;
                String mPrivailage = UserPriv.SelectedItem.Text;

                // BACKUP_FP_9 is static, so this also sets the upper bound of getdata's finger
                // loops for every request.
                FKWebTools.BACKUP_FP_9 = 9;



                reqObj.Add("user_id", mUserId);
                reqObj.Add("user_name", mUserName);
                reqObj.Add("user_privilege", mPrivailage);
                if (FKWebTools.mPhoto.Length != 0) reqObj.Add("user_photo", FKWebTools.GetBinIndexString(currentIndex++));

                if (mPassword.Length > 0)
                {
                    JObject subObj = new JObject();
                    subObj.Add("backup_number", FKWebTools.BACKUP_PSW);
                    subObj.Add("enroll_data", FKWebTools.GetBinIndexString(currentIndex++));
                    enrollArray.Add(subObj);
                }
                if (mCardNumber.Length > 0)
                {
                    JObject subObj = new JObject();
                    subObj.Add("backup_number", FKWebTools.BACKUP_CARD);
                    subObj.Add("enroll_data", FKWebTools.GetBinIndexString(currentIndex++));
                    enrollArray.Add(subObj);

                }



                reqObj.Add("enroll_data_array", enrollArray);
                String strData = reqObj.ToString(Newtonsoft.Json.Formatting.None);

                Byte[] tempBinData = new byte[0];
                Byte[] WriteBinData = new byte[0];

                if (FKWebTools.mPhoto.Length != 0) FKWebTools.AppendBinaryData(ref tempBinData, bytes);
                if (mPassword.Length > 0)
                {
                    Byte[] passwordData = new byte[0];
                    mFkWeb.CreateBSCommBufferFromString(mPassword, ref passwordData);
                    FKWebTools.ConcateByteArray(ref tempBinData, passwordData);
                }
                if (mCardNumber.Length > 0)
                {
                    Byte[] cardData = new byte[0];
                    mFkWeb.CreateBSCommBufferFromString(mCardNumber, ref cardData);
                    FKWebTools.ConcateByteArray(ref tempBinData, cardData);
                }

                // The final buffer is the JSON string buffer followed by the blobs, which is the
                // layout getdata splits with GetStringAndBinaryFromBSCommBuffer.
                mFkWeb.CreateBSCommBufferFromString(strData, ref WriteBinData);

                FKWebTools.ConcateByteArray(ref WriteBinData, tempBinData);

                // Enabling the timer makes Timer_Watch poll for the transaction id that MakeCmd
                // returns into mTransIdTxt.
                Timer.Enabled = true;
                mTransIdTxt.Text = FKWeb.FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, WriteBinData);
                // Blocks the request thread for three seconds before the employee record work.
                System.Threading.Thread.Sleep(3000);

                // The user id padded to 8 digits becomes the employee's EmpCode, pwd and CardNo,
                // and is the key for the ProfilePic update.
                string cardNo = sReplicate1(txtuserid.Text, 8);
                string cardNoText = cardNo.Replace("'", "''");
                try
                {
                    string Connstr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
                    DataTable existingEmployees = Database.ExecuteTextDataTable(Connstr, "Select empcode,empname from mst_employee where CardNo='" + cardNoText + "'  ");
                    if (existingEmployees.Rows.Count <= 0)
                    {
                        string sql;
                        // The employee with the lowest empid supplies company, department,
                        // designation, branch, overtime policy and shift defaults for the new row.
                        DataTable firstEmployee = Database.ExecuteTextDataTable(Connstr, "SELECT  * FROM mst_employee where empid=(select min(empid) from Mst_Employee)");
                        if (firstEmployee.Rows.Count > 0)
                        {
                            // DateofJoin is formatted with the literal "01/01" and the current
                            // year, so it is always the first of January of this year.
                            sql = "INSERT INTO [dbo].[Mst_Employee]([EmpName],[FatherName],[EmpCode],[pwd],[CardNo],[CompanyId],[DeptId],[DesigId],[BranchId],[OTimePoliceId],[DateofJoin],[ReginDate],[SuperiourName] ,[ShiftId],[ShiftType] ,[ShiftPatternId],[IsAutoShift],[Auto_Shifts] ,[FirstOffDay],[SecondOffDayType],[SecondOffDay] ,[HalfDayShiftId]  ,[SecondWeekOffDays],[ShiftRemaindays],[CDays],[ShiftStartDate] ,[ShiftCode],[HalfDayShiftCode] ,[ImagePath],[active] ,[On_Date],[By_User],[EmailAddress] ,[BSalary]  ,[LeaveActive] ,[LaveBalance] ,[PhoneNo],[CorpPolicyid],[DateofBirth],[GPSActive] ,[cardno1]) " +
                               "    VALUES     ('" + txtusername.Text.Replace("'", "''") + "','','" + cardNoText + "','" + cardNoText + "','" + cardNoText + "'," + firstEmployee.Rows[0]["CompanyId"].ToString() + "," + firstEmployee.Rows[0]["Deptid"].ToString() + "," + firstEmployee.Rows[0]["DesigId"].ToString() + "," + firstEmployee.Rows[0]["BranchId"].ToString() + "," + firstEmployee.Rows[0]["OTimePoliceId"].ToString() + ",'" + System.DateTime.Now.ToString("01/01/yyyy") + "','','','" + firstEmployee.Rows[0]["ShiftId"].ToString() + "','','',0,'','','','',1,'',1,1,getdate(),'','','',1,getdate(),1,'','','','','',1,'',1,'')";

                            Database.ExecuteText(Connstr, sql);

                            sql = "";
                            // Copies the template's shift fields onto the row with the highest
                            // empid. This depends on the insert above having produced that newest
                            // row.
                            Database.ExecuteText(Connstr, "update mst_employee  Set FirstOffDay='" + firstEmployee.Rows[0]["FirstOffDay"].ToString() + "', shiftType ='" + firstEmployee.Rows[0]["shiftType"].ToString() + "',SecondOffDayType='" + firstEmployee.Rows[0]["SecondOffDayType"].ToString() + "',SecondOffDay='" + firstEmployee.Rows[0]["SecondOffDay"].ToString().Trim() + "',HalfDayShiftId=" + firstEmployee.Rows[0]["HalfDayShiftId"].ToString() + ",ShiftCode='" + firstEmployee.Rows[0]["ShiftCode"].ToString() + "',HalfDayShiftCode='" + firstEmployee.Rows[0]["HalfDayShiftCode"].ToString() + "',ShiftRemainDays=" + firstEmployee.Rows[0]["ShiftRemainDays"].ToString() + ",CDays=" + firstEmployee.Rows[0]["CDays"].ToString() + " where empid=(select max(empid) from mst_employee)");
                            try
                            {
                                SqlConnection Objdataconn = new SqlConnection(Connstr);
                                SqlCommand Objcmd = new SqlCommand();
                                // The photo goes in through parameters, matched on the padded card
                                // number used by the insert.
                                Objcmd.CommandText = "Update Dbo.Mst_Employee  Set ProfilePic =@img   WHere cardno=@cardno";
                                Objcmd.Connection = Objdataconn;
                                Objcmd.Parameters.AddWithValue("@img", bytes);
                                Objcmd.Parameters.AddWithValue("@cardno", cardNo);
                                Objdataconn.Open();

                                Objcmd.ExecuteNonQuery();
                                Objdataconn.Close();
                            }
                            catch (Exception eerr)
                            {
                            }

                        }

                    }
                }
                catch (Exception ex)
                {
                }
                Enables(false);
            }
            catch (Exception erro)
            {
                // Any failure in building or queuing the command is shown in full in the status
                // text.
                StatusTxt.Text = erro.ToString();
            }
        }
        // The connection is closed even when no file was uploaded.
        msqlConn.Close();
    }

    private void Enables(bool flag)
    {
    }

    // timer

    protected void Timer_Watch(object sender, EventArgs e)
    {


        // Timer tick: reads the status of the pending command from tbl_fkcmd_trans. "RESULT" or
        // "CANCELLED" shows OK and stops the timer; any other status is shown with the current
        // time.
        msqlConn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
        if (msqlConn.State == System.Data.ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();

        // mTransIdTxt keeps its text in view state, so the id set by the enroll handlers is still
        // there on later ticks.
        String strTransId = mTransIdTxt.Text;

        if (strTransId.Length == 0)
        {
            // When the text box is empty, the id falls back to Session["trans_id"]; with neither
            // set, the tick does nothing.
            strTransId = (string)Session["trans_id"];
            if ((string)Session["trans_id"] == null) { msqlConn.Close(); return; }
        }

        SqlCommand cmd = new SqlCommand("select status " + "from tbl_fkcmd_trans where trans_id=@trans_id", msqlConn);
        cmd.Parameters.AddWithValue("@trans_id", strTransId);
        SqlDataReader devListReader = cmd.ExecuteReader();

        try
        {
            if (devListReader.HasRows)
            {
                if (devListReader.Read())
                {
                    if ((devListReader.GetString(0) == "RESULT") || (devListReader.GetString(0) == "CANCELLED"))
                    {

                        StatusTxt.Text = devListReader.GetString(0) + " : OK!";
                        Timer.Enabled = false;

                        // Unboxing Session["operation"] throws if it was never set; the catch then
                        // appends the exception to the status text.
                        if ((int)Session["operation"] == GET_USER_INFO) { devListReader.Close(); msqlConn.Close(); return; }
                    }
                    else
                    {
                        // "HH:mm:ss tt" shows 24-hour time followed by the AM/PM designator.
                        StatusTxt.Text = "       Device Status: " + devListReader.GetString(0) + "&nbsp;&nbsp;&nbsp; Current Time :" + System.DateTime.Now.ToString("HH:mm:ss tt");
                    }
                }
                devListReader.Close();
            }
        }
        catch (Exception ex)
        {
            StatusTxt.Text = StatusTxt.Text + ex.ToString();
            devListReader.Close();
        }
        msqlConn.Close();
    }

    /// <summary>
    /// Enrolls every file in a fixed folder as a separate user, pausing two seconds between files.
    /// The ids start at 502, because countis is set to 501 and incremented before use, and the name
    /// equals the id. Each file overwrites mTransIdTxt, so the timer polls only the last command.
    /// No employee rows are created here. A missing folder throws out of the handler.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {


        var dir = "G:\\Staff_Photos";
        countis = 501;
        foreach (var subFile in Directory.GetFiles(dir))
        {

            System.Threading.Thread.Sleep(2000);
            countis++;
            txtuserid.Text = countis.ToString();
            txtusername.Text = countis.ToString();          
          


            string username = txtusername.Text.Trim();
            if (username == "")
            {
                String script = "<script> alert('Message: Required User Name')</script>";
                Page.RegisterStartupScript("vv", script.ToString());
            }          
         
                msqlConn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                if (msqlConn.State == System.Data.ConnectionState.Open)
                {
                    msqlConn.Close();
                }
                msqlConn.Open();
                // The file bytes serve both as the static photo buffer and as the photo blob
                // appended to the command.
                var bytes = File.ReadAllBytes(subFile); //subfile is a path to the file to open


                Byte[] photoBytes = bytes;
                FKWebTools.mPhoto = photoBytes;
                string base64String = Convert.ToBase64String(photoBytes, 0, photoBytes.Length);


                string mDevId = Device_List.SelectedValue.ToString();
                try
                {
                    Session["operation"] = SET_USER_INFO;




                    JObject reqObj = new JObject();
                    JArray enrollArray = new JArray();

                    FKWebCmdTrans mFkWeb = new FKWebCmdTrans();

                    String mPassword = Password.Text;
                    String mCardNumber = CardNum.Text;
                    // Same 1-based bin index order as in Button2_Click: photo, then password, then
                    // card, all read from the shared form fields.
                    int currentIndex = 1;

                    String mUserId = txtuserid.Text;
                    String mUserName = txtusername.Text;
                    String mPrivailage = UserPriv.SelectedItem.Text;

                    FKWebTools.BACKUP_FP_9 = 9;



                    reqObj.Add("user_id", mUserId);
                    reqObj.Add("user_name", mUserName);
                    reqObj.Add("user_privilege", mPrivailage);
                    if (FKWebTools.mPhoto.Length != 0) reqObj.Add("user_photo", FKWebTools.GetBinIndexString(currentIndex++));

                    if (mPassword.Length > 0)
                    {
                        JObject subObj = new JObject();
                        subObj.Add("backup_number", FKWebTools.BACKUP_PSW);
                        subObj.Add("enroll_data", FKWebTools.GetBinIndexString(currentIndex++));
                        enrollArray.Add(subObj);
                    }
                    if (mCardNumber.Length > 0)
                    {
                        JObject subObj = new JObject();
                        subObj.Add("backup_number", FKWebTools.BACKUP_CARD);
                        subObj.Add("enroll_data", FKWebTools.GetBinIndexString(currentIndex++));
                        enrollArray.Add(subObj);

                    }



                    reqObj.Add("enroll_data_array", enrollArray);
                    String strData = reqObj.ToString(Newtonsoft.Json.Formatting.None);

                    Byte[] tempBinData = new byte[0];
                    Byte[] WriteBinData = new byte[0];

                    if (FKWebTools.mPhoto.Length != 0) FKWebTools.AppendBinaryData(ref tempBinData, bytes);
                    if (mPassword.Length > 0)
                    {
                        Byte[] passwordData = new byte[0];
                        mFkWeb.CreateBSCommBufferFromString(mPassword, ref passwordData);
                        FKWebTools.ConcateByteArray(ref tempBinData, passwordData);
                    }
                    if (mCardNumber.Length > 0)
                    {
                        Byte[] cardData = new byte[0];
                        mFkWeb.CreateBSCommBufferFromString(mCardNumber, ref cardData);
                        FKWebTools.ConcateByteArray(ref tempBinData, cardData);
                    }

                    // The JSON header buffer comes first and the blobs follow, in the same layout
                    // getdata reads back.
                    mFkWeb.CreateBSCommBufferFromString(strData, ref WriteBinData);

                    FKWebTools.ConcateByteArray(ref WriteBinData, tempBinData);

                    Timer.Enabled = true;
                    // MakeCmd queues the command on this iteration's connection, which is closed
                    // before the next file opens a new one.
                    mTransIdTxt.Text = FKWeb.FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, WriteBinData);

                    string cardNo = sReplicate1(txtuserid.Text, 8);
                }
                catch (Exception erro)
                {
                }
                msqlConn.Close();
            
          
        }
    }
   
}
