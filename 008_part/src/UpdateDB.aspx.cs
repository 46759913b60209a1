/*
 * Brings attendance and device databases up to a newer schema by running many DDL and data
 * statements from a web page. Page_Load runs a few of them on the first request, after shrinking
 * the transaction log of the session database. Btnadd_Click runs the bulk of them against the
 * connection string in Session["con"], and some against Database._WF_APPLICATION, which it first
 * sets from the SqlConnFkWeb setting. Each step has its own try/catch, so a step that fails
 * because the column, table or procedure already exists is skipped and the rest still run.
 * Button2_Click separately converts Mst_Employee.ReginDate to datetime.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using System.Net.Mail;
using System.Text;
using System.Net.Mime;

public partial class updatedb : System.Web.UI.Page
{
    /// <summary>
    /// Runs only on the first GET, not on postbacks, so button clicks don't repeat these
    /// statements. Without Session["uid"] the request is redirected to Default.aspx before any SQL
    /// runs. _WF_APPLICATION is not assigned here, so the blocks that use it depend on a value
    /// already set on Database, such as by an earlier Btnadd_Click.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off caching so the page is fetched from the server each time rather than shown
        // from the browser cache.
        Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            try
            {
                // If Session["con"] is missing, ToString throws here and the catch below skips the
                // log shrink; the later blocks still run.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
           
                string dbname = builder.InitialCatalog.ToString();
                // One batch: switch to SIMPLE recovery, shrink the log file toward a 1 MB target,
                // then go back to FULL. The log's logical name is assumed to be the catalog name
                // plus "_Log", so a catalog named Payroll targets Payroll_Log.
                Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " ALTER DATABASE " + dbname + " SET RECOVERY SIMPLE;"
                                + " DBCC SHRINKFILE(" + dbname + "_Log, 1);"
                                + " ALTER DATABASE " + dbname + " SET RECOVERY FULL ");
            }
            catch (Exception ex) { }
            try
            {
                // Adds the device serial/IP column to the raw punch table of the application
                // database; once it exists, the ADD throws and is caught, so later loads do
                // nothing here.
                Database.ExecuteText(Database._WF_APPLICATION, "  alter table   tran_machinerawpunch Add  DeviceIp_SRNo Nvarchar(50)");
            }
            catch (Exception ex) { }
            try
            {
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  Tran_machinerawpunch Add temp Nvarchar(5) ");
            }
            catch (Exception ex) { }
            try
            {
                // The default constraint is in the same try as the column, so it is only created
                // on the run that adds Active; once the column exists, the ADD throws and the
                // constraint line is skipped.
                Database.ExecuteText(Database._WF_APPLICATION, "Alter table  Machinedetails Add Active int ");
                Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Machinedetails ADD CONSTRAINT df_Active DEFAULT 1  FOR Active");
            }
            catch (Exception ex) { }
            try
            {
                // ALTER COLUMN to the same type can be repeated without error, so this runs on
                // every first load of the page.
                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE mst_machineType1 ALTER COLUMN pwd   varchar(50)");
               
            }
            catch { }
        }
    }

    /// <summary>
    /// Leaves the update page for welcome.aspx without running any SQL.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
    /// <summary>
    /// Turns a string into its UTF-8 bytes and then into Base64 text; for example "500" becomes the
    /// Base64 form of its three bytes. The result is reversible by Decryptdata.
    /// </summary>
    private string Encryptdata(string password)
    {
        string strmsg = string.Empty;
        byte[] encode = new byte[password.Length];
        // GetBytes returns a new array sized by the UTF-8 byte count, which can exceed the
        // character count (a char like é takes two bytes), so the array allocated on the line
        // above is replaced.
        encode = Encoding.UTF8.GetBytes(password);
        strmsg = Convert.ToBase64String(encode);
        return strmsg;
    }
    /// <summary>
    /// Reverses Encryptdata: Base64 text back to bytes, then UTF-8 bytes to characters. Input that
    /// is not valid Base64 makes Convert.FromBase64String throw a FormatException, which reaches
    /// the caller.
    /// </summary>
    private string Decryptdata(string encryptpwd)
    {
        string decryptpwd = string.Empty;
        UTF8Encoding encodepwd = new UTF8Encoding();
        Decoder Decode = encodepwd.GetDecoder();
        byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
        // Asks the decoder for the exact character count first so the char array can be sized
        // before GetChars fills it.
        int charCount = Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
        char[] decoded_char = new char[charCount];
        Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
        decryptpwd = new String(decoded_char);
        return decryptpwd;
    }
    /// <summary>
    /// Runs the full upgrade list against the session database, in order. Steps that define
    /// procedures or indexes come after the steps that add the columns they use. Every step catches
    /// its own exceptions, so the click keeps going past a failing step. Only the
    /// UpdateDB.upgradeDBs call is outside a try block.
    /// </summary>
    protected void Btnadd_Click(object sender, EventArgs e)
    {
        // This handler checks Session["con"] rather than Session["uid"], because every statement
        // below needs that connection string.
        if (Session["con"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        string  connstr;
        connstr = HttpContext.Current.Session["con"].ToString();
        // Sets _WF_APPLICATION from the SqlConnFkWeb connection string before the blocks below
        // that target the application database, including the FK_URL and device status procedure
        // steps.
        Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
       
        try
        {
            Database.ExecuteTextDataTable(connstr, " Alter Table   dbo.Mst_EmpOfficeTime Add  cl int ");
        }
        catch (Exception ex) { }

        try
        {
            // Returns two result sets: the employee, office-time policy and shift settings for
            // @Empid, then all rows of Sms_Api. The date filter uses ReginDate as a cutoff when it
            // is longer than 8 characters and today plus 45 days otherwise. For example, a NULL
            // ReginDate has a NULL length and takes the else branch, so the row passes for any
            // @Todate up to 45 days ahead. Only CREATE is issued, so an existing procedure keeps
            // its current body.
            Database.ExecuteText(connstr, "  Create    PROCEDURE [dbo].[Process_Data_1] @Empid  Nvarchar(25),  @FromDate Nvarchar(25), @Todate  Nvarchar(25) , @temp   Nvarchar(10), @temp1 Nvarchar(10)  " +
  "as begin select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2, txtLate3, txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, txtEalry3, txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4, a.adminnotification, a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, b.maxotsetting, b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId, a.ShiftType, a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour, b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate, b.RequiredPunch,  b.SinglePunchValue, s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, s1.LunchDeduct_lunchbreakexceeds, s1.MinPresentForWO, AWAasAAA, 'False' as HLAasAAA, otformula, b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and(case when   len(ReginDate) > 8 then  DATEADD(DAY, 0, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date) and a.shiftid = s1.shiftid and a.EmpId = @Empid  Select * from Sms_Api end ");
        }
        catch (Exception ex) { }
        try
        {
            // Creates the procedure on the first run. On later runs CREATE fails and the ALTER
            // that follows replaces the body, so the pair leaves the current definition in place
            // either way. It returns -1 for a null or empty device id. It returns -2 when no
            // RESET_FK command is in WAIT status or the transaction fails. Otherwise it returns 0
            // with @trans_id set to the waiting command's id.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Create  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), " +
   "@trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   " +
   "SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       " +
   "return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans" +
   " where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM" +
   " tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     " +
   "Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id " +
   "AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      " +
   "rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex) { }
        try
        {
            // Inside one transaction the cursor deletes parameters and results of every RUN
            // transaction for the device, marks those RUN rows CANCELLED, and marks the device's
            // RESET_FK rows RESULT. A failure rolls all of this back and clears @trans_id.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), " +
 "@trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   " +
 "SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       " +
 "return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans" +
 " where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM" +
 " tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     " +
 "Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id " +
 "AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      " +
 "rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Create  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), " +
"@trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   " +
"SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       " +
"return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans" +
" where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM" +
" tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     " +
"Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id " +
"AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      " +
"rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter  PROCEDURE[dbo].[usp_check_reset_fk_cmd] @dev_id varchar(24), " +
"@trans_id varchar(16) output AS BEGIN SET NOCOUNT ON; select @trans_id = ''   if @dev_id is null or len(@dev_id) = 0  return -1   " +
"SELECT @trans_id = trans_id FROM tbl_fkcmd_trans where device_id = @dev_id AND cmd_code = 'RESET_FK' AND status = 'WAIT'    if @@ROWCOUNT = 0       " +
"return -2  begin transaction    BEGIN TRY   declare @trans_id_tmp as varchar(16)    declare @csrTransId as cursor   set @csrTransId = Cursor For select trans_id from tbl_fkcmd_trans" +
" where device_id = @dev_id AND status = 'RUN' Open @csrTransId    Fetch Next From @csrTransId Into @trans_id_tmp  While(@@FETCH_STATUS = 0)   begin DELETE FROM" +
" tbl_fkcmd_trans_cmd_param WHERE trans_id = @trans_id_tmp          DELETE FROM tbl_fkcmd_trans_cmd_result WHERE trans_id = @trans_id_tmp     " +
"Fetch Next From @csrTransId Into @trans_id_tmp      end close @csrTransId UPDATE tbl_fkcmd_trans SET status = 'CANCELLED', update_time = GETDATE() WHERE device_id = @dev_id " +
"AND status = 'RUN'     UPDATE tbl_fkcmd_trans SET status = 'RESULT', update_time = GETDATE() WHERE device_id = @dev_id AND cmd_code = 'RESET_FK' END TRY    BEGIN CATCH      " +
"rollback transaction        select @trans_id = ''     return -2    END CATCH commit transaction return 0 END");
        }
        catch (Exception ex) { }
        try
        {
            // FK_URL has to exist before the procedure below is created, because the procedure
            // body inserts into and updates that column.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
        }
        catch (Exception ex) { }

        try
        {
            // Upsert keyed on device_id. If no row has the id, a new row is inserted with
            // connected = 1; otherwise that row's name, times, info and FK_URL are overwritten.
            // Empty id or name returns -1, an error after the write rolls back and returns -2, and
            // success returns 0.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Create  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update " +
     "datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 " +
     "if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 " +
     "begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, " +
     "@fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time " +
     "= @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction" +
     " return 0 END ");
        }
        catch (Exception ex) { }
        try
        {
            // ALTER after CREATE gives the same result whether or not the procedure already
            // existed.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), " +
    "@tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  " +
    "SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  " +
    "SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin " +
    "INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) " +
    "VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status " +
    "SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update," +
    "last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter table  user_info Add  user_type  int");

        }
        catch (Exception ex) { }
        try
        { 
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
        }
        catch (Exception ex) { }

        try
        { 
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Create  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update " +
     "datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 " +
     "if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 " +
     "begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, " +
     "@fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time " +
     "= @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction" +
     " return 0 END ");
        }
        catch (Exception ex) { }
        try
        { 
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), " +
    "@tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  " +
    "SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  " +
    "SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin " +
    "INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) "+
    "VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status " +
    "SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update," +
    "last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex) { }

        try
        {
            // Widens IsDyndns to Nvarchar(max); repeating the same ALTER COLUMN succeeds, so this
            // step never depends on earlier runs.
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE Mst_machinetype1 ALTER COLUMN IsDyndns Nvarchar(max)");
        }
        catch (Exception ex) { }
        try
        {
            // Repeats the FK_URL column and device status procedure steps on the application
            // database, so both databases get the same upsert procedure.
            Database.ExecuteText(Database._WF_APPLICATION, " Alter Table  tbl_fkdevice_status Add  FK_URL Nvarchar(max)");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Create  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), @tm_last_update " +
     "datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 " +
     "if len(@dev_name) < 1 return -1 begin transaction  SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 " +
     "begin INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) VALUES(@dev_id, @dev_name, 1, @tm_last_update, " +
     "@fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time " +
     "= @tm_last_update,last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction" +
     " return 0 END ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, " Alter  PROCEDURE  [dbo].[usp_update_device_conn_status_new] @dev_id varchar(24), @dev_name varchar(24), " +
    "@tm_last_update datetime, @fktm_last_update datetime, @dev_info Nvarchar(max), @FK_URL   Nvarchar(max) AS BEGIN  " +
    "SET NOCOUNT ON; declare @dev_registered int if len(@dev_id)  < 1 return -1 if len(@dev_name) < 1 return -1 begin transaction  " +
    "SELECT @dev_registered = COUNT(device_id) from tbl_fkdevice_status  WHERE device_id = @dev_id if  @dev_registered = 0 begin " +
    "INSERT INTO tbl_fkdevice_status(device_id, device_name, connected, last_update_time, last_update_fk_time, device_info, FK_URL) " +
    "VALUES(@dev_id, @dev_name, 1, @tm_last_update, @fktm_last_update, @dev_info, @FK_URL) end else  begin UPDATE tbl_fkdevice_status " +
    "SET device_id = @dev_id, device_name = @dev_name, connected = 1,FK_URL = @FK_URL, last_update_time = @tm_last_update," +
    "last_update_fk_time = @fktm_last_update,device_info = @dev_info  WHERE device_id = @dev_id end  if @@error <> 0  begin rollback transaction return -2 end commit transaction return 0 END ");
        }
        catch (Exception ex) { }
        try
        {
            // Active employees' ReginDate is set to NULL first so that the type change below has
            // no text left to convert for those rows. Inactive rows keep their values and can
            // still make the ALTER fail, which the catch absorbs.
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " update mst_employee  set ReginDate = NULL where Active = 1 ");
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "  ALTER TABLE Mst_Employee ALTER COLUMN   ReginDate  datetime ");
          }
        catch (Exception ex) { }
        try
        {
            // All sixteen late/early columns are in one ADD, so they are created together or not
            // at all; if any of them already exists, the whole statement fails.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble  Mst_EmpOfficeTime Add  txtEalry1 Nvarchar(25), txtEalry2 Nvarchar(25), txtEalry3 Nvarchar(25), txtEalry4 Nvarchar(25)," +
    "cboEarlyded1 Nvarchar(5), cboEarlyded2 Nvarchar(5), cboEarlyded3 Nvarchar(5), cboEarlyded4 Nvarchar(5)," +
    "txtLate1 Nvarchar(25), txtLate2 Nvarchar(25), txtLate3 Nvarchar(25), txtLate4 Nvarchar(25)," +
    "cboLateded1 Nvarchar(5), cboLateded2 Nvarchar(5), cboLateded3 Nvarchar(5), cboLateded4 Nvarchar(5) ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble  Mst_EmpOfficeTime Add  chkActiveEralygoing  int ,chkativelate int  ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add EAddress varchar(400)");
        }
        catch (Exception ex) { }
        try
        {
            // The four ADDs share one try, so the first one that fails skips the rest. If
            // Mst_Employee already has TeleGramapi, the chatid and Mst_User columns are not
            // attempted here.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee Add chatid Nvarchar(50)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");

        }
        catch (Exception ex) { }
        try
        { 
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add bankName Nvarchar(400),BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");
        }
        catch (Exception ex) { }
        try
        {
            // IsNIghtshift must exist before the punch procedures below are created, because they
            // read it from mst_shift.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)   ");
        }
        catch (Exception ex) { }
        try
        {
            // Skips the insert when a punch with the same card, time and device already exists; in
            // that case @STATUS holds that count, for example 1, and the other outputs stay
            // unassigned. Machine number and in/out are re-read from Mst_MachineType1 by device
            // address, replacing the passed values when a row matches. On insert @STATUS is the
            // table's highest id plus 1 (41 gives 42, an empty table gives 1). @STATUS1 is the
            // employee id, @STATUS2 that id if attendance exists for the punch date, @STATUS3 1
            // when Sms_Api has active values, and @STATUS5 1 for a night shift. Errors roll back
            // and set @STATUS to -1 and the rest to 0.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Create   PROCEDURE[dbo].[Insert_Tran_ManualPunch_New] @Cardno Nvarchar(15), " +
"@PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT, @STATUS1 Bigint OUTPUT, " +
"@STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4 Bigint OUTPUT, @STATUS5 Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  " +
"from tran_machinerawpunch  where cardno = @Cardno  and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno from Mst_MachineType1  where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 " +
"where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, " +
"@inOut, @DeviceIp_SRNo) SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee  where cardno = @Cardno " +
" SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select top 1  shiftcode from mst_employee where CardNo = @Cardno ) " +
" select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = 0 IF(Select COUNT(active)  from Sms_Api ) > 0 " +
" BEGIN SELECT @STATUS3 = 1 END END COMMIT TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0 ROLLBACK TRAN btrninsert RETURN  END CATCH  ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter   PROCEDURE[dbo].[Insert_Tran_ManualPunch_New] @Cardno Nvarchar(15), " +
"@PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT, @STATUS1 Bigint OUTPUT, " +
"@STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4 Bigint OUTPUT, @STATUS5 Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  " +
"from tran_machinerawpunch  where cardno = @Cardno  and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno from Mst_MachineType1  where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 " +
"where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, " +
"@inOut, @DeviceIp_SRNo) SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee  where cardno = @Cardno " +
" SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select top 1  shiftcode from mst_employee where CardNo = @Cardno ) " +
" select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = 0 IF(Select COUNT(active)  from Sms_Api ) > 0 " +
" BEGIN SELECT @STATUS3 = 1 END END COMMIT TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0 ROLLBACK TRAN btrninsert RETURN  END CATCH  ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)   ");
        }
        catch (Exception ex) { }
        try
        {
            // This ALTER runs after the one above, so its body is the one left in place. Here the
            // shift lookup has no TOP 1; if more than one employee row has the card, the subquery
            // raises an error and the CATCH returns @STATUS -1.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter   PROCEDURE [dbo].[Insert_Tran_ManualPunch_New] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25)," +
"@machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT, @STATUS1 Bigint OUTPUT, @STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4 Bigint OUTPUT, @STATUS5 Bigint OUTPUT" +
" AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno " +
" and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno from Mst_MachineType1  where MAchineip = @DeviceIp_SRNo  select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo" +
" IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch  insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day," +
" temp, inOut, DeviceIp_SRNo)  Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee" +
"  where cardno = @Cardno  SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select shiftcode from mst_employee where CardNo = @Cardno )  " +
"select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = 0 IF(Select COUNT(active)  " +
"from Sms_Api ) > 0  BEGIN SELECT @STATUS3 = 1 END END COMMIT  TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF  SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0" +
" ROLLBACK TRAN btrninsert RETURN  END CATCH ");
        }
        catch (Exception ex) { }


        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "ALTER TABLE Mst_machinetype1 ALTER COLUMN IsDyndns Nvarchar(max)");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter table mst_employee   Add  WeekTimeZone5 int  ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " alter table  Mst_Employee Add   verifyno   Nvarchar(255) ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add bankName Nvarchar(400),BankAc_number Nvarchar(100),Bank_Ifsc_Code Nvarchar(100)");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee  Add EAddress varchar(400)");
        }
        catch (Exception ex) { }

        try
        {

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_Employee Add TeleGramapi Nvarchar(225)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Mst_employee Add chatid Nvarchar(50)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table Dbo.Mst_User Add TeleGramapi Nvarchar(155)");

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table dbo.Mst_User Add chatid Nvarchar(50)");

        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble Mst_employee Add ProfilePic Image ");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Alter Table   mst_user Add Department_per Nvarchar(max)");
        }
        catch (Exception ex) { }

        try
        {
            // Builds a comma list of every department id; rows 3, 5 and 9 give "3,5,9," and the
            // trailing comma is removed to give "3,5,9". The list is then written to
            // Department_per for users whose parent_user_id is 1. This relies on the column added
            // in the step just above.
            DataTable deptRows = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select   DeptId  from  Mst_Department  ");
            String deptIds = "";
            for (int i = 0; i <= deptRows.Rows.Count - 1; i++)
            {
                deptIds = deptIds + deptRows.Rows[i]["DeptId"].ToString() + ",";
            }
            if (deptIds.Length > 0)
            {
                deptIds = deptIds.Remove(deptIds.Length - 1);

                Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update mst_user set  Department_per='" + deptIds + "'   where parent_user_id=1 ");
            }
            else
            {
                // With no departments the list becomes "0", but no update is issued in this
                // branch.
                deptIds = "0";
            }
        }
        catch (Exception ex) { }
        try
        {
            try
            {
                // The Totalemployee value is written only on the run that adds the column; when
                // the column already exists, the ADD throws and the update is skipped, so an
                // existing value is kept.
                Database.ExecuteText(Session["con"].ToString(), "Alter table  config Add    Totalemployee varchar(200)");
                // Stores the Base64 form of "500" from Encryptdata in every Config row.
                Database.ExecuteText(Session["con"].ToString(), "update dbo.Config  set  Totalemployee='" + Encryptdata("500") + "'");
            }
            catch (Exception ex) { }
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter table mst_employee   Add  ActiveFlag int");
        }
        catch (Exception ex) { }

        try
        {

            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter table mst_employee   Add  ActiveFlag int  ");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " Alter table mst_employee   Add  WeekTimeZone5 int  ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), " alter table  Mst_Employee Add   verifyno   Nvarchar(255) ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(Database._WF_APPLICATION, "Alter table  Machinedetails Add Active int ");
            Database.ExecuteText(Database._WF_APPLICATION, "ALTER TABLE Machinedetails ADD CONSTRAINT df_Active DEFAULT 1  FOR Active");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(connstr, "Alter table Mst_LeaveApplication Alter column  ApprovedBy Nvarchar(100)");
        }
        catch (Exception ex) { }
        try
        {
            // Whichever inOut ADD succeeds first sets the width (6 here, 10 at the later step);
            // the other then fails because the name already exists.
            Database.ExecuteTextDataTable(connstr, "Alter table  Tran_Machinerawpunch  Add  inOut Nvarchar(6)");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteTextDataTable(connstr, "Alter table  Mst_LeaveOpening Add  Month_No int, Temp1 Nvarchar(20)");
        }
        catch (Exception ex) { }
        try
        {
            // Single-output version of the punch insert. It uses the same duplicate check and
            // device lookup, and the same max id plus 1 value in @STATUS; -1 means the transaction
            // was rolled back.
            Database.ExecuteTextDataTable(connstr, "  Create  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteTextDataTable(connstr, "  Alter  PROCEDURE [dbo].[Insert_Tran_ManualPunch] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25), @machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS Bigint OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo  INT  Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = count(cardno)  from tran_machinerawpunch  where cardno = @Cardno and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo  select @machineno = Machineno from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo select @inOut = in_Out from Mst_MachineType1 where MAchineip = @DeviceIp_SRNo IF @STATUS = 0 BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch insert  into tran_machinerawpunch(cardno, PunchDateTime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo) Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo) END COMMIT TRAN btrninsert  SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteTextDataTable(connstr, "alter table  tran_machinerawpunch add  inOut nvarchar(10)");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(connstr, "Alter Table  Tran_Attendance Add  latesmstext varchar(5000) ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(connstr, "Alter Table  Tran_Attendance Add  Sms1Text varchar(5000) ");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(connstr, " Alter table tbl_realtime_enroll_data Add  Model Nvarchar(50)");
        }
        catch (Exception ex) { }
        try
        {
            // Device user table with an identity key. When the table already exists, CREATE throws
            // and the catch moves on.
            Database.ExecuteText(connstr, "CREATE TABLE [dbo].[tbl_user]([u_id][int] IDENTITY(1, 1) NOT NULL,[dev_id][varchar](50) NOT NULL,  [user_id][varchar](50) NOT NULL, [name][varchar](50) NOT NULL, [privilige][varchar](24) NOT NULL, [regtime][datetime] NOT NULL, [note][varbinary](max) NULL, PRIMARY KEY CLUSTERED ( [u_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY] ) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(connstr, "CREATE TABLE [dbo].[tbl_user]([u_id][int] IDENTITY(1, 1) NOT NULL,[dev_id][varchar](50) NOT NULL,  [user_id][varchar](50) NOT NULL, [name][varchar](50) NOT NULL, [privilige][varchar](24) NOT NULL, [regtime][datetime] NOT NULL, [note][varbinary](max) NULL, PRIMARY KEY CLUSTERED ( [u_id] ASC )WITH(PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON[PRIMARY] ) ON[PRIMARY] TEXTIMAGE_ON[PRIMARY]");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(connstr, "Alter table Tran_ManualPunch_loc Add lan varchar(80),long varchar(80)");
        }
        catch (Exception ex) { }
        try
        {
            Database.ExecuteText(connstr, "Alter table Tran_ManualPunch_loc Add ImeiNo varchar(130)");
        }
        catch (Exception ex) { }

        try
        {
            // Conveyance claim table. Its id is an identity column, so inserts don't supply it.
            Database.ExecuteText(connstr, "Create Table mst_convence_Register(id Bigint identity(1,1),Empid int,Remakr1 Nvarchar(255),convinceDate datetime ,Amount int,Description Nvarchar(255),ISimage int, Approvedby int ,Approved_Desc Nvarchar(255), on_date datetime,Approveddate datetime)");
        }
        catch (Exception ex) { }
        try
        {
            // Inserts one claim with the employee, date, remark and amount. @STATUS is set to the
            // highest id plus 1 before the insert, so on an empty table it is 1. Errors roll back
            // and set @STATUS to -1.
            Database.ExecuteText(connstr, "   CREATE  PROCEDURE [dbo].[Insert_convence_Register] @Empid Nvarchar(15),@PunchDatetime Nvarchar(25), @Remakr1 Nvarchar(255), @Amount int, @STATUS Bigint OUTPUT   AS SET NOCOUNT ON DECLARE @ErrorNo INT Begin try SELECT @STATUS = 0 BEGIN TRAN btrninsert select @STATUS = isnull(max(id), 0) + 1   from mst_convence_Register insert into mst_convence_Register(Empid, convinceDate, Remakr1, Amount) Values(@Empid, @PunchDatetime, @Remakr1, @Amount) COMMIT TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1 ROLLBACK TRAN btrninsert RETURN  END CATCH ");
        }
        catch (Exception ex) { }
        try
        {
            // Looks the column up in sys.columns first, so the three mst_user ADDs in the batch
            // below run only when DeviceToken is missing. All three ADDs are sent as one batch.
            string sql = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='mst_user')";
            if (Database.ExecuteTextDataTable(connstr, sql).Rows.Count == 0)
            {
                Database.ExecuteText(connstr, "ALTER TABLE mst_user  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE mst_user  ADD  type int;alter table mst_user add  adminnotification int");
            }
            string employeeColumnSql = "select 1 from sys.columns where name='DeviceToken' and  object_id=(select object_id from sys.objects where name='MST_EMPLOYEE')";
            if (Database.ExecuteTextDataTable(connstr, employeeColumnSql).Rows.Count == 0)
            {
                Database.ExecuteText(connstr, "ALTER TABLE MST_EMPLOYEE  ADD  DeviceToken VARCHAR(MAX);ALTER TABLE MST_EMPLOYEE  ADD  type int;alter table mst_employee add  adminnotification int");
            }
            // Creates SplitString only when no object of that name exists. For example, 'a,b' with
            // ',' gets a delimiter appended to make 'a,b,'. The loop then emits 'a', keeps 'b,',
            // emits 'b', and stops once no delimiter is left.
            string splitFunctionSql = "select 1 from sys.objects where  name ='SplitString'";
            if (Database.ExecuteTextDataTable(connstr, splitFunctionSql).Rows.Count == 0)
            {
                string createSplitFunctionSql = "Create FUNCTION [dbo].[SplitString]  \r\n" +
"(      \r\n" +
"      @Input NVARCHAR(MAX),  \r\n" +
"      @Character CHAR(1)  \r\n" +
")  \r\n" +
"RETURNS @Output TABLE (  \r\n" +
"      Item NVARCHAR(1000)  \r\n" +
")  \r\n" +
"AS  \r\n" +
"BEGIN  \r\n" +
"      DECLARE @StartIndex INT, @EndIndex INT  \r\n" +
"   \r\n" +
"      SET @StartIndex = 1  \r\n" +
"      IF SUBSTRING(@Input, LEN(@Input) - 1, LEN(@Input)) <> @Character  \r\n" +
"      BEGIN  \r\n" +
"            SET @Input = @Input + @Character  \r\n" +
"      END  \r\n" +
"   \r\n" +
"      WHILE CHARINDEX(@Character, @Input) > 0  \r\n" +
"      BEGIN  \r\n" +
"            SET @EndIndex = CHARINDEX(@Character, @Input)  \r\n" +
"             \r\n" +
"            INSERT INTO @Output(Item)  \r\n" +
"            SELECT SUBSTRING(@Input, @StartIndex, @EndIndex - 1)  \r\n" +
"             \r\n" +
"            SET @Input = SUBSTRING(@Input, @EndIndex + 1, LEN(@Input))  \r\n" +
"      END  \r\n" +
"   \r\n" +
"      RETURN  \r\n" +
"END\r\n";
                Database.ExecuteText(connstr, createSplitFunctionSql);
            }
        }
        catch { }
        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "alter table  tran_attendance add ShiftType Nvarchar(20)");
        }
        catch (Exception ex) { }

        try
        {
            // A unique index fails to build if RowId already has repeated values or the index
            // exists; either way the catch moves on.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "CREATE UNIQUE INDEX tran_attendanceData1 ON tran_attendance (RowId)");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "CREATE UNIQUE INDEX tran_machinerawpunch1 ON Tran_MachineRawPunch (Tran_MachineRawPunchId)");
        }
        catch (Exception ex) { }

        // Runs outside any try, so an exception here ends the click before the remaining steps and
        // the completion message.
        UpdateDB.upgradeDBs(HttpContext.Current.Session["con"].ToString());
        connstr = HttpContext.Current.Session["con"].ToString();

       
        try
        {
            // Allows at most one attendance row per EmpId and DateOFFICE; creation fails if
            // existing data already breaks that.
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "CREATE UNIQUE NONCLUSTERED INDEX [index_name12] ON [dbo].[Tran_Attendance] ([EmpId] ASC, [DateOFFICE] ASC )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ");
        }
        catch (Exception ex) { }
        
        try
        {
            string sql = "alter table mst_employee add  Branch_Names  nvarchar(255),CompanyNames  nvarchar(255),Dept_Names  nvarchar(255),Desig_Names  nvarchar(255)";
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), sql);
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble  Mst_EmpOfficeTime Add  txtEalry1 Nvarchar(25), txtEalry2 Nvarchar(25), txtEalry3 Nvarchar(25), txtEalry4 Nvarchar(25)," +
  "cboEarlyded1 Nvarchar(5), cboEarlyded2 Nvarchar(5), cboEarlyded3 Nvarchar(5), cboEarlyded4 Nvarchar(5)," +
  "txtLate1 Nvarchar(25), txtLate2 Nvarchar(25), txtLate3 Nvarchar(25), txtLate4 Nvarchar(25)," +
  "cboLateded1 Nvarchar(5), cboLateded2 Nvarchar(5), cboLateded3 Nvarchar(5), cboLateded4 Nvarchar(5) ");
        }
        catch (Exception ex) { }



        try
        {
            Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Alter TAble  Mst_EmpOfficeTime Add  chkActiveEralygoing  int ,chkativelate int  ");
        }
        catch (Exception ex) { }

        try
        {
            Database.ExecuteText(connstr, " alter table Tran_ManualPunch_loc add remark1 nvarchar(255)");
        }
        catch (Exception ex) { }

        try
        {
            // The update shares the try with the ADD, so existing TourAmt values are set to 0 only
            // on the run that creates the column.
            Database.ExecuteText(connstr, "alter  table  MSt_employee Add TourAmt varchar(10)  ");
            Database.ExecuteText(connstr, "update  MSt_employee set  TourAmt=0 ");
        }
        catch (Exception ex) { }

        try
        { 
            Database.ExecuteText(connstr, "alter table mst_user add  adminnotification int ");
        }
        catch (Exception ex) { }


        try
        {  
            Database.ExecuteText(connstr, "alter table mst_employee add  adminnotification int");
        }
        catch (Exception ex) { }
        // The message is added after every step, including ones whose exceptions were caught
        // above; only an exception from upgradeDBs stops it from being shown.
        ListBox1.Items.Add("Database Update Complete");
    }
    /// <summary>
    /// Converts ReginDate to datetime in four ordered steps. Any value that isn't a date, NULL
    /// included since ISDATE(NULL) is 0, first becomes 1900-01-01, so the ALTER has only
    /// convertible text. Active rows dated in 1900 are then set back to NULL, and inactive rows
    /// that are NULL get 1900-01-01. For example, an active row holding 'abc' ends as NULL, and an
    /// inactive NULL ends as 1900-01-01. All four share one try, so a failed ALTER skips the two
    /// updates after it.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        try
        {
            Database.ExecuteTextDataTable(Session["con"].ToString(), " update   mst_Employee  set   ReginDate='1900-01-01' where  isdate(ReginDate)=0  ");
            Database.ExecuteTextDataTable(Session["con"].ToString(), "  ALTER TABLE Mst_Employee ALTER COLUMN   ReginDate  datetime ");
            Database.ExecuteTextDataTable(Session["con"].ToString(), " update   mst_Employee  set   ReginDate=null where  year(ReginDate)=1900  and Active=1 ");
            Database.ExecuteTextDataTable(Session["con"].ToString(), " update   mst_Employee  set   ReginDate='1900-01-01' where   ReginDate is NULL and Active=0   ");
        }
        catch (Exception ex) { }

    }
}
