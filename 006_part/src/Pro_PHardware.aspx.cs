/*
 * Manages users on attendance terminals through a command database. Handlers read stored
 * enrollment blobs from tbl_realtime_enroll_data and decode them with getdata into the static
 * buffers FKWebTools.mPhoto, mFinger and mFace. From those buffers they rebuild a length-prefixed
 * JSON header followed by binary blocks and queue it with FKWebTools.MakeCmd or MakeCmd2024, which
 * return a transaction id. Simpler handlers queue JSON-only commands such as DELETE_USER,
 * ENABLE_USER or SET_TIME. Timer_Watch polls tbl_fkcmd_trans for Session["trans_id"]; during a
 * bulk download it stores each GET_USER_INFO result through DisplayUserInfo and queues the next id
 * from DropDownList1. getdata must run before every payload build, and all static fields are
 * shared across requests.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using FKWeb;
using Newtonsoft.Json.Linq;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using System.Data.OleDb;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
public partial class Pro_PHardware : System.Web.UI.Page
{
    #region Buttons Actions
    private string msDbConn;
    /// <summary>
    /// Each command handler replaces this with a fresh SqlConnection, opens it and passes it to
    /// FKWebTools.MakeCmd. Because the object is new, the State test that follows each construction
    /// always finds it closed.
    /// </summary>
    private SqlConnection msqlConn;
    /// <summary>
    /// Operation codes that handlers write into Session["operation"]. The result-wait loop in
    /// Button11_Click reads the code back and compares it with GET_USER_INFO and 0 to choose
    /// follow-up work. GET_USER_LIST and GET_USER_ID_LIST share the value 0.
    /// </summary>
    private const int GET_USER_LIST = 0;
    private const int GET_USER_INFO = 1;
    private const int SET_USER_INFO = 2;
    private const int DEL_USER_INFO = 3;
    private const int ALL_DEL = 4;
    private const int ENABLE_USER = 11;
    private const int CMD_NONE = -1;
    private const int GET_USER_ID_LIST = 0;
    private const int GET_ALL_USER_INFO = 5;
    private const int SET_ALL_USER_INFO = 6;
    private const int SET_USER_NAME = 7;
    private const int SET_USER_PRIVILEGE = 8;
    private const int COPY_ALL_USER_INFO = 9;
    private const int INIT_DB = 10;
    /// <summary>
    /// Instance fields live for one request only. Many handlers declare locals with the same names,
    /// which hide these fields. Btnadd_Click assigns mDevId from Session["dev_id"], and Timer_Watch
    /// reads mDevId to build the photo path.
    /// </summary>
    private string mDevId;
    private string mUserId;
    private string mTransId;
    /// <summary>
    /// Static, so one value is shared by every session and request in the application. recordcount
    /// is passed to getuserid. deletedevice is switched from 0 to 1 by the first Page_Load after
    /// the application starts.
    /// </summary>
    public static int recordcount = 0, deletedevice = 0;
    /// <summary>
    /// Static copy of the most recent queued transaction id. getuserid, getuseridByenrollnumbner
    /// and emptyUserListTable set it together with Session["trans_id"].
    /// </summary>
    public static string ptransactionid = "0";
    /// <summary>
    /// getdata sets this to the text of the UserPriv item matching the decoded privilege.
    /// Button9_Click1 uses it as the privilege to send when it is longer than one character. Being
    /// static, it can carry a value decoded in another user's request.
    /// </summary>
    public static string sUserPriv1 = "";

    /// <summary>
    /// Runs its setup only on the first GET, not on postbacks. Several lookups read Session["con"],
    /// so a missing session makes the guarded blocks throw; their empty catches absorb this, and
    /// the final block redirects to default.aspx.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            WebSocketLoader.loaddevice();
            try
            {
                // Schema upgrade attempted on every first load. Once the Model column exists, the
                // ALTER throws and the empty catch ignores it, so repeating it is harmless.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString().Trim(), " Alter table tbl_realtime_enroll_data Add  Model Nvarchar(50)");
            }
            catch (Exception ex)
            { }

            #region Appliation
            // Database._WF_APPLICATION is static and names the command database. Many handlers
            // build msqlConn from it, so resetting it here affects every session.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            #endregion Appliation

            if (deletedevice == 0)
            { deletedevice = 1; }

            #region Menutype
                // A menutype of "H" gives the user panel a full-width layout; any other value
                // gives the fixed-width container.
                if (Database.menutype == "H")
                {
                    usermanger12.Attributes.Add("class", "container-fluid");
                }
                else
                {
                    usermanger12.Attributes.Add("class", "container");
                }
            #endregion Menutype
            #region DataBinding
            try
            {
                // Session["Branch_per"] and WebSocketLoader.Pafisdevicelist are pasted into IN
                // lists, so each must already be a comma-separated SQL list. The display column is
                // built as "ip-type / pwd", and MachineIp becomes the device id used by the rest
                // of the page.
                DataTable devices = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString().Trim(), "  Select  MachineIp +'-'+MachineType+ +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + ")  and MachineType in (" + WebSocketLoader.Pafisdevicelist + ") order by MachineNo ");
                if (devices.Rows.Count >0)
                {
                    for (int i = 0; i <= devices.Rows.Count-1; i++)
                    {
                        // Runs one status query per device, against the command database rather
                        // than the session database.
                        DataTable deviceStatus = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  device_id, last_update_time from tbl_fkdevice_status where device_id='" + devices.Rows[i]["MachineIp"].ToString() + "'");

                        // The first test is always true inside the loop. What decides the branch
                        // is whether tbl_fkdevice_status has a row for this device; with no row
                        // the device is labelled Offline.
                        if (devices.Rows.Count > 0 && deviceStatus.Rows.Count>0)
                        {
                            DateTime dtnow = System.DateTime.Now;
                            DateTime machine_time = DateTime.Parse(deviceStatus.Rows[0]["last_update_time"].ToString());
                            // The limit is 3 × 60 × 1000 × 10,000 = 1,800,000,000 ticks, which is
                            // 3 minutes at 10,000 ticks per millisecond. A device last seen 2
                            // minutes ago shows " - Online"; one seen 5 minutes ago shows " -
                            // Offline". A timestamp in the future gives a negative difference and
                            // counts as online.
                            if ((dtnow.Ticks - machine_time.Ticks) < 3L * 60 * 1000 * 10000)
                            { devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - Online";}
                            else
                            { devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - Offline"; }
                        }
                        else
                        { devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - Offline"; }
                    }
                
                }
                // The same table feeds the multi-select lstBoxTest, used by the multi-device
                // commands, and the single-choice Device_List. Both take MachineIp as the value.
                lstBoxTest.DataSource = devices;
                lstBoxTest.DataValueField = "MachineIp";
                lstBoxTest.DataTextField = "Machineno";
                lstBoxTest.DataBind();
                Device_List.DataSource = devices;
                Device_List.DataValueField = "MachineIp";
                Device_List.DataTextField = "Machineno";
                Device_List.DataBind();
            }
            catch (Exception ex)
            { }
            #endregion DataBinding
            // Caches the session connection string in the static Database.tempconstr. If the
            // session has no "con" entry, ToString throws and the user is redirected to
            // default.aspx.
            try
            { Database.tempconstr = HttpContext.Current.Session["con"].ToString(); }
            catch (Exception ex)
            { Response.Redirect("default.aspx"); }
        }
    }

    public static string devicestatus(string Devicesrno)
    {
        string FK_URL = "";   
        try
        {
            FK_URL = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString; ;
            // Apostrophes are doubled so that the device id stays inside the SQL string literal.
            string statusQuery = "select  FK_URL,SQL_constr from tbl_fkdevice_status where device_id='" + Devicesrno.ToString().Replace("'", "''") + "'";
            DataTable dtdevplant = Database.ExecuteTextDataTable(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString,statusQuery);
            if (dtdevplant.Rows.Count > 0)
            {
                string updateUrl = dtdevplant.Rows[0]["FK_URL"].ToString();
                updateUrl = "http://" + updateUrl + "/UpdateDevice.aspx?DeviceSrno=" + Devicesrno.ToString().Trim();
                WebRequest request = WebRequest.Create(updateUrl);
                request.Timeout = 5000;
                // GetResponse throws on a timeout or a non-success HTTP status; control then
                // passes to the catch below, and the connection string is still returned.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                reader.ReadToEnd(); dataStream.Close(); reader.Close();
            }         
        }
        catch (Exception ex)
        {
            // Only this exact error message starts the schema repair. Any other failure, such as a
            // timeout, is ignored.
            if (ex.Message.ToString() == "Could not find stored procedure 'SQL_constr'.")
            {
                #region Qury
                try
                {
                    // Each step has its own try, so a column or procedure that already exists does
                    // not stop the later steps from running.
                    Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
                }
                catch (Exception ex2)
                { }
                try
                {
                    Database.ExecuteText(Database._WF_APPLICATION, " alter table   tbl_fkdevice_status Add  SQL_constr Nvarchar(max)");
                }
                catch (Exception ex2)
                { }
                try
                {
                    // Creates the upsert procedure. It returns -1 when dev_id or dev_name is
                    // empty, inserts a row with connected = 1 for an unknown device, otherwise
                    // updates every field, rolls back with -2 on error and returns 0 on success.
                    Database.ExecuteText(Database._WF_APPLICATION, "  create   PROCEDURE  [dbo].[usp_update_device_conn_status_new1] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL Nvarchar(max), @SQL_constr  Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL, SQL_constr) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL, @SQL_constr) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info ,SQL_constr = @SQL_constr WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
                }
                catch (Exception ex2)
                { }
                try
                {
                    // Re-applies the same definition with ALTER. If the CREATE above failed
                    // because the procedure already existed, this step still brings it to the
                    // current text.
                    Database.ExecuteText(Database._WF_APPLICATION, " Alter   PROCEDURE  [dbo].[usp_update_device_conn_status_new1] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL Nvarchar(max), @SQL_constr  Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status WHERE device_id = @dev_id if  @dev_registered = 0 begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL, SQL_constr) VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL, @SQL_constr) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info ,SQL_constr = @SQL_constr WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END");
                }
                catch (Exception ex2)
                { }
                #endregion Qury
            }


        }
        return FK_URL;
        
    }

    #region Buttons Action
    /// <summary>
    /// Re-sends every stored enrollment in tbl_realtime_enroll_data to the single device picked in
    /// Device_List as SET_USER_INFO, pausing 4 seconds after each user. With 100 stored users, the
    /// request runs for about 400 seconds.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {
        try
        {
            try
            {
                // The assignment inside the constructor argument also resets the static
                // Database._WF_APPLICATION to the SqlConnFkWeb string.
                SqlConnection por_decoder_db_conn1 = new SqlConnection(Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                por_decoder_db_conn1.Open();
                SqlDataAdapter sda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data ", por_decoder_db_conn1);
                DataSet ds1 = new DataSet();
                sda.Fill(ds1, "s");
                por_decoder_db_conn1.Close();
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        byte[] abytPhoto = new byte[0];
                        string mUserId = ds1.Tables[0].Rows[i]["user_id"].ToString();

                        Session["operation"] = "2";
                        JObject jsonRoot = new JObject();
                        JArray fpArray = new JArray();
                        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                        string password = "";
                        string cardNumber = "";
                        int bfileindx = 1;

                        #region User
                        // getdata must come first: it clears and then refills FKWebTools.mPhoto,
                        // mFinger and mFace from this row's blob, and every block below reads only
                        // those statics. It also overwrites the form's UserID, UserName, UserPriv,
                        // Password and CardNum controls.
                        getdata((byte[])ds1.Tables[0].Rows[i]["user_data"], Device_List.SelectedValue.ToString(), mUserId);
                        string username = "";
                        string userPrivilege = "User";
                        jsonRoot.Add("user_id", mUserId);
                        jsonRoot.Add("user_name", username);
                        jsonRoot.Add("user_privilege", userPrivilege);

                        // bfileindx gives each present binary block the next index, starting at 1,
                        // in the order photo, fingers 0 to 9, password, card, face. With a photo,
                        // fingers 0 and 3, and a face, the indices are photo 1, finger 0 is 2,
                        // finger 3 is 3, face 4. The binary part appended below must follow the
                        // same order, so that block N matches index N.
                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                        }
                        #endregion User


                        #region Fp
                        try
                        {
                            // The loop runs from index 0 through BACKUP_FP_9 and adds one JSON
                            // entry per non-empty finger buffer, using the finger index as its
                            // backup_number.
                            for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                            {
                                if (FKWebTools.mFinger[j].Length > 0)
                                {
                                    JObject jsonFingerTemplate = new JObject();
                                    jsonFingerTemplate.Add("backup_number", j);
                                    jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                    fpArray.Add(jsonFingerTemplate);
                                }
                            }
                        }
                        catch (Exception ex)
                        { }
                        #endregion Fp


                        #region Password
                        if (password.Length > 0)
                        {
                            JObject jsonPasswordData = new JObject();
                            jsonPasswordData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                            jsonPasswordData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonPasswordData);
                        }
                        #endregion Password


                        #region Card
                        if (cardNumber.Length > 0)
                        {
                            JObject jsonCardData = new JObject();
                            jsonCardData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                            jsonCardData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonCardData);
                        }
                        #endregion Card

                        if (FKWebTools.mFace.Length > 0)
                        {
                            JObject jsonFaceTemplate = new JObject();
                            jsonFaceTemplate.Add("backup_number", FKWebTools1.BACKUP_FACE);
                            jsonFaceTemplate.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonFaceTemplate);
                        }


                        jsonRoot.Add("enroll_data_array", fpArray);
                        // Compact formatting keeps the header free of line breaks before it is
                        // length-prefixed.
                        string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                        byte[] abytData = new byte[0];
                        byte[] bytBSComm1 = new byte[0];
                        // Appends the binary blocks in exactly the order in which their indices
                        // were handed out above. Reordering either sequence would make the
                        // receiver pair the wrong data with an index.
                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                        }
                        try
                        {
                            for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                            {
                                if (FKWebTools.mFinger[j].Length > 0)
                                {
                                    FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[j]);
                                }
                            }
                        }
                        catch (Exception ex)
                        { }
                        if (password.Length > 0)
                        {
                            byte[] passwordBytes = new byte[0];
                            CreateBSCommBufferFromString(password, out passwordBytes);
                            FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                        }
                        if (cardNumber.Length > 0)
                        {
                            byte[] cardNoBytes = new byte[0];
                            CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                            FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                        }
                        if (FKWebTools.mFace.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools1.mFace);
                        }
                        // Final layout: a 4-byte length, the UTF-8 JSON and a NUL byte, followed
                        // by every appended block.
                        CreateBSCommBufferFromString(sText, out bytBSComm1);
                        FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);

                        msqlConn = new SqlConnection(Database._WF_APPLICATION);
                        if (msqlConn.State == ConnectionState.Open)
                        {
                            msqlConn.Close();
                        }
                        msqlConn.Open();

                        string mDevId = Device_List.SelectedValue.ToString();

                        // MakeCmd writes the command for this device through the open connection
                        // and returns the transaction id, which is shown in mTransIdTxt. Only the
                        // last user's id is left visible.
                        mTransIdTxt.Text =  FKWeb.FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, bytBSComm1);
                        msqlConn.Close();
                        // Pauses 4 seconds before the next user's command is queued.
                        System.Threading.Thread.Sleep(4000);              

                    }
                }
            }
            catch(Exception ex)
            {
                // The full exception text, stack included, is written straight into the page
                // response.
                Response.Write(ex.ToString());
            }

        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
            Response.Close();
        }

    }

    /// <summary>
    /// Queues CLEAR_LOG_DATA for the selected device. The string returned by
    /// WebSocketLoader.devicestatus is used as the connection string for the command database.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        string  constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        try
        {
            string mDevId = Device_List.SelectedValue.ToString(); 
            
            msqlConn = new SqlConnection(constring);
            if (msqlConn.State == ConnectionState.Open)
            {
                msqlConn.Close();
            }
            msqlConn.Open();

            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "CLEAR_LOG_DATA", mDevId, null);
            // Success is reported as soon as the command is queued; no check is made that the
            // device has executed it.
            StatusTxt.Text = "Success : All of log data has been deleted!";
        }
        catch (Exception ex)
        {
            StatusTxt.Text = "Error: All of log data delete operation failed!";
        }
        // Runs after the try and catch, so the success alert appears even when the catch reported
        // a failure.
        System.Threading.Thread.Sleep(1200);
        string script = "<script> alert('Message: Log Clear Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Decodes only the JSON header of a stored blob and returns its user_privilege text. The
    /// binary blocks are ignored. Invalid JSON or a missing field throws to the caller.
    /// </summary>
    private string getdataforadmin(byte[] bytCmdResult, string mDevId, string mUserId)
    {
        
        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();

        byte[] abytBuffer = new byte[0];
        string sErrMsg = "";

        // Splits the blob into its leading length-prefixed string, which is the JSON header here
        // despite the variable name, and the remaining bytes.
        fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, out sErrMsg, out  abytBuffer);

        JObject jsonRoot = JObject.Parse(sErrMsg);

        return jsonRoot["user_privilege"].ToString();
    }
    /// <summary>
    /// Decodes one stored enrollment blob. It writes the header fields into the form, resets the
    /// shared static buffers, maps each binary index to a backup number, and then reads the binary
    /// blocks in index order into FKWebTools.mPhoto, mFinger and mFace, or into the Password and
    /// CardNum boxes. Every payload builder in this class depends on the state this leaves behind.
    /// </summary>
    private void getdata(byte[] bytCmdResult, string mDevId, string mUserId)
    {
        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();

        JObject jsonRoot;
        

        byte[] abytBuffer = new byte[0];

        string sErrMsg = "";

        fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, out sErrMsg, out  abytBuffer);
        // Every occurrence of the text null in the header is replaced with a one-element array
        // literal before parsing. A null enroll_data_array therefore becomes an array with a
        // single entry, and a null anywhere else is replaced as well.
        sErrMsg = sErrMsg.Replace("null", "[{\"backup_number\":30,\"enroll_data\":\"BIN_2\"}]");
        jsonRoot = JObject.Parse(sErrMsg);

        UserID.Text = jsonRoot["user_id"].ToString();
        UserName.Text = jsonRoot["user_name"].ToString();

        string sUserPrivilege = jsonRoot["user_privilege"].ToString();
        // When no item has this text, FindByText returns null, IndexOf returns -1, and the
        // selection is cleared.
        UserPriv.SelectedIndex = UserPriv.Items.IndexOf(UserPriv.Items.FindByText(sUserPrivilege));

        try
        {
            // When no item matches, this line throws a NullReferenceException and sUserPriv1 keeps
            // its previous, possibly unrelated, value.
            sUserPriv1 = UserPriv.Items.FindByText(sUserPrivilege).Text;
        }
        catch (Exception ex)
        { }


        int binfileindex = 0;
        int sz;
        // One slot per binary index from 0 to BACKUP_MAX. A slot holds the backup number stored at
        // that index, or -1 when there is none.
        sz = FKWebTools.BACKUP_MAX + 1;

        int[] BackupNumberArray = new int[sz];
        // Clears all slots and empties finger buffers 0 through BACKUP_FP_9 before decoding.
        for (int i = 0; i < (int)(FKWebTools.BACKUP_MAX + 1); i++)
        {
            BackupNumberArray[i] = (int)(-1);
            if (i <= FKWebTools.BACKUP_FP_9)
                FKWebTools.mFinger[i] = new byte[0];
        }
        // Clears the face and photo buffers so that a user without them cannot inherit the
        // previous user's data.
        FKWebTools.mFace = new byte[0];
        FKWebTools.mPhoto = new byte[0];


        try
        {
            // A header without user_photo makes jsonRoot["user_photo"] null; ToString then throws,
            // the catch ignores it, and the user is treated as having no photo.
            string userPhotoIndexString = jsonRoot["user_photo"].ToString();
            if (userPhotoIndexString.Length > 0)
            {
                // Bin indices start at 1 and slots at 0, so index 1 goes to slot 0. An index above
                // BACKUP_MAX + 1 throws and is ignored.
                binfileindex = FKWebTools.GetBinIndex(userPhotoIndexString) - 1;
                BackupNumberArray[binfileindex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception ex)
        { }
        string fpinfostring = "";
        JArray fpBackupArray = null;
        try
        { fpBackupArray = JArray.Parse(jsonRoot["enroll_data_array"].ToString()); }
        catch (Exception ex)
        { }
        // If the parse above failed, fpBackupArray is still null, and this loop throws a
        // NullReferenceException out of getdata to its caller.
        foreach (JObject jsonFPData in fpBackupArray.Children<JObject>())
        {
            int backupnumber = Convert.ToInt32(jsonFPData["backup_number"].ToString());
            binfileindex = FKWebTools.GetBinIndex(jsonFPData["enroll_data"].ToString()) - 1;
            BackupNumberArray[binfileindex] = backupnumber;
            // Builds a trace such as ":1-0:2-3", meaning slot 1 holds backup 0 and slot 2 holds
            // backup 3. The trace is shown in StatusTxt.
            fpinfostring += ":" + binfileindex + "-" + backupnumber;

        }
        Fp.Checked = false;
        Face.Checked = false;
        StatusTxt.Text = fpinfostring;

        // Slots are visited in ascending order because abytBuffer is consumed sequentially. Each
        // matched branch reads one block's size and bytes and keeps the remainder for the next
        // slot. A slot whose backup number matches no branch consumes nothing.
        for (int i = 0; i < sz; i++)
        {
            if (BackupNumberArray[i] != (int)(-1))
            {
                if (BackupNumberArray[i] == (int)(FKWebTools.BACKUP_USER_PHOTO))
                {

                    byte[] buffer = new byte[0];
                    int mDataSize;
                    // GetBinarySize returns the next block's size. GetBinaryData then copies
                    // mDataSize bytes into buffer and returns the rest through abytBuffer.
                    mDataSize = FKWebTools.GetBinarySize(abytBuffer, out abytBuffer);
                    FKWebTools.GetBinaryData(abytBuffer, mDataSize, out buffer, out abytBuffer);

                    FKWebTools.mPhoto = new byte[mDataSize];
                    FKWebTools1.mPhoto = new byte[mDataSize];
                    Array.Copy(buffer, FKWebTools.mPhoto, mDataSize);
                    // FKWebTools1.mPhoto now refers to the same array as FKWebTools.mPhoto; the
                    // array allocated for it two lines earlier is discarded.
                    FKWebTools1.mPhoto = FKWebTools.mPhoto;

                    // Shows the photo inline as a base64 data URI labelled as JPEG, whatever the
                    // bytes actually hold.
                    UserPhoto.ImageUrl = "data:image/jpg;base64," + Convert.ToBase64String(FKWebTools1.mPhoto);

                }

                if (BackupNumberArray[i] == (int)(FKWebTools.BACKUP_PSW))
                {
                    byte[] buffer = new byte[0];
                    // Reads the password as a length-prefixed string at the current position. The
                    // size and data calls that follow then move past the same block.
                    Password.Text = fkWebCmdTrans.GetStringFromBSCommBuffer(abytBuffer);

                    int mDataSize;
                    mDataSize = FKWebTools.GetBinarySize(abytBuffer, out abytBuffer);
                    FKWebTools.GetBinaryData(abytBuffer, mDataSize, out buffer, out abytBuffer);
                }
                if (BackupNumberArray[i] == (int)(FKWebTools.BACKUP_CARD))
                {
                    byte[] buffer = new byte[0];
                    // The card number is read the same way as the password: read the string, then
                    // skip its block.
                    CardNum.Text = fkWebCmdTrans.GetStringFromBSCommBuffer(abytBuffer);
                    int mDataSize;
                    mDataSize = FKWebTools.GetBinarySize(abytBuffer, out abytBuffer);
                    FKWebTools.GetBinaryData(abytBuffer, mDataSize, out buffer, out abytBuffer);
                }
                if (BackupNumberArray[i] == (int)(FKWebTools.BACKUP_FACE))
                {
                    byte[] buffer = new byte[0];
                    int mDataSize;
                    mDataSize = FKWebTools.GetBinarySize(abytBuffer, out abytBuffer);
                    FKWebTools.GetBinaryData(abytBuffer, mDataSize, out buffer, out abytBuffer);
                    // Face.Checked and Fp.Checked were cleared before the loop, so each ends up
                    // checked only if a block of its kind was found.
                    Face.Checked = true;
                    FKWebTools.mFace = new byte[mDataSize];
                    Array.Copy(buffer, FKWebTools.mFace, mDataSize);
                }
                // The finger backup number itself is used as the index into mFinger, so each
                // finger lands in the slot of its own backup number.
                if (BackupNumberArray[i] >= FKWebTools.BACKUP_FP_0 && BackupNumberArray[i] <= FKWebTools.BACKUP_FP_9)
                {
                    byte[] buffer = new byte[0];
                    int mDataSize;
                    mDataSize = FKWebTools.GetBinarySize(abytBuffer, out abytBuffer);
                    FKWebTools.GetBinaryData(abytBuffer, mDataSize, out buffer, out abytBuffer);
                    Fp.Checked = true;
                    FKWebTools.mFinger[BackupNumberArray[i]] = new byte[mDataSize];
                    Array.Copy(buffer, FKWebTools.mFinger[BackupNumberArray[i]], mDataSize);
                }
            }
        }
    }

    /// <summary>
    /// An empty override stops ASP.NET from throwing when a control is rendered outside the server
    /// form, for example through RenderControl.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control) { /* Verifies that the control is rendered */}

    /// <summary>
    /// Always returns false, and the empty setter ignores any attempt to change it. Postbacks are
    /// therefore never checked against the values the server rendered.
    /// </summary>
    public override bool EnableEventValidation
    {
        get { return false; }
        set { }
    }

    /// <summary>
    /// Decodes only the header of a blob and forces its privilege words by plain text replacement.
    /// With type 1, USER, OPERATOR and REGISTER become MANAGER; otherwise MANAGER, OPERATOR and
    /// REGISTER become USER. The replacement applies to the whole JSON, so a user name containing
    /// one of these words changes as well. It then resets the shared buffers and records the photo
    /// slot without reading any binary blocks.
    /// </summary>
    private void getdata1(byte[] bytCmdResult, string mDevId, string mUserId, int type)
    {
        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();

        JObject jsonRoot;
        byte[] abytBuffer = new byte[0];
        string sErrMsg = "";

        fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, out sErrMsg, out  abytBuffer);

        if (type == 1)
        {
            sErrMsg = sErrMsg.ToString().Replace("USER", "MANAGER");
            sErrMsg = sErrMsg.ToString().Replace("OPERATOR", "MANAGER");
            sErrMsg = sErrMsg.ToString().Replace("REGISTER", "MANAGER");
        }
        else
        {
            sErrMsg = sErrMsg.ToString().Replace("MANAGER", "USER");
            sErrMsg = sErrMsg.ToString().Replace("OPERATOR", "USER");
            sErrMsg = sErrMsg.ToString().Replace("REGISTER", "USER");
        }
        jsonRoot = JObject.Parse(sErrMsg);
        UserID.Text = jsonRoot["user_id"].ToString();
        UserName.Text = jsonRoot["user_name"].ToString();
        if (type == 1)
        {
            // Sets the privilege by position: item 1 for type 1, item 0 otherwise. This relies on
            // the order of the UserPriv items in the markup.
            UserPriv.SelectedIndex = 1;
        }
        else
        {
            UserPriv.SelectedIndex = 0;
        }
        int binfileindex = 0;
        int sz;
        sz = FKWebTools.BACKUP_MAX + 1;

        int[] BackupNumberArray = new int[sz];
        for (int i = 0; i < (int)(FKWebTools.BACKUP_MAX + 1); i++)
        {
            BackupNumberArray[i] = (int)(-1);
            if (i <= FKWebTools.BACKUP_FP_9)
                FKWebTools.mFinger[i] = new byte[0];
        }
        FKWebTools.mFace = new byte[0];
        FKWebTools.mPhoto = new byte[0];


        try
        {
            string userPhotoIndexString = jsonRoot["user_photo"].ToString();
            if (userPhotoIndexString.Length > 0)
            {
                binfileindex = FKWebTools.GetBinIndex(userPhotoIndexString) - 1;
                BackupNumberArray[binfileindex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception ex)
        { }

    }

    /// <summary>
    /// Builds a length-prefixed string buffer: 4 bytes of size, where the size is the UTF-8 byte
    /// count plus one for the terminating NUL, then the bytes, then the NUL. For "AB" the size is 3
    /// and the buffer is 03 00 00 00 41 42 00, seven bytes. BitConverter uses the machine's byte
    /// order for the prefix.
    /// </summary>
    public bool CreateBSCommBufferFromString(string asCmdParamText, out byte[] abytBuffer)
    {
        abytBuffer = new byte[4];
        Array.Clear(abytBuffer, 0, 4);
        try
        {
            // An empty string yields four zero bytes, meaning size 0, and counts as success.
            if (asCmdParamText.Length == 0)
                return true;

            byte[] encodedByteArray = System.Text.Encoding.UTF8.GetBytes(asCmdParamText);
            byte[] dataSize = BitConverter.GetBytes((System.Convert.ToUInt32(encodedByteArray.Length + 1)));
            abytBuffer = new byte[4 + encodedByteArray.Length + 1];

            dataSize.CopyTo(abytBuffer, 0);
            encodedByteArray.CopyTo(abytBuffer, 4);
            abytBuffer[4 + encodedByteArray.Length] = 0;
            return true;
        }
        catch
        {
            abytBuffer = new byte[4];
            Array.Clear(abytBuffer, 0, 4);
            return false;
        }
    }

    /// <summary>
    /// Inverse of CreateBSCommBufferFromString, reading one string from the start of a buffer.
    /// Continuing the "AB" example, a size of 3 with the NUL at offset 6 returns "AB".
    /// </summary>
    public string GetStringFromBSCommBuffer(byte[] abytBSComm)
    {
        // A buffer shorter than the 4-byte prefix cannot hold a size, so an empty string is
        // returned.
        if (abytBSComm.Length < 4)
            return "";
        try
        {
            string sResult;
            int nSize = BitConverter.ToInt32(abytBSComm, 0);
            // A declared size larger than the remaining bytes gives an empty string rather than a
            // read past the end.
            if (nSize > abytBSComm.Length - 4)
                return "";
            if (nSize == 0)
                return "";
            // A trailing NUL is left out of the decoded text; without one, all nSize bytes are
            // decoded.
            if (abytBSComm[4 + nSize - 1] == 0)
                sResult = System.Text.Encoding.UTF8.GetString(abytBSComm, 4, nSize - 1);
            else
                sResult = System.Text.Encoding.UTF8.GetString(abytBSComm, 4, nSize);
            return sResult;
        }
        catch
        {
            return "";
        }
    }

    private void Enables(bool flag)
    {
    }

    /// <summary>
    /// Queues CLEAR_ENROLL_DATA, which asks the selected device to drop all its users. The alert
    /// below is shown even when queuing fails.
    /// </summary>
    protected void Button6_Click(object sender, EventArgs e)
    {
        string  constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        string mDevId = Device_List.SelectedValue.ToString();
        try
        {
            // Stores the int code ALL_DEL, whereas several other handlers store string codes.
            Session["operation"] = ALL_DEL;
            msqlConn = new SqlConnection(constring);
            if (msqlConn.State == ConnectionState.Open)
            {
                msqlConn.Close();
            }
            msqlConn.Open();

            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "CLEAR_ENROLL_DATA", mDevId, null);
        
        }
        catch (Exception ex)
        {
            StatusTxt.Text = ex.ToString();
        }
        System.Threading.Thread.Sleep(1200);
        string script = "<script> alert('Message: All user Delete Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Deletes the checked rows from the local tbl_realtime_enroll_data table only, by identity id;
    /// no command is sent to a device. The return value of devicestatus is ignored here.
    /// </summary>
    protected void Button7_Click(object sender, EventArgs e)
    {
        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());

        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                // ExecuteTextDataTable is used for a DELETE, and the DataTable it returns is not
                // read.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Delete from tbl_realtime_enroll_data where id="+userid+"");
            }
        }

        // Waits 5 seconds before rebinding the grid with binddata.
        System.Threading.Thread.Sleep(5000);
        binddata();

        string script = "<script> alert('Message: Delete from DataBase Complete')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Requires at least two characters in TextBox3 and otherwise alerts; with valid input it waits
    /// 2 seconds and shows the success alert. The value of TextBox3 is not sent anywhere by this
    /// handler.
    /// </summary>
    protected void btnsettime_Click(object sender, EventArgs e)
    {
        string mDevId = Device_List.SelectedValue.ToString();
        if (TextBox3.Text.Trim().Length < 2)
        {
            string script2 = "<script> alert('Message: Please enter time first')</script>";
            Page.RegisterStartupScript("vv", script2.ToString());
            return;
        }
        System.Threading.Thread.Sleep(2000);
        string script1 = "<script> alert('Message: Date-Time set Successfully')</script>";
        Page.RegisterStartupScript("vv", script1.ToString());
    }

    /// <summary>
    /// For each checked grid row, loads user_id and queues ENABLE_USER with enable_flag "ON" when
    /// bFlag is true and "OFF" otherwise. The command goes to every device checked in Gridstatus,
    /// and each send waits 5 seconds.
    /// </summary>
    protected void EnableUserFunc(bool bFlag)
    {
        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                // Grid1 data keys hold the identity id added by binddata, not the device user id.
                DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id,user_data  from tbl_realtime_enroll_data where id=" + userid +"");
                try
                {
                    Session["operation"] = ENABLE_USER;

                    string sUserId = dt1.Rows[0]["user_id"].ToString();

                    string sUserEnable = "OFF";
                    if (bFlag)
                    {
                        sUserEnable = "ON";
                    }
                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    JObject jsonRoot = new JObject();
                    jsonRoot.Add("user_id", sUserId);
                    jsonRoot.Add("enable_flag", sUserEnable);
                    String sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytBSCom = new byte[0];
                    // The JSON header becomes a length-prefixed buffer without any binary blocks.
                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);

                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();

                    foreach (GridViewRow rowl in Gridstatus.Rows)
                    {
                        if (((CheckBox)rowl.FindControl("CheckBox2")).Checked)
                        {
                            // The device id comes from the Gridstatus row's data key, not from
                            // Device_List.
                            mDevId = Gridstatus.DataKeys[rowl.RowIndex].Value.ToString();
                            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "ENABLE_USER", mDevId, abytBSCom);
                            Enables(false);
                            System.Threading.Thread.Sleep(5000);
                        }
                    }
                   
            	}
                catch (Exception ex)
                {
                 
            	}
        }

        }
        System.Threading.Thread.Sleep(2000);
        string script = "<script> alert('Message: User Delete Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Fills Grid1 from tbl_realtime_enroll_data in the session database, skipping rows whose Model
    /// is M60. For each row it decodes the privilege and clears user_data for rows whose privilege
    /// is USER.
    /// </summary>
    private void binddata()
    {
        try
        {
            // Adds the identity column that grid data keys rely on. After the first success the
            // ALTER throws and is ignored.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " alter table  tbl_realtime_enroll_data Add id int identity(1,1) ");
        }
        catch (Exception ex)
        { }
        try
        {
            // Branch_Name comes from the employee whose cardno equals user_id, falling back to
            // 'Not Added in software' when there is none. Rows are sorted numerically by user_id,
            // so a non-numeric user_id makes the query fail and leaves the grid unbound.
            DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select id,update_time,device_id,user_id,  '' as user_type,user_data,  isnull((select Branch_Names from Mst_Employee where cast( cardno as decimal ) = e.user_id ), 'Not Added in software') as Branch_Name from tbl_realtime_enroll_data e where  Model is null or  Model<>'M60' order by      cast(user_id as int ) ");
            

            // The try encloses the whole loop: a single blob that getdataforadmin cannot decode
            // stops processing, and the rows after it keep an empty user_type.
            try
            {
                for (int j = 0; j <= dt1.Rows.Count -1; j++)
                {
                    string user_type = getdataforadmin((byte[])dt1.Rows[j]["user_data"],Device_List.SelectedValue.ToString(),dt1.Rows[j]["user_id"].ToString());                   
                    dt1.Rows[j]["user_type"] = user_type;
                    if (user_type == "USER")
                    {
                        byte[] photoData = null;
                        dt1.Rows[j]["user_data"] = photoData;

                    }
                }
            }
            catch (Exception ex)
            { }
            Grid1.DataSource = dt1;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();
        }
        catch (Exception ex)
        { }
      
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Leaves the page for welcome.aspx.
        Response.Redirect("welcome.aspx");
    }

    #endregion Button Action

    #region Logic
    /// <summary>
    /// Display User Information
    /// </summary>
    private void DisplayUserInfo(string mDevId, string enroll1, string constr)
    {
        // Stores the result of a finished GET_USER_INFO command. It reads Session["trans_id"],
        // confirms that the transaction has status RESULT, fetches the raw cmd_result blob, reads
        // user_id and user_name from its header, and saves the whole blob through
        // InsertRealtimeEnrollData. constr must point at the command database.
        SqlConnection por_decoder_db_conn = new SqlConnection(constr);
        if (por_decoder_db_conn.State == ConnectionState.Open)
        {
            por_decoder_db_conn.Close();
        }
        por_decoder_db_conn.Open();

        // read transaction_id
        string transaction_id = Convert.ToString(Session["trans_id"]);
        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
        // Nothing has been queued, so there is nothing to store.
        if (transaction_id.Length == 0)
            return;
        


        // read cmd_result
        SqlCommand por_db_comm = new SqlCommand("select trans_id, cmd_code from tbl_fkcmd_trans where trans_id='" + transaction_id + "' AND status='RESULT'"
        , por_decoder_db_conn);
        SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
        // Cleared so that it is non-empty below only if a RESULT row for the transaction was
        // found.
        transaction_id = "";
        if ((por_db_reader.HasRows))
        {
            if ((por_db_reader.Read()))
            {
                transaction_id = por_db_reader.GetString(0);
                string sCmdCode = por_db_reader.GetString(1);
            }
        }
        por_db_reader.Close();
        if (transaction_id.Length == 0)
            return;

        // The blob is fetched through an output parameter assigned inside the SELECT.
        string cmdResultSql = "select @cmd_result=cmd_result from tbl_fkcmd_trans_cmd_result where trans_id='" + transaction_id + "'";
        string cmdResultQuery = "select cmd_result from tbl_fkcmd_trans_cmd_result where trans_id='" + transaction_id + "'";
        
        SqlCommand cmdResultCommand = new SqlCommand(cmdResultSql, por_decoder_db_conn);
        SqlParameter prm = new SqlParameter("@cmd_result", SqlDbType.VarBinary);
        prm.Direction = ParameterDirection.Output;
        // A size of -1 maps to varbinary(max), so the whole blob comes back untruncated.
        prm.Size = -1;
        cmdResultCommand.Parameters.Add(prm);
      
        cmdResultCommand.ExecuteNonQuery();
        // If no result row exists, the parameter value is DBNull and this cast throws to the
        // caller.
        byte[] abytCmdResult = (byte[])prm.Value;
        

        byte[] abytBuffer = new byte[0];
        string sErrMsg;
        fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer(abytCmdResult, out sErrMsg, out  abytBuffer);
        
        DataTable cmdResults = Database.ExecuteTextDataTable(constr, cmdResultQuery);
     
        JObject jsonRoot;
        // The header is expected to carry user_id; its absence makes the next line throw.
        jsonRoot = JObject.Parse(sErrMsg);
        string UserId = jsonRoot["user_id"].ToString();
        // user_name is optional: when it is missing, the name stays an empty string.
        string userName = "";
        try
        {
            userName = jsonRoot["user_name"].ToString();
        }
        catch (Exception ex)
        { }

        // insert realtime enroll
        InsertRealtimeEnrollData(mDevId, UserId, abytCmdResult, HttpContext.Current.Session["con"].ToString(), userName);
    }

    /// <summary>
    /// Saves one downloaded user into the session database. It registers the employee through
    /// Database.insert_employee, deletes any stored rows with the same user_id, then inserts a new
    /// row with the current time, device id, user id and the full command-result blob. All errors
    /// are swallowed, so the caller cannot tell whether the row was saved.
    /// </summary>
    public void InsertRealtimeEnrollData(string asDevId, string asUserId, byte[] abytUserData,string constr, string user_name)
    {
        try
        {
            #region Enroll
            try
            {
                Database.insert_employee(asUserId, constr, user_name, asDevId);
            }
            catch (Exception ex)
            { }
            #endregion Enroll



            #region qurey
            try
            {
                // user_id is sent as varchar and cast to bigint in SQL. A non-numeric id makes
                // this delete fail silently, while the insert below still runs.
                ExecuteWithUserId(constr, "delete from tbl_realtime_enroll_data where  user_id=CAST(@user_id AS bigint)", asUserId);
            }
            catch (Exception ex)
            { }




            SqlConnection por_decoder_db_conn = new SqlConnection(constr);
            por_decoder_db_conn.Open();
            SqlCommand por_db_comm = new SqlCommand(
                "INSERT INTO tbl_realtime_enroll_data" +
                "(update_time, device_id, user_id, user_data)" +
                "VALUES('" + FKWebTools.TimeToString(DateTime.Now) + "', " +
                "@dev_id, @user_id, @user_data)", por_decoder_db_conn);
            por_db_comm.Parameters.Add("@dev_id", SqlDbType.VarChar).Value = asDevId;
            por_db_comm.Parameters.Add("@user_id", SqlDbType.VarChar).Value = asUserId;
            SqlParameter prm = new SqlParameter("@user_data", SqlDbType.VarBinary);
            prm.Direction = ParameterDirection.Input;
            // The parameter size is set to the blob's byte count so the full array is sent.
            prm.Size = abytUserData.Length;
            prm.Value = abytUserData;
            por_db_comm.Parameters.Add(prm);
            por_db_comm.ExecuteNonQuery();
            por_decoder_db_conn.Close();
            por_decoder_db_conn.Dispose();

            #endregion qurey
        }
        catch (Exception ex)
        { }

    }

    /// <summary>
    /// Queues GET_USER_INFO for the given user id on the Device_List device. It records the
    /// transaction id in mTransIdTxt, ptransactionid and Session["trans_id"], so that Timer_Watch
    /// can follow the command. Errors are swallowed.
    /// </summary>
    private void getuseridByenrollnumbner(int id)
    {
        try
        {
            byte[] abytBSCom = new byte[0];
            JObject jsonRoot = new JObject();
            string sText;
            FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
            msqlConn = new SqlConnection(Database._WF_APPLICATION);
            if (msqlConn.State == ConnectionState.Open)
            {
                msqlConn.Close();
            }
            msqlConn.Open();


            int userNumber = id;
            string mUserId = userNumber.ToString();

            jsonRoot.Add("user_id", mUserId);
            sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);

            // Clears the photo so that a previous user's picture is not shown while the new result
            // is pending.
            UserPhoto.ImageUrl = null;
            fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);
            string transactionid = FKWeb.FKWebTools.MakeCmd(msqlConn, "GET_USER_INFO", Device_List.SelectedValue.ToString(), abytBSCom);

            mTransIdTxt.Text = transactionid;
            ptransactionid = transactionid;
            Session["trans_id"] = ptransactionid;
            Session["operation"] = "1";
        }
        catch (Exception ex)
        { }
    }
    /// <summary>
    /// Same as getuseridByenrollnumbner, except that the user id is taken from DropDownList1 at
    /// position Session["recordcount"]. An index past the end throws ArgumentOutOfRangeException,
    /// which the catch swallows, and nothing is queued.
    /// </summary>
    private void getuserid(int id)
    {
        if (DropDownList1.Items.Count > 0)
        {
            try
            {
                byte[] abytBSCom = new byte[0];
                JObject jsonRoot = new JObject();
                string sText;
                FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                msqlConn = new SqlConnection(Database._WF_APPLICATION);
                if (msqlConn.State == ConnectionState.Open)
                {
                    msqlConn.Close();
                }
                msqlConn.Open();


                // Values that are not integers make int.Parse throw, so no command is sent for
                // that entry.
                int userNumber = int.Parse(DropDownList1.Items[Convert.ToInt32(Session["recordcount"])].Value);
                string mUserId = userNumber.ToString();

                jsonRoot.Add("user_id", mUserId);
                sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);

                UserPhoto.ImageUrl = null;
                fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);
                string transactionid = FKWeb.FKWebTools.MakeCmd(msqlConn, "GET_USER_INFO", Device_List.SelectedValue.ToString(), abytBSCom);

                mTransIdTxt.Text = transactionid;
                ptransactionid = transactionid;
                Session["trans_id"] = ptransactionid;
                Session["operation"] = "1";
            }
            catch (Exception ex)
            { }
        }
    }
    #endregion Logic
    #region userdelete
    /// <summary>
    /// Starts a bulk download of user details. It resets the position in DropDownList1 to 0, queues
    /// GET_USER_INFO for the first listed id and enables Timer, whose ticks in Timer_Watch walk
    /// through the rest of the list.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        // Only the side effect, the device update request, is used; the returned string is not.
        string constring = devicestatus(Device_List.SelectedValue.ToString());

        DropDownList1.SelectedIndex = 0;
        Session["recordcount"] = 0;
        mDevId = (string)Session["dev_id"];
        getuserid(recordcount);
        Timer.Enabled = true;

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        binddata();
        string script = "<script> alert('Message: Load From Database Complete')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }
    /// <summary>
    /// Demotes each checked stored user by re-sending the whole enrollment with privilege "USER".
    /// The handler reloads the blob by identity id, decodes it with getdata, rebuilds the
    /// SET_USER_INFO payload from the static buffers and queues it to the Device_List device,
    /// waiting 5 seconds per row.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        string mDevId = Device_List.SelectedValue.ToString(); 
        string sText;
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)row.FindControl("cbRows")).Checked)
            {
                try
                {
                    // These boxes are cleared before password and cardNumber are read below, and
                    // getdata refills them only afterwards, so both locals are empty and no
                    // password or card entry is sent.
                    Password.Text = "";
                    CardNum.Text = "";
                    UserName.Text = "";


                    Session["operation"] = SET_USER_INFO;
                    JObject jsonRoot = new JObject();
                    JArray fpArray = new JArray();
                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    string password = Password.Text;
                    string cardNumber = CardNum.Text;

                    int bfileindx = 1;
                    int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);

                    SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                    SqlDataAdapter sda = new SqlDataAdapter("select user_Data,user_id    as enrollnumber   from  tbl_realtime_enroll_data  where id=" + userid + " ", por_decoder_db_conn1);
                    DataSet ds1 = new DataSet();
                    sda.Fill(ds1, "s");
                    getdata((byte[])ds1.Tables["s"].Rows[0]["user_Data"], mDevId, ds1.Tables["s"].Rows[0]["enrollnumber"].ToString());
                    byte[] buffer = new byte[0];
                    byte[] abytPhoto = new byte[0];
                    string sErrMsg;
                    // Decodes the blob a second time, only for its header; the binary remainder
                    // lands in abytPhoto and is not used.
                    fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer((byte[])ds1.Tables["s"].Rows[0]["user_Data"], out sErrMsg, out  abytPhoto);


                    JObject userInfo = JObject.Parse(sErrMsg);
                    UserID.Text = userInfo["user_id"].ToString();
                    UserName.Text = userInfo["user_name"].ToString();

                    string userId = UserID.Text;
                    string userName = UserName.Text;
                    // Forces the privilege shown in the form and sent in the header to USER,
                    // whatever the stored value was.
                    UserPriv.SelectedIndex = UserPriv.Items.IndexOf(UserPriv.Items.FindByText("USER"));
                    string userPrivilege = "USER";


                    jsonRoot.Add("user_id", userId);
                    jsonRoot.Add("user_name", userName);
                    jsonRoot.Add("user_privilege", userPrivilege);
                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                    }
                    for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length > 0)
                        {
                            JObject jsonFingerTemplate = new JObject();
                            jsonFingerTemplate.Add("backup_number", i);
                            jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonFingerTemplate);
                        }

                    }
                    if (password.Length > 0)
                    {
                        JObject jsonPasswordData = new JObject();
                        jsonPasswordData.Add("backup_number", FKWebTools.BACKUP_PSW);
                        jsonPasswordData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonPasswordData);
                    }
                    if (cardNumber.Length > 0)
                    {
                        JObject jsonCardData = new JObject();
                        jsonCardData.Add("backup_number", FKWebTools.BACKUP_CARD);
                        jsonCardData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonCardData);
                    }
                    if (FKWebTools.mFace.Length > 0)
                    {
                        JObject jsonFaceTemplate = new JObject();
                        jsonFaceTemplate.Add("backup_number", FKWebTools.BACKUP_FACE);
                        jsonFaceTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonFaceTemplate);
                    }
                    jsonRoot.Add("enroll_data_array", fpArray);
                    sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytData = new byte[0];
                    byte[] bytBSComm1 = new byte[0];
                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                    }
                    for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[i]);
                        }
                    }
                    if (password.Length > 0)
                    {
                        byte[] passwordBytes = new byte[0];
                        fkWebCmdTrans.CreateBSCommBufferFromString(password, out passwordBytes);
                        FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                    }
                    if (cardNumber.Length > 0)
                    {
                        byte[] cardNoBytes = new byte[0];
                        fkWebCmdTrans.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                        FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                    }
                    if (FKWebTools.mFace.Length > 0)
                    {
                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFace);
                    }

                    // The header comes first, then the blocks, in the same index order as in
                    // Button5_Click.
                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out bytBSComm1);
                    FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);
                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();

                    mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, bytBSComm1);
                    Enables(false);
                }
                catch (Exception ex)
                { StatusTxt.Text = ex.ToString(); }
               
                System.Threading.Thread.Sleep(5000);
            }
        }
        string script = "<script> alert('Message: Admin Remove Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Promotes checked stored users by re-sending each enrollment with privilege "MANAGER". It
    /// follows the same reload, decode and rebuild steps as Button4_Click, but password and card
    /// come from whatever is in the Password and CardNum boxes when the handler starts.
    /// </summary>
    protected void Button12_Click(object sender, EventArgs e)
    {
        string mDevId = Device_List.SelectedValue.ToString();
        string sText;
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                try
                {
                    Session["operation"] = SET_USER_INFO;
                    JObject jsonRoot = new JObject();
                    JArray fpArray = new JArray();
                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    string password = Password.Text;
                    string cardNumber = CardNum.Text;

                    int bfileindx = 1;
                    int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);

                    SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                    SqlDataAdapter sda = new SqlDataAdapter("select user_Data,user_id as enrollnumber   from  tbl_realtime_enroll_data  where id=" + userid + "   ", por_decoder_db_conn1);
                    DataSet ds1 = new DataSet();
                    sda.Fill(ds1, "s");
                    // The blob's own password and card are written into the boxes here, after
                    // their values were already copied into password and cardNumber.
                    getdata((byte[])ds1.Tables["s"].Rows[0]["user_Data"], mDevId, ds1.Tables["s"].Rows[0]["enrollnumber"].ToString());
                    byte[] abytPhoto = new byte[0];
                    string sErrMsg;
                    fkWebCmdTrans.GetStringAndBinaryFromBSCommBuffer((byte[])ds1.Tables["s"].Rows[0]["user_Data"], out sErrMsg, out abytPhoto);

                    JObject userInfo = JObject.Parse(sErrMsg);
                    UserID.Text = userInfo["user_id"].ToString();
                    UserName.Text = userInfo["user_name"].ToString();

                    string userId = UserID.Text;
                    string userName = UserName.Text;
                    // Forces the privilege to MANAGER.
                    UserPriv.SelectedIndex = UserPriv.Items.IndexOf(UserPriv.Items.FindByText("MANAGER"));
                    string userPrivilege = "MANAGER";

                    jsonRoot.Add("user_id", userId);
                    jsonRoot.Add("user_name", userName);
                    jsonRoot.Add("user_privilege", userPrivilege);
                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                    }
                    for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length > 0)
                        {
                            JObject jsonFingerTemplate = new JObject();
                            jsonFingerTemplate.Add("backup_number", i);
                            jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonFingerTemplate);
                        }
                    }
                    if (password.Length > 0)
                    {
                        JObject jsonPasswordData = new JObject();
                        jsonPasswordData.Add("backup_number", FKWebTools.BACKUP_PSW);
                        jsonPasswordData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonPasswordData);
                    }
                    if (cardNumber.Length > 0)
                    {
                        JObject jsonCardData = new JObject();
                        jsonCardData.Add("backup_number", FKWebTools.BACKUP_CARD);
                        jsonCardData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonCardData);
                    }
                    if (FKWebTools.mFace.Length > 0)
                    {
                        JObject jsonFaceTemplate = new JObject();
                        jsonFaceTemplate.Add("backup_number", FKWebTools.BACKUP_FACE);
                        jsonFaceTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                        fpArray.Add(jsonFaceTemplate);
                    }
                    jsonRoot.Add("enroll_data_array", fpArray);
                    sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytData = new byte[0];
                    byte[] bytBSComm1 = new byte[0];
                    if (FKWebTools.mPhoto.Length > 0)
                    {
                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                    }
                    for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[i]);
                        }
                    }
                    if (password.Length > 0)
                    {
                        byte[] passwordBytes = new byte[0];
                        fkWebCmdTrans.CreateBSCommBufferFromString(password, out passwordBytes);
                        FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                    }
                    if (cardNumber.Length > 0)
                    {
                        byte[] cardNoBytes = new byte[0];
                        fkWebCmdTrans.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                        FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                    }
                    if (FKWebTools.mFace.Length > 0)
                    {
                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFace);
                    }

                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out bytBSComm1);
                    FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);
                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();

                    mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", Device_List.SelectedValue.ToString(), bytBSComm1);
                    Enables(false);
                }
                catch (Exception ex)
                { StatusTxt.Text = ex.ToString(); }
            }
            // This wait is outside the checked-row test, so every grid row costs 5 seconds,
            // checked or not.
            System.Threading.Thread.Sleep(5000);
        }
        string script = "<script> alert('Message: Admin Set Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }
    #endregion userdelete
    protected void btnsetuser_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Sends the current time to every device selected in lstBoxTest. Each device is first pinged
    /// through devicestatus. Its TimeZone1 setting is then read from Mst_MachineType1, the server
    /// time is converted to that zone unless the setting is "Default value", and SET_TIME is queued
    /// with the connection string that devicestatus returns.
    /// </summary>
    protected void Btn_Settime_Click(object sender, EventArgs e)
    {

        int deviceSelected = 0; 
        foreach (ListItem item  in lstBoxTest.Items  )
        { if (item.Selected) {  deviceSelected = 1; } }
        if(deviceSelected == 1)
        {
            foreach (ListItem li in lstBoxTest.Items)
            {
                if (li.Selected)
                { 
                    devicestatus(li.Value.ToString()); }
            }
        }
        // Without a selection, it alerts and returns before any time is sent.
        if (deviceSelected == 0)
        {
            string script = "<script> alert('Message: Please select Device from Multiple  Device List ')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
            return;
        }
            foreach (ListItem li in lstBoxTest.Items)
            {
                if (li.Selected)
                {
                    try
                    {
                        // The device id is trimmed and its apostrophes are doubled for the SQL
                        // literal.
                        DataTable timeZones = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select  TimeZone1  from   Mst_MachineType1 where MachineIp='" + li.Value.ToString().Trim().Replace("'", "''") + "' ");
                        if (timeZones.Rows.Count > 0)
                        {
                            string devicetime = "";
                            DateTime dtnow = DateTime.Now;
                            if (timeZones.Rows[0]["TimeZone1"].ToString() == "Default value")
                            {
                                devicetime = dtnow.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                // TimeZone1 must be a time zone id known to the server. An unknown
                                // id throws, the catch below reports the error for that device,
                                // and the loop continues with the next selected device.
                                devicetime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dtnow, TimeZoneInfo.Local.Id, timeZones.Rows[0]["TimeZone1"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            devicestatus(Device_List.SelectedValue.ToString());
                            // Goes through the "yyyy-MM-dd HH:mm:ss" string and DateTime.Parse,
                            // which drops fractions of a second before GetFKTimeString14 formats
                            // the value for the device.
                            string sTime = FKWebTools.GetFKTimeString14(DateTime.Parse(devicetime));
                            JObject jsonRoot = new JObject();
                            FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                            jsonRoot.Add("time", sTime);
                            string sCmdParam = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                            byte[] bytBSComm = new byte[0];
                            fkWebCmdTrans.CreateBSCommBufferFromString(sCmdParam, out bytBSComm);

                            string constring = devicestatus(li.Value.ToString());
                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "SET_TIME", li.Value.ToString(), bytBSComm);
                        }
                    }
                    catch (Exception ex)
                    {
                        StatusTxt.Text = "Error: Set time fail!" + ex.ToString();
                    }
                }

            }
            // Set after the loop whatever happened, so it also appears when some or all devices
            // failed.
            Label16.Text = "Time successfully  Set in All Connected Device";
       
    }

    /// <summary>
    /// For each checked grid row, queues DELETE_USER for that row's user_id on the Device_List
    /// device, waiting 5 seconds per user. The local row in tbl_realtime_enroll_data is kept.
    /// </summary>
    protected void BtnDeleteUser_Click(object sender, EventArgs e)
    {
        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id,user_data  from tbl_realtime_enroll_data where id=" + userid + "");
                try
                {
                    Session["operation"] = DEL_USER_INFO;

                    // A grid id with no matching row throws here and is ignored, so that row is
                    // skipped.
                    string sUserId = dt1.Rows[0]["user_id"].ToString();

                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    JObject jsonRoot = new JObject();
                    jsonRoot.Add("user_id", sUserId);
                    String sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytBSCom = new byte[0];
                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);

                    string constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
               
                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "DELETE_USER", Device_List.SelectedValue.ToString(), abytBSCom);
                        Enables(false);
                        System.Threading.Thread.Sleep(5000);
               
                }
                catch (Exception ex)
                {
                 
            	}
        }

        }
        System.Threading.Thread.Sleep(2000);
        string script = "<script> alert('Message: User Delete Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Fills Grid1 from Mst_employee instead of from stored enrollments. Only employees whose
    /// Cardno1 is longer than four characters are listed, with EnrollNumber taken from cardno and
    /// fpData from Cardno1, and the other columns fixed to constant text.
    /// </summary>
    protected void Button8_Click(object sender, EventArgs e)
    {
        DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid as Id,'1' as EMachineNumber,cardno as EnrollNumber,'11' as FingerNumber,'0' as Privilige,'0' as pwd, Cardno1 as fpData  from Mst_employee where  len(Cardno1)>4 Order by EnrollNumber");
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataSource = dt;
        Grid1.DataBind();
        // Both sides are typed as object, so == compares references; the Chinese empty-data text
        // is used only when the session holds that very string instance.
        if (Session["language"] == (object)"Chiness")
        {
            Grid1.EmptyDataText = " 无数据";
        }
        else
        {
            Grid1.EmptyDataText = "No Data Found";
        }
        string script = "<script> alert('Message: Load From Database Complete')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    /// <summary>
    /// Reads the selected device id; an exception while reading it shows an alert asking for an
    /// enroll id or backup number.
    /// </summary>
    protected void Button9_Click(object sender, EventArgs e)
    {
        try
        {
            string mDevId = Device_List.SelectedValue.ToString();
        }
        catch (Exception ex)
        {
            string script = "<script> alert('Message: Please Enter Enroll ID or Backup Number')</script>";
            Page.RegisterStartupScript("vv", script.ToString());
        }
    }

    /// <summary>
    /// Shows the selected device's MachineType in LDev_ID and its IP in LDev_Name. Button11_Click
    /// chooses its upload path by comparing LDev_ID with model strings.
    /// </summary>
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string mDevId = Device_List.SelectedValue.ToString();
            DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP='" + mDevId.Replace("'", "''") + "'");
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
    /// Shows the stored status of one device and then calls FKWebTools.CheckDeviceLives. It reads
    /// the tbl_fkdevice_status row with select * and by column position, which assumes the order
    /// device_id, device_name, connected, last_update_time, last_update_fk_time, device_info.
    /// </summary>
    private void select_device(string Devicesno)
    {
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection por_db_conn = new SqlConnection(Database._WF_APPLICATION);
        por_db_conn.Open();
        string sDevId = Devicesno;
        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;
        int found = 0;
        SqlCommand por_db_comm = new SqlCommand("select * from tbl_fkdevice_status where device_id='" + (sDevId ?? "").Replace("'", "''") + "'", por_db_conn);
        SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
        DateTime dtnow = DateTime.Now;
        try
        {
            if (por_db_reader.HasRows && por_db_reader.Read())
            {
                found = 1;
                LDev_Name.Text = por_db_reader.GetString(1);
                // Parses device_info only to confirm that it is valid JSON; a parse failure jumps
                // to the catch and skips CheckDeviceLives.
                JObject.Parse(por_db_reader.GetString(5));
                DateTime dtupdate = por_db_reader.GetDateTime(3);
                long nticks = dtnow.Ticks - dtupdate.Ticks;
                UpdateTimeTxt.Text = Convert.ToString(dtupdate);
                // 7,200,000,000 ticks is 720 seconds, which is 12 minutes. An older update closes
                // the reader before calling CheckDeviceLives on the same connection, because a
                // connection cannot run another command while a reader is open on it.
                if (nticks > 7200000000L)
                {
                    por_db_reader.Close();
                    FKWebTools.CheckDeviceLives(por_db_conn, StatusImg, UpdateTimeTxt, sDevId);
                    por_db_conn.Close();
                    return;
                }
            }
            if (found == 0)
            {
                LDev_ID.Text = sDevId;
                LDev_Name.Text = Device_List.SelectedItem.Text;
            }
            por_db_reader.Close();
            FKWebTools.CheckDeviceLives(por_db_conn, StatusImg, UpdateTimeTxt, sDevId);
        }
        catch (Exception ex)
        {
            por_db_reader.Close();
        }
        por_db_conn.Close();
    }

    /// <summary>
    /// Checks whether the selected device is connected and sets the status image and button
    /// visibility. Connected with an update within 12 minutes gives a green image, a ping of its
    /// FK_URL and a success alert. A stale update marks the device disconnected and shows a red
    /// image with an alert. A connected flag other than 1 gives red with no alert, and an unknown
    /// device gives red with an alert.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        // The placeholder entry is not a real device.
        if (Device_List.SelectedValue.ToString() == "Select Device")
        {
            return;
        }
        string constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        string sDevId = Device_List.SelectedValue.ToString().Replace("'", "''");
        SqlConnection por_db_conn = new SqlConnection(constring);
        por_db_conn.Open();
        try
        {
            // Makes sure the FK_URL column exists; once it does, this ALTER throws and is ignored.
            Database.ExecuteTextDataTable(constring, "ALter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(500)");
        }
        catch (Exception ex)
        { }
        SqlCommand por_db_comm = new SqlCommand("select connected,last_update_time,FK_URL from tbl_fkdevice_status where device_id='" + sDevId + "'", por_db_conn);
        SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
        try
        {
            if (por_db_reader.HasRows)
            {
                if (por_db_reader.Read())
                {
                    // GetInt32 requires connected to be stored as an int column.
                    if (por_db_reader.GetInt32(0) == 1)
                    {
                        Session["dev_id"] = Device_List.SelectedValue.ToString();
                        DateTime dtnow = DateTime.Now;
                        DateTime dtupdate = por_db_reader.GetDateTime(1);
                        // Same 7,200,000,000-tick (12-minute) limit as select_device.
                        if (dtnow.Ticks - dtupdate.Ticks > 7200000000L)
                        {
                            // The reader must be closed before the UPDATE runs on the same
                            // connection.
                            por_db_reader.Close();
                            string sqlupdate = "UPDATE tbl_fkdevice_status SET connected='0' where device_id='" + sDevId + "'";
                            FKWebTools.ExecuteSimpleCmd(por_db_conn, sqlupdate);
                            Panel2.Visible = false;
                            Button3.Visible = false;
                            Button4.Visible = false;
                            Btnadd.Visible = true;
                            StatusImg.ImageUrl = "~/images/redon.png";
                            string script2 = "<script> alert('Message:  Device Not  Connected')</script>";
                            Page.RegisterStartupScript("vv", script2.ToString());
                            return;
                        }
                        StatusImg.ImageUrl = "~/images/greenon.png";
                        Button3.Visible = true;
                        Button4.Visible = true;
                        Panel2.Visible = false;
                        try
                        {
                            // A NULL FK_URL makes GetString throw; the catch shows the message in
                            // Label16 and the success alert still follows.
                            string updateUrl = por_db_reader.GetString(2);
                            updateUrl = "http://" + updateUrl + "/UpdateDevice.aspx?DeviceSrno=" + Device_List.SelectedValue.ToString().Trim();
                            WebRequest request = WebRequest.Create(updateUrl);
                            request.Timeout = 5000;
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            Stream dataStream = response.GetResponseStream();
                            StreamReader reader = new StreamReader(dataStream);
                            reader.ReadToEnd(); dataStream.Close(); reader.Close();
                        }
                        catch (Exception ex)
                        {
                            Label16.Text = ex.Message.ToString();
                        }
                        string script1 = "<script> alert('Message:  Device Connected Successfully')</script>";
                        Page.RegisterStartupScript("vv", script1.ToString());
                        Btnadd.Visible = true;
                        return;
                    }
                    Panel2.Visible = false;
                    Button3.Visible = false;
                    Button4.Visible = false;
                    Btnadd.Visible = true;
                    StatusImg.ImageUrl = "~/images/redon.png";
                    return;
                }
            }
            else
            {
                Panel2.Visible = false;
                Button3.Visible = false;
                Button4.Visible = false;
                Btnadd.Visible = true;
                StatusImg.ImageUrl = "~/images/redon.png";
                string script3 = "<script> alert('Message:  Device Not  Connected')</script>";
                Page.RegisterStartupScript("vv", script3.ToString());
            }
            por_db_reader.Close();
        }
        catch
        {
            por_db_reader.Close();
        }
        finally
        {
            // The finally closes the connection on every path, including the early returns above.
            por_db_conn.Close();
        }
    }

    /// <summary>
    /// Queues GET_USER_ID_LIST for the device and stores the transaction id in the session, the
    /// text box and the static field. When the command finishes, Timer_Watch refreshes
    /// DropDownList1 from it.
    /// </summary>
    public void emptyUserListTable(string deviceid)
    {
        string constring = WebSocketLoader.devicestatus(deviceid);
        Session["operation"] = "0";
        Session["trans_id"] = mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "GET_USER_ID_LIST", deviceid, null);
        ptransactionid = mTransIdTxt.Text;
    }

    /// <summary>
    /// Fills column 0 and column 1 in order, matching the UserName and UserID columns that
    /// GetUserList creates.
    /// </summary>
    private DataRow CreateRow(string Text, string Value, DataTable dt)
    {
        DataRow dr = dt.NewRow();
        dr[0] = Text;
        dr[1] = Value;
        return dr;
    }

    private static DataTable SelectByUserId(string constr, string sql, string userId)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlDataAdapter sda = new SqlDataAdapter(sql, conn))
        {
            sda.SelectCommand.Parameters.Add("@user_id", SqlDbType.VarChar).Value = userId;
            DataTable dt = new DataTable();
            sda.Fill(dt);
            return dt;
        }
    }

    private static void ExecuteWithUserId(string constr, string sql, string userId)
    {
        using (SqlConnection conn = new SqlConnection(constr))
        using (SqlCommand cmd = new SqlCommand(sql, conn))
        {
            cmd.Parameters.Add("@user_id", SqlDbType.VarChar).Value = userId;
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Binds UserList and DropDownList1 to two separate calls of GetUserList, so the device lookup
    /// and every query inside it run twice.
    /// </summary>
    public void refresh_page(string deviceid)
    {
        UserList.DataSource = GetUserList(deviceid, checkbox.Checked);
        UserList.DataTextField = "UserName";
        UserList.DataValueField = "UserID";
        DropDownList1.DataSource = GetUserList(deviceid, checkbox.Checked);
        DropDownList1.DataValueField = "UserID";
        DropDownList1.DataTextField = "UserID";
        DropDownList1.DataBind();
        UserList.DataBind();
    }

    /// <summary>
    /// Builds the list of user ids known for a device by combining tbl_user and the id-list result
    /// table. UNION ALL keeps duplicates, and the outer DISTINCT removes them. For example, ids 1
    /// and 2 in tbl_user plus 2 and 3 in the id list give 1, 2, 3; when uniquerecord is true and 2
    /// is already stored in tbl_realtime_enroll_data, the result is 1 and 3.
    /// </summary>
    public ICollection GetUserList(string Deviceid, bool uniquerecord)
    {
        msqlConn = new SqlConnection(WebSocketLoader.devicestatus(Deviceid));
        if (msqlConn.State == ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();
        string sDevId = (Deviceid ?? "").Replace("'", "''");
        // Both parts cast user_id to numeric, so a single non-numeric id makes the whole query
        // fail and throw to the caller.
        string sqlusers = "SELECT DISTINCT * FROM( select DISTINCT cast( user_id as numeric) as user_id from tbl_user where  dev_id='" + sDevId + "' Union all  select DISTINCT cast( user_id as numeric)  as  user_id from tbl_fkcmd_trans_cmd_result_user_id_list where  device_id='" + sDevId + "')  a";
        DataTable dtusers = Database.ExecuteTextDataTable(WebSocketLoader.devicestatus(Deviceid), sqlusers);
        DataTable dt = new DataTable();
        int count = 0;
        dt.Columns.Add(new DataColumn("UserName", typeof(string)));
        dt.Columns.Add(new DataColumn("UserID", typeof(string)));
        if (dtusers.Rows.Count > 0)
        {
            for (int i = 0; i <= dtusers.Rows.Count - 1; i++)
            {
                count++;
                if (uniquerecord)
                {
                    // Runs one query per id against the session database to see whether the user
                    // is already stored.
                    if (Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " select Distinct  user_id from  tbl_realtime_enroll_data where user_id=" + dtusers.Rows[i]["user_id"].ToString() + " ").Rows.Count <= 0)
                    {
                        dt.Rows.Add(CreateRow(dtusers.Rows[i]["user_id"].ToString(), dtusers.Rows[i]["user_id"].ToString(), dt));
                    }
                }
                else
                {
                    dt.Rows.Add(CreateRow(dtusers.Rows[i]["user_id"].ToString(), dtusers.Rows[i]["user_id"].ToString(), dt));
                }
            }
        }
        return new DataView(dt);
    }

    /// <summary>
    /// An alternative list query that joins tbl_user to the id-list table and reads ids with a
    /// reader. The already-stored check here is parameterized. GetString(0) requires user_id to be
    /// a string column.
    /// </summary>
    public ICollection GetUserListold(string Deviceid, bool uniquerecord)
    {
        msqlConn = new SqlConnection(WebSocketLoader.devicestatus(Deviceid));
        if (msqlConn.State == ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();
        SqlCommand por_db_comm = new SqlCommand(" select distinct  c.user_id from tbl_user c join tbl_fkcmd_trans_cmd_result_user_id_list u on c.dev_id = u.Device_id or c.user_id = u.user_id where c.dev_id ='" + (Deviceid ?? "").Replace("'", "''") + "'", msqlConn);
        SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
        DataTable dt = new DataTable();
        int count = 0;
        dt.Columns.Add(new DataColumn("UserName", typeof(string)));
        dt.Columns.Add(new DataColumn("UserID", typeof(string)));
        if (por_db_reader.HasRows)
        {
            while (por_db_reader.Read())
            {
                count++;
                if (uniquerecord)
                {
                    if (SelectByUserId(HttpContext.Current.Session["con"].ToString(), " select Distinct  user_id from  tbl_realtime_enroll_data where user_id=CAST(@user_id AS bigint) ", por_db_reader.GetString(0)).Rows.Count <= 0)
                    {
                        dt.Rows.Add(CreateRow(por_db_reader.GetString(0), por_db_reader.GetString(0), dt));
                    }
                }
                else
                {
                    dt.Rows.Add(CreateRow(por_db_reader.GetString(0), por_db_reader.GetString(0), dt));
                }
            }
        }
        por_db_reader.Close();
        return new DataView(dt);
    }

    /// <summary>
    /// Uploads checked rows in one of two ways. When LDev_ID holds one of the five model strings
    /// listed here, each row's TblEnroll blob is re-sent as SET_USER_INFO, and the handler waits
    /// for that command's result before moving to the next row. Otherwise the checked employees are
    /// copied into a table and the handler waits on the shared Database.result1 counter.
    /// </summary>
    protected void Button11_Click(object sender, EventArgs e)
    {
        if (LDev_ID.Text.Trim() == "New FaceId 401" || LDev_ID.Text.Trim() == "RS-9" || LDev_ID.Text.Trim() == "Pro-1400" || LDev_ID.Text.Trim() == "Pro-1400T" || LDev_ID.Text.Trim() == "Pro-1100")
        {
            string mDevId = Device_List.SelectedValue.ToString();
            string sDevId = mDevId;
            foreach (GridViewRow row in Grid1.Rows)
            {
                if (((CheckBox)row.FindControl("cbRows")).Checked)
                {
                    try
                    {
                        Session["operation"] = SET_USER_INFO;
                        JObject jsonRoot = new JObject();
                        JArray fpArray = new JArray();
                        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                        string password = Password.Text;
                        string cardNumber = CardNum.Text;
                        int bfileindx = 1;
                        int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);

                        SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                        SqlDataAdapter sda = new SqlDataAdapter("select * from TblEnroll  where id=" + userid + "  ", por_decoder_db_conn1);
                        DataSet ds1 = new DataSet();
                        sda.Fill(ds1, "s");
                        // Reads TblEnroll, not tbl_realtime_enroll_data, so that table must
                        // provide user_Data and enrollnumber columns and be keyed by the grid id.
                        getdata((byte[])ds1.Tables["s"].Rows[0]["user_Data"], mDevId, ds1.Tables["s"].Rows[0]["enrollnumber"].ToString());
                        string enrollnumber = ds1.Tables["s"].Rows[0]["enrollnumber"].ToString();
                        // The privilege sent is whatever UserPriv shows after getdata has set it
                        // from the blob.
                        string userPrivilege = UserPriv.SelectedItem.Text;
                        UserPhoto.ImageUrl = ".\\photo\\" + sDevId + "_" + enrollnumber + ".jpg";

                        DataTable dtemp = SelectByUserId(Session["con"].ToString(), "select  empname,cardno1    from  mst_employee  where cardno=CAST(@user_id AS bigint)", enrollnumber);
                        jsonRoot.Add("user_id", enrollnumber);
                        if (dtemp.Rows.Count > 0)
                        {
                            jsonRoot.Add("user_name", dtemp.Rows[0]["empname"].ToString());
                            // An employee match supplies both the name and the card number; the
                            // card number replaces whatever CardNum held.
                            cardNumber = dtemp.Rows[0]["cardno1"].ToString();
                        }
                        else
                        {
                            // Without an employee match, the enroll number doubles as the user
                            // name.
                            jsonRoot.Add("user_name", enrollnumber);
                        }
                        jsonRoot.Add("user_privilege", userPrivilege);
                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                        }
                        for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                        {
                            if (FKWebTools.mFinger[i].Length > 0)
                            {
                                JObject jsonFingerTemplate = new JObject();
                                jsonFingerTemplate.Add("backup_number", i);
                                jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                fpArray.Add(jsonFingerTemplate);
                            }
                        }
                        if (password.Length > 0)
                        {
                            JObject jsonPasswordData = new JObject();
                            jsonPasswordData.Add("backup_number", FKWebTools.BACKUP_PSW);
                            jsonPasswordData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonPasswordData);
                        }
                        if (cardNumber.Length > 0)
                        {
                            JObject jsonCardData = new JObject();
                            jsonCardData.Add("backup_number", FKWebTools.BACKUP_CARD);
                            jsonCardData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonCardData);
                        }
                        if (FKWebTools.mFace.Length > 0)
                        {
                            JObject jsonFaceTemplate = new JObject();
                            jsonFaceTemplate.Add("backup_number", FKWebTools.BACKUP_FACE);
                            jsonFaceTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonFaceTemplate);
                        }
                        jsonRoot.Add("enroll_data_array", fpArray);
                        string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                        byte[] abytData = new byte[0];
                        byte[] bytBSComm1 = new byte[0];
                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                        }
                        for (int i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                        {
                            if (FKWebTools.mFinger[i].Length > 0)
                            {
                                FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[i]);
                            }
                        }
                        if (password.Length > 0)
                        {
                            byte[] passwordBytes = new byte[0];
                            fkWebCmdTrans.CreateBSCommBufferFromString(password, out passwordBytes);
                            FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                        }
                        if (cardNumber.Length > 0)
                        {
                            byte[] cardNoBytes = new byte[0];
                            fkWebCmdTrans.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                            FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                        }
                        if (FKWebTools.mFace.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFace);
                        }
                        fkWebCmdTrans.CreateBSCommBufferFromString(sText, out bytBSComm1);
                        FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);
                        msqlConn = new SqlConnection(Database._WF_APPLICATION);
                        if (msqlConn.State == ConnectionState.Open)
                        {
                            msqlConn.Close();
                        }
                        msqlConn.Open();

                        mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", sDevId, bytBSComm1);
                        Enables(false);
                    }
                    catch (Exception ex)
                    { StatusTxt.Text = ex.ToString(); }

                    #region WaitResult
                    // Polls the transaction every 5 seconds. The loop ends on status RESULT or
                    // CANCELLED, on any exception, or once tries reaches 25; counting from 0, that
                    // is at most 26 polls, about 130 seconds per row.
                    int done = 0;
                    int tries = 0;
                    do
                    {
                        try
                        {
                            string transid = mTransIdTxt.Text;
                            if (transid.Length == 0)
                            {
                                try
                                {
                                    // With no id in the text box, it falls back to
                                    // Session["trans_id"]. An empty value there returns from the
                                    // whole handler, skipping the final alert.
                                    transid = (string)Session["trans_id"];
                                    if (transid.Length == 0)
                                        return;
                                }
                                catch (Exception ex)
                                { }
                            }
                            // Uses msqlConn as opened for this row. If the send failed before the
                            // open, this throws and the outer catch ends the wait.
                            SqlCommand por_db_comm = new SqlCommand("select status from tbl_fkcmd_trans where trans_id='" + transid + "'", msqlConn);
                            SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
                            try
                            {
                                if (por_db_reader.HasRows)
                                {
                                    if (por_db_reader.Read())
                                    {
                                        if (por_db_reader.GetString(0) == "RESULT" || por_db_reader.GetString(0) == "CANCELLED")
                                        {
                                            StatusTxt.Text = por_db_reader.GetString(0) + " : OK!";
                                            Enables(true);
                                            done = 1;
                                            if ((int)Session["operation"] == GET_USER_INFO)
                                            {
                                                por_db_reader.Close();
                                            }
                                            // The casts require Session["operation"] to hold an
                                            // int, which holds here because SET_USER_INFO was
                                            // stored above as an int.
                                            if ((int)Session["operation"] == 0)
                                            {
                                                por_db_reader.Close();
                                                refresh_page(Device_List.SelectedValue.ToString());
                                                done = 1;
                                            }
                                        }
                                        else
                                        {
                                            StatusTxt.Text = "       Device Status: " + por_db_reader.GetString(0) + "&nbsp;&nbsp;&nbsp; Current Time :" + DateTime.Now.ToString("HH:mm:ss tt");
                                        }
                                    }
                                    por_db_reader.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                StatusTxt.Text = StatusTxt.Text + ex.ToString();
                                por_db_reader.Close();
                                done = 1;
                            }
                        }
                        catch (Exception ex)
                        {
                            done = 1;
                            StatusTxt.Text = ex.ToString();
                        }
                        System.Threading.Thread.Sleep(5000);
                        if (tries == 25)
                        {
                            tries = 0;
                            done = 1;
                        }
                        tries++;
                    } while (done != 1);
                    #endregion WaitResult
                }
            }
            string script1 = "<script> alert('Message: Card  Data upload')</script>";
            Page.RegisterStartupScript("vv", script1.ToString());
            return;
        }

        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        // Resets the shared counters in Database that the wait loop below watches; they are static
        // and shared with every other request.
        Database.result2 = -1;
        Database.result1 = 0;

        DataTable enrollRows = new DataTable();
        enrollRows.TableName = "dtp";
        enrollRows.Columns.Add(new DataColumn("EnrollNumber", Type.GetType("System.String")));
        enrollRows.Columns.Add(new DataColumn("FingerNumber", Type.GetType("System.String")));
        enrollRows.Columns.Add(new DataColumn("pwd", Type.GetType("System.String")));
        enrollRows.Columns.Add(new DataColumn("Privilige", Type.GetType("System.String")));
        enrollRows.Columns.Add(new DataColumn("fpData", Type.GetType("System.String")));
        foreach (GridViewRow emprow in Grid1.Rows)
        {
            if (((CheckBox)emprow.FindControl("cbRows")).Checked)
            {
                int empid = Convert.ToInt32(Grid1.DataKeys[emprow.RowIndex].Value);
                // The query repeats the Cardno1 length filter, so an employee with a short Cardno1
                // returns no row, Rows[0] throws, and the handler stops.
                DataTable dtemp = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select empid as Id,'1' as EMachineNumber,cardno as EnrollNumber,'11' as FingerNumber,'0' as Privilige,'0' as pwd, Cardno1 as fpData  from Mst_employee where  len(Cardno1)>4  and  empid=" + empid + "");
                DataRow dr = enrollRows.NewRow();
                dr["EnrollNumber"] = dtemp.Rows[0]["EnrollNumber"].ToString();
                dr["FingerNumber"] = dtemp.Rows[0]["FingerNumber"].ToString();
                dr["pwd"] = dtemp.Rows[0]["pwd"].ToString();
                dr["Privilige"] = dtemp.Rows[0]["Privilige"].ToString();
                dr["fpData"] = dtemp.Rows[0]["FpData"].ToString();
                enrollRows.Rows.Add(dr);
            }
        }
        System.Threading.Thread.Sleep(2000);
        Database.result1 = 0;
        // Spins until Database.result1 passes the last row index. Whenever result1 changes, the
        // current time of day is stored in Database.tcp as the start of a watch period.
        while (Database.result1 <= enrollRows.Rows.Count - 1)
        {
            if (Database.result1 != Database.result2)
            {
                Database.result2 = Database.result1;
                Database.tcp = TimeSpan.Parse(DateTime.Now.ToString("HH:mm:ss"));
            }
            // The time of day is rebuilt from "HH:mm:ss", so a period that crosses midnight gives
            // a negative span.
            TimeSpan elapsed = TimeSpan.Parse(DateTime.Now.ToString("HH:mm:ss")).Subtract(Database.tcp);
            // Seconds is only the seconds part of the span. 20 seconds gives 20 and resets, but 75
            // seconds gives 15 and does not. Resetting result2 to -1 makes the next pass restart
            // the watch period.
            if (elapsed.Seconds > 15)
            {
                Database.result2 = -1;
            }
        }
        System.Threading.Thread.Sleep(2000);
        string script3 = "<script> alert('Message: Card  Data upload')</script>";
        Page.RegisterStartupScript("vv", script3.ToString());
    }

    /// <summary>
    /// For each checked row, queues ENABLE_USER with enable_flag fixed to "OFF" (sUserEnable is 0)
    /// on the Device_List device, waiting 2 seconds per user.
    /// </summary>
    protected void Btndisableuser_Click(object sender, EventArgs e)
    {
        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + userid + "");
                try
                {
                    int sUserEnable = 0;
                    Session["operation"] = ENABLE_USER;

                    string sUserId = dt1.Rows[0]["user_id"].ToString();

                    string enableFlag = "OFF";
                    if (sUserEnable != 0)
                    {
                        enableFlag = "ON";
                    }
                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    JObject jsonRoot = new JObject();
                    jsonRoot.Add("user_id", sUserId);
                    jsonRoot.Add("enable_flag", enableFlag);
                    String sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytBSCom = new byte[0];
                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);
                    string constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "ENABLE_USER", Device_List.SelectedValue.ToString(), abytBSCom);
                            Enables(false);
                            System.Threading.Thread.Sleep(2000);
                }
                catch (Exception ex)
                {
                 
            	}
        }

        }
        System.Threading.Thread.Sleep(2000);
        string script = "<script> alert('Message: User Disable Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }
    /// <summary>
    /// Like Btndisableuser_Click but with enable_flag "ON". It also sets WeekTimeZone5 to 1 on the
    /// employee whose cardno equals the user id.
    /// </summary>
    protected void btnenableuser_Click(object sender, EventArgs e)
    {
        Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + userid + "");
                try
                {
                    int sUserEnable = 1;
                    Session["operation"] = ENABLE_USER;

                    string sUserId = dt1.Rows[0]["user_id"].ToString();

                    string enableFlag = "OFF";
                    if (sUserEnable != 0)
                    {
                        enableFlag = "ON";
                    }
                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                    JObject jsonRoot = new JObject();
                    jsonRoot.Add("user_id", sUserId);
                    jsonRoot.Add("enable_flag", enableFlag);
                    String sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                    byte[] abytBSCom = new byte[0];
                    fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);
                    string constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
                            mDevId = Device_List.SelectedValue.ToString();
                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "ENABLE_USER", mDevId, abytBSCom);

                            // Runs after the device command has been queued; user_id is bound as
                            // varchar and compared with cardno cast to int.
                            ExecuteWithUserId(Session["con"].ToString(), "update mst_employee  set WeekTimeZone5 = 1 where cast(cardno as int )= @user_id", sUserId);

                            Enables(false);
                            System.Threading.Thread.Sleep(2000);
                }
                catch (Exception ex)
                {
                 
            	}
        }

        }
        System.Threading.Thread.Sleep(2000);
        string script = "<script> alert('Message: User Enable Successfully')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
      }   
	/// <summary>
	/// For each checked row whose user_id matches an employee cardno, queues SET_USER_NAME with
	/// that employee's name on the Device_List device, waiting 5 seconds per user. Rows without a
	/// match are skipped.
	/// </summary>
	protected void Btnuploadname_Click(object sender, EventArgs e)
    {    Database.tempconstr = HttpContext.Current.Session["con"].ToString();
        string mDevId = Device_List.SelectedValue.ToString();
        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                DataTable dt1 = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + userid + "");
                try
                {
                    // The employee lookup decides whether anything is sent for the row.
                    DataTable employeeRows = SelectByUserId(Session["con"].ToString(), "Select EMpname from Mst_employee  where cast( cardno as int) =@user_id", dt1.Rows[0]["user_id"].ToString());
                    if (employeeRows.Rows.Count > 0)
                    {
                        Session["operation"] = 3;

                        String sUserId = dt1.Rows[0]["user_id"].ToString();

                        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                        JObject jsonRoot = new JObject();
                        jsonRoot.Add("user_id", sUserId);
                        jsonRoot.Add("user_name", employeeRows.Rows[0]["EMpname"].ToString() );
                        string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);

                        while (sText.Contains("\r\n "))
                        {
                            sText.Replace("\r\n ", "\r\n");
                        }
                        sText.Replace("\r\n", "");
                        byte[] abytBSCom = new byte[0];
                        fkWebCmdTrans.CreateBSCommBufferFromString(sText, out abytBSCom);

                        string constring = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
                        mDevId = Device_List.SelectedValue.ToString();
                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "SET_USER_NAME", mDevId, abytBSCom);
                        Enables(false);
                        System.Threading.Thread.Sleep(5000);
                    }
            	}
                catch (Exception ex)
                {
                 
            	}
        }

        }
        System.Threading.Thread.Sleep(2000);
        string script = "<script> alert('Message: User Name upload Complete')</script>";
        Page.RegisterStartupScript("vv", script.ToString());
    }

    protected void Grid1_DataBound(object sender, EventArgs e)
        {
        
        }

    /// <summary>
    /// Handles the grid's viewdetails command. It loads the stored blob for the row's identity id,
    /// lets getdata fill the detail controls and the static buffers, replaces the displayed name
    /// with the employee name when one exists, builds a SET_USER_INFO payload, and finally runs the
    /// client function userdetail() to show the details.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Cleared first so that fields the blob lacks do not keep the previous user's values.
        Password.Text = "";
        CardNum.Text = "";
        UserName.Text = "";
        try
        {
            UserPhoto.ImageUrl = null;
        }
        catch (Exception ex)
        { }


        if (e.CommandName == "viewdetails")
        {
            int id = 0;

            try
            {
                // A CommandArgument that is not an integer falls back to id 0.
                id = Convert.ToInt32(e.CommandArgument.ToString());

            }
            catch (Exception ex)
            {
                id = 0;

            }
            byte[] abytPhoto = new byte[0];
            try
            {
                try
                {
                    SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                    por_decoder_db_conn1.Open();
                    SqlDataAdapter sda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + id + " ", por_decoder_db_conn1);
                    DataSet ds1 = new DataSet();
                    sda.Fill(ds1, "s");
                    por_decoder_db_conn1.Close();

                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        // id is the identity key, so at most one row comes back, and the loop
                        // reads Rows[0].
                        string mUserId = ds1.Tables[0].Rows[0]["user_id"].ToString();

                        Session["operation"] = "2";
                        JObject jsonRoot = new JObject();
                        JArray fpArray = new JArray();
                        FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                        string password = "";
                        string cardNumber = "";
                        int bfileindx = 1;

                        getdata((byte[])ds1.Tables[0].Rows[0]["user_data"], Device_List.SelectedValue.ToString(), mUserId);

                        #region User
                        string username = "";

                        try
                        {
                            DataTable employeeRows = SelectByUserId(Session["con"].ToString(), " select  empname  from  mst_employee  where  cast(cardno as int)=@user_id ", mUserId);
                            // The name defaults to the user id and is replaced by the employee
                            // name on a match; only a match updates the UserName box.
                            username = mUserId;
                            if (employeeRows.Rows.Count > 0)
                            {
                                username = employeeRows.Rows[0]["empname"].ToString();
                                UserName.Text = username;
                            }
                        }
                        catch (Exception ex)
                        { }


                        string userPrivilege = "User";
                        jsonRoot.Add("user_id", mUserId);
                        jsonRoot.Add("user_name", username);
                        jsonRoot.Add("user_privilege", userPrivilege);

                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                        }


                        #endregion User

                        #region Fp
                        try
                        {
                            for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                            {
                                if (FKWebTools.mFinger[j].Length > 0)
                                {
                                    JObject jsonFingerTemplate = new JObject();
                                    jsonFingerTemplate.Add("backup_number", j);
                                    jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                    fpArray.Add(jsonFingerTemplate);
                                }
                            }
                        }
                        catch (Exception ex)
                        { }
                        #endregion Fp


                        #region Password
                        if (password.Length > 0)
                        {
                            JObject jsonPasswordData = new JObject();
                            jsonPasswordData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                            jsonPasswordData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonPasswordData);
                        }
                        #endregion Password


                        #region Card
                        if (cardNumber.Length > 0)
                        {
                            JObject jsonCardData = new JObject();
                            jsonCardData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                            jsonCardData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonCardData);
                        }
                        #endregion Card

                        if (FKWebTools.mFace.Length > 0)
                        {
                            JObject jsonFaceTemplate = new JObject();
                            jsonFaceTemplate.Add("backup_number", FKWebTools1.BACKUP_FACE);
                            jsonFaceTemplate.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                            fpArray.Add(jsonFaceTemplate);
                        }


                        jsonRoot.Add("enroll_data_array", fpArray);
                        string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                        byte[] abytData = new byte[0];
                        byte[] bytBSComm1 = new byte[0];
                        if (FKWebTools.mPhoto.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                        }
                        try
                        {
                            for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                            {
                                if (FKWebTools.mFinger[j].Length > 0)
                                {
                                    FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[j]);
                                }
                            }
                        }
                        catch (Exception ex)
                        { }
                        if (password.Length > 0)
                        {
                            byte[] passwordBytes = new byte[0];
                            CreateBSCommBufferFromString(password, out passwordBytes);
                            FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                        }
                        if (cardNumber.Length > 0)
                        {
                            byte[] cardNoBytes = new byte[0];
                            CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                            FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                        }
                        if (FKWebTools.mFace.Length > 0)
                        {
                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools1.mFace);
                        }
                        CreateBSCommBufferFromString(sText, out bytBSComm1);
                        FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);


                    }
                }
                }
                catch (Exception ex)
                { }

            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
                Response.Close();
                return;
            }
            // Runs the client script that opens the detail view; it is reached even when the inner
            // catch swallowed a decode failure.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "show", "userdetail();", true);
            return;
        }
    }


    /// <summary>
    /// Saves edits from the detail panel. It loads the stored blob for UserID, keeps the edited
    /// name, privilege and card number, decodes the blob with getdata, restores those values,
    /// queues SET_USER_INFO, and after 7 seconds queues GET_USER_INFO so that the stored copy can
    /// be refreshed from the device.
    /// </summary>
    protected void Button11_Click1(object sender, EventArgs e)
    {
        if (UserID.Text.Length > 0)
        {
            try
            {
                UserPhoto.ImageUrl = null;
            }
            catch (Exception ex)
            { }
            byte[] abytPhoto = new byte[0];
            try
            {
                try
                {
        
                    SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                    if (por_decoder_db_conn1.State == ConnectionState.Open)
                    {
                        por_decoder_db_conn1.Close();
                    }
                    por_decoder_db_conn1.Open();
        
                    // long.Parse keeps the user id numeric in the SQL text; a non-numeric id
                    // throws and is ignored by the catch below.
                    SqlDataAdapter sda = new SqlDataAdapter( " select  user_id,user_data  from tbl_realtime_enroll_data  where user_id="+long.Parse(UserID.Text.Trim())+" ", por_decoder_db_conn1);
                    DataSet ds1 = new DataSet();
                    sda.Fill(ds1, "s");
                    por_decoder_db_conn1.Close();
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        for (int i=0; i < ds1.Tables[0].Rows.Count; i++)
                        {
                            string mUserId = ds1.Tables[0].Rows[0]["user_id"].ToString();

                            Session["operation"] = "2";
                            JObject jsonRoot = new JObject();
                            JArray fpArray = new JArray();
                            FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();

                            // The card number is captured before getdata overwrites CardNum and is
                            // restored into the box afterwards.
                            string cardNumber = CardNum.Text.Trim();
                            int bfileindx = 1;

                            #region User

                            string username = "";
                            username = UserName.Text;


                            // ListControl.Text returns the selected item's value, so the privilege
                            // sent is UserPriv's selected value.
                            string userPrivilege = UserPriv.Text;
                            getdata((byte[])ds1.Tables[0].Rows[0]["user_data"], Device_List.SelectedValue.ToString(), mUserId);
                            UserName.Text = username;
                            // The password is read after getdata has run, so it holds the password
                            // decoded from the blob, not an edited one.
                            string password = Password.Text.Trim();
                            string cardNumber1 = CardNum.Text.Trim();
                            CardNum.Text = cardNumber;
                            cardNumber1 = cardNumber;



                            jsonRoot.Add("user_id", mUserId);
                            jsonRoot.Add("user_name", username);
                            jsonRoot.Add("user_privilege", userPrivilege);

                            if (FKWebTools.mPhoto.Length > 0)
                            {
                                jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                            }


                            #endregion User

                   
                            #region Fp
                            try
                            {
                                for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                {
                                    if (FKWebTools.mFinger[j].Length > 0)
                                    {
                                        JObject jsonFingerTemplate = new JObject();
                                        jsonFingerTemplate.Add("backup_number", j);
                                        jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                        fpArray.Add(jsonFingerTemplate);
                                    }
                                }
                            }
                            catch (Exception ex)
                            { }
                            #endregion Fp


                            #region Password
                            if (password.Length > 0)
                            {
                                JObject jsonPasswordData = new JObject();
                                jsonPasswordData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                                jsonPasswordData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                fpArray.Add(jsonPasswordData);
                            }
                            #endregion Password


                            #region Card
                            // Checks cardNumber1, which was set equal to the captured edited card
                            // number above.
                            if (cardNumber1.Length > 0)
                            {
                                JObject jsonCardData = new JObject();
                                jsonCardData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                                jsonCardData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                fpArray.Add(jsonCardData);
                            }
                            #endregion Card

                            if (FKWebTools.mFace.Length > 0)
                            {
                                JObject jsonFaceTemplate = new JObject();
                                jsonFaceTemplate.Add("backup_number", FKWebTools1.BACKUP_FACE);
                                jsonFaceTemplate.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                fpArray.Add(jsonFaceTemplate);
                            }


                            jsonRoot.Add("enroll_data_array", fpArray);
                            string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                            byte[] abytData = new byte[0];
                            byte[] bytBSComm1 = new byte[0];
                            if (FKWebTools.mPhoto.Length > 0)
                            {
                                FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                            }
                            try
                            {
                                for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                {
                                    if (FKWebTools.mFinger[j].Length > 0)
                                    {
                                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[j]);
                                    }
                                }
                            }
                            catch (Exception ex)
                            { }
                            if (password.Length > 0)
                            {
                                byte[] passwordBytes = new byte[0];
                                CreateBSCommBufferFromString(password, out passwordBytes);
                                FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                            }
                            if (cardNumber1.Length > 0)
                            {
                                byte[] cardNoBytes = new byte[0];
                                CreateBSCommBufferFromString(cardNumber1, out cardNoBytes);
                                FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                            }
                            if (FKWebTools.mFace.Length > 0)
                            {
                                FKWebTools.AppendBinaryData(ref abytData, FKWebTools1.mFace);
                            }

                            CreateBSCommBufferFromString(sText, out bytBSComm1);
                            FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);

                            msqlConn = new SqlConnection(Database._WF_APPLICATION);
                            if (msqlConn.State == ConnectionState.Open)
                            {
                                msqlConn.Close();
                            }
                            msqlConn.Open();

                            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", Device_List.SelectedValue.ToString(), bytBSComm1);
                            // Waits 7 seconds for the device before the refresh is queued.
                            System.Threading.Thread.Sleep(7000);
                            dds.InnerText = "Upload complete";

                            try
                            {
                                // Queues GET_USER_INFO for the same id so the result can be picked
                                // up by the polling code; failures are ignored.
                                getuseridByenrollnumbner(int.Parse(UserID.Text.Trim()));
                            }
                            catch (Exception ex)
                            { }
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "show", "userdetail();", true);
                            // Returns after the first row, so only one stored record is sent even
                            // if several share the user id.
                            return;
                        }
        
                    }
                }
                catch (Exception ex)
                { }
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
                Response.Close();
            }
        }
    }

    /// <summary>
    /// Left-pads with zeros to maxlength. ("42", 6) gives "000042", and a value already at or above
    /// maxlength gets no padding. The pad count uses the untrimmed length but the trimmed value is
    /// appended, so (" 42", 6) gives "00042", five characters.
    /// </summary>
    public static string sReplicate1(string sVal, int maxlength)
    {
        int padCount = 0;
        string padded = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padCount; i++)
        { padded = padded + "0"; }
        return padded + sVal.ToString().Trim();
    }
    /// <summary>
    /// Sends a new user record built from the form to every device selected in lstBoxTest. It
    /// requires txtuserid and txtusername; when a file is uploaded, the record carries the file as
    /// photo plus the Password and CardNum contents, but no finger or face data. Without a file,
    /// nothing is sent.
    /// </summary>
    protected void btnuploadPhoto_Click(object sender, EventArgs e)
    {
        if (txtuserid.Text.Trim() == "")
        {
            string script2 = "<script> alert('Message: Required Enroll Number')</script>";
            Page.RegisterStartupScript("vv", script2.ToString());
            return;

        }
        if (txtusername.Text.Trim() == "")
        {
            string script2 = "<script> alert('Message: Required User Name')</script>";
            Page.RegisterStartupScript("vv", script2.ToString());
            return;

        }

        msqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
        if (msqlConn.State == ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();

        #region fileupload
        if (FileUpload1.HasFile)
        {
            Stream fs = FileUpload1.PostedFile.InputStream;
            BinaryReader Reader = new BinaryReader(fs);
            byte[] mBytes = Reader.ReadBytes((Int32)fs.Length);
            // Overwrites the shared photo buffer, so later payload builders see this upload until
            // getdata resets it.
            FKWebTools.mPhoto = mBytes;
            string base64String = Convert.ToBase64String(mBytes, 0, mBytes.Length);


            string deviceSerial = Device_List.SelectedValue.ToString();

            try
            {
                Session["operation"] = SET_USER_INFO;
                JObject jsonRoot = new JObject();
                JArray fpArray = new JArray();
                FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                string password = Password.Text;
                string cardNumber = CardNum.Text;

                int bfileindx = 1;
                string userid = txtuserid.Text;
                string username = txtusername.Text;
                string sUserPrivilege = UserPriv.SelectedItem.Text;

                // Assigns 9 to the static FKWebTools.BACKUP_FP_9, which changes the upper bound of
                // every finger loop in the application.
                FKWebTools.BACKUP_FP_9 = 9;

                jsonRoot.Add("user_id", userid);
                jsonRoot.Add("user_name", username);
                jsonRoot.Add("user_privilege", sUserPrivilege);
                // Block indices here are photo 1, then password and card in order when present;
                // the appended bytes below follow the same order.
                if (FKWebTools.mPhoto.Length > 0)
                {
                    jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                }

                if (password.Length > 0)
                {
                    JObject jsonPasswordData = new JObject();
                    jsonPasswordData.Add("backup_number", (int)FKWebTools.BACKUP_PSW);
                    jsonPasswordData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                    fpArray.Add(jsonPasswordData);
                }
                if (cardNumber.Length > 0)
                {
                    JObject jsonCardData = new JObject();
                    jsonCardData.Add("backup_number", (int)FKWebTools.BACKUP_CARD);
                    jsonCardData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                    fpArray.Add(jsonCardData);
                }
                jsonRoot.Add("enroll_data_array", fpArray);
                string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                byte[] abytData = new byte[0];
                byte[] bytBSComm1 = new byte[0];
                if (FKWebTools.mPhoto.Length > 0)
                {
                    FKWebTools.AppendBinaryData(ref abytData, mBytes);
                }
                if (password.Length > 0)
                {
                    byte[] passwordBytes = new byte[0];
                    fkWebCmdTrans.CreateBSCommBufferFromString(password, out passwordBytes);
                    FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                }
                if (cardNumber.Length > 0)
                {
                    byte[] cardNoBytes = new byte[0];
                    fkWebCmdTrans.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                    FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                }
                fkWebCmdTrans.CreateBSCommBufferFromString(sText, out bytBSComm1);
                FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);

                foreach (ListItem li in lstBoxTest.Items)
                {
                    if (li.Selected)
                    {
                        // Each selected device is pinged first, and the returned connection string
                        // is used to queue its command.
                        string constring = devicestatus(li.Value.ToString());

                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "SET_USER_INFO", li.Value.ToString(), bytBSComm1);
                        Label16.Text = "User :" + userid.ToString() + " Upload complete in Device: " + li.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Label16.Text = ex.ToString();
            }
            // Overwrites Label16 on every path, including the text the catch above just wrote.
            Label16.Text = "Enroll Photo successfully upload in Device";

        }
        #endregion fileupload

    }
    /// <summary>
    /// Timer tick that follows the command in Session["trans_id"]. On RESULT or CANCELLED for
    /// GET_USER_INFO, it stores the result with DisplayUserInfo and queues the next id in
    /// DropDownList1. For GET_USER_ID_LIST, it rebinds the user lists, registers every listed id as
    /// an employee and stops the timer. Any other status is shown with the current time.
    /// </summary>
    protected void Timer_Watch(object sender, EventArgs e)
    {
        string constr = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        SqlConnection por_db_conn = new SqlConnection(constr);
        // The connection is disposed when the page unloads, so the early returns below do not keep
        // it open.
        Unload += (s, a) => por_db_conn.Dispose();
        if (por_db_conn.State == ConnectionState.Open)
        {
            por_db_conn.Close();
        }
        por_db_conn.Open();
        string transactionid = mTransIdTxt.Text;

        // Returns only when the session value is null; an empty string goes on to query for
        // transaction ''.
        if (Convert.ToString(Session["trans_id"]).Length == 0)
        {
            if ((string)Session["trans_id"] == null)
            { por_db_conn.Close(); return; }
        }
        SqlCommand por_db_comm = new SqlCommand("select status,cmd_code from tbl_fkcmd_trans where trans_id='" + Convert.ToString(Session["trans_id"]) + "'"
        , por_db_conn);
        SqlDataReader por_db_reader = por_db_comm.ExecuteReader();
        try
        {
            if ((por_db_reader.HasRows))
            {
                if ((por_db_reader.Read()))
                {
                    if (por_db_reader.GetString(0) == "RESULT" || por_db_reader.GetString(0) == "CANCELLED")
                    {
                        StatusTxt.Text = por_db_reader.GetString(0) + " : OK!";
                        Timer.Enabled = false;
                        if (por_db_reader.GetString(1) == "GET_USER_INFO")
                        {
                            // The timer is switched off while the result is stored and switched on
                            // again so that the next queued id is polled.
                            Timer.Enabled = false;
                            DisplayUserInfo(Device_List.SelectedValue.ToString(), DropDownList1.Items[Convert.ToInt32(Session["recordcount"])].Value, constr);
                            Timer.Enabled = true;

                            try
                            {
                                // Walks the list by index. With three ids, after the result for
                                // index 2 the counter becomes 3, setting SelectedIndex to 3
                                // throws, and the catch reports "Total : 3 Record Download" and
                                // stops the timer.
                                Label16.Text = "User :" + DropDownList1.Items[Convert.ToInt32(Session["recordcount"])].Value + " download";
                                Session["recordcount"] = Convert.ToInt32(Session["recordcount"]) + 1;
                                DropDownList1.SelectedIndex = Convert.ToInt32(Session["recordcount"]);
                                getuserid(Convert.ToInt32(Session["recordcount"]));

                            }
                            catch (Exception ex)
                            {
                                Label16.Text = "Total : " + DropDownList1.Items.Count.ToString()  + " Record Download";
                                Timer.Enabled = false;
                                return;
                            }


                        }
                        if (por_db_reader.GetString(1) == "GET_USER_ID_LIST")
                        {

                            por_db_reader.Close();
                            // The reader must be closed before refresh_page runs, because the list
                            // queries need the connection free.
                            refresh_page(Device_List.SelectedValue.ToString());

                            #region savedata
                            Timer.Enabled = false;
                            Label16.Text = "GET_USER_LIST Download Complete";
                            if (DropDownList1.Items.Count > 0)
                            {
                                for (int bint = 0; bint <= DropDownList1.Items.Count - 1; bint++)
                                {
                                    try
                                    {
                                        // Each id is registered with an empty name, and failures
                                        // for individual ids are ignored.
                                        Database.insert_employee(DropDownList1.Items[bint].Value.ToString(), HttpContext.Current.Session["con"].ToString(), "", Device_List.SelectedValue.ToString());
                                    }
                                    catch(Exception ex)
                                    {
                                    }
                                }


                            }

                            #endregion savedata


                            Timer.Enabled = false;
                            return;
                        }
                    }
                    else
                    {
                     // Shows the pending status with the current time so that each tick visibly
                     // updates.
                     Label16.Text = "       Device Status: " + por_db_reader.GetString(0) + "&nbsp;&nbsp;&nbsp; Current Time :" + DateTime.Now.ToString("HH:mm:ss tt") ;
                    }
                }
                por_db_reader.Close();

            }


        }
        catch (Exception ex)
        {
            StatusTxt.Text = StatusTxt.Text + ex.ToString();

            // Any failure while reading the status stops the polling for good.
            por_db_reader.Close();
            Timer.Enabled = false;
            return;
        }
        // Uses the instance field mDevId, which Btnadd_Click sets only during its own request, so
        // on a timer postback it is empty.
        UserPhoto.ImageUrl = ".\\photo\\" + mDevId + "_" + UserID.Text + ".jpg";

        // A transaction id of "0" also stops the timer.
        if (Convert.ToString(Session["trans_id"]) == "0")
        {
            Timer.Enabled = false;
        }



    }
    /// <summary>
    /// Starts a fresh download of the device's user id list. It enables the timer, deletes the
    /// device's previous entries in the id-list table and in tbl_user so that GetUserList reflects
    /// only the new result, and queues GET_USER_ID_LIST.
    /// </summary>
    protected void Button8_Click1(object sender, EventArgs e)
    {
        Timer.Enabled = true;
        Session["operation"] = "0";

        Database._WF_APPLICATION = System.Configuration.ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        Database.ExecuteText(Database._WF_APPLICATION, "Delete from  tbl_fkcmd_trans_cmd_result_user_id_list  where device_id='" + Device_List.SelectedValue.ToString().Replace("'", "''") + "'");
        Database.ExecuteText(Database._WF_APPLICATION, "Delete from  tbl_user  where dev_id='" + Device_List.SelectedValue.ToString().Replace("'", "''") + "'");

        emptyUserListTable(Device_List.SelectedValue.ToString());
    }
    /// <summary>
    /// Copies checked stored users to every device selected in lstBoxTest. Each blob is decoded
    /// with getdata and re-sent with the employee name and a privilege taken from sUserPriv1. Each
    /// send waits 12 seconds, so three users and two devices take about 72 seconds.
    /// </summary>
    protected void Button9_Click1(object sender, EventArgs e)
    {
        int indexuniq = 0;
        foreach (ListItem blist in lstBoxTest.Items)
        { if (blist.Selected) { indexuniq = 1; } }
        // Without a selected device, it alerts and returns before doing any work.
        if (indexuniq == 0)
        {
            string script2 = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", script2.ToString());
            return;
        }

        int shouldLoad = 1;


        foreach (GridViewRow row in Grid1.Rows)
        {
            if (((CheckBox)row.FindControl("cbRows")).Checked)
            {
                try
                {
                    UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                { }
                byte[] abytPhoto = new byte[0];

                try
                {
                    try
                    {
                        SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());
                        por_decoder_db_conn1.Open();

                        int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);
                        SqlDataAdapter sda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + userid + " ", por_decoder_db_conn1);
                        DataSet ds1 = new DataSet();
                        sda.Fill(ds1, "s");
                        por_decoder_db_conn1.Close();

                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                            {

                                 Password.Text = "";
                                 CardNum.Text = "";
                                 UserName.Text = "";


                                string mUserId = ds1.Tables[0].Rows[0]["user_id"].ToString();

                                shouldLoad = 1;

                                // When the checkbox is ticked, users whose id already appears in
                                // DropDownList1 are skipped.
                                if (checkbox.Checked)
                                {
                                    if (DropDownList1.Items.FindByText(mUserId) != null)
                                    {
                                        shouldLoad = 0;
                                    }
                                    else
                                    {
                                        shouldLoad = 1;

                                    }
                                }

                                if (shouldLoad == 1)
                                {

                                    Session["operation"] = "2";
                                    JObject jsonRoot = new JObject();
                                    JArray fpArray = new JArray();
                                    FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                                    string password = "";
                                    string cardNumber = "";
                                    int bfileindx = 1;
                                    // Despite its name, username holds the privilege text sent
                                    // below; it defaults to "User" and is replaced by sUserPriv1
                                    // when that is longer than one character.
                                    string username = "User";


                                    getdata((byte[])ds1.Tables[0].Rows[0]["user_data"], Device_List.SelectedValue.ToString(), mUserId);
                                    string userName = "";
                                    // Read after getdata has run, so password and card come from
                                    // the stored blob.
                                    password = Password.Text;
                                    cardNumber = CardNum.Text;

                                    if (sUserPriv1.Length > 1)
                                    {
                                        username = sUserPriv1;
                                    }

                                    #region User

                                    jsonRoot.Add("user_id", mUserId);

                                    #region RowCustom


                                    try
                                    {


                                        DataTable dt = SelectByUserId(Session["con"].ToString(), " Select empname,isnull(cardno1,'') as cardno1   from  mst_employee  where cast(cardno as int)=@user_id", mUserId);
                                        // The name defaults to the user id and is replaced by the
                                        // employee name on a match; a lookup error also falls back
                                        // to the id.
                                        userName = mUserId;
                                        if (dt.Rows.Count > 0)
                                        {
                                            userName = dt.Rows[0]["empname"].ToString();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        userName = mUserId.ToString();

                                    }
                                    #endregion RowCustom



                                    jsonRoot.Add("user_name", userName);
                                    jsonRoot.Add("user_privilege", username);

                                    if (FKWebTools.mPhoto.Length > 0)
                                    {
                                        jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                                    }
                                    #endregion User


                                    #region Fp
                                    try
                                    {
                                        for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                        {
                                            if (FKWebTools.mFinger[j].Length > 0)
                                            {
                                                JObject jsonFingerTemplate = new JObject();
                                                jsonFingerTemplate.Add("backup_number", j);
                                                jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                                fpArray.Add(jsonFingerTemplate);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    { }
                                    #endregion Fp


                                    #region Password
                                    if (password.Length > 0)
                                    {
                                        JObject jsonPasswordData = new JObject();
                                        jsonPasswordData.Add("backup_number", (int)FKWebTools.BACKUP_PSW);
                                        jsonPasswordData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                        fpArray.Add(jsonPasswordData);
                                    }
                                    #endregion Password


                                    #region Card
                                    if (cardNumber.Length > 0)
                                    {
                                        JObject jsonCardData = new JObject();
                                        jsonCardData.Add("backup_number", (int)FKWebTools.BACKUP_CARD);
                                        jsonCardData.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                        fpArray.Add(jsonCardData);
                                    }
                                    #endregion Card

                                    if (FKWebTools.mFace.Length > 0)
                                    {
                                        JObject jsonFaceTemplate = new JObject();
                                        jsonFaceTemplate.Add("backup_number", FKWebTools.BACKUP_FACE);
                                        jsonFaceTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                        fpArray.Add(jsonFaceTemplate);
                                    }


                                    jsonRoot.Add("enroll_data_array", fpArray);
                                    string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                                    byte[] abytData = new byte[0];
                                    byte[] bytBSComm1 = new byte[0];
                                    if (FKWebTools.mPhoto.Length > 0)
                                    {
                                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                                    }
                                    try
                                    {
                                        for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                        {
                                            if (FKWebTools.mFinger[j].Length > 0)
                                            {
                                                FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[j]);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    { }
                                    if (password.Length > 0)
                                    {
                                        byte[] passwordBytes = new byte[0];
                                        this.CreateBSCommBufferFromString(password, out passwordBytes);
                                        FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                                    }
                                    if (cardNumber.Length > 0)
                                    {
                                        byte[] cardNoBytes = new byte[0];
                                        this.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                                        FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                                    }
                                    if (FKWebTools.mFace.Length > 0)
                                    {
                                        FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFace);
                                    }

                                    this.CreateBSCommBufferFromString(sText, out bytBSComm1);
                                    FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);

                                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                                    if (msqlConn.State == ConnectionState.Open)
                                    {
                                        msqlConn.Close();
                                    }
                                    msqlConn.Open();

                                    // Clears the boxes after the payload is built so that the next
                                    // row does not inherit these values.
                                    Password.Text = "";
                                    CardNum.Text = "";
                                    UserName.Text = "";

                                    #region MultipleDevice Enroll
                                    foreach (ListItem li in lstBoxTest.Items)
                                    {
                                        if (li.Selected)
                                        {

                                            string constring = devicestatus(li.Value.ToString());
                                  // Queues the same payload to each selected device, using the
                                  // connection string returned by devicestatus for that device.
                                  mTransIdTxt.Text = FKWebTools.MakeCmd2024(constring, "SET_USER_INFO", li.Value.ToString(), bytBSComm1);
                                            System.Threading.Thread.Sleep(12000);
                                            Label16.Text ="User :"+ mUserId.ToString() +" Upload complete in Device: " + li.Value.ToString();
                                        }
                                    }
                                    #endregion MultipleDevice Enroll
                                    msqlConn.Close();

                                }




                            }
                        }
                    }
                    catch (Exception ins)
                    {
                        Response.Write(ins.ToString());
                    }


                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                    Response.Close();
                    return;

                }

            }

        }

        Label16.Text = "All upload upload complete";
    }
    protected void btnviewphoto_Click(object sender, EventArgs e)
    { }
    #region UserViewUp
    protected void btnref_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// For each checked row, decodes the stored blob with getdata into the shared form controls and
    /// buffers and builds a SET_USER_INFO payload. Each row overwrites the same controls, so the
    /// last checked row is what stays on screen.
    /// </summary>
    protected void btnshowfromDB_Click(object sender, EventArgs e)
    { foreach (GridViewRow row in Grid1.Rows)
        {
            if (((System.Web.UI.WebControls.CheckBox)row.FindControl("cbRows")).Checked)
            {
                try
                {
                    UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                { }
                byte[] abytPhoto = new byte[0];

                try
                {
                    try
                    {
                        SqlConnection por_decoder_db_conn1 = new SqlConnection(Session["con"].ToString());

                        por_decoder_db_conn1.Open();

                        int userid = Convert.ToInt32(Grid1.DataKeys[row.RowIndex].Value);

                        SqlDataAdapter sda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + userid + " ", por_decoder_db_conn1);
                        DataSet ds1 = new DataSet();
                        sda.Fill(ds1, "s");
                        por_decoder_db_conn1.Close();

                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                            {

                                Password.Text = "";
                                CardNum.Text = "";
                                UserName.Text = "";


                                // id is the identity key, so at most one row is returned and
                                // Rows[0] is that row.
                                string mUserId = ds1.Tables[0].Rows[0]["user_id"].ToString();

                                Session["operation"] = "2";
                                JObject jsonRoot = new JObject();
                                JArray fpArray = new JArray();
                                FKWebCmdTrans fkWebCmdTrans = new FKWebCmdTrans();
                                string password = "";
                                string cardNumber = "";
                                int bfileindx = 1;

                                getdata((byte[])ds1.Tables[0].Rows[0]["user_data"], Device_List.SelectedValue.ToString(), mUserId);


                                #region User
                                string username = "";

                                try
                                {
                                    DataTable dt1 = SelectByUserId(Session["con"].ToString(), " Select empname  from  mst_employee  where cast(cardno as int)=@user_id", mUserId);
                                    // The name defaults to the user id and is replaced by the
                                    // employee name on a match.
                                    username = mUserId;
                                    if (dt1.Rows.Count > 0)
                                    {
                                        username = dt1.Rows[0]["empname"].ToString();
                                    }
                                }
                                catch (Exception ex)
                                { }


                                string userPrivilege = "User";
                                jsonRoot.Add("user_id", mUserId);
                                jsonRoot.Add("user_name", username);
                                jsonRoot.Add("user_privilege", userPrivilege);

                                if (FKWebTools.mPhoto.Length > 0)
                                {
                                    jsonRoot.Add("user_photo", FKWebTools.GetBinIndexString(bfileindx++));
                                }


                                #endregion User


                                #region Fp
                                try
                                {
                                    for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                    {
                                        if (FKWebTools.mFinger[j].Length > 0)
                                        {
                                            JObject jsonFingerTemplate = new JObject();
                                            jsonFingerTemplate.Add("backup_number", j);
                                            jsonFingerTemplate.Add("enroll_data", FKWebTools.GetBinIndexString(bfileindx++));
                                            fpArray.Add(jsonFingerTemplate);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                { }
                                #endregion Fp


                                #region Password
                                if (password.Length > 0)
                                {
                                    JObject jsonPasswordData = new JObject();
                                    jsonPasswordData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                                    jsonPasswordData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                    fpArray.Add(jsonPasswordData);
                                }
                                #endregion Password


                                #region Card
                                if (cardNumber.Length > 0)
                                {
                                    JObject jsonCardData = new JObject();
                                    jsonCardData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                                    jsonCardData.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                    fpArray.Add(jsonCardData);
                                }
                                #endregion Card

                                if (FKWebTools.mFace.Length > 0)
                                {
                                    JObject jsonFaceTemplate = new JObject();
                                    jsonFaceTemplate.Add("backup_number", FKWebTools1.BACKUP_FACE);
                                    jsonFaceTemplate.Add("enroll_data", FKWebTools1.GetBinIndexString(bfileindx++));
                                    fpArray.Add(jsonFaceTemplate);
                                }


                                jsonRoot.Add("enroll_data_array", fpArray);
                                string sText = jsonRoot.ToString(Newtonsoft.Json.Formatting.None);
                                byte[] abytData = new byte[0];
                                byte[] bytBSComm1 = new byte[0];
                                if (FKWebTools.mPhoto.Length > 0)
                                {
                                    FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mPhoto);
                                }
                                try
                                {
                                    for (int j = 0; j <= FKWebTools.BACKUP_FP_9; j++)
                                    {
                                        if (FKWebTools.mFinger[j].Length > 0)
                                        {
                                            FKWebTools.AppendBinaryData(ref abytData, FKWebTools.mFinger[j]);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                { }
                                if (password.Length > 0)
                                {
                                    byte[] passwordBytes = new byte[0];
                                    this.CreateBSCommBufferFromString(password, out passwordBytes);
                                    FKWebTools.ConcateByteArray(ref abytData, passwordBytes);
                                }
                                if (cardNumber.Length > 0)
                                {
                                    byte[] cardNoBytes = new byte[0];
                                    this.CreateBSCommBufferFromString(cardNumber, out cardNoBytes);
                                    FKWebTools.ConcateByteArray(ref abytData, cardNoBytes);
                                }
                                if (FKWebTools.mFace.Length > 0)
                                {
                                    FKWebTools.AppendBinaryData(ref abytData, FKWebTools1.mFace);
                                }

                                this.CreateBSCommBufferFromString(sText, out bytBSComm1);
                                FKWebTools.ConcateByteArray(ref bytBSComm1, abytData);
                            }
                        }
                    }
                    catch (Exception ex)
                    { }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                    Response.Close();
                    return;

                }

            }
        }
    }

    #endregion UserViewUp
    #endregion Buttons Actions
  
}
