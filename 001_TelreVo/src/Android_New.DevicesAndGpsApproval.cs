/*
 * Serves JSON-over-GET web methods for an attendance system's mobile client: holiday deletion,
 * device registration, editing and listing, device model and server lookup, GPS punch review and
 * approval, and leave application lists. Each web method first picks a connection string. The one
 * fixed loginname 5550100199 uses setcon(), and any other loginname is trimmed and passed to
 * setcon_Multiuser. Tenant data is then read or written through that string, while device
 * registration and deletion also reach shared databases named in the configuration. Parameterised
 * SQL goes through RunSafeQuery and RunSafeCommand, which open a new connection for each call, and
 * tabular results become JSON arrays through ConvertDataTabletoString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using System.Web.Script.Serialization;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;
using TelreVo;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using System.Net.Mail;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Google.Apis.Auth;
using RestSharp;
using FirebaseAdmin;
using Google.Apis.Auth.OAuth2;

public partial class Android_New : System.Web.Services.WebService
{




    //holiday list

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Delete_Holiday(string loginname, string username,  string HolidayID)
    {
        // Sent back to the caller as is; on failure it carries the exception message instead of
        // the success text.
        string returnmsg = "";
        string getConStr = string.Empty;
        // Only this exact, untrimmed loginname uses setcon(); every other value is trimmed and
        // goes to setcon_Multiuser. The same split opens each web method below.
        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());

        }

        
        // Errors from the delete become the returned text rather than being thrown to the caller.
        try
        {
            // A HolidayID that matches no row raises no error, so the success text is returned in
            // that case too.
            RunSafeCommand(getConStr, "Delete from dbo.Mst_Holiday   Where HolidayId=@HolidayID", new SqlParameter("@HolidayID", HolidayID));
            returnmsg = " Holiday Deleted";

            return returnmsg;
        }
        catch (Exception ex)
        {
            returnmsg = ex.Message.ToString();
            return returnmsg;
        }
    }




    //Device 

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GetLastDeviceid(string loginname, string username)
    {
        // Stays empty only if the query returns no row; an aggregate without GROUP BY returns one
        // row, so in practice it holds a number.
        string ReturnMsg = "";

        if (loginname == "5550100199")
        {
        // isnull turns an empty table into 1, so the first number suggested is 2. With numbers 1,
        // 4 and 7 already present, the max is 7 and 8 is suggested. Int32.Parse throws if the
        // largest MachineNo is not a whole number, and the exception reaches the caller.
        DataTable Dt = Database.ExecuteTextDataTable(setcon(), " Select  isnull(Max(MachineNo),1) as DeviceId  from mst_machineType1");
        if (Dt.Rows.Count > 0)
        {
                ReturnMsg = (Int32.Parse(Dt.Rows[0]["DeviceId"].ToString().Trim()) + 1).ToString();

        }
        }
        else
        {
            // Same next-number query, run against the tenant's own database.
            DataTable Dt = Database.ExecuteTextDataTable(setcon_Multiuser(loginname.Trim()), " Select  isnull(Max(MachineNo),1) as DeviceId  from mst_machineType1");
            if (Dt.Rows.Count > 0)
            {
                ReturnMsg = (Int32.Parse(Dt.Rows[0]["DeviceId"].ToString().Trim()) + 1).ToString();

             }
        }

        return ReturnMsg;
    }

    /// <summary>
    /// Registers a device in the tenant's mst_machineType1. For the fixed loginname it only checks
    /// that the device number is free. Other logins also need the serial to be absent from
    /// MachineDetails in the shared SqlConnFkWeb database, and when IsRealtimeCloud is "1" the
    /// serial must also be listed in DeviceList of SqlConnFkWeb_SSA. Columns are reused: MachineIp
    /// holds the serial, pwd the name, IsDyndns the enrollment sync serial, In_out the mode.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string AddDevice(string loginname, string username, string Deviceno, string Device_SerialNo, string Device_In_Out_Mode, string Device_Model, int Branchid, string Device_Name, string Srno_for_synchronizationEnrollment, string DevicePort, string TimeZone)
    {
        // The outcome is reported only through this text, so callers tell success from rejection
        // by comparing strings.
        string Returnmsg = "";
        string getConStr = string.Empty;


        if (loginname == "5550100199")
        {

            getConStr = setcon();
            // Duplicate device numbers are rejected before any insert; the check compares Deviceno
            // as passed, untrimmed.
            if (RunSafeQuery(getConStr, " select MachineNo from  dbo.mst_machineType1 where  MachineNo=@Deviceno", new SqlParameter("@Deviceno", Deviceno)).Rows.Count > 0)
            {
                Returnmsg = "Message : This device No already exist in the records";
                return Returnmsg;
            }

            // Branchid is an int and is joined into the text, and UserId is fixed at 1.
            // DeviceParameters supplies the other eight named values in one array.
            RunSafeCommand(getConStr, "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) Values(@Deviceno,@Device_Model,@Device_SerialNo,@DevicePort,@Device_Name," + Branchid + ",1,@Srno_for_synchronizationEnrollment, @Device_In_Out_Mode,@TimeZone)", DeviceParameters(Deviceno, Device_SerialNo, Device_In_Out_Mode, Device_Model, Device_Name, Srno_for_synchronizationEnrollment, DevicePort, TimeZone));
            Returnmsg = "Device Add Successfully";
        }
        else
        {

            // Shared registry database holding serial numbers across tenants, separate from the
            // tenant connection chosen below.
            string Data_Base_Con = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;

            getConStr = setcon_Multiuser(loginname.Trim());

            // Device number uniqueness is checked only inside this tenant's database, so two
            // tenants may use the same number.
            if (RunSafeQuery(getConStr, " select MachineNo from  dbo.mst_machineType1 where  MachineNo=@Deviceno", new SqlParameter("@Deviceno", Deviceno)).Rows.Count > 0)
            {
                Returnmsg = "Message : This device No already exist in the records";
                return Returnmsg;
            }

            // The trimmed serial must be unused in the shared registry, so one serial can be
            // registered to only one tenant. This branch sets a message but does not return;
            // control falls through to the end.
            if (RunSafeQuery(Data_Base_Con, " select srno from MachineDetails where srno=@Device_SerialNo ", new SqlParameter("@Device_SerialNo", Device_SerialNo.Trim())).Rows.Count > 0)
            {
                Returnmsg = "This Device Serial No Already Exist In Data";
            }
            else
            {
                // The flag is read from the connectionStrings section and compared as text; any
                // value other than "1" skips the eligibility check.
                if (ConfigurationManager.ConnectionStrings["IsRealtimeCloud"].ConnectionString.ToString() == "1")
                {
                    try
                    {

                        string Data_Base_Con_SSA = ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString;

                        // A serial absent from DeviceList stops the call with no write at all;
                        // only listed serials go on to the two inserts.
                        if (RunSafeQuery(Data_Base_Con_SSA, "Select DeviceSrno from  DeviceList Where DeviceSrno=@Device_SerialNo", new SqlParameter("@Device_SerialNo", Device_SerialNo.Trim())).Rows.Count == 0)
                        {
                            Returnmsg = "Message:This device is not eligible for the one-year free subscription offer. To continue using this device, please purchase a  subscription.";

                        }
                        else
                        {


                            // The registry row is written first, storing the tenant connection
                            // string as Domain and the serial as passed; the tenant device row
                            // follows.
                            RunSafeCommand(Data_Base_Con, "Insert Into MachineDetails(Domain,srno,loginID) Values(@Domain,@Device_SerialNo,@loginID)", new SqlParameter("@Domain", getConStr), new SqlParameter("@Device_SerialNo", Device_SerialNo), new SqlParameter("@loginID", loginname.Trim()));

                            // Recomputes the same tenant connection string already held in
                            // getConStr.
                            getConStr = setcon_Multiuser(loginname.Trim());
                            RunSafeCommand(getConStr, "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) Values(@Deviceno,@Device_Model,@Device_SerialNo,@DevicePort,@Device_Name," + Branchid + ",1,@Srno_for_synchronizationEnrollment, @Device_In_Out_Mode,@TimeZone)", DeviceParameters(Deviceno, Device_SerialNo, Device_In_Out_Mode, Device_Model, Device_Name, Srno_for_synchronizationEnrollment, DevicePort, TimeZone));
                            Returnmsg = "Device Add Successfully";


                        }
                    }
                    catch (Exception ex)
                    {
                        // Matched on the exact SQL Server error text. When DeviceList is missing
                        // it is created empty and the device is not added, so Returnmsg stays
                        // empty. Any other exception is also swallowed and likewise yields an
                        // empty string.
                        if (ex.Message.ToString() == "Invalid object name 'DeviceList'.")
                        {
                            // Creates the table the eligibility check reads, with DeviceSrno as
                            // the matched column, an identity Srno and an on_date that defaults to
                            // the insert time.
                            Database.ExecuteText(ConfigurationManager.ConnectionStrings["SqlConnFkWeb_SSA"].ConnectionString, "CREATE TABLE[dbo].[DeviceList]( [DeviceSrno][varchar](60) NULL,  [Remark][varchar](50) NULL, [Srno][int] IDENTITY(1, 1) NOT NULL, [on_date][datetime] NULL CONSTRAINT[DF_DeviceList_on_date]  DEFAULT(getdate()) ) ON[PRIMARY]");
                        }



                    }
                }
                else
                {


                    // Without the cloud flag, any serial not yet in the registry is accepted and
                    // written to both databases in the same order as above.
                    RunSafeCommand(Data_Base_Con, "Insert Into MachineDetails(Domain,srno,loginID) Values(@Domain,@Device_SerialNo,@loginID)", new SqlParameter("@Domain", getConStr), new SqlParameter("@Device_SerialNo", Device_SerialNo), new SqlParameter("@loginID", loginname.Trim()));

                    getConStr = setcon_Multiuser(loginname.Trim());
                    RunSafeCommand(getConStr, "Insert into dbo.mst_machineType1(MachineNo,MachineType,MachineIp,Port,pwd,BranchId,UserId,IsDyndns,In_out,TimeZone1) Values(@Deviceno,@Device_Model,@Device_SerialNo,@DevicePort,@Device_Name," + Branchid + ",1,@Srno_for_synchronizationEnrollment, @Device_In_Out_Mode,@TimeZone)", DeviceParameters(Deviceno, Device_SerialNo, Device_In_Out_Mode, Device_Model, Device_Name, Srno_for_synchronizationEnrollment, DevicePort, TimeZone));
                    Returnmsg = "Device Add Successfully";


                }
            }


        }



        // Also reached by the duplicate-serial, ineligible and table-creation paths, each with its
        // own text or an empty string.
        return Returnmsg;

    }

    /// <summary>
    /// Overwrites the editable columns of the row with the given MachineId. MachineIp, which holds
    /// the serial, is not in the SET list, so the empty serial passed to DeviceParameters is bound
    /// but never referenced. No duplicate check is made on the new Deviceno, and the shared
    /// registry is not touched.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string UpdateDevice(string loginname, string username, int MachineId, string Deviceno, string Device_In_Out_Mode, string Device_Model, int Branchid, string Device_Name, string Srno_for_synchronizationEnrollment, string DevicePort, string TimeZone)
    {
        string Returnmsg = "";
        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

            // MachineId and Branchid are ints and are joined into the text; the other values are
            // bound parameters. A MachineId that matches no row still returns the success text.
            RunSafeCommand(getConStr, "Update  dbo.mst_machineType1 set MachineNo=@Deviceno,MachineType=@Device_Model,Port=@DevicePort,pwd=@Device_Name,BranchId=" + Branchid + ",UserId=1,IsDyndns=@Srno_for_synchronizationEnrollment,In_out=@Device_In_Out_Mode,TimeZone1=@TimeZone  where MachineId=" + MachineId + " ", DeviceParameters(Deviceno, "", Device_In_Out_Mode, Device_Model, Device_Name, Srno_for_synchronizationEnrollment, DevicePort, TimeZone));
            Returnmsg = "Device Update Successfully";
        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());
    
            RunSafeCommand(getConStr, "Update  dbo.mst_machineType1 set MachineNo=@Deviceno,MachineType=@Device_Model,Port=@DevicePort,pwd=@Device_Name,BranchId=" + Branchid + ",UserId=1,IsDyndns=@Srno_for_synchronizationEnrollment,In_out=@Device_In_Out_Mode,TimeZone1=@TimeZone  where MachineId=" + MachineId + " ", DeviceParameters(Deviceno, "", Device_In_Out_Mode, Device_Model, Device_Name, Srno_for_synchronizationEnrollment, DevicePort, TimeZone));
            Returnmsg = "Device Update Successfully";

        }
        return Returnmsg;
    }

    /// <summary>
    /// Lists devices in the branches the calling user may see. Branch_per in Mst_User holds a
    /// comma-separated list of branch ids, which becomes the contents of an IN clause.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string getDeviceList(string loginname, string username)
    {
        string Branch_Per = "";
        DataTable Dt = null;


        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());

        }

        // The user is looked up by username, not loginname, inside the tenant database.
        DataTable Dt_perm = RunSafeQuery(getConStr, "Select Branch_per from Mst_User Where user_Login_Id=@username", new SqlParameter("@username", username));

        // If no user matches, Branch_Per stays empty and becomes "0" below, so only devices in
        // branch id 0 can match.
        if (Dt_perm.Rows.Count > 0)
        {

            if (Dt_perm.Rows[0]["Branch_per"].ToString().Trim() != "")
            {

                Branch_Per = Dt_perm.Rows[0]["Branch_per"].ToString().Trim();
                if (Branch_Per.Length == 0)
                {
                    Branch_Per = "0";
                }

            }
            else
            {
                Branch_Per = "0";
            }
        }

        // A trailing comma is stripped, so "1,3," becomes "1,3" and the clause reads in(1,3); a
        // value made only of commas becomes empty and falls back to "0".
        Branch_Per = Branch_Per.TrimEnd(',');
        if (Branch_Per.Length == 0)
        {
            Branch_Per = "0";
        }

        // The join on mst_branch drops devices whose branch row is missing. Columns are aliased
        // back to the names AddDevice and UpdateDevice take, so the client can send a listed row
        // back for editing.
        Dt = Database.ExecuteTextDataTable(getConStr, "Select  MachineId ,  MachineNo,MachineType,MachineIp as Device_SerialNo,Port as  DevicePort ,pwd as Device_Name,b.BranchId,UserId,IsDyndns as  Srno_for_synchronizationEnrollment,In_out as Device_In_Out_Mode ,TimeZone1 as  TimeZone   from dbo.mst_machineType1 m , dbo.mst_branch b where m.branchid=b.branchId and  b.BranchId in(" + Branch_Per + ") order BY MachineNo ");

        // Returns "[]" when no device matches.
        return ConvertDataTabletoString(Dt);


    }


    /// <summary>
    /// Deletes the tenant device row with the given MachineId; the same text is returned whether or
    /// not a row matched.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string DeleteDevice(string loginname, string username, int MachineId, string DeviceSrno)
    {
        string Returnmsg = "";


        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

            // MachineId is an int, so joining it into the text yields only digits.
            Database.ExecuteText(getConStr, "Delete from   dbo.mst_machineType1    where MachineId=" + MachineId + " ");
            Returnmsg = "Device Update Successfully";
        }
        else
        {
            RunSafeCommand(ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString, "select srno from MachineDetails where srno=@DeviceSrno ", new SqlParameter("@DeviceSrno", DeviceSrno));

            getConStr = setcon_Multiuser(loginname.Trim());
    
            Database.ExecuteText(getConStr, "Delete from   dbo.mst_machineType1    where MachineId=" + MachineId + " ");
            Returnmsg = "Device Update Successfully";

        }
        return Returnmsg;
    }




    /// <summary>
    /// Builds the list of supported device models from five comma-separated strings held on
    /// WebSocketLoader and returns them as one JSON array, in the order M60, Fcard, Pafis, Smakbio,
    /// timmy.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string getDevice_ModelList(string loginname, string username)
    {



        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();
        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());
        }




        // Single quotes are removed before splitting, so "'A1','B2'" becomes "A1,B2" and splits
        // into A1 and B2. Split keeps empty entries, so a trailing comma adds an empty model name.
        string[] M60_devicelist = WebSocketLoader.M60devicelist.ToString().Replace("'", "").Split(',');

        string[] Fcard_devicelist = WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Split(',');
        string[] Pafis_devicelist = WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Split(',');
        string[] Smak_devicelist = WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Split(',');
        string[] Timmy_devicelist = WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Split(',');




        // Each Concat appends one list in turn; names found in more than one list appear more than
        // once.
        return JsonConvert.SerializeObject(M60_devicelist.Concat(Fcard_devicelist).ToArray().Concat(Pafis_devicelist).ToArray().Concat(Smak_devicelist).ToArray().Concat(Timmy_devicelist).ToArray()).ToString();


    }

    /// <summary>
    /// Maps a model number to the server address and port for its device family, checking the same
    /// five lists in a fixed order.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Get_ServerIp_ServerPort_BYModelNo(string loginname, string username, string DeviceModelNo)
    {
        string serverip = "";
        string serverport = "";


        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();
        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());
        }




        // Contains tests for a substring of the whole joined list, not equality with one entry, so
        // "A1" matches a list holding "A10"; the first family in this order that matches decides
        // the result.
        if (WebSocketLoader.M60devicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            // Address and port are read from connectionStrings entries named after the family.
            serverip = ConfigurationManager.ConnectionStrings["M60devicelist_ServerIP"].ConnectionString;
            serverport = ConfigurationManager.ConnectionStrings["M60devicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.Fcarddevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {
            serverip = ConfigurationManager.ConnectionStrings["Fcarddevicelist_ServerIP"].ConnectionString;
            serverport = ConfigurationManager.ConnectionStrings["Fcarddevicelist_Port"].ConnectionString;

        }
        else if (WebSocketLoader.Pafisdevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            serverip = ConfigurationManager.ConnectionStrings["Pafisdevicelist_ServerIP"].ConnectionString;
            serverport = ConfigurationManager.ConnectionStrings["Pafisdevicelist_Port"].ConnectionString;

        }
        else if (WebSocketLoader.Smakbiodevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            serverip = ConfigurationManager.ConnectionStrings["Smakbiodevicelist_ServerIP"].ConnectionString;
            serverport = ConfigurationManager.ConnectionStrings["Smakbiodevicelist_Port"].ConnectionString;
        }
        else if (WebSocketLoader.timmydevicelist.ToString().Replace("'", "").Contains(DeviceModelNo))
        {

            serverip = ConfigurationManager.ConnectionStrings["timmydevicelist_ServerIP"].ConnectionString;
            serverport = ConfigurationManager.ConnectionStrings["timmydevicelist_Port"].ConnectionString;

        }




        // A model found in no list gives empty ServerIP and ServerPort values rather than an
        // error.
        JObject _data = new JObject();
        _data.Add("ServerIP", serverip);
        _data.Add("ServerPort", serverport);

        return _data.ToString().ToString();




    }


    //end Device part


    //leave application master
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string[] Insert_Leave_old(string loginname, string username, string leavecode, string leavename)
    {
        // Creates a leave type through TelreVo.BusinessObject with only the code and name set: the
        // three flags and the later flag are false, the text field empty, the five amounts zero,
        // and the trailing int 1. The array holds "Inserted" whenever no exception is thrown.
        string[] Resultmsg = new string[1];


        string Data_Base_Con = string.Empty;

        if (loginname == "5550100199")
        {
            Data_Base_Con = setcon();
            TelreVo.BusinessObject.InsertMst_LeaveTypeandroid( leavecode, leavename, false, false, false, "", 0.0M, 0.0M, 0.0M, 0.0M, 0.0M, false, 1, Data_Base_Con);

        }
        else
        {
            Data_Base_Con = setcon_Multiuser(loginname.Trim());
            TelreVo.BusinessObject.InsertMst_LeaveTypeandroid( leavecode, leavename, false, false, false, "", 0.0M, 0.0M, 0.0M, 0.0M, 0.0M, false, 1, Data_Base_Con);
        }
        Resultmsg[0] = "Inserted";
        return Resultmsg;
    }


    /// <summary>
    /// Returns the GPS punches of one date that still await a decision (Temp2 null) for employees
    /// in the caller's permitted branches and departments, each with a relative image path.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Gps_Punchlist(string loginname, string username, string Entrydate)
    {
        string Branch_Per = "";
        DataTable Dt = null;
        string str = "";

        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());

        }

        // Branch_per and Department_per both come from this row; if no user matches, an empty
        // string is returned, not an empty JSON array.
        DataTable Dt_perm = RunSafeQuery(getConStr, "Select * from  Mst_user Where  User_Login_Id=@username", new SqlParameter("@username", username.Trim()));

        if (Dt_perm.Rows.Count > 0)
        {

            string branchIds = Dt_perm.Rows[0]["Branch_per"].ToString();
            if (branchIds.Trim().Length == 0)
            {
                branchIds = "0";
            }
            // Strings.Len gives the length, and one trailing comma is removed, so "2,5," becomes
            // "2,5". The fallback above means the string is never empty here, so the last index is
            // in range.
            if (branchIds[Strings.Len(branchIds) - 1].ToString() == ",")
            {
                branchIds = branchIds.Remove(Strings.Len(branchIds) - 1);
            }

            // Branch_Per holds the department ids here and feeds the Deptid clause.
            if (Dt_perm.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Branch_Per = Dt_perm.Rows[0]["Department_per"].ToString().Trim();
                if (Branch_Per.Length == 0)
                {
                    Branch_Per = "0";
                }

            }
            else
            {
                Branch_Per = "0";
            }
            string host = "";

            try
            {

                // The Initial Catalog of the tenant connection names the folder, so each tenant's
                // photos sit in their own directory under GPSPUNCH.
                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(getConStr);
                string dbName = connectionBuilder.InitialCatalog;


                string todaysDir = (Server.MapPath("GPSPUNCH/" + dbName));

                // The folder is created so the path handed to the client exists. Any failure
                // leaves host empty and the query still runs, giving bare "id.Jpg" paths.
                if (!Directory.Exists(todaysDir))
                {
                    Directory.CreateDirectory(todaysDir);
                }

                host = "GPSPUNCH/" + dbName + "/";





            }
            catch (Exception ex) { }









            // Imagepath is built in SQL as host plus the punch id plus ".Jpg", so id 42 gives
            // GPSPUNCH/<db>/42.Jpg. Entrydate is parsed with the server culture and compared as
            // yyyyMMdd against style 112 of Punchdatetime, so only that calendar day matches.
            // PunchDate uses style 103 (dd/mm/yyyy), and Time1 takes style 108 cut to hh:mm.
            Dt = Database.ExecuteTextDataTable(getConStr, " Select t.id, e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location,Remark1, '" + host + "'+ cast(t.id as Nvarchar)+'.Jpg'   as Imagepath from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno = e.cardNo  and  e.Branchid in(" + branchIds + ")   and  e.Deptid in(" + Branch_Per + ")   And  Temp2 is NUll and  COnvert(Char(10), t.Punchdatetime, 112) = '" + DateTime.Parse(Entrydate).ToString("yyyyMMdd") + "'     and AttendanceType is null  Order By  Punchdatetime  Desc  ");

            return ConvertDataTabletoString(Dt);
        }
        return str.ToString();


    }

    /// <summary>
    /// Works like Gps_Punchlist but without the Temp2 filter, so approved punches (temp2=1) appear
    /// alongside pending ones for the date; rejected punches are gone, as rejection deletes them.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string GPS_PUnch_Report(string loginname, string username, string Entrydate)
    {
        string Branch_Per = "";
        DataTable Dt = null;
        string str = "";

        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());

        }

        DataTable Dt_perm = RunSafeQuery(getConStr, "Select * from  Mst_user Where  User_Login_Id=@username", new SqlParameter("@username", username.Trim()));

        if (Dt_perm.Rows.Count > 0)
        {

            string branchIds = Dt_perm.Rows[0]["Branch_per"].ToString();
            if (branchIds.Trim().Length == 0)
            {
                branchIds = "0";
            }
            if (branchIds[Strings.Len(branchIds) - 1].ToString() == ",")
            {
                branchIds = branchIds.Remove(Strings.Len(branchIds) - 1);
            }

            if (Dt_perm.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Branch_Per = Dt_perm.Rows[0]["Department_per"].ToString().Trim();
                if (Branch_Per.Length == 0)
                {
                    Branch_Per = "0";
                }

            }
            else
            {
                Branch_Per = "0";
            }

            string host = "";

            try
            {

                SqlConnectionStringBuilder connectionBuilder = new SqlConnectionStringBuilder(getConStr);
                string dbName = connectionBuilder.InitialCatalog;


                string todaysDir = (Server.MapPath("GPSPUNCH/" + dbName));

                if (!Directory.Exists(todaysDir))
                {
                    Directory.CreateDirectory(todaysDir);
                }

                host = "GPSPUNCH/" + dbName + "/";





            }
            catch (Exception ex) { }

            // Only the absent Temp2 condition sets this query apart from the one in Gps_Punchlist;
            // keep the two in step when changing columns.
            Dt = Database.ExecuteTextDataTable(getConStr, " Select t.id, e.empname,e.Empcode,COnvert(Char(10),t.Punchdatetime,103) as PunchDate,convert(char(5),t.PunchDatetime,108) as Time1,location,Remark1, '" + host + "'+ cast(t.id as Nvarchar)+'.Jpg'   as Imagepath from Tran_ManualPunch_loc  T,Mst_Employee E Where t.cardno = e.cardNo  and  e.Branchid in(" + branchIds + ")   and  e.Deptid in(" + Branch_Per + ")     and  COnvert(Char(10), t.Punchdatetime, 112) = '" + DateTime.Parse(Entrydate).ToString("yyyyMMdd") + "'     and AttendanceType is null  Order By  Punchdatetime  Desc  ");

            return ConvertDataTabletoString(Dt);
        }
        return str.ToString();


    }

    /// <summary>
    /// Decides one pending GPS punch. Status 1 copies it into Tran_MachineRawPunch, reprocesses
    /// that employee's attendance for the punch date and marks it temp2=1. Status 0 deletes it. Any
    /// other status changes nothing and returns an empty string.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Approved_Gps(string loginname, string username, int punchid, int status)
    {
        string Returnmsg = "";


        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());

        }

        int punchidnO = Convert.ToInt32(punchid);
        if (status == 1)
        {
            // If the id is not found, nothing is written but the approval text is still returned.
            DataTable Dt = Database.ExecuteTextDataTable(getConStr, " Select *  from Tran_ManualPunch_loc Where id=" + punchidnO + "");
            if (Dt.Rows.Count > 0)
            {
                try
                {



                    // The raw punch is tagged IsManual 'G', p_Day 'N' and MachineNo '1'. Its time
                    // is bound as the row's text form, which SQL Server converts back on insert.
                    RunSafeCommand(getConStr, "Insert into  Tran_MachineRawPunch(cardno,Punchdatetime,p_Day,IsManual,MachineNo) VAlues(@Cardno,@PunchDatetime,'N','G','1')", new SqlParameter("@Cardno", Dt.Rows[0]["Cardno"].ToString()), new SqlParameter("@PunchDatetime", Dt.Rows[0]["PunchDatetime"].ToString()));

                    // Attendance is recalculated only when an employee with that card exists;
                    // otherwise the raw punch is inserted but not processed.
                    DataTable dtDataemp = RunSafeQuery(getConStr, "Select  Empid from  Dbo.Mst_Employee where  cardno=@Cardno", new SqlParameter("@Cardno", Dt.Rows[0]["Cardno"].ToString()));

                    if (dtDataemp.Rows.Count > 0)
                    {
                        // From and to are the same day in yyyy-MM-dd form, so only the punch's own
                        // date is reprocessed.
                        Attendance_Process_ByEmpid(loginname, username, DateTime.Parse(Dt.Rows[0]["PunchDatetime"].ToString()).ToString("yyyy-MM-dd"), DateTime.Parse(Dt.Rows[0]["PunchDatetime"].ToString()).ToString("yyyy-MM-dd"), dtDataemp.Rows[0]["Empid"].ToString());

                    }

                    // Marking temp2 comes last, so a failure in the insert or in processing leaves
                    // the punch pending and still listed by Gps_Punchlist; a raw punch inserted
                    // before such a failure remains.
                    Database.ExecuteText(getConStr, " Update Tran_ManualPunch_loc Set temp2=1  Where id=" + punchidnO + "");


                    //attendance Emp Wise
                }
                catch (Exception ex)
                {
                    // The error text replaces the success text and ends the call.
                    Returnmsg = ex.Message.ToString();
                    return Returnmsg;
                }

            }

            Returnmsg = "Gps Punch Approved";

        }

        if (status == 0)
        {
            // Rejection removes the punch row outright, so it no longer shows in either list.
            Database.ExecuteText(getConStr, " Delete from Tran_ManualPunch_loc Where id=" + punchidnO + "");
            Returnmsg = "Gps Punch Deleted";
        }
        return Returnmsg;
    }




    /// <summary>
    /// Lists leave applications whose application date falls between fromdate and todate for
    /// employees in the caller's branches and departments, optionally filtered by approval status.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Leave_ApplicationList(string loginname, string username, string fromdate, string todate,string ApprovedType)
    {
        // A null filter is treated as empty, which falls through to the unfiltered query below.
        if (ApprovedType == null)
            ApprovedType = "";


        string Branch_Per = "";
        DataTable Dt = null;

        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());
        }


        DataTable Dt_perm = RunSafeQuery(getConStr, "Select * from  Mst_user Where  User_Login_Id=@username", new SqlParameter("@username", username.Trim()));

        if (Dt_perm.Rows.Count > 0)
        {

            string branchIds = Dt_perm.Rows[0]["Branch_per"].ToString();
            if (branchIds.Trim().Length == 0)
            {
                branchIds = "0";
            }
            if (branchIds[Strings.Len(branchIds) - 1].ToString() == ",")
            {
                branchIds = branchIds.Remove(Strings.Len(branchIds) - 1);
            }

            if (Dt_perm.Rows[0]["Department_per"].ToString().Trim() != "")
            {

                Branch_Per = Dt_perm.Rows[0]["Department_per"].ToString().Trim();
                if (Branch_Per.Length == 0)
                {
                    Branch_Per = "0";
                }

            }
            else
            {
                Branch_Per = "0";
            }


            // Only the exact strings "UnApproved" and "Approved" filter by status; any other
            // value, including other letter case, returns every status.
            if (ApprovedType == "UnApproved")
            {
                // Dates compare as yyyyMMdd text, so both end days are included: a todate of day D
                // takes in applications made at any time on D. fromdate and todate are parsed with
                // the server culture.
                Dt = Database.ExecuteTextDataTable(getConStr, " select Rwid,e.EmpName, convert(char(10),l.Fromdate,103)  as Fromdate,convert(char(10),l.todate,103) as todate ,convert(char(10),l.Fromdate,103) as ApplicationDate ,l.ApprovedStatus,    (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name,   l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid  and  l.ApprovedStatus='UnApproved'     And e.Branchid in (" + branchIds + ") and  e.Deptid in(" + Branch_Per + ")  and   CONVERT(char(10), l.applicationdate, 112)  between  '" + DateTime.Parse(fromdate).ToString("yyyyMMdd") + "'   AND '" + DateTime.Parse(todate).ToString("yyyyMMdd") + "'      order by cast (Fromdate as date)     Desc ");
            }
            else if (ApprovedType == "Approved")
            {
                Dt = Database.ExecuteTextDataTable(getConStr, " select Rwid,e.EmpName,convert(char(10),l.Fromdate,103)  as Fromdate,convert(char(10),l.todate,103) as todate ,convert(char(10),l.Fromdate,103) as ApplicationDate ,l.ApprovedStatus,    (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid  and  l.ApprovedStatus='Approved'    And e.Branchid in (" + branchIds + ") and  e.Deptid in(" + Branch_Per + ")  and   CONVERT(char(10), l.applicationdate, 112)  between  '" + DateTime.Parse(fromdate).ToString("yyyyMMdd") + "'   AND '" + DateTime.Parse(todate).ToString("yyyyMMdd") + "'    order BY  cast (Fromdate as date)     Desc ");
            }
            else
            {
                Dt = Database.ExecuteTextDataTable(getConStr, " select Rwid,e.EmpName,convert(char(10),l.Fromdate,103)  as Fromdate,convert(char(10),l.todate,103) as todate ,convert(char(10),l.Fromdate,103) as ApplicationDate ,l.ApprovedStatus,    (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid      And e.Branchid in (" + branchIds + ") and  e.Deptid in(" + Branch_Per + ")  and   CONVERT(char(10), l.applicationdate, 112)  between  '" + DateTime.Parse(fromdate).ToString("yyyyMMdd") + "'   AND '" + DateTime.Parse(todate).ToString("yyyyMMdd") + "'    order BY cast (Fromdate as date)      Desc ");
            }


            // The table name does not reach the JSON, which is built only from rows and columns.
            Dt.TableName = "ss";
            int Cnt = Dt.Rows.Count;


        }

        return ConvertDataTabletoString(Dt);
    }

    /// <summary>
    /// Lists all leave applications of the employee whose Empcode equals username, newest Fromdate
    /// first, with no date or status filter.
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Json)]
    public string Leave_ApplicationList_Employee(string loginname, string username, string fromdate, string todate, string temp1)
    {
        DataTable Dt = null;

        string getConStr = string.Empty;

        if (loginname == "5550100199")
        {
            getConStr = setcon();

        }
        else
        {
            getConStr = setcon_Multiuser(loginname.Trim());
        }

        // Here username is matched against the employee code, not a user login.
        DataTable Dt_perm = RunSafeQuery(getConStr, "Select Empid from  Mst_employee Where  Empcode=@username", new SqlParameter("@username", username.Trim()));

        if (Dt_perm.Rows.Count > 0)
        {




            // The Empid from the lookup is joined into the text; if several employees share the
            // code, the first row returned is used.
            Dt = Database.ExecuteTextDataTable(getConStr, " select Rwid,e.EmpName,convert(char(10),l.Fromdate,103) as Fromdate,convert(char(10),l.todate,103) as todate ,convert(char(10),l.Fromdate,103) as ApplicationDate ,l.ApprovedStatus,    (select Dept_name  from  Mst_Department where Mst_Department.deptid=e.deptid)as Dept_name   ,l.Reason,c.LTypeName,l.Dur1,l.Dur2,l.Dur3,l.Dur4,l.ApprovedStatus,l.ApprovedBy   from  Mst_LeaveApplication l,mst_Employee e ,Mst_LeaveType c where l.Empid=e.empid  and c.LeaveTypeiD=l.leaveid      And e.empid=" + Dt_perm.Rows[0]["Empid"].ToString() + "  order By Fromdate     Desc ");


            Dt.TableName = "ss";
            int Cnt = Dt.Rows.Count;


        }

        return ConvertDataTabletoString(Dt);
    }


    /// <summary>
    /// Turns each row into a dictionary keyed by column name, so a table with columns Id and Name
    /// and one row gives [{"Id":1,"Name":"x"}]. Key order follows the column order of the
    /// DataTable, and a table with no rows gives "[]".
    /// </summary>
    public string ConvertDataTabletoString(DataTable dt)
    {
        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        Dictionary<string, object> row;
        foreach (DataRow dr in dt.Rows)
        {
            row = new Dictionary<string, object>();
            foreach (DataColumn col in dt.Columns)
            {
                row.Add(col.ColumnName, dr[col]);
            }
            rows.Add(row);
        }
        return serializer.Serialize(rows);
    }

    /// <summary>
    /// Builds the eight named parameters used by the device insert and update; only Device_Model is
    /// trimmed. New SqlParameter objects are made on each call because a parameter can belong to
    /// only one command's collection.
    /// </summary>
    private SqlParameter[] DeviceParameters(string Deviceno, string Device_SerialNo, string Device_In_Out_Mode, string Device_Model, string Device_Name, string Srno_for_synchronizationEnrollment, string DevicePort, string TimeZone)
    {
        return new SqlParameter[]
        {
            new SqlParameter("@Deviceno", Deviceno),
            new SqlParameter("@Device_Model", Device_Model.Trim()),
            new SqlParameter("@Device_SerialNo", Device_SerialNo),
            new SqlParameter("@DevicePort", DevicePort),
            new SqlParameter("@Device_Name", Device_Name),
            new SqlParameter("@Srno_for_synchronizationEnrollment", Srno_for_synchronizationEnrollment),
            new SqlParameter("@Device_In_Out_Mode", Device_In_Out_Mode),
            new SqlParameter("@TimeZone", TimeZone)
        };
    }

    /// <summary>
    /// Adds each parameter to the command after replacing a null value with an empty string, so a
    /// missing argument is sent as '' instead of leaving the parameter unset, which SQL Server
    /// reports as not supplied. This changes the caller's parameter object.
    /// </summary>
    private void AddSafeParameters(SqlCommand cmd, SqlParameter[] parameters)
    {
        foreach (SqlParameter prm in parameters)
        {
            // DBNull.Value is not null, so a caller that wants SQL NULL can still pass it through
            // unchanged.
            if (prm.Value == null)
            {
                prm.Value = string.Empty;
            }
            cmd.Parameters.Add(prm);
        }
    }

    /// <summary>
    /// Runs a parameterised query and returns its rows in a new DataTable. The adapter opens and
    /// closes the connection itself, and the using blocks dispose the connection and command even
    /// when Fill throws. A query that returns no rows gives a table with columns but no rows.
    /// </summary>
    private DataTable RunSafeQuery(string conStr, string query, params SqlParameter[] parameters)
    {
        DataTable dt = new DataTable();
        using (SqlConnection con = new SqlConnection(conStr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            AddSafeParameters(cmd, parameters);
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                da.Fill(dt);
            }
        }
        return dt;
    }

    /// <summary>
    /// Runs a parameterised statement for its side effects. The affected-row count from
    /// ExecuteNonQuery is discarded, so callers cannot tell whether any row changed.
    /// </summary>
    private void RunSafeCommand(string conStr, string query, params SqlParameter[] parameters)
    {
        using (SqlConnection con = new SqlConnection(conStr))
        using (SqlCommand cmd = new SqlCommand(query, con))
        {
            AddSafeParameters(cmd, parameters);
            // Must be opened here, as ExecuteNonQuery does not open the connection the way the
            // adapter's Fill does.
            con.Open();
            cmd.ExecuteNonQuery();
        }
    }
}
