/*
 * Moves enrolled users between a SQL database and biometric devices from one web page. The first
 * load lists the devices of the session's branches, tags each Online or Offline from
 * tbl_fkdevice_status, and binds Grid1 to stored enroll buffers joined with employees. Upload
 * handlers decode a stored buffer with getdata, which fills shared FKWebTools arrays and form
 * boxes. They then rebuild a JSON header with numbered binary blocks for FKWebTools.MakeCmd or
 * MakeCmd2024. Downloads are asynchronous: Session["trans_id"] holds the command id and
 * Timer_Watch polls tbl_fkcmd_trans until RESULT. Static fields here and in FKWebTools are shared
 * by every request.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using FKWeb;
using System.Drawing;
using System.Collections.Generic;
using System.Configuration;
using static FKWeb.FKWebTools;
using Ionic.Zip;
using System.Threading;

public partial class S_Hardware : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one counter is shared by every user and request in the application domain. The
    /// handlers that start a device operation reset it to zero.
    /// </summary>
    public static int TimerCount = 0;
    public static int recordcount = 0;
    public static int deletedevice = 0;

    /// <summary>
    /// Static copy of the last transaction id issued by getuserid, getuseridByenrollnumbner or
    /// emptyUserListTable. Because it is static, whichever user sent a command last overwrites it.
    /// Session["trans_id"] keeps the per-user value, and that is the one Timer_Watch and
    /// DisplayUserInfo poll.
    /// </summary>
    public static string ptransactionid="0";
    /// <summary>
    /// Static privilege text set by getdata and getdataNew from the record decoded last. Upload
    /// handlers send it as user_privilege when it is longer than one character and fall back to
    /// "User" otherwise. A failed item lookup leaves the earlier value in place, and that value may
    /// come from another request.
    /// </summary>
    public static string sUserPriv1 = "";
    /// <summary>
    /// Stored in Session["operation"] by the enable, disable and name-upload handlers. It has the
    /// same value, 7, as SET_USER_NAME, so the stored number alone does not tell those operations
    /// apart.
    /// </summary>
    private const int SET_USER_PROFILE = 7;

     String msDbConn;
    /// <summary>
    /// A new page instance is created for every request, so this field starts null on each
    /// postback. Every handler that uses it first assigns a fresh SqlConnection and opens it
    /// itself.
    /// </summary>
    SqlConnection msqlConn;
    /// <summary>
    /// Operation codes written to Session["operation"]. Some handlers store the number and others
    /// its string form, so the session value may be an int or a string. Several codes share a
    /// value: GET_USER_LIST and GET_USER_ID_LIST are 0, ALL_DEL and SET_REMOTE_ENROLL are 4, and
    /// SET_USER_NAME and SET_USER_PROFILE are 7.
    /// </summary>
    private const int GET_USER_LIST = 0;
    private const int GET_USER_INFO = 1;
    private const int SET_USER_INFO = 2;
    private const int DEL_USER_INFO = 3;
    private const int ALL_DEL = 4;
    private const int ENABLE_USER  = 11;

    private const int SET_REMOTE_ENROLL = 4;
    private const int CMD_NONE = -1;
    private const int GET_USER_ID_LIST = 0;
    private const int GET_ALL_USER_INFO = 5;
    private const int SET_ALL_USER_INFO = 6;
    private const int SET_USER_NAME = 7;
    private const int SET_USER_PRIVILEGE = 8;
    private const int COPY_ALL_USER_INFO = 9;
    private const int INIT_DB = 10;
    /// <summary>
    /// Device id for the current request only. Btnadd_Click sets it from Session["dev_id"], and the
    /// door and remote-enroll handlers set it from Device_List. Several handlers declare a local
    /// variable with the same name, which hides this field inside them.
    /// </summary>
    private string mDevId;
 
    private string mUserId;
     private string mTransId;

    /// <summary>
    /// Does all of its setup only on the first request, not on postbacks. It checks the session,
    /// makes sure the enroll table and its Model column exist, fills both device lists with an
    /// Online or Offline suffix, and binds the grid to active employees.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Both static connection strings come from the SqlConnFkWeb entry. The shown queries
            // mostly use _WF_APPLICATION for the tbl_fkcmd and tbl_fkdevice tables and
            // Session["con"] for the employee and enroll tables.
            Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            Database._WF_APPLICATION1 = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
            try
            {
                // Only checks that Session["con"] exists. When it is missing, ToString throws and
                // the catch redirects to default.aspx. Response.Redirect with one argument ends
                // the response by throwing ThreadAbortException, so nothing below runs for that
                // request.
                string connstr = Session["con"].ToString().Trim();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");

            }
            WebSocketLoader.loaddevice();
            if (deletedevice==0)
            {
                deletedevice = 1;
            }
            
            // A Database.menutype of "H" gives the usermanger12 element the container-fluid class.
            // Any other value gives it the container class.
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
                // Creates the enroll table the first time it is needed. If the table already
                // exists, SQL Server raises an error that the empty catch discards, so this
                // statement acts as create-if-missing. Each row holds one user's raw
                // command-result bytes in user_data, keyed by device_id and user_id.
                Database.ExecuteText(Session["con"].ToString().Trim(), "CREATE TABLE [dbo].[tbl_realtime_enroll_data]" +
                    "([id][int] IDENTITY(1, 1) NOT NULL,[update_time][datetime] NOT NULL,  [device_id][nvarchar](24) NOT NULL," +
                    "[user_id][nvarchar](24) NOT NULL, [user_data][varbinary](max) NULL) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");
            }
            catch (Exception ex)
            {

            }
            try
            {
                // Adds the Model column the same way; the ALTER fails and is ignored once the
                // column exists. binddata filters on Model='M60', and InsertRealtimeEnrollData
                // always writes M60. A row whose Model is NULL is therefore never listed in the
                // grid.
                Database.ExecuteText(Session["con"].ToString().Trim(), " Alter table tbl_realtime_enroll_data Add  Model Nvarchar(50)");
            }
            catch (Exception ex)
            {

            }
            // The display text joins machine number, IP and the pwd column, for example "3-"
            // followed by the IP, " / " and the pwd value. The IP is the list value and serves as
            // the device id in every command. Session["Branch_per"] and
            // WebSocketLoader.M60devicelist are pasted into IN(...), so each must be a
            // comma-separated list SQL accepts. The ORDER BY casts MachineNo to int, so a
            // non-numeric machine number makes the query fail.
            DataTable devices = Database.ExecuteTextDataTable(Session["con"].ToString().Trim(), @"  Select  Machineno +'-'+ MachineIp  +' / '+ pwd  as  Machineno , MachineIp from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId   and b.BranchId in(" + Session["Branch_per"].ToString() + @")  and MachineType in (" + WebSocketLoader.M60devicelist + ") order by cast( MachineNo as int) ");

             if (devices.Rows.Count > 0)
            {
                for (int i = 0; i <= devices.Rows.Count - 1; i++)
                {
                    // One status lookup per device. A device with no tbl_fkdevice_status row falls
                    // to the else branch and is marked Offline.
                    DataTable deviceStatus = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "select  device_id,last_update_time  from  tbl_fkdevice_status where device_id='" + devices.Rows[i]["MachineIp"].ToString() + "'");
                    if (deviceStatus.Rows.Count > 0 && deviceStatus.Rows.Count > 0)
                    {
                        DateTime now = DateTime.Now;
                        DateTime lastUpdate = DateTime.Parse(deviceStatus.Rows[0]["last_update_time"].ToString());
                        // 1,800,000,000 ticks of 100 ns each make 180 seconds, so a device whose
                        // last_update_time is under three minutes old counts as Online. Several
                        // upload handlers later send only to list items whose text contains "-
                        // Online". Changing this suffix text would silently exclude every device
                        // from those handlers.
                        if (now.Ticks - lastUpdate.Ticks < 1800000000)
                        {
                            devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - " + "Online";
                        }
                        else
                        {
                            devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - Offline";
                        }

                    }
                    else
                    {
                        devices.Rows[i]["Machineno"] = devices.Rows[i]["Machineno"].ToString() + " - Offline";
                    }

                }

            }
            // Device_List is the single current device. lstBoxTest shows the same rows for
            // commands that go to several devices at once. Both lists use MachineIp as the value,
            // and the Online suffix on their text is computed only here.
            Device_List.DataSource = devices;
            Device_List.DataValueField = "MachineIp";
            Device_List.DataTextField = "Machineno";
            Device_List.DataBind();


            lstBoxTest.DataSource = devices;
            lstBoxTest.DataValueField = "MachineIp";
            lstBoxTest.DataTextField = "Machineno";
            lstBoxTest.DataBind();


            // The filter text must be one of the three strings binddata recognises; any other
            // string lists all employees.
            CboEmp_selection.Text = "Active Employee";
            binddata("Active Employee");

            try
            {
                // Database.tempconstr is written through the class name, so it holds the last
                // session connection string stored by any request.
                Database.tempconstr =Session["con"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }
        }
        
    }

    /// <summary>
    /// For each checked grid row, reads the stored user_id and builds
    /// {"user_id":…,"enable_flag":"ON"} or "OFF" from bFlag. It then sends ENABLE_USER to every
    /// device selected in lstBoxTest. A row whose id is no longer in the table throws at Rows[0]
    /// inside the try, and that row is skipped.
    /// </summary>
    protected void EnableUserFunc(bool bFlag)
    {
        Database.tempconstr = Session["con"].ToString();
        string selectedDevice = Device_List.SelectedValue.ToString();

        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                // The grid's data key is the tbl_realtime_enroll_data id, not the device user id.
                // The user id is read from the table row that the key selects.
                int enrollnumber = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id,user_data  from tbl_realtime_enroll_data where id=" + enrollnumber + "" + "");
                try
                {
                    Session["operation"] =  ENABLE_USER;
                    string userID = dt.Rows[0]["user_id"].ToString();

                    string bEnable = "OFF";
                    if (bFlag )
                    {
                        bEnable = "ON";
                    }
                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                    var jsonData = new JObject { { "user_id", userID }, { "enable_flag", bEnable } }.ToString(Formatting.None);
                 

                    byte[] aData = new byte[] { };
                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);
                    // A new connection to the command database is opened for each checked row and
                    // shared by the MakeCmd calls for all selected devices of that row.
                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == System.Data.ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();

                    foreach (ListItem item in lstBoxTest.Items)
                    {
                        if (item.Selected == true)
                        {
                            var device_id = item.Value.ToString(); ;
                            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "ENABLE_USER", device_id,aData);
                            Enables(false);
                            // Blocks the request thread for five seconds after each device. Two
                            // checked rows on three selected devices therefore wait 30 seconds,
                            // plus the final two-second pause.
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
        String doneScript = "<script> alert('Message: User Delete Successfully')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }

    public void devicestatus(string Devicesrno)
    {
        // Thin wrapper that calls WebSocketLoader.devicestatus for one device id and discards its
        // return value. Handlers that need the returned connection string call
        // WebSocketLoader.devicestatus directly.
        WebSocketLoader.devicestatus(Devicesrno);
    }

    private static DataTable QueryWithDeviceId(string connectionString, string sql, string deviceId)
    {
        DataTable dt = new DataTable();
        using (SqlConnection conn = new SqlConnection(connectionString))
        using (SqlDataAdapter da = new SqlDataAdapter(sql, conn))
        {
            da.SelectCommand.Parameters.AddWithValue("@device_id", deviceId);
            da.Fill(dt);
        }
        return dt;
    }

    /// <summary>
    /// Same parameter binding for statements that return no rows, such as the DELETEs in
    /// Button8_Click1. SqlCommand does not open its own connection, hence the explicit Open. Any
    /// SQL error propagates to the caller.
    /// </summary>
    private static void ExecuteWithDeviceId(string connectionString, string sql, string deviceId)
    {
        using (SqlConnection conn = new SqlConnection(connectionString))
        using (SqlCommand cmd = new SqlCommand(sql, conn))
        {
            cmd.Parameters.AddWithValue("@device_id", deviceId);
            conn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Loads each M60 enroll row whose user_id matches an employee CardNo, adds user_type and
    /// EnrollmentBackup columns filled from the decoded buffer, and binds Grid1. "Active Employee"
    /// adds active=1 to the filter and "Not Active Employee" adds active=0. "All Employee" or any
    /// other text adds no filter.
    /// </summary>
    void binddata(string type)
    {
        Label16.Text = "";
        string activeFilter = "";
        if (type == "Active Employee")
        {
            activeFilter = " and  active=1  ";
        }
        if (type == "All Employee")
        {
            activeFilter = " ";

        }
        if (type == "Not Active Employee")
        {
            activeFilter = " and  active=0  ";
        }
        DataTable enrollData = new DataTable();
        try
        {
            // The join compares both sides as bigint, so a user_id of "0042" matches CardNo 42.
            // The rows come back with the highest user id first. A non-numeric value in either
            // column can make the whole query fail; the outer catch then swallows the error and
            // the grid keeps its previous contents.
            enrollData = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select id,update_time,device_id,user_id,  '' as user_type, '' as  EnrollmentBackup ,user_data,EmpName ,Dept_Names,Desig_Names  from tbl_realtime_enroll_data D,Mst_Employee  where Model='M60'"+ " and  cast(user_id as Bigint )  =cast(CardNo as Bigint )" + activeFilter + @" 
                                                   order by      cast(user_id as Bigint )  desc ");
            // One try wraps the whole loop, so a buffer that fails to decode stops processing for
            // all later rows. The grid is still bound below, and those later rows keep empty type
            // and backup columns.
            try
                {
                    for (int x = 0; x <= enrollData.Rows.Count-1; x++)
                    {
                        // Each stored buffer is decoded twice, first for the privilege and then
                        // for the backup summary. getdataNew also overwrites shared state:
                        // FKWebTools.mFinger, mFace and mPhoto, sUserPriv1, the photo image and
                        // the Password and CardNum boxes. After the loop, all of these hold the
                        // last row's data.
                        string privilege = getdataforadmin((byte[])enrollData.Rows[x]["user_data"], Device_List.SelectedValue.ToString(),
                                  enrollData.Rows[x]["user_id"].ToString());
                        string backupTypes = getdataNew((byte[])enrollData.Rows[x]["user_data"], Device_List.SelectedValue.ToString(),
                                  enrollData.Rows[x]["user_id"].ToString());
                        enrollData.Rows[x]["user_type"] = privilege;
                        // Privileges are normalised for display. "USER" or "0" shows as User, and
                        // "1" or "MANAGER" shows as MANAGER, each with the backup list in
                        // brackets, such as "( Finger -Card - )". Any other value is shown as
                        // stored, with an empty backup column.
                        if (privilege == "USER" || privilege == "0")
                        {
                            enrollData.Rows[x]["user_type"] = "User";
                            enrollData.Rows[x]["EnrollmentBackup"] = "( " + backupTypes + " )"; ;
                        }
                        else if (privilege == "1" || privilege == "MANAGER")
                        {
                            enrollData.Rows[x]["user_type"] = "MANAGER";
                            enrollData.Rows[x]["EnrollmentBackup"] = " ( " + backupTypes + " )"; ;
                        }


                    }
                }
                catch (Exception ex)
                {
                     

                }
  

            Grid1.ShowHeader = true;
            Grid1.DataSource = enrollData;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.DataBind();
            StatusTxt.Text = "Total :" + enrollData.Rows.Count.ToString() + " Record Found ";
        }
        catch (Exception ex)
        {
            
        }
    }

    /// <summary>
    /// Builds a SET_USER_INFO command for one user, with a card block, and sends it to the device
    /// selected in Device_List. The redirect to welcome.aspx sits after the catch, so it runs
    /// whether or not the send succeeded.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {

        msqlConn = new SqlConnection(Database._WF_APPLICATION);
        if (msqlConn.State == System.Data.ConnectionState.Open)
        {
            msqlConn.Close();
        }
        msqlConn.Open();
        try
        {

            String mDevId = Device_List.SelectedValue.ToString();
            FKWebTools.mPhoto = null;
             Session["operation"] =  SET_USER_INFO;
            JObject json_UserInfo = new JObject();
            JArray json_EnrollDataArray = new JArray();
            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
            string Password = this.Password.Text;
             Password = "";
            string CardNum = this.CardNum.Text;
            CardNum = "4026219";
            // nDataIndex numbers the binary blocks that follow the JSON, starting at 1. Each JSON
            // field that points to a block takes the next number, so the blocks must be appended
            // to aData in exactly the order the numbers were handed out.
            int nDataIndex = 1;


            string userID= this.UserID.Text;
            userID = "4";
            string name = this.UserName.Text;
            string   UserPriv = this.UserPriv.SelectedItem.Text;
            this.UserPhoto.ImageUrl = ".\\photo\\" + this.mDevId + "_" + userID + ".jpg";
            json_UserInfo.Add("user_id", userID);
            json_UserInfo.Add("user_name", name);
            json_UserInfo.Add("user_privilege", UserPriv);

            if (FKWebTools.mPhoto != null)
            {

                if (FKWebTools.mPhoto.Length != 0)
                {
                    json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));

                }
            }
            // Only a non-empty card number adds an enroll_data_array entry with backup_number
            // BACKUP_CARD and the next block index.
            if (CardNum.Length > 0)
            {
                JObject json_MfData = new JObject();
                json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                json_EnrollDataArray.Add(json_MfData);
            }

            json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
            string jsonData = json_UserInfo.ToString(Formatting.None);
            byte[] aData = new byte[] { };
            byte[] aTemp = new byte[] { };

            // The card text gets its own buffer from CreateBSCommBufferFromString and is joined
            // onto aData. That buffer becomes the block the card entry above points to.
            if (CardNum.Length > 0)
            {
                byte[] bMfData = new byte[] { };
                wfFkCmd.CreateBSCommBufferFromString(CardNum, ref bMfData);
                FKWebTools.ConcateByteArray(ref aData, bMfData);
            }

            // Final layout: the JSON buffer first, with every block from aData appended after it
            // in index order.
            wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
            FKWebTools.ConcateByteArray(ref aTemp, aData);
            // MakeCmd returns the new transaction id, which is shown in mTransIdTxt. The device's
            // result is not awaited here.
            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, aTemp);
            Enables(false);
        }
        catch (Exception ex)
        {
            StatusTxt.Text = ex.ToString();
        }
         
        Response.Redirect("welcome.aspx");


    }

    /// <summary>
    /// Fetches the finished GET_USER_INFO result for Session["trans_id"] and stores it as the
    /// user's enroll row. It returns quietly when the session holds no transaction id or the
    /// transaction is not yet in status RESULT. constr is the connection for the tbl_fkcmd tables;
    /// the enroll row is written through Session["con"].
    /// </summary>
    private void DisplayUserInfo(string mDevId, string enroll1, string constr)
    {
        SqlConnection msqlConn;
        string transactionid;

        FKWebCmdTrans wfFkCmd;
        SqlDataReader reader;
        string bsCmdResult_defn = null;
        SqlParameter par;
        try
        {
            msqlConn = new SqlConnection(constr);
            if (msqlConn.State == System.Data.ConnectionState.Open)
            {
                msqlConn.Close();
            }
            msqlConn.Open();
            transactionid = Convert.ToString(Session["trans_id"]);
            wfFkCmd = new FKWebCmdTrans();
            // Convert.ToString turns a missing Session["trans_id"] into "", and an empty id
            // returns before any query runs.
            if (transactionid.Length == 0)
                return;
            // Only a transaction already in status RESULT continues. RUN, CANCELLED or an unknown
            // id leave transactionid empty, and the method returns at the next check.
            string cmdstatus = "select trans_id, cmd_code from tbl_fkcmd_trans where trans_id='" + transactionid + "' AND status='RESULT'";
            SqlCommand cmd = new SqlCommand(cmdstatus, msqlConn);
            reader = cmd.ExecuteReader();
            transactionid = "";
            if (reader.HasRows)
            {
                if (reader.Read())
                {

                    transactionid = reader.GetString(0);
                    reader.GetString(1);
                }
            }
            reader.Close();

            if (transactionid.Length == 0) return;
            // The result bytes come back through an output varbinary parameter. A Size of -1 means
            // varbinary(max), so results longer than 8000 bytes are not truncated. If no result
            // row exists, the parameter stays DBNull, the cast to byte[] throws, and control goes
            // to the catch.
            string query = "select @cmd_result=cmd_result from tbl_fkcmd_trans_cmd_result where trans_id='" + transactionid + "'";
            string display = "select cmd_result from tbl_fkcmd_trans_cmd_result where trans_id='" + transactionid + "'";
            SqlCommand getCmdResult = new SqlCommand(query, msqlConn);
            par = new SqlParameter("@cmd_result", SqlDbType.VarBinary);
            par.Direction = ParameterDirection.Output;
            par.Size = -1;
            getCmdResult.Parameters.Add(par);
            getCmdResult.ExecuteNonQuery();
            byte[] bytCmdResult = (byte[])par.Value;
            byte[] abyData = new byte[] { };
            // Splits the stored result into its JSON text and the trailing binary blocks. Only
            // user_id and user_name are read from the JSON. The full, undecoded buffer is what
            // gets saved, so getdata can decode photo, fingerprints and face from it later.
            wfFkCmd.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref bsCmdResult_defn, ref abyData);
             DataTable display13= Database.ExecuteTextDataTable(constr, display);
             
            JObject json_UserInfo = JObject.Parse(bsCmdResult_defn);
            string userid = json_UserInfo["user_id"].ToString();
            string username = json_UserInfo["user_name"].ToString();
            // Saves the whole buffer, JSON and blocks together, for the device named by mDevId, in
            // the database given by Session["con"].
            InsertRealtimeEnrollData(mDevId, userid, bytCmdResult, Session["con"].ToString(), username);
         

        }
        catch (Exception ex)
        {
            // On any failure the catch redefines usp_set_cmd_result. Per its text, the procedure
            // returns -1 for an empty device or transaction id and -2 unless exactly one matching
            // row is in status RUN. Otherwise it replaces the stored result, inserting only
            // non-empty bytes, marks the transaction RESULT with the return code, and returns 0,
            // or -3 on an error. The ALTER fails if the procedure does not exist, and that error
            // is ignored.
            try
            {
                Database.ExecuteText(constr, "alter PROCEDURE[dbo].[usp_set_cmd_result] @dev_id varchar(24),@trans_id varchar(16),@return_code varchar(128), @cmd_result_bin varbinary(max) AS BEGIN SET NOCOUNT ON;" + "   if @dev_id is null or len(@dev_id) = 0 return -1 " +
                    "   if @trans_id is null or len(@trans_id) = 0 return -1  begin transaction  BEGIN TRY " + "   select trans_id from tbl_fkcmd_trans where trans_id = @trans_id and status = 'RUN' if @@ROWCOUNT != 1 begin  return -2 end " + "   delete from tbl_fkcmd_trans_cmd_result where trans_id = @trans_id" + "   if len(@cmd_result_bin) > 0 begin insert into tbl_fkcmd_trans_cmd_result(trans_id, device_id, cmd_result) values(@trans_id, @dev_id, @cmd_result_bin) end " + "   update tbl_fkcmd_trans set status = 'RESULT', return_code = @return_code, update_time = GETDATE() where trans_id = @trans_id and device_id = @dev_id and status = 'RUN' END TRY BEGIN CATCH rollback transaction  return -3  END CATCH  if @@error <> 0" + "  begin rollback transaction  return -3 end commit transaction return 0 END");

            }
            catch (Exception alterEx)
            {

            }
        }
    }

    /// <summary>
    /// Left-pads sVal with zeros to maxlength characters; ("42", 6) gives "000042". The pad count
    /// uses the untrimmed length but the trimmed value is appended, so (" 42", 5) gives "0042". A
    /// value already at or over maxlength comes back trimmed and unpadded, and a null value throws.
    /// </summary>
    public static string sReplicate1(String sVal, int maxlength)
    {
        int Length, j;
        string padded = "";
        Length = maxlength - sVal.ToString().Length;
        for (j = 0; j < Length; j++)
        {
            padded = padded + "0";
        }
        padded = padded + sVal.ToString().Trim();
        return padded;
    }

    /// <summary>
    /// Keeps one enroll row per user. It passes id, name and device to Database.insert_employee and
    /// shows the returned text in Label9. It then deletes every row for that user id, on any device
    /// and any model, and inserts the new buffer with Model M60. Errors after the Label9 step are
    /// swallowed, so if the delete succeeds and the insert fails, the user has no enroll row.
    /// </summary>
    public void InsertRealtimeEnrollData(string asDevId, string asUserId, byte[] abytUserData, string constr, string user_name)
    {

        string employeementstatus=Database.insert_employee(asUserId, constr, user_name, asDevId);
        Label9.Text = employeementstatus;

        try
        {
            try
            {
                // The delete filters on user_id alone, so the most recent download of a user
                // replaces rows stored from other devices.
                Database.ExecuteText(constr, "delete from tbl_realtime_enroll_data where  user_id='" + asUserId + "'");
            }
            catch(Exception ex)
            {

            }
            SqlConnection objConn = new SqlConnection(constr);
            objConn.Open();

            // update_time is written as literal text from FKWebTools.TimeToString, so that text
            // must be a value SQL Server can convert to datetime. All other values are passed as
            // parameters.
            SqlCommand comm = new SqlCommand(
                "INSERT INTO tbl_realtime_enroll_data"
                + "(update_time, device_id, user_id, user_data,Model)"
                + "VALUES('"
                + FKWeb.FKWebTools.TimeToString(System.DateTime.Now) + "', "
                + "@dev_id, @user_id, @user_data,@Model)", objConn);

            comm.Parameters.Add("@dev_id", SqlDbType.VarChar).Value = asDevId;
            comm.Parameters.Add("@user_id", SqlDbType.VarChar).Value = asUserId;
            SqlParameter userdataparam = new SqlParameter("@user_data", SqlDbType.VarBinary);
            userdataparam.Direction = ParameterDirection.Input;
            // Size is set to the exact byte count. A null buffer throws here, the outer catch
            // swallows the error, and no row is inserted.
            userdataparam.Size = abytUserData.Length;
            userdataparam.Value = abytUserData;
            comm.Parameters.Add(userdataparam);
            comm.Parameters.Add("@Model", SqlDbType.VarChar).Value = "M60";
            comm.ExecuteNonQuery();
            objConn.Close();
            objConn.Dispose();
    }
    catch (Exception ex)
    {

    }
    }

    /// <summary>
    /// Sends GET_USER_INFO for one user id to the device selected in Device_List over a fresh
    /// command-database connection. The transaction id goes into mTransIdTxt, the static
    /// ptransactionid and Session["trans_id"], where Timer_Watch and DisplayUserInfo read it.
    /// Errors are swallowed, which leaves the previous transaction id in place.
    /// </summary>
    private void getuseridByenrollnumbner(int id)
    {

        try
        {
            byte[] bytFormContent = new byte[] { };
            JObject json_UserId = new JObject();
            string jsonData;
            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
            msqlConn = new SqlConnection(Database._WF_APPLICATION);
            if (msqlConn.State == System.Data.ConnectionState.Open)
            {
                msqlConn.Close();
            }
            msqlConn.Open();
            int enrollId = id;
            string userID = enrollId.ToString();
            json_UserId.Add("user_id", userID);
            jsonData = json_UserId.ToString(Formatting.None);
            this.UserPhoto.ImageUrl = null;
            wfFkCmd.CreateBSCommBufferFromString(jsonData, ref bytFormContent);
            
            // The payload is just {"user_id":"<id>"} turned into a buffer, with no binary blocks.
            string transId = FKWebTools.MakeCmd(msqlConn, "GET_USER_INFO",
                Device_List.SelectedValue.ToString(), bytFormContent);

            mTransIdTxt.Text = transId;

            ptransactionid = transId;
            // Session["operation"] is stored as the string "1", which matches GET_USER_INFO.
            Session["trans_id"] = ptransactionid;
            Session["operation"] = 1.ToString();
        }
        catch (Exception e)
        {

        }

    }

    /// <summary>
    /// Issues GET_USER_INFO for the DropDownList1 item at index Session["recordcount"]. Nothing is
    /// sent when the list is empty, and an index past the end throws inside the try and is
    /// swallowed. Timer_Watch calls this again after each completed user, which walks the list one
    /// user per finished command.
    /// </summary>
    private void getuserid(int id)
    {
        // The string WebSocketLoader.devicestatus returns for the selected device is the
        // connection string MakeCmd2024 receives below.
        string  fkConnstr = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        if (this.DropDownList1.Items.Count > 0)
        {
            try
            {
                byte[] bytFormContent = new byte[] { };
                JObject json_UserId = new JObject();
                string jsonData;
                FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                // Convert.ToInt32 turns a missing Session["recordcount"] into 0, so the first item
                // is used.
                int recordIndex = Convert.ToInt32(Session["recordcount"]);
                string userID = this.DropDownList1.Items[recordIndex].Value.ToString();
                json_UserId.Add("user_id", userID);
                jsonData = json_UserId.ToString(Formatting.None);
                // Label17 shows the request JSON, for example {"user_id":"15"}.
                Label17.Text = jsonData;
                this.UserPhoto.ImageUrl = null;
                wfFkCmd.CreateBSCommBufferFromString(jsonData, ref bytFormContent);

                string transId = FKWebTools.MakeCmd2024(fkConnstr, "GET_USER_INFO",
                    Device_List.SelectedValue.ToString(), bytFormContent);

                mTransIdTxt.Text = transId;

                ptransactionid = transId;
                Session["trans_id"] = ptransactionid;
                Session["operation"] =  GET_USER_INFO.ToString();
            }
            catch (Exception e)
            {

            }
        }
    }

    /// <summary>
    /// Starts the one-by-one user download. It resets the list position to 0, requests the first
    /// DropDownList1 user and enables Timer. Timer_Watch then waits for each result and requests
    /// the next user. DropDownList1 must already hold the device's user list, which Timer_Watch
    /// binds after Button8_Click1 fetches it.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        
        this.DropDownList1.SelectedIndex = 0;

        Session["recordcount"] = 0;
        // Session["dev_id"] is set by Button1_Click1 when the device reports connected. It is null
        // in a session where that check has not yet succeeded.
        this.mDevId = ((string)(this.Session["dev_id"]));

        getuserid(0);
        // Enabling the timer starts Timer_Watch polling for the transaction getuserid just stored.
        Timer.Enabled = true;
    }

     

    /// <summary>
    /// Rebuilds the grid from the database with the current employee filter and confirms with an
    /// alert. No device is contacted.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        binddata(CboEmp_selection.Text.Trim());
        String strScript = "<script> alert('Message: Load From Database Complete')</script>";
        Page.RegisterStartupScript("vv", strScript.ToString());
    }
    /// <summary>
    /// For each checked row, sends the stored user back to the device selected in Device_List with
    /// the privilege forced to "User". It rebuilds the full SET_USER_INFO buffer from the stored
    /// record. getdata fills the shared FKWebTools arrays first, and the builder reads them back.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        String mDevId = Device_List.SelectedValue.ToString();
        String deviceId = mDevId;
        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                { 
                    this.Password.Text = "";
                    this.CardNum.Text = "";
                    this.UserName.Text = "";

                    Session["operation"] = SET_USER_INFO;

                    JObject json_UserInfo = new JObject();
                    JArray json_EnrollDataArray = new JArray();
                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                    string Password = this.Password.Text;
                    string CardNum = this.CardNum.Text;
                    int nDataIndex = 1;

                    // The grid key is the enroll row id, which selects the stored buffer and its
                    // user_id.
                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                    SqlDataAdapter sqlda = new SqlDataAdapter("select user_Data,user_id    as enrollnumber   from  tbl_realtime_enroll_data  where id=" + i + " ", objConn);
                    
                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");
                    // getdata must run before the build. It resets and refills FKWebTools.mPhoto,
                    // mFinger and mFace for this user; without it the arrays would still hold the
                    // previous row's data.
                    getdata((byte[])ds.Tables["s"].Rows[0]["user_Data"], mDevId,
                         ds.Tables["s"].Rows[0]["enrollnumber"].ToString());

                    byte[] aFaceData = new byte[] { };
                    string bsCmdResult_defn = "";
                    // The same stored buffer is parsed again here to read user_id and user_name
                    // straight from its JSON.
                    wfFkCmd.GetStringAndBinaryFromBSCommBuffer((byte[])ds.Tables["s"].Rows[0]["user_Data"], ref bsCmdResult_defn, ref aFaceData);

                    JObject receivedUserInfo = JObject.Parse(bsCmdResult_defn);
                    this.UserID.Text = receivedUserInfo["user_id"].ToString();
                    this.UserName.Text = receivedUserInfo["user_name"].ToString();


                    string userID = this.UserID.Text;
                    string name = this.UserName.Text;
                    this.UserPriv.SelectedIndex = UserPriv.Items.IndexOf(this.UserPriv.Items.FindByText("User"));
                    string privilege = this.UserPriv.SelectedItem.Text;
                    // The privilege sent is the fixed text "User", whatever the stored record
                    // held.
                    privilege = "User";
                    json_UserInfo.Add("user_id", userID);
                    json_UserInfo.Add("user_name", name);
                    json_UserInfo.Add("user_privilege", privilege);

                    
                    // Blocks are numbered in a fixed order: photo, fingerprints 0 to BACKUP_FP_9,
                    // password, card, face. The append pass below follows the same order, so each
                    // index in the JSON points to the right block. A new block type has to be
                    // added at the same position in both passes.
                    if (FKWebTools.mPhoto.Length != 0)
                    {
                        json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                    }

                    // A fingerprint slot's loop index is also its backup_number. Empty slots are
                    // skipped and use up no block number. With a photo and only fingers 2 and 5
                    // present, the photo gets 1, finger 2 gets 2 and finger 5 gets 3.
                    for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length != 0)
                        {
                            JObject json_FpData = new JObject();
                            json_FpData.Add("backup_number", i);
                            json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_FpData);
                        }
                    }

                
                    if (Password.Length > 0)
                    {
                        JObject json_PwdData = new JObject();
                        json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                        json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_PwdData);
                    }

                    if (CardNum.Length > 0)
                    {
                        JObject json_MfData = new JObject();
                        json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                        json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_MfData);
                    }

                    if (FKWebTools.mFace.Length != 0)
                    {
                        JObject json_Face = new JObject();
                        json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                        json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_Face);
                    }

                    json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                    string jsonData = json_UserInfo.ToString(Formatting.None);
                    byte[] aData = new byte[] { };
                    byte[] aTemp = new byte[] { };

                    // Raw photo, fingerprint and face bytes go through
                    // FKWebTools.AppendBinaryData. Password and card text are first wrapped by
                    // CreateBSCommBufferFromString and then joined with ConcateByteArray.
                    if (FKWebTools.mPhoto.Length != 0)
                    {
                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                    }

                    for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[i]);
                        }
                    }

                    // A password block is added only for non-empty text, matching the JSON entry
                    // built above, so block numbers and blocks stay paired.
                    if (Password.Length > 0)
                    {
                        byte[] bPwdData = new byte[] { };
                        wfFkCmd.CreateBSCommBufferFromString(Password, ref bPwdData);
                        FKWebTools.ConcateByteArray(ref aData, bPwdData);
                    }

                    if (CardNum.Length > 0)
                    {
                        byte[] bMfData = new byte[] { };
                        wfFkCmd.CreateBSCommBufferFromString(CardNum, ref bMfData);
                        FKWebTools.ConcateByteArray(ref aData, bMfData);
                    }

                    if (FKWebTools.mFace.Length != 0)
                    {
                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                    }

                    // The JSON buffer comes first, followed by aData with every block in index
                    // order.
                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
                    FKWebTools.ConcateByteArray(ref aTemp, aData);
                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == System.Data.ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();
                    mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, aTemp);
                    // Five seconds per checked row, so ten checked rows hold the request for about
                    // 50 seconds.
                    System.Threading.Thread.Sleep(5000);
                    Enables(false);





                }
                catch (Exception ex)
                {
                    StatusTxt.Text = ex.ToString();
                }
            }
        }
        string doneScript = "<script> alert('Message: Admin Remove Successfully')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }
    /// <summary>
    /// Sends CLEAR_LOG_DATA with no payload to the device selected in Device_List.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
         
        try
        {
             
            string mDevId;
          
            mDevId = Device_List.SelectedValue.ToString();
            // The connection string MakeCmd2024 receives is whatever WebSocketLoader.devicestatus
            // returns for the same device.
            mTransIdTxt.Text = FKWebTools.MakeCmd2024(WebSocketLoader.devicestatus(
                Device_List.SelectedValue.ToString()), "CLEAR_LOG_DATA", mDevId, null);
            // The success text means only that MakeCmd2024 returned without throwing; the device's
            // own result is not checked.
            StatusTxt.Text = "Success : All of log data has been deleted!";
        }
        catch (Exception ex)
        {
            StatusTxt.Text = "Error: All of log data delete operation failed!";
        }
        // A fixed 1.2-second pause comes before the alert is registered.
        System.Threading.Thread.Sleep(1200);
        String doneScript = "<script> alert('Message: Log Clear Successfully')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }

    /// <summary>
    /// Decodes only the JSON part of a stored buffer and returns its user_privilege as text, such
    /// as "USER", "MANAGER" or "0". A buffer without that key throws a NullReferenceException to
    /// the caller.
    /// </summary>
    private string getdataforadmin(byte[] bytCmdResult, string mDevId, string mUserId)
    {
        string bsCmdResult_defn = null;
        byte[] abyData;
        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
        abyData = new byte[] { };

        wfFkCmd.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref bsCmdResult_defn, ref abyData);

        JObject json_UserInfo = JObject.Parse(bsCmdResult_defn);

            return json_UserInfo["user_privilege"].ToString();


         
    }
    /// <summary>
    /// Decodes a stored buffer the way getdata does, filling the shared FKWebTools arrays, the
    /// photo, the Password and CardNum boxes and sUserPriv1. It returns a summary of the enrolled
    /// backup types such as "Face -Finger -Pin -". binddata calls it once for every grid row.
    /// </summary>
    private string getdataNew(byte[] bytCmdResult, string mDevId, string mUserId)
    {
      string backupTypes = "";
        string r1 = "";
        string bsCmdResult_defn = null;
        byte[] abyData;
        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
        abyData = new byte[] { };

        wfFkCmd.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref bsCmdResult_defn, ref abyData);
        // Every literal null in the JSON text becomes a one-entry array with backup_number 30 and
        // enroll_data "BIN_2". An enroll_data_array stored as null therefore still parses as an
        // array. The replacement also applies to the same four letters anywhere else in the text,
        // including inside a name.
        bsCmdResult_defn = bsCmdResult_defn.Replace("null", "[{\"backup_number\":30,\"enroll_data\":\"BIN_2\"}]");
        JObject json_UserInfo = JObject.Parse(bsCmdResult_defn);
         
        string privilege = json_UserInfo["user_privilege"].ToString();
     

         
        
        // Selects the privilege in UserPriv by its text. If no item matches, IndexOf receives
        // null, returns -1, and the selection is cleared.
        UserPriv.SelectedIndex = UserPriv.Items.IndexOf(this.UserPriv.Items.FindByText(privilege));

        try
        {
            // A numeric "0" is mapped to "User" before sUserPriv1 is looked up. If the text still
            // matches no item, the NullReferenceException is swallowed and sUserPriv1 keeps the
            // value from an earlier call, possibly from another user.
            if (privilege == "0")
            {
                privilege = "User";
            }
            sUserPriv1 = this.UserPriv.Items.FindByText(privilege).Text;
        }
        catch (Exception ex)
        {

        }
        int fingerIndex = 0;
        // The map has BACKUP_MAX + 1 slots. A slot's position is a block number minus one, and its
        // value is the backup number stored in that block, or -1 when unused. The fingerprint,
        // face and photo arrays are reset first so nothing from the previous decode survives.
        int mngrBackupNumber = BACKUP_MAX + 1;
        int[] objIndexBackupNumberRelMap = new int[mngrBackupNumber];
        for (int i = 0; i < mngrBackupNumber; ++i)
        {
            objIndexBackupNumberRelMap[i] = -1;
            if (i <= BACKUP_FP_9)
            {
                FKWebTools.mFinger[i] = new byte[] { };
            }
        }

        FKWebTools.mFace = new byte[] { };
        FKWebTools.mPhoto = new byte[] { };
        try
        {
            string dataStrPhoto = json_UserInfo["user_photo"].ToString();
            if (dataStrPhoto.Length != 0)
            {
                // The photo's block number comes from user_photo, and GetBinIndex minus one gives
                // its map slot. A missing user_photo key throws inside this try, which simply
                // means the user has no photo.
                fingerIndex = FKWebTools.GetBinIndex(dataStrPhoto) - 1;
                objIndexBackupNumberRelMap[fingerIndex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception ex)
        {

        }
        string dStr = "";
        JArray json_EnrollDataArray = null;
        try
        {
            // If the enroll_data_array key is missing, this catch leaves json_EnrollDataArray null
            // and the foreach below throws to the caller.
            json_EnrollDataArray = JArray.Parse(json_UserInfo["enroll_data_array"].ToString());
        }
        catch (Exception ex)
        {

        }
        // Records each enrolled item's block slot. A block number beyond BACKUP_MAX + 1 throws
        // IndexOutOfRangeException out of the method. Two entries for the same block keep the
        // later backup number.
        foreach (JObject itemEnrollObj in json_EnrollDataArray.Children<JObject>())
        {
            int nBackupNum = System.Convert.ToInt32(itemEnrollObj["backup_number"].ToString());
            fingerIndex = FKWebTools.GetBinIndex(itemEnrollObj["enroll_data"].ToString()) - 1;
            objIndexBackupNumberRelMap[fingerIndex] = nBackupNum;
            dStr = (dStr + ":" + fingerIndex + "-" + nBackupNum);
        }
        // Walks the slots in ascending order and calls GetBinarySize and GetBinaryData once per
        // used slot, with abyData passed by ref. The binary blocks must therefore lie in the
        // buffer in block-number order.
        for (int i = 0; i < mngrBackupNumber; ++i)
        {

            if (objIndexBackupNumberRelMap[i] != -1)
            {
                if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_USER_PHOTO)
                {
                    byte[] bytTemp = new byte[] { };
                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTemp, ref abyData);
                    FKWebTools.mPhoto = new byte[nSize];
                    FKWebTools1.mPhoto = new byte[nSize];
                    System.Array.Copy(bytTemp, FKWebTools.mPhoto, nSize);
                    FKWebTools1.mPhoto = FKWebTools.mPhoto;

                    string imageBase64 = Convert.ToBase64String(FKWebTools1.mPhoto);
                    this.UserPhoto.ImageUrl = "data:image/jpg;base64," + imageBase64;


                    // A user photo also counts as "Face" in the summary. Contains keeps each label
                    // once, so a photo plus real face data still shows "Face -" a single time.
                    if (backupTypes.Contains("Face") == false)
                    {
                        backupTypes = backupTypes + "Face -";
                    }
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_PSW)
                {
                    if (backupTypes.Contains("Pin") == false)
                    {
                        backupTypes = backupTypes + "Pin -";
                    }

                    byte[] bytTempPWD = new byte[] { };
                    // The password text is read from the front of the remaining buffer before the
                    // size and data calls below consume that block.
                    Password.Text = wfFkCmd.GetStringFromBSCommBuffer(abyData);

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempPWD, ref abyData);
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_CARD)
                {


                    if (backupTypes.Contains("Card") == false)
                    {
                        backupTypes = backupTypes + "Card -";
                    }
                    byte[] bytTempMFCard = new byte[] { };
                    // The card number is read the same way as the password, then its block is
                    // consumed.
                    CardNum.Text = wfFkCmd.GetStringFromBSCommBuffer(abyData);

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempMFCard, ref abyData);
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_FACE)
                {
                    if (backupTypes.Contains("Face") == false)
                    {
                        backupTypes = backupTypes + "Face -";
                    }

                    byte[] bytTempFace = new byte[] { };

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);

                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempFace, ref abyData);
                    Face.Checked = true;
                    FKWebTools.mFace = new byte[nSize];
                    System.Array.Copy(bytTempFace, FKWebTools.mFace, nSize);
                }
                else if ((objIndexBackupNumberRelMap[i] >= FKWebTools.BACKUP_FP_0) && (objIndexBackupNumberRelMap[i] <= FKWebTools.BACKUP_FP_9))
                {
                    byte[] bytTempFpData = new byte[] { };

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempFpData, ref abyData);
                    Fp.Checked = true;
                    // The backup number itself is the index into FKWebTools.mFinger, and the bytes
                    // are copied into a new array of exactly nSize bytes.
                    FKWebTools.mFinger[objIndexBackupNumberRelMap[i]] = new byte[nSize];
                    System.Array.Copy(bytTempFpData, FKWebTools.mFinger[objIndexBackupNumberRelMap[i]], nSize);

                   
                    if (backupTypes.Contains("Finger") == false)
                    {
                        backupTypes = backupTypes + "Finger -";
                    }
                }
                backupTypes = backupTypes + r1;
            }
        }
        return backupTypes;
    }
    /// <summary>
    /// Decodes one stored user buffer into the form and shared state: UserID, UserName, UserPriv,
    /// sUserPriv1, Password, CardNum, the photo image, the Fp and Face check boxes, and
    /// FKWebTools.mPhoto, mFinger and mFace. Every handler that rebuilds a SET_USER_INFO buffer
    /// calls this first and then reads those values back.
    /// </summary>
    private void getdata(byte[] bytCmdResult, string mDevId, string mUserId)
    {
        string bsCmdResult_defn = null;
        byte[] abyData;
        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
        abyData = new byte[] { };

        wfFkCmd.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref bsCmdResult_defn, ref abyData);
        // Same null substitution as getdataNew, so a null enroll_data_array still parses as an
        // array.
        bsCmdResult_defn = bsCmdResult_defn.Replace("null", "[{\"backup_number\":30,\"enroll_data\":\"BIN_2\"}]");
       JObject json_UserInfo = JObject.Parse(bsCmdResult_defn);

        this.UserID.Text = json_UserInfo["user_id"].ToString();
        this.UserName.Text = json_UserInfo["user_name"].ToString();
        string privilege = json_UserInfo["user_privilege"].ToString();
     
        // Selection works as in getdataNew: an unknown privilege text clears UserPriv's selection.
        this.UserPriv.SelectedIndex = UserPriv.Items.IndexOf(this.UserPriv.Items.FindByText(privilege));

        try
        {
            if(privilege == "0")
            {
                privilege = "User";
            }
            sUserPriv1 = this.UserPriv.Items.FindByText(privilege).Text;
        }
        catch(Exception ex)
        {

        }

        int fingerIndex = 0;
        int mngrBackupNumber = BACKUP_MAX + 1;
        int[] objIndexBackupNumberRelMap = new int[mngrBackupNumber];
        for (int i = 0; i < mngrBackupNumber; ++i)
        {
            objIndexBackupNumberRelMap[i] = -1;
            if (i <= BACKUP_FP_9)
            {
                FKWebTools.mFinger[i] = new byte[] { };
            }
        }

        FKWebTools.mFace = new byte[] { };
        FKWebTools.mPhoto = new byte[] { };
        try
        {
            string dataStrPhoto = json_UserInfo["user_photo"].ToString();
            if (dataStrPhoto.Length != 0)
            {
                fingerIndex = FKWebTools.GetBinIndex(dataStrPhoto) - 1;
                objIndexBackupNumberRelMap[fingerIndex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception ex)
        {

        }
        string dStr = "";
        JArray json_EnrollDataArray = null;
        try
        {
            json_EnrollDataArray = JArray.Parse(json_UserInfo["enroll_data_array"].ToString());
        }
        catch (Exception ex)
        {

        }
        foreach (JObject itemEnrollObj in json_EnrollDataArray.Children<JObject>())
        {
            int nBackupNum = System.Convert.ToInt32(itemEnrollObj["backup_number"].ToString());
            fingerIndex = FKWebTools.GetBinIndex(itemEnrollObj["enroll_data"].ToString()) - 1;
            objIndexBackupNumberRelMap[fingerIndex] = nBackupNum;
            dStr = (dStr + ":" + fingerIndex + "-" + nBackupNum);
        }
        // The check boxes are cleared before the walk, so afterwards they reflect only this user's
        // fingerprints and face.
        Fp.Checked = false;
        Face.Checked = false;
        // StatusTxt shows the slot and backup-number pairs. Two fingerprints in slots 0 and 1 with
        // backup numbers 0 and 1 show ":0-0:1-1".
        StatusTxt.Text = dStr;

        for (int i = 0; i < mngrBackupNumber; ++i)
        {

            if (objIndexBackupNumberRelMap[i] != -1)
            {
                if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_USER_PHOTO)
                {
                    byte[] bytTemp = new byte[] { };
                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTemp, ref abyData);
                    // The photo is copied into FKWebTools.mPhoto, and FKWebTools1.mPhoto is then
                    // pointed at that same array. After this step both names refer to one byte
                    // array.
                    FKWebTools.mPhoto = new byte[nSize];
                    FKWebTools1.mPhoto = new byte[nSize];
                    System.Array.Copy(bytTemp, FKWebTools.mPhoto, nSize);
                    FKWebTools1.mPhoto = FKWebTools.mPhoto;
                         
                    string imageBase64 = Convert.ToBase64String(FKWebTools1.mPhoto);
                    // The image is shown inline as a base64 data URI with a jpg MIME type, so no
                    // file is written for it.
                    this.UserPhoto.ImageUrl = "data:image/jpg;base64," + imageBase64;
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_PSW)
                {
                    byte[] bytTempPWD = new byte[] { };
                    // Password text is taken before its block is consumed, as in getdataNew.
                    // Without a password block the box keeps its earlier text.
                    this.Password.Text = wfFkCmd.GetStringFromBSCommBuffer(abyData);

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempPWD, ref abyData);
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_CARD)
                {
                    byte[] bytTempMFCard = new byte[] { };
                    CardNum.Text = wfFkCmd.GetStringFromBSCommBuffer(abyData);

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempMFCard, ref abyData);
                }
                else if (objIndexBackupNumberRelMap[i] == FKWebTools.BACKUP_FACE)
                {
                    byte[] bytTempFace = new byte[] { };

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);

                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempFace, ref abyData);
                    this.Face.Checked = true;
                    FKWebTools.mFace = new byte[nSize];
                    System.Array.Copy(bytTempFace, FKWebTools.mFace, nSize);
                }
                else if ((objIndexBackupNumberRelMap[i] >= FKWebTools.BACKUP_FP_0) && (objIndexBackupNumberRelMap[i] <= FKWebTools.BACKUP_FP_9))
                {
                    byte[] bytTempFpData = new byte[] { };

                    int nSize = FKWebTools.GetBinarySize(abyData, ref abyData);
                    FKWebTools.GetBinaryData(abyData, nSize, ref bytTempFpData, ref abyData);
                    Fp.Checked = true;
                    FKWebTools.mFinger[objIndexBackupNumberRelMap[i]] = new byte[nSize];
                    System.Array.Copy(bytTempFpData, FKWebTools.mFinger[objIndexBackupNumberRelMap[i]], nSize);
                }
            }
        }


    }

    /// <summary>
    /// An empty override skips the base check that throws when a control renders outside a form
    /// with runat=server.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// Event validation is off for this page whatever the markup or configuration says. The getter
    /// always returns false and the setter discards the value.
    /// </summary>
    public override bool EnableEventValidation
    {
        get { return false; }
        set { }
    }

    /// <summary>
    /// Decodes a buffer while forcing its privilege words. Type 1 rewrites USER, OPERATOR and
    /// REGISTER to MANAGER, and any other type rewrites them to USER.
    /// </summary>
    private void getdata1(byte[] bytCmdResult, string mDevId, string mUserId,int type)
    {
        string bsCmdResult_defn = null;
        byte[] abyData;
        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
        abyData = new byte[] { };

        wfFkCmd.GetStringAndBinaryFromBSCommBuffer(bytCmdResult, ref bsCmdResult_defn, ref abyData);
        // Replace works on the whole JSON text and is case-sensitive. Lowercase keys such as
        // user_id are untouched, but the same uppercase words inside a name change too.
        if(type==1)
        {
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("USER", "MANAGER");
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("OPERATOR", "MANAGER");
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("REGISTER", "MANAGER");
        }
        else
        {
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("MANAGER", "USER");
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("OPERATOR", "USER");
            bsCmdResult_defn = bsCmdResult_defn.ToString().Replace("REGISTER", "USER");
        }
        JObject json_UserInfo = JObject.Parse(bsCmdResult_defn);

        this.UserID.Text = json_UserInfo["user_id"].ToString();
        this.UserName.Text = json_UserInfo["user_name"].ToString();


        // Type 1 selects UserPriv item 1, and any other type selects item 0.
        if(type==1)
        {
            this.UserPriv.SelectedIndex = 1;
        }
        else
        {
            this.UserPriv.SelectedIndex = 0;
        }

        int fingerIndex = 0;
        int mngrBackupNumber = BACKUP_MAX + 1;
        int[] objIndexBackupNumberRelMap = new int[mngrBackupNumber];
        for (int i = 0; i < mngrBackupNumber; ++i)
        {
            objIndexBackupNumberRelMap[i] = -1;
            if (i <= BACKUP_FP_9)
            {
                FKWebTools.mFinger[i] = new byte[] { };
            }
        }

        FKWebTools.mFace = new byte[] { };
        FKWebTools.mPhoto = new byte[] { };
        try
        {
            string dataStrPhoto = json_UserInfo["user_photo"].ToString();
            if (dataStrPhoto.Length != 0)
            {
                fingerIndex = FKWebTools.GetBinIndex(dataStrPhoto) - 1;
                objIndexBackupNumberRelMap[fingerIndex] = FKWebTools.BACKUP_USER_PHOTO;
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// This page's own buffer writer, with an out parameter. It writes a four-byte length, the
    /// UTF-8 text and a closing zero byte, where the length counts the text bytes plus that zero.
    /// Empty text gives four zero bytes and returns true.
    /// </summary>
    public bool CreateBSCommBufferFromString(string asCmdParamText, out byte[] abytBuffer)
    {
        abytBuffer = new byte[4];
        Array.Clear(abytBuffer, 0, 4);
        try
        {
            if (asCmdParamText.Length == 0)
                return true;
            byte[] aContent = System.Text.Encoding.UTF8.GetBytes(asCmdParamText);
            // Example: "12" gives UTF-8 bytes 31 32, a length of 3 and the seven-byte buffer 03 00
            // 00 00 31 32 00. BitConverter writes in the machine's byte order, which is
            // little-endian on x86 and x64.
            byte[] aLength = BitConverter.GetBytes(Convert.ToUInt32(aContent.Length + 1));
            abytBuffer = new byte[4 + aContent.Length + 1];
            aLength.CopyTo(abytBuffer, 0);
            aContent.CopyTo(abytBuffer, 4);
            abytBuffer[4 + aContent.Length] = 0;
            return true;
        }
        catch
        {
            // On failure, such as null text, the method returns false with four zero bytes, the
            // same buffer as for empty text.
            abytBuffer = new byte[4];
            Array.Clear(abytBuffer, 0, 4);
            return false;
        }
    }
     
    /// <summary>
    /// Re-sends stored users from tbl_realtime_enroll_data in the SqlConnFkWeb database to the
    /// device selected in Device_List. Each loop pass sends one SET_USER_INFO and then pauses four
    /// seconds. Name and card come from mst_employee when an employee with the matching card number
    /// exists; all other data comes from getdata.
    /// </summary>
    protected void Button5_Click(object sender, EventArgs e)
    {

        try
        {
            try
            {
                // The assignment inside the constructor call also resets the static
                // Database._WF_APPLICATION to the configured string.
                SqlConnection objConn = new SqlConnection(Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
                objConn.Open();
                SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data ", objConn);
                DataSet ds = new DataSet();
                sqlda.Fill(ds, "s");
                objConn.Close();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The loop runs once for each row read from the table.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                            Session["operation"] = SET_USER_INFO;
                            JObject json_UserInfo = new JObject();
                            JArray json_EnrollDataArray = new JArray();
                            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                            int nDataIndex = 1;
                            string userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                            this.Password.Text = "";
                            this.CardNum.Text = "";
                            this.UserName.Text = "";
                           
                            string password = this.Password.Text;
                            string cardNo = this.CardNum.Text;
                            UserPriv.SelectedIndex = 0;

                            Session["operation"] = SET_USER_INFO.ToString();
                      
                            // getdata refills the shared arrays and the Password and CardNum
                            // boxes, which are read just below.
                            getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(),userID);


                            string userName = "";

                            string privilege = "User";
                            password = Password.Text;
                            cardNo = CardNum.Text;
                            // sUserPriv1 from getdata is used only when longer than one character,
                            // so a one-character value such as "1" falls back to "User".
                            if (sUserPriv1.Length > 1)
                            {
                                privilege = sUserPriv1;
                            }

                            json_UserInfo.Add("user_id", userID);


                            try
                            {
                                // cardno is matched as int against the numeric user id. A
                                // non-numeric id makes int.Parse throw, and the catch then uses
                                // the id as the name.
                                DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname,isnull(cardno1,'') as cardno1   from  mst_employee  where cast(cardno as int)='" + int.Parse(userID) + "'");

                                userName = userID;
                                if (employee.Rows.Count > 0)
                                {
                                    userName = employee.Rows[0]["empname"].ToString();

                                    // A cardno1 longer than three characters replaces the card
                                    // taken from the stored record, both in the payload and in the
                                    // CardNum box.
                                    if (employee.Rows[0]["cardno1"].ToString().Length > 3)
                                    {
                                        cardNo = employee.Rows[0]["cardno1"].ToString();
                                        CardNum.Text = employee.Rows[0]["cardno1"].ToString();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                userName = userID.ToString();
                            }
                            json_UserInfo.Add("user_name", userName);
                            json_UserInfo.Add("user_privilege", privilege);




                            // Same block order as the other builders: photo, fingers, password,
                            // card, face.
                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                            }

                            for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                            {
                                try
                                {
                                    if (FKWebTools.mFinger[ii].Length != 0)
                                    {
                                        JObject json_FpData = new JObject();
                                        json_FpData.Add("backup_number", ii);
                                        json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                        json_EnrollDataArray.Add(json_FpData);
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                            if (password.Length > 0)
                            {
                                JObject json_PwdData = new JObject();
                                json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                                json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_PwdData);
                            }

                            if (cardNo.Length > 0)
                            {
                                JObject json_MfData = new JObject();
                                json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                                json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_MfData);
                            }

                            if (FKWebTools.mFace.Length != 0)
                            {
                                JObject json_Face = new JObject();
                                json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                                json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_Face);
                            }

                            json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                            string jsonData = json_UserInfo.ToString(Formatting.None);
                            byte[] aData = new byte[] { };
                            byte[] aTemp = new byte[] { };

                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                            }
                            try
                            {
                                for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                {
                                    if (FKWebTools.mFinger[ii].Length != 0)
                                    {
                                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            if (password.Length > 0)
                            {
                                byte[] bPwdData = new byte[] { };
                                // Uses this page's CreateBSCommBufferFromString, so the password
                                // block is the four-byte length, the UTF-8 text and a zero byte.
                                CreateBSCommBufferFromString(password, out bPwdData);
                                FKWebTools.ConcateByteArray(ref aData, bPwdData);
                            }

                            if (cardNo.Length > 0)
                            {
                                byte[] bMfData = new byte[] { };
                                CreateBSCommBufferFromString(cardNo, out bMfData);
                                FKWebTools.ConcateByteArray(ref aData, bMfData);
                            }

                            if (FKWebTools.mFace.Length != 0)
                            {
                                FKWebTools.AppendBinaryData(ref aData, FKWebTools1.mFace);
                            }

                            CreateBSCommBufferFromString(jsonData, out aTemp);
                            FKWebTools.ConcateByteArray(ref aTemp, aData);
                            msqlConn = new SqlConnection(Database._WF_APPLICATION);
                            if (msqlConn.State == System.Data.ConnectionState.Open)
                            {
                                msqlConn.Close();
                            }
                            msqlConn.Open();
                            string mDevId = Device_List.SelectedValue.ToString();
                            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, aTemp);
                            // Four seconds per user, so 25 stored users keep the request busy for
                            // over 100 seconds.
                            System.Threading.Thread.Sleep(4000);

                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        catch (Exception ex)
        {

        }



    }
    /// <summary>
    /// Reads the first string of a buffer made by CreateBSCommBufferFromString: a four-byte length,
    /// then that many bytes. For 03 00 00 00 31 32 00 it returns "12". A buffer under four bytes, a
    /// length larger than the bytes available, a zero length or a negative length all give "".
    /// Bytes after the string are ignored.
    /// </summary>
    public string GetStringFromBSCommBuffer(byte[] abytBSComm)
    {
        if (abytBSComm.Length < 4)
            return "";
        try
        {
            string asCmdParamText;
            int length = BitConverter.ToInt32(abytBSComm, 0);
            // The available byte count excludes the four length bytes, so a declared length of 3
            // needs a buffer of at least seven bytes.
            if (length > abytBSComm.Length - 4)
                return "";
            if (length == 0)
                return "";
            // A trailing zero inside the declared span is dropped. Without one, the full declared
            // length is decoded, so text written without a terminator also reads back intact.
            if (abytBSComm[4 + length - 1] == 0)
                asCmdParamText = System.Text.Encoding.UTF8.GetString(abytBSComm, 4, length - 1);
            else
                asCmdParamText = System.Text.Encoding.UTF8.GetString(abytBSComm, 4, length);
            return asCmdParamText;
        }
        catch
        {
            return "";
        }
    }
    
    void Enables(bool flag)
    {
         
    }
     
      /// <summary>
      /// Needs at least one device selected in lstBoxTest; otherwise it alerts and returns. For
      /// each checked grid row it then issues a CLEAR_ENROLL_DATA command with no payload, once per
      /// selected list item, with a one-second pause each time.
      /// </summary>
      protected void Button6_Click(object sender, EventArgs e)
    {
        int deviceSelected = 0;
        // This loop only records whether any device is selected. The next loop calls
        // WebSocketLoader.devicestatus for each selected device before any command is built.
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true)
                {
                    string fkConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                }

            }
        }



        // With no device selected, the alert is registered and the handler returns before any grid
        // row is read.
        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }

        devicestatus(Device_List.SelectedValue.ToString());
        
        TimerCount = 0;
        Database.tempconstr = Session["con"].ToString();
        string selectedDevice = Device_List.SelectedValue.ToString();

        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                // The grid key is the enroll row id, used to fetch the user id shown in Label16.
                int enrollnumber = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id,user_data  from tbl_realtime_enroll_data where id=" + enrollnumber + "" + "");
                try
                {
                    Session["operation"] =  ALL_DEL;
                    string userID = dt.Rows[0]["user_id"].ToString();

                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                    var jsonData = new JObject { { "user_id", userID } }.ToString(Formatting.None);
                    byte[] aData = new byte[] { };

                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);


                    foreach (ListItem item in lstBoxTest.Items)
                    {
                        if (item.Selected == true)
                        {
                            var device_id = item.Value.ToString(); ;
                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString()), "CLEAR_ENROLL_DATA", Device_List.SelectedValue.ToString(), null);
                            devicestatus(item.Value.ToString());
                            // One second per selected device and row. Label16 is overwritten each
                            // time, so it shows only the last pair.
                            System.Threading.Thread.Sleep(1000);
                            Label16.Text = "User :" + userID.ToString() + " Upload Delete from  Device: " + item.Value.ToString();
                        }

                    }
                }
                catch (Exception ex)
                {

                }
            }
        }
        string doneScript = "<script> alert('Message: All User Delete Successfully from Selected Device')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }
    /// <summary>
    /// Deletes the checked rows from tbl_realtime_enroll_data by id, in the database only; no
    /// device is contacted. After a five-second pause the grid is rebuilt with the current filter.
    /// </summary>
    protected void Button7_Click(object sender, EventArgs e)
    {
        Database.tempconstr = Session["con"].ToString();
        string selectedDevice = Device_List.SelectedValue.ToString();
        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                int enrollnumber = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                // The DELETE goes through the table-returning helper, which is called only for its
                // side effect here.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Delete from tbl_realtime_enroll_data where id=" + enrollnumber + "" + "");

            }
        }
        System.Threading.Thread.Sleep(5000);
        binddata(CboEmp_selection.Text.Trim());
        String doneScript = "<script> alert('Message: Delete from DataBase Complete')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }
    protected void btnsettime_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Deletes each checked user from every selected device by sending one DELETE_USER command
    /// carrying {"user_id":…} per row and device. The database rows stay; Button7_Click removes
    /// those.
    /// </summary>
    protected void BtnDeleteUser_Click(object sender, EventArgs e)
    {
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true)
                {
                    string fkConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                }
            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }
        devicestatus(Device_List.SelectedValue.ToString());
         
        TimerCount = 0;
        Database.tempconstr = Session["con"].ToString();
        string selectedDevice = Device_List.SelectedValue.ToString();

        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                int enrollnumber = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                // A row id that no longer exists throws at Rows[0] inside the try, and that row is
                // skipped.
                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id,user_data  from tbl_realtime_enroll_data where id=" + enrollnumber + "" + "");
                try
                {
                    Session["operation"] =  DEL_USER_INFO;
                    string userID = dt.Rows[0]["user_id"].ToString();

                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                    var jsonData = new JObject { { "user_id", userID } }.ToString(Formatting.None);
                    byte[] aData = new byte[] { };

                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);


                    foreach (ListItem item in lstBoxTest.Items)
                    {
                        if (item.Selected == true)
                        {
                            var device_id = item.Value.ToString(); ;
                            // Each device is reached through the connection string
                            // WebSocketLoader.devicestatus returns for that device, and the
                            // payload is the user-id buffer built above.
                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(WebSocketLoader.devicestatus(item.Value.ToString()), "DELETE_USER", item.Value.ToString(), aData);
                            devicestatus(item.Value.ToString());
                            // One second per row and device, so three users on two devices take
                            // six seconds plus the final two. Label16 ends up showing only the
                            // last pair.
                            System.Threading.Thread.Sleep(1000);
                            Label16.Text = "User :" + userID.ToString() + " Upload Delete from  Device: " + item.Value.ToString();
                        }

                    }



                }
                catch (Exception ex)
                {

                }
            }
        }
        System.Threading.Thread.Sleep(2000);
        String doneScript = "<script> alert('Message: User Delete Successfully from Selected Device')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }
    protected void btnsetuser_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Replaces the grid contents with employees whose Cardno1 is longer than four characters,
    /// shaped as card enrollment rows. EnrollNumber is cardno and fpData is Cardno1, while
    /// EMachineNumber, FingerNumber, Privilige and pwd are fixed literals.
    /// </summary>
    protected void Button8_Click(object sender, EventArgs e)
    {
        // Rows are ordered by EnrollNumber as the cardno column sorts in SQL Server.
        DataTable employees = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select empid as Id,'1' as EMachineNumber,cardno as EnrollNumber,'11' as FingerNumber,'0' as Privilige,'0' as pwd, Cardno1 as fpData  from Mst_employee where  len(Cardno1)>4 Order by EnrollNumber");
        Grid1.ShowHeaderWhenEmpty = true;
        Grid1.DataSource = employees;
        Grid1.DataBind();
        if (Session["language"] == "Chiness")
        {
            Grid1.EmptyDataText = " 无数据";
        }
        else
        {
            Grid1.EmptyDataText = "No Data Found";
        }
        String strScript = "<script> alert('Message: Load From Database Complete')</script>";
        Page.RegisterStartupScript("vv", strScript.ToString());
    }
    protected void Button9_Click(object sender, EventArgs e)
    {



    }
    /// <summary>
    /// Shows the selected machine's type in LDev_ID and its IP in LDev_Name. Button11_Click uses
    /// LDev_ID as its model check. An IP with no machine row leaves both labels unchanged.
    /// </summary>
    protected void Device_List_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            string selectedDevice = Device_List.SelectedValue.ToString();

            // The IP is passed as @device_id through QueryWithDeviceId against the session
            // database.
            DataTable machine = QueryWithDeviceId(Session["con"].ToString(), " select  MachineIP,MachineType,MachineNo  from dbo.mst_machineType1  where   MachineIP=@device_id", selectedDevice);
            if (machine.Rows.Count > 0)
            {
                LDev_ID.Text = machine.Rows[0]["MachineType"].ToString();
                LDev_Name.Text = machine.Rows[0]["MachineIP"].ToString();

            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Fills the device labels from tbl_fkdevice_status by column position: 1 is the name, 3 the
    /// last update and 5 device-info JSON. It then hands the open connection to
    /// FKWebTools.CheckDeviceLives. Without a status row, the labels fall back to the serial and
    /// the list's text. A NULL or non-JSON column 5 throws into the catch, which skips
    /// CheckDeviceLives.
    /// </summary>
    private void select_device(string deviceSerialNo)
    {
        // Resets the static _WF_APPLICATION to the configured string before opening the
        // connection.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection conn = new SqlConnection(Database._WF_APPLICATION);
        conn.Open();

        string deviceId = deviceSerialNo;
        LDev_Name.Text = Device_List.SelectedItem.Text + ":" + Device_List.SelectedItem.Value;
        int flag = 0;
        // `select *` makes the ordinal reads below depend on the table's column order.
        SqlCommand cmd = new SqlCommand("select * from tbl_fkdevice_status where device_id=@device_id", conn);
        cmd.Parameters.AddWithValue("@device_id", deviceId);
        SqlDataReader reader = cmd.ExecuteReader();
        DateTime now = DateTime.Now;
        try
        {
            if (reader.HasRows == true)
            {
                if (reader.Read() == true)
                {
                    flag = 1;
                    LDev_Name.Text = reader.GetString(1);

                    // The JSON is only parsed here, which makes malformed device info take the
                    // catch path.
                    JObject dev_infor = JObject.Parse(reader.GetString(5));

                    DateTime lastUpdate = reader.GetDateTime(3);
                    long interva = (now.Ticks - lastUpdate.Ticks);
                    UpdateTimeTxt.Text = Convert.ToString(lastUpdate);
                    // 2·60·60·1000·1000 ticks is 7,200,000,000 × 100 ns, or 720 seconds: twelve
                    // minutes. The stale path closes the reader and connection itself and returns.
                    // The normal path reaches the same CheckDeviceLives call further down.
                    if (interva > 2 * 60 * 60 * 1000 * (long)1000)
                    {
                        // The reader must be closed before the connection runs another command,
                        // because a SqlConnection without MARS allows only one open data reader.
                        reader.Close();
                        FKWebTools.CheckDeviceLives(conn, StatusImg, UpdateTimeTxt, deviceSerialNo);
                        conn.Close();
                        return;


                    }
                }
            }
            // No status row found, so the labels come from the serial and the list's own text.
            if (flag == 0)
            {
                LDev_ID.Text = deviceSerialNo;
                LDev_Name.Text = Device_List.SelectedItem.Text;
            }

            reader.Close();

            FKWebTools.CheckDeviceLives(conn, StatusImg, UpdateTimeTxt, deviceSerialNo);


        }
        catch (Exception ex)
        {
            reader.Close();

        }


        conn.Close();

    }

    /// <summary>
    /// Connect check for the device selected in Device_List. It reads connected, last_update_time
    /// and FK_URL from tbl_fkdevice_status. connected = 1 with an update in the last three minutes
    /// shows the green icon and Button3 and Button4. A stale update resets connected to 0 and shows
    /// red, as do connected ≠ 1 and a missing row.
    /// </summary>
    protected void Button1_Click1(object sender, EventArgs e)
    {
        string fkConnstr = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection conn = new SqlConnection(fkConnstr);
        conn.Open();
        try
        {
            // Adds FK_URL the first time; the ALTER fails and is ignored once the column exists.
            // The SELECT below needs the column to be present.
            DataTable dt12 = Database.ExecuteTextDataTable(fkConnstr, "ALter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(500)");

        }
        catch (Exception ex)
        {

        }


        // The device id is bound as a parameter. The query runs on the connection built from the
        // string WebSocketLoader.devicestatus returned.
        SqlCommand cmd = new SqlCommand("select connected,last_update_time,FK_URL from tbl_fkdevice_status where device_id=@device_id", conn);
        cmd.Parameters.AddWithValue("@device_id", Device_List.SelectedValue.ToString());
        SqlDataReader reader = cmd.ExecuteReader();
        try
        {
            if (reader.HasRows == true)
            {
                if (reader.Read() == true)
                {
                    // GetInt32 needs an int column. Any other type throws into the catch below,
                    // which only closes the reader.
                    if (reader.GetInt32(0) == 1)
                    {

                        // Session["dev_id"] is stored as soon as connected is 1, before the age
                        // check, so a stale device is stored too. Btnadd_Click reads it later.
                        Session["dev_id"] = Device_List.SelectedValue.ToString();

                        DateTime lastUpdate, now = DateTime.Now;
                        lastUpdate = reader.GetDateTime(1);
                        // 30·60·1000·1000 ticks is 1,800,000,000 × 100 ns, or 180 seconds: the
                        // same three-minute limit Page_Load uses for Online.
                        if (now.Ticks - lastUpdate.Ticks > 30 * 60 * 1000 * (long)1000)
                        {
                            // The reader is closed first so the UPDATE can run on the same
                            // connection.
                            reader.Close();

                            try
                            {
                                // Marks the device disconnected in the status table. A failing
                                // UPDATE is ignored, and the red state is shown either way.
                                SqlCommand updCmd = new SqlCommand("UPDATE tbl_fkdevice_status SET connected='0' where device_id=@device_id", conn);
                                updCmd.Parameters.AddWithValue("@device_id", Device_List.SelectedValue.ToString());
                                updCmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
    
                            this.Panel2.Visible = false;
                            this.Button3.Visible = false;
                            this.Button4.Visible = false;
                            Btnadd.Visible = true;
                            StatusImg.ImageUrl = "~/images/redon.png";
                            String strScript = "<script> alert('Message:  Device not Connected')</script>";
                            Page.RegisterStartupScript("vv", strScript.ToString());


                            return;
                        }
                        {

                            
                            // This plain braces block, not an else, runs when the update is
                            // recent; it is reached only because the stale branch returned.
                            StatusImg.ImageUrl = "~/images/greenon.png";
                            var db = new SqlConnectionStringBuilder(Session["con"].ToString());
                            string dbName = db.InitialCatalog;

                            Button3.Visible = true;
                            Button4.Visible = true;

                            this.Panel2.Visible = false;
                            String strScript = "<script> alert('Message:  Device Connected Successfully')</script>";
                            Page.RegisterStartupScript("vv", strScript.ToString());

                            Btnadd.Visible = true;
                            return;

                        }
                    }
                    else
                    {
                        this.Panel2.Visible = false;
                        this.Button3.Visible = false;
                        this.Button4.Visible = false;
                        Btnadd.Visible = true;
                        StatusImg.ImageUrl = "~/images/redon.png";
                        String strScript = "<script> alert('Message:  Device No')</script>";
                        Page.RegisterStartupScript("vv", strScript.ToString());
                        return;


                    }
                }

            }
            else
            {
                // No status row for the device: same red state and hidden buttons as a
                // disconnected device.
                this.Panel2.Visible = false;
                this.Button3.Visible = false;
                this.Button4.Visible = false;
                Btnadd.Visible = true;
                StatusImg.ImageUrl = "~/images/redon.png";
                String strScript = "<script> alert('Message:  Device Not  Connected')</script>";
                Page.RegisterStartupScript("vv", strScript.ToString());


            }
            reader.Close();
        }
        catch
        {
            reader.Close();
        }
        finally
        {
            // The finally closes the connection on every path, including the early returns above.
            conn.Close();
        }
    }

    /// <summary>
    /// Asks the device for its user id list. It sends GET_USER_ID_LIST with no payload over the
    /// connection WebSocketLoader.devicestatus returns and stores the transaction id for
    /// Timer_Watch to follow. If the connection cannot open, it returns without sending anything or
    /// telling the user.
    /// </summary>
    public void emptyUserListTable(string deviceid)
    {
        msqlConn = new SqlConnection(WebSocketLoader.devicestatus(deviceid));
        if (msqlConn.State == System.Data.ConnectionState.Open)
        {
            msqlConn.Close();
        }
        try
        {
            // An open failure is swallowed and the method returns. Session["trans_id"] keeps its
            // old value, so the timer keeps watching the previous transaction.
            msqlConn.Open();
        }
        catch (Exception ex)
        {
            return;
        }
        Session["operation"] = 0.ToString();
        // Chained assignment: the transaction id goes into mTransIdTxt.Text, and the same string
        // goes into Session["trans_id"].
        Session["trans_id"] =  mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "GET_USER_ID_LIST", deviceid, null);
        ptransactionid = mTransIdTxt.Text;
    }

    /// <summary>
    /// Builds, but does not add, a two-column row. Callers must pass a table whose first column
    /// holds the text and second the value, then add the row themselves, as GetUserList does.
    /// </summary>
    private DataRow CreateRow(String Text, String Value, DataTable dt)
    {
        DataRow row = dt.NewRow();
        row[0] = Text;
        row[1] = Value;
        return row;
    }

    /// <summary>
    /// Binds UserList and DropDownList1 to the device's user ids. GetUserList runs once per
    /// control, so its queries run twice. DropDownList1 is the list that the download chain and the
    /// CSV export walk through.
    /// </summary>
    public void refresh_page(string deviceid)
    {
        UserList.DataSource = GetUserList(deviceid, checkbox.Checked);
        UserList.DataTextField = "UserName";
        UserList.DataValueField = "UserID";
        UserList.DataBind();

        DropDownList1.DataSource = GetUserList(deviceid, checkbox.Checked);
        DropDownList1.DataTextField = "UserName";
        DropDownList1.DataValueField = "UserID";
        DropDownList1.DataBind();
    }

    /// <summary>
    /// Returns the device's user ids as a DataView, with UserName and UserID both set to the id.
    /// With uniquerecord true, ids that already have a row in tbl_realtime_enroll_data are left
    /// out: device ids 3, 7 and 12 with 7 already stored give 3 and 12.
    /// </summary>
    public System.Collections.ICollection GetUserList(string Deviceid,bool uniquerecord)
    {
         
            msqlConn = new SqlConnection(WebSocketLoader.devicestatus(Deviceid));
            if (msqlConn.State == System.Data.ConnectionState.Open)
            {
                msqlConn.Close();
            }
            // Ids from tbl_user and from the GET_USER_ID_LIST result table are cast to numeric, so
            // "0007" and "7" collapse into 7. The outer DISTINCT removes duplicates across the two
            // tables. There is no ORDER BY, so the order is whatever SQL Server returns. A
            // non-numeric user_id makes the cast fail, and the exception propagates to the caller.
            string query = " SELECT DISTINCT * FROM(" + @" select DISTINCT cast( user_id as numeric) as user_id from tbl_user where  dev_id=@device_id Union all " + 
                " select DISTINCT cast( user_id as numeric)  as  user_id from tbl_fkcmd_trans_cmd_result_user_id_list where  device_id=@device_id ) a" ;
            DataTable deviceUsers=QueryWithDeviceId(WebSocketLoader.devicestatus(Deviceid), query, Deviceid);
            DataTable dt = new DataTable();
            int rec = 0;
            dt.Columns.Add(new DataColumn("UserName", typeof(string)));
            dt.Columns.Add(new DataColumn("UserID", typeof(string)));
           if (deviceUsers.Rows.Count > 0)
            {
                for (int i = 0; i <= deviceUsers.Rows.Count - 1; i++)
                {
                    rec = rec + 1;

                    // uniquerecord comes from the checkbox control via refresh_page.
                    if (uniquerecord == true)
                    {
                        // One query per id against the enroll table in the session database. The
                        // id is inserted as a bare number, which works because it came from the
                        // numeric cast above.
                        if (Database.ExecuteTextDataTable(Session["con"].ToString(), " select Distinct  user_id from  tbl_realtime_enroll_data where user_id=" + deviceUsers.Rows[i]["user_id"].ToString() + " ").Rows.Count <= 0)
                        {
                            dt.Rows.Add(CreateRow( deviceUsers.Rows[i]["user_id"].ToString(), deviceUsers.Rows[i]["user_id"].ToString(), dt));

                        }

                    }
                    else
                    {
                        dt.Rows.Add(CreateRow( deviceUsers.Rows[i]["user_id"].ToString(), deviceUsers.Rows[i]["user_id"].ToString(), dt));
                    }

                }
            }

            // The DataView wraps the new table, which has one row per kept id.
            return new DataView(dt);
        
        
    }

    /// <summary>
    /// Card-data upload that runs only for the five model names listed; any other LDev_ID does
    /// nothing and shows nothing. For each checked row it reads TblEnroll for that id with Model
    /// M60 and decodes it with getdata. It takes name and card from mst_employee when the card
    /// number matches and sends SET_USER_INFO to the device selected in Device_List.
    /// </summary>
    protected void Button11_Click(object sender, EventArgs e)
    {
        // LDev_ID is set by Device_List_SelectedIndexChanged from the machine's MachineType, and
        // the comparison is exact after trimming.
        if (LDev_ID.Text.Trim() == "New FaceId 401" || LDev_ID.Text.Trim() == "RS-9" ||
            LDev_ID.Text.Trim() == "Pro-1400" || LDev_ID.Text.Trim() == "Pro-1400T" || LDev_ID.Text.Trim() == "Pro-1100")
        {
            String mDevId = Device_List.SelectedValue.ToString();
            String deviceId = mDevId;
            foreach (GridViewRow s in Grid1.Rows)
            {
                CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
                if (checkBox.Checked)
                {
                    try
                    {
                        Session["operation"] =  SET_USER_INFO;

                        JObject json_UserInfo = new JObject();
                        JArray json_EnrollDataArray = new JArray();
                        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                        string Password = this.Password.Text;
                        string CardNum = this.CardNum.Text;
                        int nDataIndex = 1;

                        int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                        SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                        // This handler reads TblEnroll, not tbl_realtime_enroll_data, and expects
                        // enrollnumber and user_Data columns in it.
                        SqlDataAdapter sqlda = new SqlDataAdapter("select * from TblEnroll  where id=" + i + @" 
                                                    and   Model='M60'", objConn);
                        DataSet ds = new DataSet();
                        sqlda.Fill(ds, "s");
                        // getdata fills UserName and the UserPriv selection, which are read just
                        // below as the name fallback and the privilege.
                        getdata((byte[])ds.Tables["s"].Rows[0]["user_Data"], mDevId,
                             ds.Tables["s"].Rows[0]["enrollnumber"].ToString());



                        string userID = ds.Tables["s"].Rows[0]["enrollnumber"].ToString();
                        string name = this.UserName.Text;
                        string privilege = this.UserPriv.SelectedItem.Text;
                        this.UserPhoto.ImageUrl = ".\\photo\\" + deviceId + "_" + userID + ".jpg";

                        // The employee lookup matches cardno against the enroll number as written
                        // in the SQL text.
                        DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), "select  empname,cardno1    from  mst_employee  where cardno=" + userID + "");
                        json_UserInfo.Add("user_id", userID);
                        if (employee.Rows.Count > 0)
                        {
                            json_UserInfo.Add("user_name", employee.Rows[0]["empname"].ToString());
                            // The employee's cardno1 replaces the card for this send, even when it
                            // is empty. An empty value then adds no card block.
                            CardNum = employee.Rows[0]["cardno1"].ToString();
                        }
                        else
                        {
                            json_UserInfo.Add("user_name", userID);
                        }
                        json_UserInfo.Add("user_privilege", privilege);

                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                        }

                        for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                        {

                            if (FKWebTools.mFinger[i].Length != 0)
                            {
                                JObject json_FpData = new JObject();
                                json_FpData.Add("backup_number", i);
                                json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_FpData);
                            }
                        }

                        if (Password.Length > 0)
                        {
                            JObject json_PwdData = new JObject();
                            json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                            json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_PwdData);
                        }

                        if (CardNum.Length > 0)
                        {
                            JObject json_MfData = new JObject();
                            json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                            json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_MfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            JObject json_Face = new JObject();
                            json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                            json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_Face);
                        }

                        json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                        string jsonData = json_UserInfo.ToString(Formatting.None);
                        byte[] aData = new byte[] { };
                        byte[] aTemp = new byte[] { };

                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                        }

                        for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                        {
                            if (FKWebTools.mFinger[i].Length != 0)
                            {
                                FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[i]);
                            }
                        }

                        if (Password.Length > 0)
                        {
                            byte[] bPwdData = new byte[] { };
                            wfFkCmd.CreateBSCommBufferFromString(Password, ref bPwdData);
                            FKWebTools.ConcateByteArray(ref aData, bPwdData);
                        }

                        if (CardNum.Length > 0)
                        {
                            byte[] bMfData = new byte[] { };
                            wfFkCmd.CreateBSCommBufferFromString(CardNum, ref bMfData);
                            FKWebTools.ConcateByteArray(ref aData, bMfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                        }

                        wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
                        FKWebTools.ConcateByteArray(ref aTemp, aData);
                        msqlConn = new SqlConnection(Database._WF_APPLICATION);
                        if (msqlConn.State == System.Data.ConnectionState.Open)
                        {
                            msqlConn.Close();
                        }
                        msqlConn.Open();
                        mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", mDevId, aTemp);
                        Enables(false);

                    }
                    catch (Exception 
                        ex)
                    {
                        StatusTxt.Text = ex.ToString();
                    }
                }
            }
            String doneScript = "<script> alert('Message: Card  Data upload')</script>";
            Page.RegisterStartupScript("vv", doneScript.ToString());
            return;
        }
    }
    /// <summary>
    /// Re-sends each checked user with a rewritten privilege to every selected device whose list
    /// text contains "- Online". All sends share one command-database connection, with a
    /// five-second wait after each. Offline or unselected devices are skipped without a message.
    /// </summary>
    protected void Button12_Click(object sender, EventArgs e)
    {
        string fkConnstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


        int deviceSelected = 0;
        string deviceId = Device_List.SelectedValue.ToString();
        string mDevId = deviceId;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                // Only selected Online devices get devicestatus called here. An all-Offline
                // selection still passes the check below and then sends nothing.
                if (item.Selected == true && item.Text.Contains("- Online"))
                {
                    string deviceConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }


        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                {
                    Session["operation"] =  SET_USER_INFO;

                    JObject json_UserInfo = new JObject();
                    JArray json_EnrollDataArray = new JArray();
                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                    string passWord = this.Password.Text;
                    string cardNum = this.CardNum.Text;
                    int nDataIndex = 1;

                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                    SqlDataAdapter sqlda = new SqlDataAdapter(" select user_Data,user_id as enrollnumber   from  tbl_realtime_enroll_data  where id=" + i + @" 
                                                    and   Model='M60'", objConn);

                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");

                    // getdata fills the shared arrays and the form for this user before the JSON
                    // is rebuilt.
                    getdata((byte[])ds.Tables["s"].Rows[0]["user_Data"], mDevId,
                       ds.Tables["s"].Rows[0]["enrollnumber"].ToString());

                    byte[] aFaceData = new byte[] { };
                    byte[] aTemp = new byte[] { };

                    string bsCmdResult_defn = "";
                    wfFkCmd.GetStringAndBinaryFromBSCommBuffer((byte[])ds.Tables["s"].Rows[0]["user_Data"], ref bsCmdResult_defn, ref aFaceData);

                    JObject receivedUserInfo = JObject.Parse(bsCmdResult_defn);
                    this.UserID.Text = receivedUserInfo["user_id"].ToString();
                    this.UserName.Text = receivedUserInfo["user_name"].ToString();


                    string userID = this.UserID.Text;
                    string name = this.UserName.Text;
                    string privilege = receivedUserInfo["user_privilege"].ToString();
                    // Privilege rewrite: a stored "0" or "1" becomes "0", and a stored "Manager"
                    // or "User" becomes "Manager". The comparisons are case-sensitive, so values
                    // such as "USER" or "MANAGER" pass through unchanged.
                    if (privilege == "0" || privilege == "1" )
                    {
                        privilege = "0";
                    }
                    if (privilege == "Manager" || privilege == "User")
                    {
                        privilege = "Manager";
                    }
                    json_UserInfo.Add("user_id", userID);
                    json_UserInfo.Add("user_name", name);
                    json_UserInfo.Add("user_privilege", privilege);

                    if (FKWebTools.mPhoto.Length != 0)
                    {
                        json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                    }

                    for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length != 0)
                        {
                            JObject json_FpData = new JObject();
                            json_FpData.Add("backup_number", i);
                            json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_FpData);
                        }
                    }

                 

                    if (passWord.Length > 0)
                    {
                        JObject json_PwdData = new JObject();
                        json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                        json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_PwdData);
                    }

                    if (cardNum.Length > 0)
                    {
                        JObject json_MfData = new JObject();
                        json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                        json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_MfData);
                    }

                    if (FKWebTools.mFace.Length != 0)
                    {
                        JObject json_Face = new JObject();
                        json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                        json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                        json_EnrollDataArray.Add(json_Face);
                    }

                    json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                    string jsonData = json_UserInfo.ToString(Formatting.None);
                    byte[] aData = new byte[] { };
                    

                    if (FKWebTools.mPhoto.Length != 0)
                    {
                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                    }

                    for (i = 0; i <= FKWebTools.BACKUP_FP_9; i++)
                    {
                        if (FKWebTools.mFinger[i].Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[i]);
                        }
                    }

                    if (passWord.Length > 0)
                    {
                        byte[] bPwdData = new byte[] { };
                        wfFkCmd.CreateBSCommBufferFromString(passWord, ref bPwdData);
                        FKWebTools.ConcateByteArray(ref aData, bPwdData);
                    }

                    if (cardNum.Length > 0)
                    {
                        byte[] bMfData = new byte[] { };
                        wfFkCmd.CreateBSCommBufferFromString(cardNum, ref bMfData);
                        FKWebTools.ConcateByteArray(ref aData, bMfData);
                    }

                    if (FKWebTools.mFace.Length != 0)
                    {
                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                    }

                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
                    FKWebTools.ConcateByteArray(ref aTemp, aData);
                    msqlConn = new SqlConnection(Database._WF_APPLICATION);
                    if (msqlConn.State == System.Data.ConnectionState.Open)
                    {
                        msqlConn.Close();
                    }
                    msqlConn.Open();


                    // The same buffer goes to every selected Online device. The device id is the
                    // list value, and msqlConn is the connection opened once above.
                    foreach (ListItem item in lstBoxTest.Items)
                    {
                        if (item.Selected == true && item.Text.Contains("- Online"))
                        {
                            var device_id = item.Value.ToString(); ;
                            WebSocketLoader.devicestatus(item.Value.ToString());

                             
                            // Label16 is overwritten after each device, so it ends on the last
                            // one.
                            mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", item.Value, aTemp);
                            System.Threading.Thread.Sleep(5000);
                            Enables(false);

                            Label16.Text = "User :" + userID.ToString() + " Upload complete in Device: " + item.Value.ToString();
                             
                        }
                    }
                    // The shared connection is closed after all devices for this row; the next row
                    // opens a new one.
                    msqlConn.Close();
                }
                catch (Exception ex)
                {
                    StatusTxt.Text = ex.ToString();
                }
            }
        }
        String doneScript = "<script> alert('Message: Admin Set Successfully')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }

    /// <summary>
    /// Polling step for Timer that follows the command whose id is in Session["trans_id"]. While
    /// the status is neither RESULT nor CANCELLED, it only shows the status and time. When a
    /// GET_USER_INFO finishes, it saves the user and requests the next one, so the timer drives a
    /// chain of downloads. When a GET_USER_ID_LIST finishes, it binds the downloaded list and
    /// stops.
    /// </summary>
    protected void Timer_Watch(object sender, EventArgs e)
    {

        // The tbl_fkcmd tables are read from the configured SqlConnFkWeb database.
        string fkConnstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        SqlConnection conn = new SqlConnection(fkConnstr);

        if (conn.State == System.Data.ConnectionState.Open)
        {
            conn.Close();
        }
        try
        {
            conn.Open();
        }
        catch (Exception ex)
        {
            // If the command database is unreachable, the timer is switched off, which ends any
            // running download chain.
            Timer.Enabled = false;
            return;

        }

        // Returns only when Session["trans_id"] is null. An empty string passes on and simply
        // matches no transaction row.
        if (Convert.ToString(Session["trans_id"]).Length == 0)
        {
            if ((string)Session["trans_id"] == null)
            {
                conn.Close();
                return;

            }
                
        }
        // The query returns the status and command code of that one transaction.
        SqlCommand cmd = new SqlCommand("select status,cmd_code from tbl_fkcmd_trans where trans_id='" + Convert.ToString(Session["trans_id"]) + "'", conn);
        SqlDataReader reader = cmd.ExecuteReader();
        try
        {
            if (reader.HasRows == true)
            {
                if (reader.Read() == true)
                {
                    // RESULT and CANCELLED both count as finished. A cancelled GET_USER_INFO still
                    // calls DisplayUserInfo, which finds no RESULT row and returns, and the chain
                    // then moves on to the next user.
                    if (reader.GetString(0) == "RESULT" || reader.GetString(0) == "CANCELLED")
                    {
                        StatusTxt.Text = reader.GetString(0) + " : OK!";

                        // The timer is stopped first and re-enabled only in the GET_USER_INFO
                        // branch, so any other finished command ends polling.
                        Timer.Enabled = false;
                        if (reader.GetString(1) == "GET_USER_INFO")
                        {
                            Timer.Enabled = false;
                            // DisplayUserInfo reads the same transaction over its own connection,
                            // so the reader still open here does not block it. If the list index
                            // is out of range, the argument expression throws and the outer catch
                            // reports it in StatusTxt.
                            DisplayUserInfo(Device_List.SelectedValue.ToString(),this.DropDownList1.Items[Convert.ToInt32(Session["recordcount"])].Value,fkConnstr);
                            WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
                            // Re-enabling keeps the chain alive for the next user requested just
                            // below.
                            Timer.Enabled = true;
                            try
                            {

                                Label16.Text = "User :" + this.DropDownList1.Items[Convert.ToInt32(Session["recordcount"])].Value + " download ";

                                // Advances to the next user by storing the new index, selecting it
                                // in DropDownList1 and requesting it through getuserid. With three
                                // users, indexes 0, 1 and 2 are requested. After the third result
                                // the index becomes 3, the SelectedIndex setter throws, and the
                                // catch stops the timer.
                                Session["recordcount"] = Convert.ToInt32(Session["recordcount"]) + 1;
                                this.DropDownList1.SelectedIndex = Convert.ToInt32(Session["recordcount"]);
                                getuserid(Convert.ToInt32(Session["recordcount"]));



                            }
                            catch (Exception ex)
                            {
                                // This is the normal end of the chain: the message of the
                                // exception the setter throws for an out-of-range index.
                                if (ex.Message.Contains("'DropDownList1' has a SelectedIndex which is invalid ") == true)
                                {
                                    Timer.Enabled = false;
                                    return;
                                }
                                // Any other exception also stops the timer, after showing the item
                                // count of DropDownList1.
                                Label16.Text = "Total : " + DropDownList1.Items.Count.ToString() + " Record Download";

                                Timer.Enabled = false;
                                return;
                            }

                        }
                        if (reader.GetString(1) == "GET_USER_ID_LIST")
                        {
                            // The method returns from inside this branch, so the reader is closed
                            // here rather than by the Close call after the if.
                            reader.Close();

                            refresh_page(Device_List.SelectedValue.ToString());
                            Timer.Enabled = false;
                            Label16.Text = "Total : " + DropDownList1.Items.Count.ToString() + "  User List Download ";

                            Timer.Enabled = false;
                            return;


                        }
                    }
                    else
                    {
                        // Shows the status with the current server time. The timer stays on, so
                        // the same query repeats on the next tick.
                        Label16.Text = "       Device Status: " + reader.GetString(0) + "&nbsp;&nbsp;&nbsp; Current Time :" + DateTime.Now.ToString("HH:mm:ss tt");

                    }
                }

                reader.Close();

            }
        }
        catch (Exception ex)
        {

            // Errors are appended to StatusTxt rather than replacing it, and they stop the timer.
            StatusTxt.Text = StatusTxt.Text + ex.ToString();

            reader.Close();
            Timer.Enabled = false;
            return;
        }

        UserPhoto.ImageUrl = ".\\photo\\" + mDevId + "_" + this.UserID.Text + ".jpg";
    }

    /// <summary>
    /// Starts downloading the user id list of the device selected in Device_List. It clears that
    /// device's rows from tbl_fkcmd_trans_cmd_result_user_id_list and tbl_user, then sends
    /// GET_USER_ID_LIST through emptyUserListTable with the timer on. Timer_Watch binds the fresh
    /// list once the result arrives.
    /// </summary>
    protected void Button8_Click1(object sender, EventArgs e)
    {
         TimerCount = 0;
        // The timer is enabled before the command is sent, so polling starts with the next tick.
        Timer.Enabled = true;
        Session["operation"] =  "0";
        WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
        StatusTxt.Text = "";
        // GetUserList reads both of these tables by device, so clearing them first keeps rows from
        // an earlier list out of the next one.
        ExecuteWithDeviceId(Database._WF_APPLICATION, "Delete from  tbl_fkcmd_trans_cmd_result_user_id_list  where device_id=@device_id", Device_List.SelectedValue.ToString());
        try
        {
            // If the tbl_user delete fails, for instance because the table does not exist yet, the
            // catch creates tbl_user. A failing CREATE is ignored.
            ExecuteWithDeviceId(Database._WF_APPLICATION, "Delete from  tbl_user  where dev_id=@device_id", Device_List.SelectedValue.ToString());
        }
        catch (Exception ex)
        {
            try
            {
                Database.ExecuteText(Database._WF_APPLICATION, " CREATE TABLE [dbo].[tbl_user]([u_id][int] IDENTITY(1, 1) NOT NULL," +

                 "       [dev_id][varchar](50) NOT NULL,   [user_id][varchar](50) NOT NULL,[name][varchar](50) NOT NULL," +
                " [privilige][varchar](24) NOT NULL,      [regtime][datetime] NOT NULL, [note][varbinary](max) NULL) ");

            }
            catch (Exception createEx)
            {

            }
        }
         // Sends the list request and stores its transaction id for Timer_Watch.
         emptyUserListTable(Device_List.SelectedValue.ToString());
    }

    /// <summary>
    /// Uploads each checked enroll row to the device selected in Device_List as SET_USER_INFO,
    /// pausing four seconds per user. When checkbox is checked, users that the device already lists
    /// in tbl_user or in the id-list result table are skipped. After each send, the transaction row
    /// is tagged with the enroll database name and the user id.
    /// </summary>
    protected void Button9_Click1(object sender, EventArgs e)
    {

        var db = new SqlConnectionStringBuilder(Session["con"].ToString());
        string dbName = db.InitialCatalog;
        string fkConnstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

        TimerCount = 0;
        string deviceConnstr = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());




        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                {
                    this.UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                {

                }
                try
                {
                try
                {
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());


                    // The device's known user ids, read once per checked row with the same union
                    // query as GetUserList.
                    DataTable deviceUsers = QueryWithDeviceId(Database._WF_APPLICATION, @" SELECT DISTINCT * FROM(" + @" select DISTINCT cast( user_id as numeric) as user_id from tbl_user where  dev_id=@device_id Union all " +
                " select DISTINCT cast(user_id as numeric) as user_id from tbl_fkcmd_trans_cmd_result_user_id_list where  device_id = @device_id ) a", Device_List.SelectedValue.ToString());

                    objConn.Open();
                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + i + " ", objConn);
                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");
                    objConn.Close();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                        {
                            this.Password.Text = "";
                            this.CardNum.Text = "";
                            this.UserName.Text = "";
                            string userID = ds.Tables[0].Rows[0]["user_id"].ToString();

                            int rec = 1;
                            // Without checkbox checked, rec stays 1 and every checked row is sent.
                            if (checkbox.Checked == true)
                            {
                                try
                                {
                                    // Select returns an empty array for an id not in the list, so
                                    // [0] throws and the catch sets rec = 1, meaning send. Only an
                                    // id that is found gives rec = 0, meaning skip.
                                    if (deviceUsers.Select("user_id='" + userID + "'")[0]["user_id"].ToString().Length > 0)
                                    {
                                        rec = 0;
                                    }
                                    else
                                    {
                                        rec = 1;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    rec = 1;
                                }
                            }


                            if (rec == 1)
                            {
                                Session["operation"] =  SET_USER_INFO.ToString();
                                JObject json_UserInfo = new JObject();
                                JArray json_EnrollDataArray = new JArray();
                                FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                                string password = "";
                                string cardNum = "";



                                int nDataIndex = 1;

                                string UserPriv = "User";
                                // getdata fills the shared arrays and boxes that the JSON and
                                // block passes below read.
                                getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(), userID);

                                string userName;
                                userName = "";
                                password = Password.Text;
                                cardNum = CardNum.Text;

                                // sUserPriv1, set by getdata, becomes the privilege when longer
                                // than one character; otherwise "User" is sent.
                                if (sUserPriv1.Length > 1)
                                {
                                    UserPriv = sUserPriv1;
                                }

                                json_UserInfo.Add("user_id", userID);


                                try
                                {
                                    // int.Parse throws on a non-numeric id, and the catch then
                                    // uses the id itself as the name.
                                    DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname,isnull(cardno1,'') as cardno1   from  mst_employee  where cast(cardno as int)='" + int.Parse(userID) + "'");

                                    userName = userID;
                                    if (employee.Rows.Count > 0)
                                    {
                                        userName = employee.Rows[0]["empname"].ToString();

                                        // A cardno1 longer than three characters replaces the
                                        // stored card number for this send.
                                        if(employee.Rows[0]["cardno1"].ToString().Length>3)
                                        {
                                            cardNum = employee.Rows[0]["cardno1"].ToString();
                                            this.CardNum.Text = employee.Rows[0]["cardno1"].ToString();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    userName = userID.ToString();
                                }
                                json_UserInfo.Add("user_name", userName);
                                json_UserInfo.Add("user_privilege", UserPriv);


                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                                }

                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            JObject json_FpData = new JObject();
                                            json_FpData.Add("backup_number", ii);
                                            json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                            json_EnrollDataArray.Add(json_FpData);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }

                                if (password.Length > 0)
                                {
                                    JObject json_PwdData = new JObject();
                                    json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                                    json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_PwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    JObject json_MfData = new JObject();
                                    json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                                    json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_MfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    JObject json_Face = new JObject();
                                    json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                                    json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_Face);
                                }

                                json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                                string jsonData = json_UserInfo.ToString(Formatting.None);
                                byte[] aData = new byte[] { };
                                byte[] aTemp = new byte[] { };

                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                                }
                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }

                                if (password.Length > 0)
                                {
                                    byte[] bPwdData = new byte[] { };
                                    CreateBSCommBufferFromString(password, out bPwdData);
                                    FKWebTools.ConcateByteArray(ref aData, bPwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    byte[] bMfData = new byte[] { };
                                    CreateBSCommBufferFromString(cardNum, out bMfData);
                                    FKWebTools.ConcateByteArray(ref aData, bMfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                                }

                                CreateBSCommBufferFromString(jsonData, out aTemp);
                                FKWebTools.ConcateByteArray(ref aTemp, aData);
                                // The boxes are cleared before sending; their values are already
                                // in the buffer.
                                Password.Text = "";
                                CardNum.Text = "";
                                UserName.Text = "";
                                // The command goes through the configured SqlConnFkWeb connection
                                // string to the device selected in Device_List.
                                mTransIdTxt.Text = FKWebTools.MakeCmd2024(fkConnstr, "SET_USER_INFO", Device_List.SelectedValue.ToString(), aTemp);
                                try
                                {
                                    // Tags the new tbl_fkcmd_trans row with the enroll database
                                    // name and user id. If the columns are missing, the catch adds
                                    // DBName and UserCode, and the tag for this transaction is not
                                    // retried.
                                    Database.ExecuteText(Database._WF_APPLICATION, " update  tbl_fkcmd_trans   set DBName='" + dbName + "',UserCode='" + userID + "' where  trans_id='" + mTransIdTxt.Text + "'");
                                }
                                catch (Exception ex)
                                {
                                    Database.ExecuteText(Database._WF_APPLICATION, " alter table  tbl_fkcmd_trans Add DBName Nvarchar(255),UserCode Nvarchar(15)");

                                }
                                // Four seconds per uploaded user before the next row.
                                System.Threading.Thread.Sleep(4000);



                            }

                        }
                    }
                }
                catch (Exception ex)
                {

                }
                }
                catch (Exception ex)
                {
                    return;
                }
            }
        }
        Label16.Text = "All upload upload complete";

    }

    /// <summary>
    /// Sends a photo from FileUpload1 as the user_photo of the user typed in the remote enroll
    /// boxes, using ENROLL_USER_PHOTO. It goes to every selected list device, Online or not. Enroll
    /// number and name are both required. Without a file, nothing is sent and no message is shown.
    /// </summary>
    protected void btnuploadPhoto_Click(object sender, EventArgs e)
    {

        if (txtremoteENrollnumber.Text.Trim() == "")
        {
            String errorScript = "<script> alert('Message: Required Enroll Number')</script>";
            Page.RegisterStartupScript("vv", errorScript.ToString());
            return;
        }

        if (txtremoteName.Text.Trim() == "")
        {
            String errorScript = "<script> alert('Message: Required User Name')</script>";
            Page.RegisterStartupScript("vv", errorScript.ToString());
            return;
        }
        msqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString);
        if (msqlConn.State == System.Data.ConnectionState.Open)
        {
            msqlConn.Close();
        }

        msqlConn.Open();

        // The whole send happens only when a file was posted.
        if (FileUpload1.HasFile)
        {
            HttpPostedFile postedFile = FileUpload1.PostedFile;
            string path = Path.GetExtension(Path.GetFileName(FileUpload1.PostedFile.FileName));
            int fileSize = postedFile.ContentLength;
            string deviceConnstr = WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
            Device_List.SelectedValue.ToString();




            Stream fs = FileUpload1.PostedFile.InputStream;
            BinaryReader br = new BinaryReader(fs);
            Byte[] bytes = br.ReadBytes((Int32)fs.Length);
            string base64String = Convert.ToBase64String(bytes, 0, bytes.Length);
            // The image is resized to 300 × 400 first, and the 32,768-byte limit applies to the
            // resized bytes. A result of 40,000 bytes is rejected with an alert; 30,000 bytes
            // passes.
            bytes = Database.resizeimage_withsize(bytes, 300, 400);
            if (bytes.Length > 32768)
            {
                String strScript = "<script> alert('File Size to to Big (Size will be less then 32 KB and Image size less then 1280 X800)')</script>";
                Page.RegisterStartupScript("vv", strScript.ToString());
                return;

            }

            // The resized bytes become the shared FKWebTools1.mPhoto that the checks below read.
            FKWebTools1.mPhoto = bytes;



            try
            {
                Session["operation"] = "ENROLL_USER_PHOTO";

                JObject json_UserInfo = new JObject();
                JArray json_EnrollDataArray = new JArray();
                FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();



                string passWord = "";
                string cardNum = "";



                int nDataIndex = 1;
                string userID = txtremoteENrollnumber.Text;
                string name = txtremoteName.Text;
                string privilege = this.UserPriv.SelectedItem.Text;
                // Sets the shared FKWebTools.BACKUP_FP_9 to 9 for the whole application. The
                // fingerprint loops in the other handlers use it as their last slot.
                FKWebTools.BACKUP_FP_9 = 9;
                json_UserInfo.Add("user_id", userID);
                json_UserInfo.Add("user_name", name);
                json_UserInfo.Add("user_privilege", privilege);


                // The photo is the only block, so user_photo gets index 1 and enroll_data_array
                // stays empty. passWord and cardNum are fixed empty strings here.
                if (FKWebTools1.mPhoto.Length != 0)
                {
                    json_UserInfo.Add("user_photo", FKWebTools1.GetBinIndexString(nDataIndex++));
                }

                if (passWord.Length > 0)
                {
                    JObject json_PwdData = new JObject();
                    json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                    json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                    json_EnrollDataArray.Add(json_PwdData);
                }

                if (cardNum.Length > 0)
                {
                    JObject json_MfData = new JObject();
                    json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                    json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                    json_EnrollDataArray.Add(json_MfData);
                }

                json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                string jsonData = json_UserInfo.ToString(Formatting.None);
                byte[] aData = new byte[] { };
                byte[] aTemp = new byte[] { };

                if (FKWebTools1.mPhoto.Length != 0)
                {
                    // The resized bytes are appended as block 1, directly after the JSON buffer.
                    FKWebTools.AppendBinaryData(ref aData, bytes);
                }

                if (passWord.Length > 0)
                {
                    byte[] bPwdData = new byte[] { };
                    wfFkCmd.CreateBSCommBufferFromString(passWord, ref bPwdData);
                    FKWebTools.ConcateByteArray(ref aData, bPwdData);
                }

                if (cardNum.Length > 0)
                {
                    byte[] bMfData = new byte[] { };
                    wfFkCmd.CreateBSCommBufferFromString(cardNum, ref bMfData);
                    FKWebTools.ConcateByteArray(ref aData, bMfData);
                }

                wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
                FKWebTools.ConcateByteArray(ref aTemp, aData);

                string deviceSelected = "0";
                // Each selected device gets its own call with the connection string
                // WebSocketLoader.devicestatus returns for it. Label16 reports the last device.
                foreach (ListItem item in lstBoxTest.Items)
                {
                    if (item.Selected == true)
                    {
                        deviceSelected = "1";
                        string fkConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(fkConnstr, "ENROLL_USER_PHOTO", item.Value.ToString(), aTemp);
                        Label16.Text = "User :" + userID.ToString() + " Upload complete in Device: " + item.Value.ToString();

                    }
                }
                // The missing-device alert comes only after the photo checks, and nothing has been
                // sent at that point.
                if (deviceSelected == "0")
                {
                    String errorScript = "<script> alert('Message: Please Select Device to upload Enroll Photo')</script>";
                    Page.RegisterStartupScript("vv", errorScript.ToString());

                }
            }
            catch (Exception ex)
            {
                Label16.Text = ex.ToString();
            }

        }

    }

    protected void btnviewphoto_Click(object sender, EventArgs e)
    {

    }
    protected void btnref_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Decodes each checked row through getdata, which fills the user boxes, the photo and the
    /// shared FKWebTools arrays. With several rows checked, the form ends up showing the last one.
    /// </summary>
    protected void btnshowfromDB_Click(object sender, EventArgs e)
    {


        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                {
                    this.UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                {

                }
                try
                {
                try
                {
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                    objConn.Open();
                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + i + " ", objConn);
                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");
                    objConn.Close();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                        {
                            this.Password.Text = "";
                            this.CardNum.Text = "";
                            this.UserName.Text = "";
                            string userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                            Session["operation"] = SET_USER_INFO.ToString();
                            JObject json_UserInfo = new JObject();
                            JArray json_EnrollDataArray = new JArray();
                            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();


                            int nDataIndex = 1;
                            string UserPriv = "User";
                            string userName;
                            userName = "";
                            string password = "";
                            string cardNum = "";

                            // getdata is what fills the visible form here.
                            getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(), userID);



                            userName = userID;


                            json_UserInfo.Add("user_id", userID);

                            try
                            {
                                DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname  from  mst_employee  where cast(cardno as int)='" + userID + "'");

                                userName = userID;
                                if (employee.Rows.Count > 0)
                                {
                                    userName = employee.Rows[0]["empname"].ToString();
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            json_UserInfo.Add("user_name", userName);
                            json_UserInfo.Add("user_privilege", UserPriv);



                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                            }

                            try
                            {
                                for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                {
                                    if (FKWebTools.mFinger[ii].Length != 0)
                                    {
                                        JObject json_FpData = new JObject();
                                        json_FpData.Add("backup_number", ii);
                                        json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                        json_EnrollDataArray.Add(json_FpData);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }


                            if (password.Length > 0)
                            {
                                JObject json_PwdData = new JObject();
                                json_PwdData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                                json_PwdData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_PwdData);
                            }

                            if (cardNum.Length > 0)
                            {
                                JObject json_MfData = new JObject();
                                json_MfData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                                json_MfData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_MfData);
                            }

                            if (FKWebTools.mFace.Length != 0)
                            {
                                JObject json_Face = new JObject();
                                json_Face.Add("backup_number", FKWebTools1.BACKUP_FACE);
                                json_Face.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                                json_EnrollDataArray.Add(json_Face);
                            }

                            json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                            string jsonData = json_UserInfo.ToString(Formatting.None);
                            byte[] aData = new byte[] { };
                            byte[] aTemp = new byte[] { };

                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                            }
                            try
                            {
                                for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                {
                                    if (FKWebTools.mFinger[ii].Length != 0)
                                    {
                                        FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {

                            }

                            if (password.Length > 0)
                            {
                                byte[] bPwdData = new byte[] { };
                                CreateBSCommBufferFromString(password, out bPwdData);
                                FKWebTools.ConcateByteArray(ref aData, bPwdData);
                            }

                            if (cardNum.Length > 0)
                            {
                                byte[] bMfData = new byte[] { };
                                CreateBSCommBufferFromString(cardNum, out bMfData);
                                FKWebTools.ConcateByteArray(ref aData, bMfData);
                            }

                            if (FKWebTools.mFace.Length != 0)
                            {
                                FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                            }

                            CreateBSCommBufferFromString(jsonData, out aTemp);
                            FKWebTools.ConcateByteArray(ref aTemp, aData);

                        }
                    }
                }
                catch (Exception ex)
                {

                }
                }
                catch (Exception ex)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Disables each checked user on every selected Online device by sending SET_USER_PROFILE with
    /// user_enabled "0" and User_Date_Range "NoUse". Name and department come from mst_employee by
    /// numeric card number. A row with no matching employee is skipped silently, and a non-numeric
    /// user id puts the exception text in StatusTxt.
    /// </summary>
    protected void Btndisableuser_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        string Devicesrno = Device_List.SelectedValue.ToString();
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                // Only selected items whose text contains "- Online" get devicestatus called in
                // this first pass.
                if (item.Selected == true && item.Text.Contains("- Online"))
                {
                    devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }


        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {

                // The grid key is the enroll row id, which gives the device user id.
                int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);

                try
                {
                    DataTable enrollRow = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + i + "" + "");
                    if (enrollRow.Rows.Count > 0)
                    {
                        try
                        {
                            // cardno is cast to int and compared with the parsed user id, so
                            // "0042" finds card number 42.
                            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select EMpname,Dept_Names from Mst_employee  where cast( cardno as int) = " + int.Parse(enrollRow.Rows[0]["user_id"].ToString()) + "" + "");

                            if (dt.Rows.Count > 0)
                            {
                                try
                                {
                                    Session["operation"] =  SET_USER_PROFILE;
                                    string userID = enrollRow.Rows[0]["user_id"].ToString();
                                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                                    // The profile carries a fixed date range from 2020-01-01 to
                                    // 2030-01-01, the privilege currently selected in UserPriv for
                                    // every user, and the employee's Dept_Names as user_depart_id.
                                    var jsonData = new JObject { { "user_id", userID },
                                                { "user_name",  dt.Rows[0]["EMpname"].ToString()},
                                                { "user_privilege", UserPriv.SelectedItem.Text.Trim() },
                                                { "user_depart_id",  dt.Rows[0]["Dept_Names"].ToString()},
                                                { "user_enabled", "0"},
                                                 { "User_Date_Range","NoUse"},
                                                { "From_Date", "2020-01-01"},
                                                  { "To_Date","2030-01-01"},

                                        }.ToString(Formatting.None);
                                    while (jsonData.Contains("\r\n "))
                                    {
                                        jsonData.Replace("\r\n ", "\r\n");
                                    }
                                    jsonData.Replace("\r\n", "");
                                    byte[] aData = new byte[] { };

                                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);


                                    
                                    foreach (ListItem item in lstBoxTest.Items)
                                    {

                                        if (item.Selected == true && item.Text.Contains("- Online"))
                                        {
                                            // MakeCmd2024 receives the static
                                            // Database._WF_APPLICATION as its connection string,
                                            // once for each selected device whose text contains "-
                                            // Online".
                                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "SET_USER_PROFILE", item.Value.ToString(), aData);

                                            
                                        }

                                    }

                                    Enables(false);

                                    // Two seconds per checked user after sending to all devices,
                                    // plus two at the end, so five users take about twelve
                                    // seconds.
                                    System.Threading.Thread.Sleep(2000);
                                }
                                catch (Exception ex)
                                {

                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            StatusTxt.Text = ex.ToString();

                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }
        // Final pause before the completion alert, which is registered whether or not any command
        // was sent.
        System.Threading.Thread.Sleep(2000);

        String doneScript = "<script> alert('Message: User Successfully disabled in device')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }

    /// <summary>
    /// Same flow as Btndisableuser_Click, with user_enabled "1" and User_Date_Range "Use". The
    /// first device loop here calls devicestatus for every selected device, Online or not, but only
    /// Online ones receive the command.
    /// </summary>
    protected void btnenableuser_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        string Devicesrno = Device_List.SelectedValue.ToString();
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                // Selected devices are passed to devicestatus without the Online filter in this
                // pass.
                if (item.Selected == true)
                {
                    devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }


        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {

                int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);

                try
                {
                    DataTable enrollRow = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + i + "" + "");
                    if (enrollRow.Rows.Count > 0)
                    {
                        try
                        {
                            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select EMpname,Dept_Names from Mst_employee  where cast( cardno as int) = " + int.Parse(enrollRow.Rows[0]["user_id"].ToString()) + "" + "");

                            if (dt.Rows.Count > 0)
                            {
                                try
                                {
                                    Session["operation"] =  SET_USER_PROFILE;
                                    string userID = enrollRow.Rows[0]["user_id"].ToString();
                                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                                    // Identical profile to the disable handler except for the
                                    // enabled flag and the User_Date_Range text.
                                    var jsonData = new JObject { { "user_id", userID },
                                                { "user_name", dt.Rows[0]["EMpname"].ToString()},
                                                { "user_privilege", UserPriv.SelectedItem.Text.Trim() },
                                                { "user_depart_id",  dt.Rows[0]["Dept_Names"].ToString()},
                                                { "user_enabled", "1"},
                                                 { "User_Date_Range","Use"},
                                                { "From_Date", "2020-01-01"},
                                                  { "To_Date","2030-01-01"},

                                        }.ToString(Formatting.None);
                                    while (jsonData.Contains("\r\n "))
                                    {
                                        jsonData.Replace("\r\n ", "\r\n");
                                    }
                                    jsonData.Replace("\r\n", "");
                                    byte[] aData = new byte[] { };

                                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);


                                    var device_id = Device_List.SelectedValue.ToString(); ;
                                    foreach (ListItem item in lstBoxTest.Items)
                                    {

                                        if (item.Selected == true && item.Text.Contains("- Online"))
                                        {
                                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "SET_USER_PROFILE", item.Value.ToString(), aData);
                                        }

                                    }

                                    Enables(false);

                                    System.Threading.Thread.Sleep(2000);
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            StatusTxt.Text = ex.ToString();

                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }
        System.Threading.Thread.Sleep(2000);

        String doneScript = "<script> alert('Message: User Successfully Enable in device')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }

    /// <summary>
    /// Sends exactly the same SET_USER_PROFILE payload as btnenableuser_Click. Uploading employee
    /// names to the devices therefore also sets each user enabled with the 2020 to 2030 range.
    /// </summary>
    protected void Btnuploadname_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        string Devicesrno = Device_List.SelectedValue.ToString();
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true)
                {
                    devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }


        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {

                int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);

                try
                {
                    DataTable enrollRow = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select  user_id  from tbl_realtime_enroll_data where id=" + i + "" + "");
                    if (enrollRow.Rows.Count > 0)
                    {
                        try
                        {
                            DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), "Select EMpname,Dept_Names from Mst_employee  where cast( cardno as int) = " + int.Parse(enrollRow.Rows[0]["user_id"].ToString()) + "" + "");

                            if (dt.Rows.Count > 0)
                            {
                                try
                                {
                                    Session["operation"] =  SET_USER_PROFILE;
                                    string userID = enrollRow.Rows[0]["user_id"].ToString();
                                    FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();
                                    // Name and department come from the employee row, and the
                                    // enable fields are fixed as in btnenableuser_Click.
                                    var jsonData = new JObject { { "user_id", userID },
                                                { "user_name", dt.Rows[0]["EMpname"].ToString()},
                                                { "user_privilege", UserPriv.SelectedItem.Text.Trim() },
                                                { "user_depart_id",  dt.Rows[0]["Dept_Names"].ToString()},
                                                { "user_enabled", "1"},
                                                 { "User_Date_Range","Use"},
                                                { "From_Date", "2020-01-01"},
                                                  { "To_Date","2030-01-01"},

                                        }.ToString(Formatting.None);
                                    while (jsonData.Contains("\r\n "))
                                    {
                                        jsonData.Replace("\r\n ", "\r\n");
                                    }
                                    jsonData.Replace("\r\n", "");
                                    byte[] aData = new byte[] { };

                                    wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);


                                    var device_id = Device_List.SelectedValue.ToString(); ;
                                    foreach (ListItem item in lstBoxTest.Items)
                                    {

                                        if (item.Selected == true && item.Text.Contains("- Online"))
                                        {
                                            mTransIdTxt.Text = FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "SET_USER_PROFILE", item.Value.ToString(), aData);
                                        }

                                    }

                                    Enables(false);

                                    System.Threading.Thread.Sleep(2000);
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            StatusTxt.Text = ex.ToString();

                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }
        System.Threading.Thread.Sleep(2000);

        String doneScript = "<script> alert('Message: User Name upload Complete')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());


    }
    protected void Grid1_DataBound(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Handles the grid's "viewdetails" command. It clears the user boxes, loads the enroll row
    /// whose id is the command argument, decodes it with getdata into the form, and runs the client
    /// function userdetail1(). A non-numeric argument becomes id 0, which finds no row, but the
    /// script still runs with empty boxes.
    /// </summary>
    protected void Grid1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        this.Password.Text = "";
        this.CardNum.Text = "";
        this.UserName.Text = "";
        try
        {
            this.UserPhoto.ImageUrl = null;
        }
        catch (Exception ex)
        {

        }
        if (e.CommandName == "viewdetails")
        {


            int enrollId = 0;
            try
            {
                // The command argument must be the enroll row id; a parse failure falls back to 0.
                enrollId = Convert.ToInt32(e.CommandArgument.ToString());
            }
            catch (Exception ex)
            {
                enrollId = 0;
            }

            try
            {
            try
            {
                SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                objConn.Open();
                // The enroll row id selects the stored buffer from the session database.
                SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + enrollId + " ", objConn);
                DataSet ds = new DataSet();
                sqlda.Fill(ds, "s");
                objConn.Close();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                    {
                      string   userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                        Session["operation"] = SET_USER_INFO.ToString();
                        JObject json_UserInfo = new JObject();
                        JArray json_EnrollDataArray = new JArray();
                        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                        string userName;
                        userName = "";
                        string password = "";
                        string cardNum = "";
                        string UserPriv = "User";

                        int nDataIndex = 1;

                        // getdata fills the detail form and the photo shown to the user.
                        getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(), userID);





                        userName = userID;


                        json_UserInfo.Add("user_id", userID);

                        try
                        {
                            DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname  from  mst_employee  where cast(cardno as int)='" + userID + "'");

                            userName = userID;
                            if (employee.Rows.Count > 0)
                            {
                                userName = employee.Rows[0]["empname"].ToString();
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                        json_UserInfo.Add("user_name", userName);
                        json_UserInfo.Add("user_privilege", UserPriv);



                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                        }

                        try
                        {
                            for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                            {
                                if (FKWebTools.mFinger[ii].Length != 0)
                                {
                                    JObject json_FpData = new JObject();
                                    json_FpData.Add("backup_number", ii);
                                    json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_FpData);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }


                        if (password.Length > 0)
                        {
                            JObject json_PwdData = new JObject();
                            json_PwdData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                            json_PwdData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_PwdData);
                        }

                        if (cardNum.Length > 0)
                        {
                            JObject json_MfData = new JObject();
                            json_MfData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                            json_MfData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_MfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            JObject json_Face = new JObject();
                            json_Face.Add("backup_number", FKWebTools1.BACKUP_FACE);
                            json_Face.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_Face);
                        }

                        json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                        string jsonData = json_UserInfo.ToString(Formatting.None);

                        byte[] aData = new byte[] { };
                        byte[] aTemp = new byte[] { };

                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                        }
                        try
                        {
                            for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                            {
                                if (FKWebTools.mFinger[ii].Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        if (password.Length > 0)
                        {
                            byte[] bPwdData = new byte[] { };
                            CreateBSCommBufferFromString(password, out bPwdData);
                            FKWebTools.ConcateByteArray(ref aData, bPwdData);
                        }

                        if (cardNum.Length > 0)
                        {
                            byte[] bMfData = new byte[] { };
                            CreateBSCommBufferFromString(cardNum, out bMfData);
                            FKWebTools.ConcateByteArray(ref aData, bMfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                        }

                        CreateBSCommBufferFromString(jsonData, out aTemp);
                        FKWebTools.ConcateByteArray(ref aTemp, aData);

                    }
                }
            }
            catch (Exception ex)
            {

            }
            }
            catch (Exception ex)
            {
                return;
            }
            // ScriptManager.RegisterStartupScript also works on partial UpdatePanel postbacks, and
            // its last argument wraps the call in script tags.
            ScriptManager.RegisterStartupScript(this, this.GetType(),
            "show", "userdetail1();", true);
            return;
        }

    }

    /// <summary>
    /// Saves edits from the detail form. It reloads the stored row for UserID, keeps the typed name
    /// and selected privilege, and takes password and card from the boxes after getdata has
    /// refilled them. It sends SET_USER_INFO to the device selected in Device_List, waits seven
    /// seconds, then requests GET_USER_INFO for the same user to read it back.
    /// </summary>
    protected void Button11_Click1(object sender, EventArgs e)
    {
        if (this.UserID.Text.Length > 0)
        {
            try
            {
                this.UserPhoto.ImageUrl = null;
            }
            catch (Exception ex)
            {

            }
            try
            {
                SqlConnection objConn = new SqlConnection(Session["con"].ToString());

                if (objConn.State == System.Data.ConnectionState.Open)
                {
                    objConn.Close();
                }
                objConn.Open();
                SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where user_id=@user_id ", objConn);
                // user_id is bound as bigint, so SQL Server compares the nvarchar column
                // numerically and "0042" matches 42. long.Parse throws on a non-numeric id; the
                // outer catch then skips the upload, but the script below still runs.
                sqlda.SelectCommand.Parameters.Add("@user_id", SqlDbType.BigInt).Value = long.Parse(this.UserID.Text.Trim());
                DataSet ds = new DataSet();
                sqlda.Fill(ds, "s");
                objConn.Close();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
                    {


                        string userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                        Session["operation"] = SET_USER_INFO.ToString();
                        JObject json_UserInfo = new JObject();
                        JArray json_EnrollDataArray = new JArray();
                        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                        int nDataIndex = 1;



                        // Name and privilege are captured before getdata, which would overwrite
                        // them with the stored values, and the name is written back to the box
                        // right after. UserPriv.Text is the list's selected value.
                        string username = "";
                        username = this.UserName.Text;
                        string privilege = this.UserPriv.Text;
                        getdata((byte[])ds.Tables[0].Rows[0]["user_Data"],
                            Device_List.SelectedValue.ToString(), userID);

                        this.UserName.Text = username;
                        // Password and card are read after getdata. Stored values replace the
                        // typed ones when the record has such a block; otherwise the typed text is
                        // kept.
                        string password = this.Password.Text.Trim();
                        string cardNum = this.CardNum.Text.Trim();
                        json_UserInfo.Add("user_id", userID);
                        json_UserInfo.Add("user_name", username);
                        json_UserInfo.Add("user_privilege", privilege);



                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                        }

                        try
                        {
                            for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                            {
                                if (FKWebTools.mFinger[ii].Length != 0)
                                {
                                    JObject json_FpData = new JObject();
                                    json_FpData.Add("backup_number", ii);
                                    json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_FpData);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        if (password.Length > 0)
                        {
                            JObject json_PwdData = new JObject();
                            json_PwdData.Add("backup_number", FKWebTools1.BACKUP_PSW);
                            json_PwdData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_PwdData);
                        }

                        if (cardNum.Length > 0)
                        {
                            JObject json_MfData = new JObject();
                            json_MfData.Add("backup_number", FKWebTools1.BACKUP_CARD);
                            json_MfData.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_MfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            JObject json_Face = new JObject();
                            json_Face.Add("backup_number", FKWebTools1.BACKUP_FACE);
                            json_Face.Add("enroll_data", FKWebTools1.GetBinIndexString(nDataIndex++));
                            json_EnrollDataArray.Add(json_Face);
                        }

                        json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                        string jsonData = json_UserInfo.ToString(Formatting.None);
                        byte[] aData = new byte[] { };
                        byte[] aTemp = new byte[] { };

                        if (FKWebTools.mPhoto.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                        }
                        try
                        {
                            for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                            {
                                if (FKWebTools.mFinger[ii].Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        if (password.Length > 0)
                        {
                            byte[] bPwdData = new byte[] { };
                            CreateBSCommBufferFromString(password, out bPwdData);
                            FKWebTools.ConcateByteArray(ref aData, bPwdData);
                        }

                        if (cardNum.Length > 0)
                        {
                            byte[] bMfData = new byte[] { };
                            CreateBSCommBufferFromString(cardNum, out bMfData);
                            FKWebTools.ConcateByteArray(ref aData, bMfData);
                        }

                        if (FKWebTools.mFace.Length != 0)
                        {
                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                        }

                        CreateBSCommBufferFromString(jsonData, out aTemp);
                        FKWebTools.ConcateByteArray(ref aTemp, aData);
                        msqlConn = new SqlConnection(Database._WF_APPLICATION);
                        if (msqlConn.State == System.Data.ConnectionState.Open)
                        {
                            msqlConn.Close();
                        }
                        msqlConn.Open();
                        // The upload goes to the device selected in Device_List through a fresh
                        // command-database connection.
                        mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn, "SET_USER_INFO", Device_List.SelectedValue.ToString(), aTemp);
                        // Seven seconds for the device to apply the upload before the read-back
                        // request.
                        System.Threading.Thread.Sleep(7000);
                        dds.InnerText = "Upload complete";
                        try
                        {
                            // Reads the user back from the device with GET_USER_INFO and stores
                            // the new transaction id in Session["trans_id"]. A non-numeric UserID
                            // skips this step silently.
                            getuseridByenrollnumbner(int.Parse(this.UserID.Text.Trim()));
                        }
                        catch (Exception ex)
                        {

                        }




                    }
                }
            }
            catch (Exception ex)
            {

            }
            // The client function runs whether or not the upload succeeded.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "show", "userdetails111();", true);
            return;
        }
    }

    /// <summary>
    /// Sends OPEN_DOOR with {"set_Door_comm":"1"} to the device selected in Device_List. The
    /// connection comes from the string WebSocketLoader.devicestatus returns. If that connection
    /// cannot open, the handler returns with no message.
    /// </summary>
    protected void BtnOpenDoor_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        // The State check right after construction means the connection is opened here before the
        // try below uses it.
        msqlConn = new SqlConnection(WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString()));
        try
        {
            if (msqlConn.State == System.Data.ConnectionState.Closed)
            {
                msqlConn.Open();
            }
        }
        catch (Exception ex)
        {
            return;
        }
        mDevId = Device_List.SelectedValue.ToString();
       
        try
       {
            string set_Door_comm = "1";
        JObject doorCommand = new JObject();
        FKWebCmdTrans wfFkCmd =
        new FKWebCmdTrans();
        // The door value is the fixed text "1".
        doorCommand.Add("set_Door_comm", set_Door_comm);
        string jsonData = doorCommand.ToString(Formatting.None);
        byte[] aData = new byte[] { };
        wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);
        mTransIdTxt.Text = FKWebTools.MakeCmd(msqlConn,
        "OPEN_DOOR", mDevId, aData);
        // The success alert follows a 1.2-second pause and means only that MakeCmd returned a
        // transaction id.
        System.Threading.Thread.Sleep(1200);
        String doneScript = "<script> alert('Message: Door Open Successfully')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }
       catch
        {
           
         StatusTxt.Text = "Error: OPEN_DOOR ail!";
    }
}

    /// <summary>
    /// Starts a remote enrollment for the typed user id and name, the privilege from DropDownList3
    /// and the backup number from cbo_remote_backupnumber. An empty id stops the handler with an
    /// alert and puts focus back on the box.
    /// </summary>
    protected void Button17_Click(object sender, EventArgs e)
    {
        try
        {

            mDevId = Device_List.SelectedValue.ToString();
            msqlConn = new SqlConnection(Database._WF_APPLICATION);
            if (msqlConn.State == System.Data.ConnectionState.Closed)
            {
                msqlConn.Open();
            }
            // An empty enroll number alerts, focuses the box and returns before anything is built.
            if(txtremoteENrollnumber.Text=="")
            {
                try
                {
                    int parsedEnrollNumber = int.Parse(txtremoteENrollnumber.Text);
                }
                catch(Exception ex)
                {
                    String formatScript = "<script> alert('Message: Required Enroll Number in Numaric format !')</script>";
                    Page.RegisterStartupScript("vv", formatScript.ToString());
                    txtremoteENrollnumber.Focus();
                    return;
                }
                String requiredScript = "<script> alert('Message: Required Enroll Number !')</script>";
                Page.RegisterStartupScript("vv", requiredScript.ToString());
                txtremoteENrollnumber.Focus();
                return;
            }
            // SET_REMOTE_ENROLL is stored as its string "4".
            Session["operation"] = SET_REMOTE_ENROLL.ToString();
            JObject json_UserInfo = new JObject();
            JArray json_EnrollDataArray = new JArray();
            FKWebCmdTrans wfFkCmd =
            new FKWebCmdTrans();
            string userID = txtremoteENrollnumber.Text;
            string username = txtremoteName.Text;

            string UserPriv = DropDownList3.SelectedItem.Text;
            json_UserInfo.Add("user_id", userID);
            json_UserInfo.Add("user_name", username);
            json_UserInfo.Add("user_privilege", UserPriv);
            // The backup number is sent as the combo's selected value, as a string.
            json_UserInfo.Add("backup_number", cbo_remote_backupnumber.SelectedValue.ToString());
            string jsonData = json_UserInfo.ToString(Formatting.None);
            byte[] aData = new byte[] { };
            byte[] aTemp = new byte[] { };
            wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aTemp);
            FKWebTools.ConcateByteArray(ref aTemp, aData);
            // The command is sent only when the backup number is not "10" and Face1 is checked. In
            // every other case nothing is sent, but the closing alert below still appears, as it
            // does after an error.
            if (cbo_remote_backupnumber.SelectedValue.ToString() != "10" && Face1.Checked == true)
            {
                var deviceConnstr = WebSocketLoader.devicestatus(mDevId);
                mTransIdTxt.Text = FKWebTools.MakeCmd2024( deviceConnstr, "SET_REMOTE_ENROLL", mDevId, aTemp);
            }
        }
        catch (Exception ex)
        {
            StatusTxt.Text = ex.ToString();
        }
        // The pause and alert run after both the sent and the unsent paths.
        System.Threading.Thread.Sleep(1200);
        String strScript = "<script> alert('Message: Remote Enroll Successfully Send to Device !')</script>";
        Page.RegisterStartupScript("vv", strScript.ToString());

        return;
    }

    /// <summary>
    /// Sets the clock of every selected Online device to the server time converted into that
    /// device's TimeZone1 from Mst_MachineType1. A device with no machine row is skipped. A zone id
    /// the system does not know throws TimeZoneNotFoundException, which shows in StatusTxt, and the
    /// loop continues.
    /// </summary>
    protected void Btn_Settime_Click(object sender, EventArgs e)
    {
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true)
                {
                    devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Multiple  Device List ')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }
        foreach (ListItem item in lstBoxTest.Items)
        {

            // Only selected items whose text contains "- Online" get a time command.
            if (item.Selected == true && item.Text.Contains("- Online"))
            {


                try
                {
                    // The machine row is looked up by IP, bound as a parameter.
                    DataTable dt = QueryWithDeviceId(Session["con"].ToString(), "select  TimeZone1  from   Mst_MachineType1 where MachineIp=@device_id ", item.Value.ToString().Trim());
                    if (dt.Rows.Count > 0)
                    {

                        string deviceTime;
                        DateTime now = System.DateTime.Now;
                        // "Default value" sends server local time unchanged.
                        if (dt.Rows[0]["TimeZone1"].ToString() == "Default value")
                        {
                            deviceTime = now.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            // Converts from the server's local zone to the named zone; with server
                            // local 12:00 at UTC+2 and TimeZone1 "UTC", the device gets 10:00. The
                            // time is formatted and parsed back before GetFKTimeString14 builds
                            // the command value.
                            deviceTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(now, TimeZoneInfo.Local.Id, dt.Rows[0]["TimeZone1"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());
                        JObject json_Time = new JObject();
                        json_Time.Add("time", FKWebTools.GetFKTimeString14(System.DateTime.Parse(deviceTime)));
                        FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                        string jsonData = json_Time.ToString(Formatting.None);
                        byte[] aData = new byte[] { };
                        wfFkCmd.CreateBSCommBufferFromString(jsonData, ref aData);
                        var deviceConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(deviceConnstr, "SET_TIME", item.Value.ToString(), aData);
                    }
                }
                catch (Exception ex)
                {
                    StatusTxt.Text = "Error: Set time fail!" + ex.ToString();
                }

            }
        }
        // The success text is set after the loop, even when some devices failed.
        Label16.Text = "Time successfully  Set in All Connected Device";


    }

    /// <summary>
    /// Exports the employees behind the downloaded device user list as CSV. DropDownList1 must hold
    /// the list that Timer_Watch binds after Button8_Click1. Only active employees in the session's
    /// branches and departments are included.
    /// </summary>
    protected void Btn_ExportUserList_Click(object sender, EventArgs e)
    {

        if (DropDownList1.Items.Count == 0)
        {
            this.Label16.Text = "Please Download User List from Device First";
            String strScript = "<script> alert('Message:Please Download User List from Device First')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }

        // Resets the download position's visible selection to the first user.
        DropDownList1.SelectedIndex = 0;

        string userIds = "";
        for (int x = 0; x <= DropDownList1.Items.Count - 1; x++)
        {
            // Each item's text is a numeric user id, so items 3, 7 and 12 build "3,7,12," before
            // the trailing comma is removed.
            userIds = userIds + DropDownList1.Items[x].Text.Trim() + ",";
        }
        if (userIds.Length > 1)
        {
            // Removes the single trailing comma left by the loop, so the IN list is valid.
            if (userIds[userIds.Length - 1].ToString() == ",")
            {
                userIds = userIds.Remove(userIds.Length - 1);
            }
            if (userIds.Length > 0)
            {
               
                    string attachment = string.Empty;

                    string branchIds = "";
                    string departmentIds = "";

                    // An empty branch permission string becomes "0", which keeps IN(...) valid
                    // SQL. The department block below does the same.
                    if (Session["Branch_per"] != null)
                    {
                        branchIds = Session["Branch_per"].ToString();
                        if (branchIds.Length == 0)
                        {
                            branchIds = "0";
                        }
                    }
                    else
                    {
                        Session["Branch_per"] = "0";
                    }

                    if (Session["Department_per"] != null)
                    {
                        departmentIds = Session["Department_per"].ToString();
                        if (departmentIds.Length == 0)
                        {
                            departmentIds = "0";
                        }
                    }
                    else
                    {
                        Session["Department_per"] = "0";
                    }
                    // Dates use CONVERT style 103, which is dd/mm/yyyy. cardno is cast to decimal
                    // to match the numeric ids from the device list. Rows are ordered by branch
                    // name, then employee code.
                    string query = " SELECT [EmpName],FatherName,[EmpCode],cardno , [cardno1] as ProximityCardNo,EmailAddress AS EmailID,a.PhoneNo,Dept_Names as Department,Desig_Names AS Designation, d.Branch_Name as BranchName,Ep.OfficeTimePolicyName as OfficeTimePolicy,CONVERT(char(10), DateofBirth, 103) as DateOfBirth,  CONVERT(char(10), DateofJoin, 103) as DateOfJoin, CONVERT(char(10), ShiftStartDate, 103) as ShiftStartDate,ShiftCode,FirstOffDay as WeeklyOff,CompanyNames as CompanyName FROM dbo.mst_employee a, dbo.[mst_DEpartment] b, dbo.[mst_designation] c, dbo.mst_branch d, Mst_EmpOfficeTime Ep  where a.[DeptId]=b.[DeptId] and a.branchId=d.branchId and a.DesigId=c.DesigId and Ep.OTimePoliceId=a.OTimePoliceId  and a.branchId in("+ branchIds + ") and a.DeptId in("+ departmentIds + ") and  a.active=1 and  cast( cardno as decimal )     in(" + userIds + ") Order by Branch_NAme, Empcode";


                DataTable dt = Database.ExecuteTextDataTable(Session["con"].ToString(), query);
                // Header names are written in the SELECT's column order, and the data loop writes
                // columns in table order, so the two must be changed together. The header string
                // ends with a comma, so the split yields a trailing empty entry and the header row
                // ends in ",,".
                foreach (string column in " EmpName,FatherName,EmpCode,CardNo,ProximityCardNo,EmailID,PhoneNo,Department,Designation,BranchName,OfficeTimePolicy,DateOfBirth,DateOfJoin,ShiftStartDate,ShiftCode,WeeklyOff,CompanyName,".Split(new char[] { ',' }))
                {

                    attachment += column + ",";


                }

                attachment += "\r\n";
                if (dt.Rows.Count > 0)
                {

                    foreach (DataRow row in dt.Rows)
                    {
                        foreach (DataColumn dc12 in dt.Columns)
                        {
                            // Commas inside values become semicolons so a value cannot split into
                            // two fields. Each data row also ends with a comma.
                            attachment = attachment + row[dc12.ColumnName].ToString().Replace(",", ";") + ",";
                        }
                        attachment += "\r\n";
                    }
                }
                // Clears anything already buffered so the download contains only the CSV text.
                Response.Clear();
                Response.Buffer = true;
                Response.AddHeader("content-disposition",
                 "attachment;filename=Device_ActiveList.csv");
                Response.Charset = "";
                Response.ContentType = "application/text";
                Response.Output.Write(attachment);
                Response.Flush();
                // Response.End stops the page here by throwing ThreadAbortException, so no page
                // markup follows the CSV.
                Response.End();

            }
        
        }
    }

    /// <summary>
    /// Uploads user photos from a zip file to every selected device. The archive is saved under
    /// ~/UserPhoto/&lt;database name&gt;/ with a timestamp name to the minute. Each entry inside a
    /// folder is read, its file name becomes a user id, and the photo is sent through
    /// Android_New.Enroll_Photo_InDevice with the id also used as the name and the privilege USER.
    /// </summary>
    protected void BtnUploadZip_Click(object sender, EventArgs e)
    {
           
        
        // At least one lstBoxTest device must be selected before the file is even read.
        string deviceSelected = "0";
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = "1";

            }

        }
        if (deviceSelected == "0")
        {
            string errorScript = "<script> alert('Message: Please Select Device to upload Enroll Photo from .Zip File')</script>";
            Page.RegisterStartupScript("vv", errorScript.ToString());

            return;

        }
        if (FileUpload1.HasFile)
        {
             try
            {
                HttpPostedFile postedFile = FileUpload1.PostedFile;
                string path = Path.GetExtension(Path.GetFileName(FileUpload1.PostedFile.FileName));
                int fileSize = postedFile.ContentLength;
                if (fileSize > 0)
                {
                    // The extension test is case-sensitive, so "photos.ZIP" is rejected.
                    if (path != ".zip")
                    {
                        string errorScript = "<script> alert('Message: Invalid File format')</script>";
                        Page.RegisterStartupScript("vv", errorScript.ToString());
                        return;
                    }
                }
                
                if (path == ".zip")
                {
                    // 100,000,000 bytes, about 95 MB, is the upload limit.
                    if (fileSize > 100000000)
                    {
                        String strScript = "<script> alert('File Size to to Big (Size will be less then 100 MB)')</script>";
                        Page.RegisterStartupScript("vv", strScript.ToString());
                        return;

                    }
                    Stream fs = FileUpload1.PostedFile.InputStream;
                    Byte[] bytes = new BinaryReader(fs).ReadBytes((Int32)fs.Length);

                     
                    try
                    {
                        

                        var db = new SqlConnectionStringBuilder(Session["con"].ToString());
                        string dbName = db.InitialCatalog;
                        // File.WriteAllBytes does not create folders, so ~/UserPhoto/<dbName> must
                        // already exist. Otherwise the exception is swallowed and nothing is sent.
                        // Two uploads in the same minute overwrite the same file.
                        string filePath = Server.MapPath("~/UserPhoto/" + dbName + "/" + DateTime.Now.ToString("yyyyMMddHHmm") + path);
                        string FolderPath = Server.MapPath("~/UserPhoto/" + dbName);
                        File.WriteAllBytes(filePath, bytes);
                        // The zip is reopened from disk with Ionic.Zip and enumerated entry by
                        // entry.
                        using (ZipFile zip = ZipFile.Read(filePath))
                        {
                            foreach (ZipEntry zipitem in zip)
                            {
                                
                                string filename = zipitem.FileName.ToString();
                                try
                                {
                                    // Only the second path segment is used. "photos/LF1023.jpg"
                                    // gives "LF1023.jpg", then "LF" is removed and the text before
                                    // the first dot kept, giving user id "1023". Root-level
                                    // entries have no second segment and throw into the per-entry
                                    // catch; folder entries such as "photos/" give an empty name
                                    // and are skipped.
                                    string filename1 = filename.Split(new char[]{'/' })[1].ToString();
                                    if (filename1.Trim().Length > 0)
                                    {
                                        filename1 = filename1.Replace("LF", "");
                                        filename1 = filename1.Split(new char[] { '.' })[0];

                                        // Each entry is copied into memory and sent as base64
                                        // text.
                                        var entryStream = zipitem.OpenReader();
                                        MemoryStream memoryStream = new MemoryStream();
                                        entryStream.CopyTo(memoryStream);
                                        string base64String = Convert.ToBase64String(memoryStream.ToArray());
                                        
                                        // Every selected device gets the photo, Online or not,
                                        // with the device type fixed as "RB-Series".
                                        foreach (ListItem item in lstBoxTest.Items)
                                        {
                                            if (item.Selected == true)
                                            {
                                                deviceSelected = "1";
                                                WebSocketLoader.devicestatus(item.Value.ToString());
                                                Android_New ga1 = new Android_New();
                                                ga1.Enroll_Photo_InDevice("RB-Series", item.Value.ToString(), filename1, filename1, "USER", base64String);
                                                Label16.Text = "User :" + filename1.ToString() + " Upload complete in Device: " + item.Value.ToString();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    
                }
                else
                {
                    Response.Write("<script>alert('unsupported File format');</script>");
                }
            }
           

            catch (Exception ex)
            {
                Response.Write("<script>alert('" + ex.Message + "');</script>");
            }
        }
        
         
    }

    /// <summary>
    /// Sends CLEAR_ALL_ADMIN with no payload to every selected Online device through
    /// Database._WF_APPLICATION, then waits two plus three seconds before the alert. No grid rows
    /// are involved.
    /// </summary>
    protected void BtnClearAllAdmin_Click(object sender, EventArgs e)
    {
        TimerCount = 0;
        string Devicesrno = Device_List.SelectedValue.ToString();
        int deviceSelected = 0;
        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true)
                {
                    devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }

        try
        {
           

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true && item.Text.Contains("- Online"))
                {
                    Session["operation"] = "CLEAR_ALL_ADMIN";
                    // Session["operation"] holds the command name as text here rather than a
                    // number.
                    mTransIdTxt.Text = FKWebTools.MakeCmd2024(Database._WF_APPLICATION, "CLEAR_ALL_ADMIN", item.Value.ToString(), null);
                }

            }

           
            Enables(false);
            System.Threading.Thread.Sleep(2000);

        }
        catch (Exception ex)
        {
            StatusTxt.Text = ex.ToString();
        }
        // The completion alert appears after an error too, with the exception already in
        // StatusTxt.
        System.Threading.Thread.Sleep(3000);
        String doneScript = "<script> alert('Message: Admin Successfully Removed from Device')</script>";
        Page.RegisterStartupScript("vv", doneScript.ToString());
    }

    protected void chkall_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Uploads the checked enroll rows that contain a photo to every selected Online device as
    /// SET_USER_INFO, resizing the photo to 300 × 400 first. Rows without a photo are skipped. The
    /// rest of the record goes with it: fingerprints, password, card from mst_employee and face.
    /// Each transaction is tagged with the database name and user id.
    /// </summary>
    protected void Button10_Click(object sender, EventArgs e)
    {


        var db = new SqlConnectionStringBuilder(Session["con"].ToString());
        string dbName = db.InitialCatalog;
        string fkConnstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
        TimerCount = 0;
        int deviceSelected = 0;
        WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());

        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true && item.Text.Contains("- Online"))
                {
                    // fkConnstr ends up as the devicestatus result for the last selected Online
                    // device, or the configured SqlConnFkWeb string when none is Online. That same
                    // string is used for every device below.
                    fkConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }



        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                {
                    this.UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                {

                }
                try
                {
                try
                {
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                    objConn.Open();
                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + i + " ", objConn);
                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");
                    objConn.Close();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                        {
                            Password.Text = "";
                            CardNum.Text = "";
                            UserName.Text = "";
                            string userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                            Session["operation"] = "ENROLL_USER_PHOTO";
                            JObject json_UserInfo = new JObject();
                            JArray json_EnrollDataArray = new JArray();
                            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                            string passWord = "";
                            string cardNum = "";
                            int nDataIndex = 1;
                            string UserPriv = "User";
                            getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(), userID);
                            // The photo check gates the whole user: getdata leaves mPhoto empty
                            // when the record has none.
                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                // The resize runs before the JSON is built, so the block index and
                                // the appended bytes both use the resized photo.
                                FKWebTools.mPhoto = Database.resizeimage_withsize(FKWebTools.mPhoto, 300, 400);
                                string userName = "";
                                passWord = Password.Text;
                                cardNum = CardNum.Text;
                                // As in the other uploads, a privilege longer than one character
                                // from getdata replaces "User".
                                if (sUserPriv1.Length > 1)
                                {
                                    UserPriv = sUserPriv1;
                                }

                                json_UserInfo.Add("user_id", userID);
                                try
                                {
                                    // Name and a card longer than three characters come from the
                                    // employee row, as in Button5_Click.
                                    DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname,isnull(cardno1,'') as cardno1   from  mst_employee  where cast(cardno as int)='" + int.Parse(userID) + "'");

                                    userName = userID;
                                    if (employee.Rows.Count > 0)
                                    {
                                        userName = employee.Rows[0]["empname"].ToString();

                                        if (employee.Rows[0]["cardno1"].ToString().Length > 3)
                                        {
                                            cardNum = employee.Rows[0]["cardno1"].ToString();
                                            CardNum.Text = employee.Rows[0]["cardno1"].ToString();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    userName = userID.ToString();
                                }
                                json_UserInfo.Add("user_name", userName);
                                json_UserInfo.Add("user_privilege", UserPriv);



                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                                }
                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            JObject json_FpData = new JObject();
                                            json_FpData.Add("backup_number", ii);
                                            json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                            json_EnrollDataArray.Add(json_FpData);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                if (passWord.Length > 0)
                                {
                                    JObject json_PwdData = new JObject();
                                    json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                                    json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_PwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    JObject json_MfData = new JObject();
                                    json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                                    json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_MfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    JObject json_Face = new JObject();
                                    json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                                    json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_Face);
                                }

                                json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                                string jsonData = json_UserInfo.ToString(Formatting.None);
                                byte[] aData = new byte[] { };
                                byte[] aTemp = new byte[] { };

                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                                }
                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                if (passWord.Length > 0)
                                {
                                    byte[] bPwdData = new byte[] { };
                                    CreateBSCommBufferFromString(passWord, out bPwdData);
                                    FKWebTools.ConcateByteArray(ref aData, bPwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    byte[] bMfData = new byte[] { };
                                    CreateBSCommBufferFromString(cardNum, out bMfData);
                                    FKWebTools.ConcateByteArray(ref aData, bMfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                                }

                                CreateBSCommBufferFromString(jsonData, out aTemp);
                                FKWebTools.ConcateByteArray(ref aTemp, aData);
                                Password.Text = "";
                                CardNum.Text = "";
                                UserName.Text = "";
                                // Only selected devices whose text contains "- Online" receive the
                                // upload.
                                foreach (ListItem item in lstBoxTest.Items)
                                {

                                    if (item.Selected == true && item.Text.Contains("- Online"))
                                    {
                                        WebSocketLoader.devicestatus(item.Value);
                                        // Every device call uses the one fkConnstr chosen above,
                                        // with the device id from the list item.
                                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(fkConnstr, "SET_USER_INFO", item.Value.ToString(), aTemp);
                                        try
                                        {
                                            // Tags the transaction with the database and user.
                                            // Missing columns are added in the catch, but this
                                            // transaction's tag is not retried.
                                            Database.ExecuteText(Database._WF_APPLICATION, " update  tbl_fkcmd_trans   set DBName='" + dbName + "',UserCode='" + userID + "' where  trans_id='" + mTransIdTxt.Text + "'");
                                        }
                                        catch (Exception ex)
                                        {
                                            Database.ExecuteText(Database._WF_APPLICATION, " alter table  tbl_fkcmd_trans Add DBName Nvarchar(255),UserCode Nvarchar(15)");

                                        }
                                        // Three seconds per user and device, so four users on two
                                        // devices take 24 seconds.
                                        System.Threading.Thread.Sleep(3000);
                                        Label16.Text = "User :" + userID.ToString() + " Upload complete in Device: " + item.Value.ToString();





                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                }
                catch (Exception ex)
                {
                    return;
                }
            }
        }
        Label16.Text = "All upload upload complete";


    }

    /// <summary>
    /// Same selection, photo filter and payload as Button10_Click, but each device receives
    /// ENROLL_USER_PHOTO instead of SET_USER_INFO.
    /// </summary>
    protected void Btn_UploadPhotoDbEnrollPhoto_Click(object sender, EventArgs e)
    {


        var db = new SqlConnectionStringBuilder(Session["con"].ToString());
        string dbName = db.InitialCatalog;
        string fkConnstr = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;


        TimerCount = 0;
        int deviceSelected = 0;
        WebSocketLoader.devicestatus(Device_List.SelectedValue.ToString());

        foreach (object lstItem in lstBoxTest.Items)
        {
            if (((System.Web.UI.WebControls.ListItem)lstItem).Selected == true)
            {
                deviceSelected = 1;

            }

        }
        if (deviceSelected == 1)
        {

            foreach (ListItem item in lstBoxTest.Items)
            {

                if (item.Selected == true && item.Text.Contains("- Online"))
                {
                    fkConnstr = WebSocketLoader.devicestatus(item.Value.ToString());
                }

            }
        }



        if (deviceSelected == 0)
        {
            string strScript = "<script> alert('Message: Please select Device from Device List')</script>";
            Page.RegisterStartupScript("vv", strScript.ToString());
            return;
        }

        foreach (GridViewRow s in Grid1.Rows)
        {
            CheckBox checkBox = ((CheckBox)s.FindControl("cbRows"));
            if (checkBox.Checked)
            {
                try
                {
                    this.UserPhoto.ImageUrl = null;
                }
                catch (Exception ex)
                {

                }
                try
                {
                try
                {
                    SqlConnection objConn = new SqlConnection(Session["con"].ToString());
                    objConn.Open();
                    int i = System.Convert.ToInt32(Grid1.DataKeys[s.RowIndex].Value);
                    SqlDataAdapter sqlda = new SqlDataAdapter(" select  user_id,user_data  from tbl_realtime_enroll_data  where id=" + i + " ", objConn);
                    DataSet ds = new DataSet();
                    sqlda.Fill(ds, "s");
                    objConn.Close();
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
                        {
                            Password.Text = "";
                            CardNum.Text = "";
                            UserName.Text = "";
                            string userID = ds.Tables[0].Rows[0]["user_id"].ToString();
                            Session["operation"] = "ENROLL_USER_PHOTO";
                            JObject json_UserInfo = new JObject();
                            JArray json_EnrollDataArray = new JArray();
                            FKWebCmdTrans wfFkCmd = new FKWebCmdTrans();

                            string passWord = "";
                            string cardNum = "";
                            int nDataIndex = 1;
                            string UserPriv = "User";
                            getdata((byte[])ds.Tables[0].Rows[0]["user_Data"], Device_List.SelectedValue.ToString(), userID);
                            if (FKWebTools.mPhoto.Length != 0)
                            {
                                FKWebTools.mPhoto = Database.resizeimage_withsize(FKWebTools.mPhoto, 300, 400);

                                string userName = "";
                                passWord = Password.Text;
                                cardNum = CardNum.Text;
                                if (sUserPriv1.Length > 1)
                                {
                                    UserPriv = sUserPriv1;
                                }

                                json_UserInfo.Add("user_id", userID);
                                try
                                {
                                    DataTable employee = Database.ExecuteTextDataTable(Session["con"].ToString(), " Select empname,isnull(cardno1,'') as cardno1   from  mst_employee  where cast(cardno as int)='" + int.Parse(userID) + "'");

                                    userName = userID;
                                    if (employee.Rows.Count > 0)
                                    {
                                        userName = employee.Rows[0]["empname"].ToString();

                                        if (employee.Rows[0]["cardno1"].ToString().Length > 3)
                                        {
                                            cardNum = employee.Rows[0]["cardno1"].ToString();
                                            CardNum.Text = employee.Rows[0]["cardno1"].ToString();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    userName = userID.ToString();
                                }
                                json_UserInfo.Add("user_name", userName);
                                json_UserInfo.Add("user_privilege", UserPriv);



                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    json_UserInfo.Add("user_photo", FKWebTools.GetBinIndexString(nDataIndex++));
                                }
                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            JObject json_FpData = new JObject();
                                            json_FpData.Add("backup_number", ii);
                                            json_FpData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                            json_EnrollDataArray.Add(json_FpData);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                if (passWord.Length > 0)
                                {
                                    JObject json_PwdData = new JObject();
                                    json_PwdData.Add("backup_number", FKWebTools.BACKUP_PSW);
                                    json_PwdData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_PwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    JObject json_MfData = new JObject();
                                    json_MfData.Add("backup_number", FKWebTools.BACKUP_CARD);
                                    json_MfData.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_MfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    JObject json_Face = new JObject();
                                    json_Face.Add("backup_number", FKWebTools.BACKUP_FACE);
                                    json_Face.Add("enroll_data", FKWebTools.GetBinIndexString(nDataIndex++));
                                    json_EnrollDataArray.Add(json_Face);
                                }

                                json_UserInfo.Add("enroll_data_array", json_EnrollDataArray);
                                string jsonData = json_UserInfo.ToString(Formatting.None);
                                byte[] aData = new byte[] { };
                                byte[] aTemp = new byte[] { };

                                if (FKWebTools.mPhoto.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mPhoto);
                                }
                                try
                                {
                                    for (int ii = 0; ii <= FKWebTools.BACKUP_FP_9; ii++)
                                    {
                                        if (FKWebTools.mFinger[ii].Length != 0)
                                        {
                                            FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFinger[ii]);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                if (passWord.Length > 0)
                                {
                                    byte[] bPwdData = new byte[] { };
                                    CreateBSCommBufferFromString(passWord, out bPwdData);
                                    FKWebTools.ConcateByteArray(ref aData, bPwdData);
                                }

                                if (cardNum.Length > 0)
                                {
                                    byte[] bMfData = new byte[] { };
                                    CreateBSCommBufferFromString(cardNum, out bMfData);
                                    FKWebTools.ConcateByteArray(ref aData, bMfData);
                                }

                                if (FKWebTools.mFace.Length != 0)
                                {
                                    FKWebTools.AppendBinaryData(ref aData, FKWebTools.mFace);
                                }

                                CreateBSCommBufferFromString(jsonData, out aTemp);
                                FKWebTools.ConcateByteArray(ref aTemp, aData);
                                Password.Text = "";
                                CardNum.Text = "";
                                UserName.Text = "";
                                foreach (ListItem item in lstBoxTest.Items)
                                {

                                    if (item.Selected == true && item.Text.Contains("- Online"))
                                    {
                                        WebSocketLoader.devicestatus(item.Value);
                                        // The same full payload, with the resized photo,
                                        // fingerprints, password, card and face, goes out under
                                        // the ENROLL_USER_PHOTO command name.
                                        mTransIdTxt.Text = FKWebTools.MakeCmd2024(fkConnstr, "ENROLL_USER_PHOTO", item.Value.ToString(), aTemp);
                                        try
                                        {
                                            Database.ExecuteText(Database._WF_APPLICATION, " update  tbl_fkcmd_trans   set DBName='" + dbName + "',UserCode='" + userID + "' where  trans_id='" + mTransIdTxt.Text + "'");
                                        }
                                        catch (Exception ex)
                                        {
                                            Database.ExecuteText(Database._WF_APPLICATION, " alter table  tbl_fkcmd_trans Add DBName Nvarchar(255),UserCode Nvarchar(15)");

                                        }
                                        System.Threading.Thread.Sleep(3000);
                                        Label16.Text = "User :" + userID.ToString() + " Upload complete in Device: " + item.Value.ToString();





                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                }
                catch (Exception ex)
                {
                    return;
                }
            }
        }
        Label16.Text = "All upload upload complete";
    }

    /// <summary>
    /// Changing the employee filter rebinds the grid at once, with the same text rules as
    /// Button2_Click.
    /// </summary>
    protected void CboEmp_selection_SelectedIndexChanged(object sender, EventArgs e)
    {
        
            binddata(CboEmp_selection.Text.Trim());
        
    }
}
