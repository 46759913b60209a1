/*
 * Static helpers for SQL Server data access, used here mainly to store attendance punches that
 * arrive from door and attendance devices. A punch enters through uploadattendnace, which calls
 * Insert_Tran_ManualPunch_New. That method fills a cached set of stored-procedure parameters, runs
 * the procedure through ExecuteNonQuery and PrepareCommand, and turns its output parameters into
 * an int array. If the procedure or one of its tables is missing, it creates them and calls itself
 * again. All callers share the static fields and the procedure-parameter cache, which
 * GetCacheParameter hands out as per-call clones. The nested handle classes record when a device
 * connection last sent a request so that idle connections can be detected.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Win32;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zaltezo._7;
using DoNetDrive.Protocol.Door8800;
using DoNetDrive.Core.Connector;
using DoNetDrive.Protocol.Transaction;
using DotNetty.Buffers;
using DoNetDrive.Core.Connector.TCPServer.Client;
using System.Net.Mail;
using System.Net.Sockets;

public partial class Database
{
    #region Fields (26)

    public static ConcurrentDictionary<string, string> mTCPClient;
    public static DataTable dtattendance;
    /// <summary>
    /// Server-side client detail for a device connection. The base class gets IPDetail("any", 0) as
    /// the local endpoint, and SN may be assigned later to label the client.
    /// </summary>
    public class MyTCPServerClientDetail : TCPServerClientDetail
    {
        public string SN;

        public MyTCPServerClientDetail(string sKey, IPDetail remoteIP, int iClientID) :
            base(sKey, remoteIP, new IPDetail("any", 0), iClientID)
        {

        }

        /// <summary>
        /// Gives the remote endpoint alone until SN is set, and then SN, a space and the remote
        /// endpoint.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(SN))
            {
                return this.Remote.ToString();
            }
            else
            {
                return this.SN + " " + this.Remote.ToString();
            }
        }

        /// <summary>
        /// Door8800 request handle that tracks the time of the last handled request, starting from
        /// construction.
        /// </summary>
        public class MyRequestHandle : Door8800RequestHandle
        {
            #region Fields (2)

            private string ConnectKey;
            private DateTime KeepaliveTime;
            internal INConnectorDetail ConnDetail;
            #endregion Fields

            #region Constructors (1)

            /// <summary>
            /// ConnDetail stores the result of Clone() rather than the instance passed in, and the
            /// key is read once from that instance.
            /// </summary>
            public MyRequestHandle(IByteBufferAllocator allocator, Func<string, byte, byte, AbstractTransaction> factory,
                INConnectorDetail iDetail)
                : base(allocator, factory)
            {
                ConnectKey = iDetail.GetKey();
                KeepaliveTime = DateTime.Now;
                ConnDetail = (INConnectorDetail)iDetail.Clone();
            }

            #endregion Constructors

            #region Methods (2)

            /// <summary>
            /// Lets the base handle the message first, then refreshes KeepaliveTime, so only a
            /// request that reaches this override counts as activity.
            /// </summary>
            public override void DisposeRequest(INConnector connector, IByteBuffer msg)
            {
                base.DisposeRequest(connector, msg);
                KeepaliveTime = DateTime.Now;
            }

            internal bool CheckTimeout()
            {
                // TotalSeconds is fractional, so 180.5 seconds since the last request reports a
                // timeout, while exactly 180 does not.
                double TimeTick = (DateTime.Now - KeepaliveTime).TotalSeconds;
                return TimeTick > 180; //超过3分钟
            }

            #endregion Methods
        }
    }

    /// <summary>
    /// Gives the same keepalive tracking as the handle nested in MyTCPServerClientDetail: the clock
    /// starts at construction, is refreshed after each DisposeRequest, and CheckTimeout reports
    /// true past 180 seconds.
    /// </summary>
    private class MyRequestHandle : Door8800RequestHandle
    {
        private string ConnectKey;
        private DateTime KeepaliveTime;
        internal INConnectorDetail ConnDetail;

        public MyRequestHandle(IByteBufferAllocator allocator, Func<string, byte, byte, AbstractTransaction> factory,
            INConnectorDetail iDetail)
            : base(allocator, factory)
        {
            ConnectKey = iDetail.GetKey();
            KeepaliveTime = DateTime.Now;
            ConnDetail = (INConnectorDetail)iDetail.Clone();
        }

        public override void DisposeRequest(INConnector connector, IByteBuffer msg)
        {
            base.DisposeRequest(connector, msg);
            KeepaliveTime = DateTime.Now;
        }

        /// <summary>
        /// Compares the current local time with the last request time, so the result only changes
        /// when DisposeRequest runs or time passes.
        /// </summary>
        internal bool CheckTimeout()
        {
            double TimeTick = (DateTime.Now - KeepaliveTime).TotalSeconds;
            return TimeTick > 180; //超过3分钟
        }
    }

    public static byte[] Picdata;
    public static string SmsConnectionstring = "";
    public static string _WF_APPLICATION;
    public static string tempconstr;
    public static string _WF_APPLICATION1;
    public static string domainName;
    public static string domain = "";
    public static string serverPort;
    public static string serverIP;
    public static string RealtimeAttendancepath;
    public static DateTime fromdate;
    public static DateTime todate;
    public static string FingerDevicePort;
    public static string FaceDevicePort;
    public static decimal tax = 0;
    public static TimeSpan tcp;
    public static string ismultiusers = "0";
    public static string RequiredAccountExpire = "";
    public static string smtp1 = "";
    public static string port1 = "";
    public static string email1 = "";
    public static string pwd1 = "";
    public static Dictionary<string, string> _registeredDevices = new Dictionary<string, string>();
    public static string menutype = "";
    public static string colorcss = "";
    public static int result1 = 0;
    public static int RequiredSSL = 0;
    public static int result2 = 0;
    public static string absentsms = "";
    public static int freesub_month = 0;
    public static int freesub_employee = 0;
    /// <summary>
    /// Percentage that getprice subtracts from each tier amount, for example 10 for ten percent.
    /// </summary>
    public static int discount = 0;
    public static string color_tpe = "card card-stats";
    public static string color_te = "card card-stats";
    public static string color_tae = "card card-stats";
    public static string color_tle = "card card-stats";
    public static string color_icon_tpe = "card-icon";
    public static string color_icon_te = "card-icon";
    public static string color_icon_tae = "card-icon";
    public static string color_icon_tle = "card-icon";

    /// <summary>
    /// Maps a stored-procedure name to its template parameter array. Access goes through
    /// Hashtable.Synchronized, and callers get clones from GetCacheParameter, not the stored
    /// templates.
    /// </summary>
    private static Hashtable parameterCacheTable = Hashtable.Synchronized(new Hashtable());

    #endregion Fields

    public static DataTable dtpublic = null;

    /// <summary>
    /// Logs an error row through a parameterised insert on a new connection. It never throws to the
    /// caller, and any failure makes it try to create the Error_list table instead.
    /// </summary>
    public static void insert_Error(string Command_Name, string Error_Name, string connstr)
    {
        try
        {
            // Strips quotes, commas and slashes from the message. A null Error_Name throws here
            // and is handled by the catch below like any other failure.
            Error_Name = Error_Name.Replace("'", "");
            Error_Name = Error_Name.Replace(",", "");
            Error_Name = Error_Name.Replace("/", "");
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                SqlCommand command = new SqlCommand("insert into  Error_list(Command_Name,Error_Name,on_date) Values(@Command_Name,@Error_Name,getdate())", conn);
                command.CommandTimeout = 180;
                // A null command name is stored as an empty string instead of NULL.
                command.Parameters.AddWithValue("@Command_Name", Command_Name ?? "");
                command.Parameters.AddWithValue("@Error_Name", Error_Name);
                conn.Open();
                command.ExecuteNonQuery();
            }

        }
        catch (Exception ex)
        {
            // Errors from creating the table are ignored, for example when the table already
            // exists and the insert failed for another reason.
            try
            {
                Database.ExecuteText(connstr, "Create Table Error_list(id int Identity(1,1),Command_Name Nvarchar(255),Error_Name Nvarchar(max),on_date datetime )");
            }
            catch (Exception ex1)
            {
            }
        }
    }

    internal static void SetInitializer<T>(object p)
    {
    }

    /// <summary>
    /// Stores one device punch and answers "OK" or "CANCEL" for the device. Only str3, Cardno,
    /// PunchDatetime and DeviceIp_SRNo reach the insert; the other inputs are replaced by "1", "N",
    /// "N", "" and "".
    /// </summary>
    public static string uploadattendnace(string str3, string Cardno, string PunchDatetime, string machineno, string ISManual, string P_Day, string temp, string inOut, string DeviceIp_SRNo, byte[] abytLogImage)
    {

        string reply = "CANCEL"; string machineNo = "1";
        int[] punchResult = null;
        try
        {
            // The punch time is parsed and rewritten in the "MMM dd yyyy HH:mm:ss" pattern before
            // it is passed as text. An unparsable time throws and the reply stays CANCEL.
            punchResult = Insert_Tran_ManualPunch_New(str3, Cardno, DateTime.Parse(PunchDatetime).ToString("MMM dd yyyy HH:mm:ss"), machineNo, "N", "N", "", "", DeviceIp_SRNo.Trim());

            // Only -100 in the first output maps to CANCEL; every other value returned, including
            // a count for an existing punch, replies OK.
            if (punchResult[0] == -100)
            {
                reply = "CANCEL";
            }
            else
            {
                reply = "OK";
            }
        }
        catch (Exception Ex)
        {
            reply = "CANCEL";
        }



        // punchResult stays null when the insert threw, so recalculation is skipped. A result of 0
        // (duplicate) or -1 (procedure error) also skips it.
        if (punchResult != null && punchResult[0] > 0)
        {
            // punchResult[1] is the employee id looked up by card number. It is 0 when the card belongs
            // to no employee, and then nothing is recalculated.
            int empId = punchResult[1];
            if (empId > 0)
            {

                // punchResult[5] is @STATUS5, which the procedure sets to 1 when the employee's
                // shift has IsNIghtshift = 'Yes'.
                int IsNightshift = 0;
                // Any recalculation error is swallowed, so it never changes the reply already
                // chosen.
                try
                {
                    IsNightshift = punchResult[5];
                    int isRealTimeorRepulling = 0;
                    // Recalculation happens only when the punch falls on today's local date.
                    // Punches from earlier days are stored but not recalculated here.
                    if (DateTime.Parse(PunchDatetime).ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd"))
                    {
                        isRealTimeorRepulling = 1;
                        if (IsNightshift == 1)
                        {
                            // For a night shift the range starts one day before the punch day, so
                            // both days are recalculated.
                            Process_Data.CalculateAttendanceFast_New2025(punchResult[1], DateTime.Parse(PunchDatetime).AddDays(-1), DateTime.Parse(PunchDatetime), str3, 1);
                        }
                        else
                        {
                            Process_Data.CalculateAttendanceFast_New2025(punchResult[1], DateTime.Parse(PunchDatetime), DateTime.Parse(PunchDatetime), str3, 1);
                        }
                    }


                }
                catch (Exception ex)
                {
                }


            }
        }


        return reply;

    }

    public static int[] Insert_Tran_ManualPunch_New(string constr, string Cardno, string PunchDatetime, string machineno, string ISManual, string P_Day, string temp, string inOut, string DeviceIp_SRNo)
    {
        int[] outputs = new int[6];


        // The cache key is the procedure name. The first call builds and stores the template, and
        // later calls get a clone of it.
        SqlParameter[] parameter = GetCacheParameter("Insert_Tran_ManualPunch_New_2026_2");
        if (parameter == null)
        {
            parameter = new SqlParameter[] {
									   MakeInParameter("@Cardno", SqlDbType.NVarChar, 15),
									   MakeInParameter("@PunchDatetime", SqlDbType.NVarChar, 25),
									   MakeInParameter("@machineno", SqlDbType.NVarChar, 8),
									   MakeInParameter("@ISManual", SqlDbType.NVarChar, 5),
									   MakeInParameter("@P_Day", SqlDbType.NVarChar, 5),
									   MakeInParameter("@temp", SqlDbType.NVarChar, 5),
									   MakeInParameter("@inOut", SqlDbType.NVarChar, 5),
									   MakeInParameter("@DeviceIp_SRNo", SqlDbType.NVarChar, 50),
                                       MakeOutParameter("@STATUS",SqlDbType.BigInt, 20),MakeOutParameter("@STATUS1", SqlDbType.BigInt, 20),MakeOutParameter("@STATUS2",SqlDbType.BigInt, 20),MakeOutParameter("@STATUS3",SqlDbType.BigInt, 20),MakeOutParameter("@STATUS4",SqlDbType.BigInt,20),MakeOutParameter("@STATUS5", SqlDbType.BigInt, 20), MakeOutParameter("@STATUS6", SqlDbType.BigInt, 20), MakeOutParameter("@STATUS7", SqlDbType.NVarChar, 50)
									   };
            CacheParameters("Insert_Tran_ManualPunch_New_2026_2", parameter);
        }

        // Indexes 0 to 7 follow the order of the array built above; outputs begin at index 8
        // (@STATUS) and end at 15 (@STATUS7).
        parameter[0].Value = Cardno;
        parameter[1].Value = PunchDatetime;
        parameter[2].Value = machineno;
        parameter[3].Value = ISManual;
        parameter[4].Value = P_Day;
        parameter[5].Value = temp;
        parameter[6].Value = inOut;
        parameter[7].Value = DeviceIp_SRNo;

        // Only SqlException is handled below. Other exceptions, such as a FormatException from
        // int.Parse, reach the caller unwrapped.
        try
        {

            Database.ExecuteNonQuery(constr, "Insert_Tran_ManualPunch_New_2026_2", parameter);
            // An output left NULL by the procedure reads as an empty string through ToString, so
            // the checks here map it to 0.
            string empid = parameter[9].Value.ToString() == "" ? "0" : parameter[9].Value.ToString();

            outputs[0] = int.Parse(parameter[8].Value.ToString());
            outputs[1] = int.Parse(empid);
            outputs[2] = int.Parse(parameter[10].Value.ToString() == "" ? "0" : parameter[10].Value.ToString());
            outputs[3] = int.Parse(parameter[11].Value.ToString() == "" ? "0" : parameter[11].Value.ToString());
            outputs[4] = int.Parse(parameter[12].Value.ToString() == "" ? "0" : parameter[12].Value.ToString());
            outputs[5] = int.Parse(parameter[13].Value.ToString() == "" ? "0" : parameter[13].Value.ToString());


            try
            {
                // Forwarding to a third party happens only when some Third_PartyApi row has
                // txtTableName longer than 10 characters, and only the first returned row is used.
                DataTable dt = Database.ExecuteTextDataTable(constr, "select  cast (Chk_ActiveParallelDB as int) , txtJsonArrayName  from  Third_PartyApi where  len(txtTableName)>10");
                if (dt.Rows.Count > 0)
                {


                    // These values come from the outputs @STATUS6 and @STATUS7.
                    string empcode = parameter[14].Value.ToString();
                    string devicename = parameter[15].Value.ToString();
                    string Direction = "In";
                    // Maps @STATUS4 back to text: 1 gives "In", 2 gives "Out", and any other value
                    // gives "In/Out".
                    if (int.Parse(parameter[12].Value.ToString()) == 1) { Direction = "In"; }
                    else if (int.Parse(parameter[12].Value.ToString()) == 2) { Direction = "Out"; }
                    else { Direction = "In/Out"; }



                    string jsonname = dt.Rows[0]["txtJsonArrayName"].ToString();
                    // A blank name or the literal "Third Party Api" selects the fixed upload. Any
                    // other name is passed to the API variant as its JSON array name.
                    if (jsonname.Trim() == "Third Party Api" || jsonname.Trim() == "")
                    {
                        Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New(Cardno, empcode, devicename, DeviceIp_SRNo, DateTime.Parse(PunchDatetime), Direction, constr);
                    }
                    else
                    {

                        Zaltezo._7.ThirtPartyApi.insert_DatainERPmanual_New_API(Cardno, empcode, devicename, DeviceIp_SRNo, DateTime.Parse(PunchDatetime), Direction, constr, jsonname);

                    }
                }
            }
            catch (Exception ex)
            {
                insert_Error("Sp_Name Insert_Tran_ManualPunch_New_2026_2", ex.Message.ToString(), constr);
            }


            return outputs;
        }
        catch (SqlException e)
        {

            // The error is recognised by matching the exact message text. The setup adds the
            // IsNIghtshift column, creates Third_PartyApi with one row whose Chk_ActiveParallelDB
            // is 0, creates the procedure, and then repeats the same call.
            if (e.Message.ToString().Contains("Invalid object name 'Third_PartyApi'."))
            {
                // Each setup step has its own try, so a column or procedure that already exists does
                // not stop the remaining steps. A table that cannot be made ends the call here, as the
                // retry would meet the same error again.
                try
                {
                    ExecuteText(constr, " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)   ");

                }
                catch (Exception ex)
                {
                }
                try
                {

                    ExecuteText(constr, " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");

                    // With this row in place, the procedure's read of Chk_ActiveParallelDB into
                    // @STATUS3 finds a value of 0.
                    ExecuteText(constr, "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");

                }
                catch (Exception ex)
                {
                    throw new DatabaseException("Error in Insert_Tran_ManualPunch_New_2026_1 ", e);
                }
                try
                {
                    // The procedure runs in one transaction. It counts rows with the same card,
                    // time and device, and reads the machine number and pwd for that device. When
                    // the count is 0, it sets @STATUS to the largest id plus one (41 gives 42),
                    // inserts the row and fills the other outputs. On any error it sets @STATUS to
                    // -1, sets @STATUS1 to @STATUS5 to 0 and rolls back.
                    ExecuteText(constr, "Create PROCEDURE [dbo].[Insert_Tran_ManualPunch_New_2026_2] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25),@machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS   Bigint OUTPUT, @STATUS1 Bigint OUTPUT, @STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4   Bigint OUTPUT, @STATUS5 Bigint OUTPUT,@STATUS6 Bigint OUTPUT,@STATUS7 Nvarchar(50) OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo   INT  Begin try SELECT @STATUS = 0   BEGIN TRAN btrninsert select @STATUS = count(cardno) from tran_machinerawpunch  where cardno = @Cardno  and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno ,@STATUS7=pwd from Mst_MachineType1 \t   where MAchineip = @DeviceIp_SRNo IF @STATUS = 0    BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch   insert  into tran_machinerawpunch(cardno, PunchDateTime,    machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo)  Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo)  SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee  where cardno = @Cardno  SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select  top 1   shiftcode from mst_employee where CardNo = @Cardno ) select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = cast (Chk_ActiveParallelDB as int) from    Third_PartyApi IF @inOut='In' select @STATUS4=1 else IF @inOut='Out' SELECT @STATUS4=2 else SELECT @STATUS4=3  select @STATUS6= cast( @machineno as int) end COMMIT  TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0  ROLLBACK TRAN btrninsert RETURN  END CATCH  ");
                }
                catch (Exception ex)
                {
                }
                Insert_Tran_ManualPunch_New(constr, Cardno, PunchDatetime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo);

            }
            // Matches the full SQL Network Interfaces error 26 message exactly, so any other
            // wording or error number leaves outputs[0] at 0.
            if (e.Message.ToString() == "A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections. (provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)")
            {

                outputs[0] = -100;

            }
            try
            {
                // Here a failure to create the table is ignored. A failure to create the procedure
                // falls to the enclosing catch, which skips the retry.
                if (e.Message.ToString() == "Could not find stored procedure 'Insert_Tran_ManualPunch_New_2026_2'.")
                {
                    try
                    {
                        ExecuteText(constr, " Alter Table  mst_shift Add IsNIghtshift Nvarchar(15)   ");

                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {

                        ExecuteTextDataTable(constr, " Create Table Third_PartyApi (Chk_IsuploadEmpcode int,Chk_upload_Manual_punch int ,Chk_uploadMobile_Att int, Chk_ActiveParallelDB int  ,CBODatabasetype text,txtportno text,txtserverName text,txtdatabasename text,txtusername text,txtpwd text,TxtTableName Nvarchar(Max),txtempcode text,chktxtempcode int,CboEmpcodetype text,txtdigit text,txtLogDateTime text,chktxtLogDateTime int,txtLogDateTimeformat text,txtLogDate text,chktxtLogDate int,txtLogDateFormat text,txtLogTime text,chktxtLogTime int,txtLogTimeFormat text,txtDownloadDateTime text,chktxtDownloadDateTime int,DownloadDateTimeFormat text,txtDirection text,chktxtDirection int,txtin text,txtout text,txtDeviceSerialNumber text,chktxtDeviceSerialNumber int,txtdeviceid text,txtDeviceipAddress text,chktxtDeviceipAddress int,chktxtdeviceid int ,CboDataSendingFormat text )");

                        ExecuteTextDataTable(constr, "Insert into Third_PartyApi(Chk_ActiveParallelDB) Values(0)");

                    }
                    catch (Exception ex)
                    {

                    }
                    ExecuteText(constr, "Create PROCEDURE [dbo].[Insert_Tran_ManualPunch_New_2026_2] @Cardno Nvarchar(15), @PunchDatetime Nvarchar(25),@machineno Nvarchar(8), @ISManual Nvarchar(5), @P_Day Nvarchar(2), @temp Nvarchar(5), @inOut Nvarchar(5), @DeviceIp_SRNo Nvarchar(50), @STATUS   Bigint OUTPUT, @STATUS1 Bigint OUTPUT, @STATUS2 Bigint OUTPUT, @STATUS3 Bigint OUTPUT, @STATUS4   Bigint OUTPUT, @STATUS5 Bigint OUTPUT,@STATUS6 Bigint OUTPUT,@STATUS7 Nvarchar(50) OUTPUT AS SET NOCOUNT ON DECLARE @ErrorNo   INT  Begin try SELECT @STATUS = 0   BEGIN TRAN btrninsert select @STATUS = count(cardno) from tran_machinerawpunch  where cardno = @Cardno  and PunchDatetime = @PunchDatetime  and DeviceIp_SRNo = @DeviceIp_SRNo select @machineno = Machineno ,@STATUS7=pwd from Mst_MachineType1 \t   where MAchineip = @DeviceIp_SRNo IF @STATUS = 0    BEGIN select @STATUS = isnull(max(Tran_MachineRawPunchId), 0) + 1   from tran_machinerawpunch   insert  into tran_machinerawpunch(cardno, PunchDateTime,    machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo)  Values(@Cardno, @PunchDatetime, @machineno, @ISManual, @P_Day, @temp, @inOut, @DeviceIp_SRNo)  SELECT @STATUS2 = 0, @STATUS3 = 0, @STATUS4 = 0, @STATUS5 = 0  SELECT @STATUS1 = empid  from mst_employee  where cardno = @Cardno  SELECT @STATUS5 =  case when IsNIghtshift = 'Yes' then 1 else 0 end from  mst_shift where  shiftcode = (select  top 1   shiftcode from mst_employee where CardNo = @Cardno ) select @STATUS2 = empid from Tran_Attendance where convert(char(10), dateoffice, 112) = convert(char(10), cast(@PunchDatetime as date), 112) and empid = @STATUS1 select @STATUS3 = cast (Chk_ActiveParallelDB as int) from    Third_PartyApi IF @inOut='In' select @STATUS4=1 else IF @inOut='Out' SELECT @STATUS4=2 else SELECT @STATUS4=3  select @STATUS6= cast( @machineno as int) end COMMIT  TRAN btrninsert SET NOCOUNT OFF RETURN End try BEGIN CATCH ErrorHandler: SET NOCOUNT OFF SELECT @STATUS = -1,@STATUS1 = 0,@STATUS2 = 0,@STATUS3 = 0,@STATUS4 = 0 ,@STATUS5 = 0  ROLLBACK TRAN btrninsert RETURN  END CATCH  ");
                    Insert_Tran_ManualPunch_New(constr, Cardno, PunchDatetime, machineno, ISManual, P_Day, temp, inOut, DeviceIp_SRNo);
                }
            }
            catch (Exception)
            {


            }

            // Every SqlException that reaches this point is rethrown wrapped in a
            // DatabaseException that carries the original as its inner exception.
            throw new DatabaseException("Error in Insert_Tran_ManualPunch_New_2026_1 ", e);
        }
    }


    public static int Insert_Tran_ManualPunch(string constr, string Cardno, string PunchDatetime, string machineno, string ISManual, string P_Day, string temp, string inOut, string DeviceIp_SRNo)
    {

        SqlParameter[] parameter = GetCacheParameter("Insert_Tran_ManualPunch");
        if (parameter == null)
        {
            parameter = new SqlParameter[] {
									   MakeInParameter("@Cardno", SqlDbType.NVarChar, 15),
									   MakeInParameter("@PunchDatetime", SqlDbType.NVarChar, 25),
									   MakeInParameter("@machineno", SqlDbType.NVarChar, 8),
									   MakeInParameter("@ISManual", SqlDbType.NVarChar, 5),
									   MakeInParameter("@P_Day", SqlDbType.NVarChar, 5),
									   MakeInParameter("@temp", SqlDbType.NVarChar, 5),
									   MakeInParameter("@inOut", SqlDbType.NVarChar, 5),
									   MakeInParameter("@DeviceIp_SRNo", SqlDbType.NVarChar, 50),
MakeOutParameter("@STATUS",SqlDbType.BigInt, 20)
									   };
            CacheParameters("Insert_Tran_ManualPunch", parameter);
        }

        parameter[0].Value = Cardno;
        parameter[1].Value = PunchDatetime;
        parameter[2].Value = machineno;
        parameter[3].Value = ISManual;
        parameter[4].Value = P_Day;
        parameter[5].Value = temp;
        parameter[6].Value = inOut;
        parameter[7].Value = DeviceIp_SRNo;

        try
        {

            Database.ExecuteNonQuery(constr, "Insert_Tran_ManualPunch", parameter);
            return int.Parse(parameter[8].Value.ToString());

        }
        catch (SqlException e)
        {
            throw new DatabaseException("Error in Insert_Tran_ManualPunch ", e);
        }
    }

    /// <summary>
    /// Returns a tier price for an employee count, with Database.discount percent removed. Each
    /// test overwrites amount, so the last matching tier wins. For example, 15 or fewer gives 2000,
    /// 16 gives 2700, 480 gives 22000 and 501 gives 100000.
    /// </summary>
    public static int getprice(int count)
    {
        int amount = 0;
        if (count <= 15)
        {
            amount = 2000;
        }
        if (count > 15)
        {
            amount = 2700;
        }
        if (count > 25)
        {
            amount = 4500;
        }
        if (count > 50)
        {
            amount = 5500;
        }
        if (count > 75)
        {
            amount = 6500;
        }
        if (count > 100)
        {
            amount = 7000;
        }
        if (count > 125)
        {
            amount = 8000;
        }
        if (count > 150)
        {
            amount = 9000;
        }
        if (count > 175)
        {
            amount = 10000;
        }
        if (count > 200)
        {
            amount = 11000;
        }
        if (count > 225)
        {
            amount = 12000;
        }
        if (count > 250)
        {
            amount = 13000;
        }
        if (count > 275)
        {
            amount = 14000;
        }
        if (count > 300)
        {
            amount = 14000;
        }
        if (count > 325)
        {
            amount = 15000;
        }
        if (count > 350)
        {
            amount = 16000;
        }
        if (count > 375)
        {
            amount = 17000;
        }
        if (count > 400)
        {
            amount = 18000;
        }
        if (count > 425)
        {
            amount = 19000;
        }
        if (count > 450)
        {
            amount = 20000;
        }
        if (count > 475)
        {
            amount = 21000;
        }
        if (count <= 500 && count > 475)
        {
            amount = 22000;
        }
        if (count > 500)
        {
            amount = 100000;
        }
        // Integer arithmetic truncates. With 2700 and a 10 percent discount the deduction is 270
        // and the result is 2430; with 2000 and 3 percent it is 60, giving 1900.
        int discountper = amount * Database.discount / 100;
        return amount - discountper;
    }

    /// <summary>
    /// 执行一个存储过程SqlCommand。
    /// </summary>
    public static int ExecuteNonQuery(string conectionString, string commandText, SqlParameter[] commandParms)
    {
        // Opens and disposes its own connection and waits up to 300 seconds. Output parameter
        // values stay readable on the caller's array after the call.
        SqlCommand command = new SqlCommand();

        using (SqlConnection conn = new SqlConnection(conectionString))
        {
            PrepareCommand(command, conn, null, commandText, commandParms);
            command.CommandTimeout = 300;
            int val = command.ExecuteNonQuery();
            // A SqlParameter can belong to only one command's collection at a time, so clearing it
            // frees the same objects for reuse.
            command.Parameters.Clear();
            return val;
        }
    }

    /// <summary>
    /// 执行一条SQL文本语句。
    /// </summary>
    public static int ExecuteText(string conectionString, string commandText)
    {
        // Runs raw SQL text with a 180 second timeout. For DDL, which affects no rows,
        // ExecuteNonQuery returns -1.
        SqlCommand command = new SqlCommand();

        using (SqlConnection conn = new SqlConnection(conectionString))
        {
            PrepareCommandText(command, conn, null, commandText);
            command.CommandTimeout = 180;
            int val = command.ExecuteNonQuery();
            command.Parameters.Clear();
            return val;
        }
    }

    /// <summary>
    /// Left-pads with zeros to maxlength; "42" with 5 gives "00042". A value at least maxlength
    /// long gets no zeros, and a null sVal throws.
    /// </summary>
    public static string sReplicate1(String sVal, int maxlength)
    {

        int padCount = 0; string zeros = ""; string padded = "";
        padCount = maxlength - sVal.ToString().Length;
        for (int i = 0; i < padCount; i++)
        {
            zeros = zeros + "0";
        }

        padded = zeros + sVal.ToString().Trim();
        return padded;

    }



    /// <summary>
    /// 执行一个需要数据库事务处理的SqlCommand。
    /// </summary>
    public static int ExecuteNonQuery(SqlTransaction trans, string commandText, SqlParameter[] commandParms)
    {
        // Runs on the transaction's own connection and enlists in it. The caller owns the commit
        // or rollback, and the command keeps the default 30 second timeout.
        SqlCommand command = new SqlCommand();
        PrepareCommand(command, trans.Connection, trans, commandText, commandParms);
        int val = command.ExecuteNonQuery();
        command.Parameters.Clear();
        return val;
    }

    /// <summary>
    /// 在已有连接上执行一个存储过程SqlCommand。
    /// </summary>
    public static int ExecuteNonQuery(SqlConnection SqlCon, string commandText, SqlParameter[] commandParms)
    {
        // Opens SqlCon if it is not open and leaves it open afterwards; closing it is up to the
        // caller.
        SqlCommand command = new SqlCommand();
        PrepareCommand(command, SqlCon, null, commandText, commandParms);
        int val = command.ExecuteNonQuery();
        command.Parameters.Clear();
        return val;
    }



    /// <summary>
    /// 执行一个返回SqlDataReader的SqlCommand。
    /// </summary>
    public static SqlDataReader ExecuteReader(string conectionString, string commandText, SqlParameter[] commandParms)
    {
        // CloseConnection ties the connection to the reader, so the caller must close or dispose
        // the reader to release it. On a failure before the reader is returned, the connection is
        // closed and the error rethrown.
        SqlCommand command = new SqlCommand();
        SqlConnection conn = new SqlConnection(conectionString);
        try
        {
            PrepareCommand(command, conn, null, commandText, commandParms);
            SqlDataReader dataReader = command.ExecuteReader(CommandBehavior.CloseConnection);
            command.Parameters.Clear();
            return dataReader;
        }
        catch (Exception ex)
        {
            conn.Close();
            throw ex;
        }
    }

    /// <summary>
    /// 执行一个返回SqlDataReader的SqlCommand。
    /// </summary>
    /// <returns>SqlDataReader</returns>
    public static SqlDataReader ExecuteReader(string conectionString, string commandText)
    {
        // Runs commandText as plain SQL, since a new SqlCommand defaults to CommandType.Text, and
        // hands the reader back with CloseConnection.
        SqlCommand command = new SqlCommand();
        SqlConnection conn = new SqlConnection(conectionString);
        try
        {
            conn.Open();
            command = new SqlCommand(commandText, conn);
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            conn.Close();
            throw ex;
        }
    }
    /// <summary>
    /// 执行一个返回大数据类型的SqlCommand。
    /// </summary>
    public static SqlDataReader ExecuteBLOBReader(string conectionString, string commandText, SqlParameter[] commandParms)
    {
        SqlCommand command = new SqlCommand();
        SqlConnection conn = new SqlConnection(conectionString);
        try
        {
            PrepareCommand(command, conn, null, commandText, commandParms);
            // SequentialAccess streams each row, so columns must be read in ascending order, and
            // large values can be read in chunks with GetBytes or GetChars.
            SqlDataReader dataReader = command.ExecuteReader(CommandBehavior.SequentialAccess);
            command.Parameters.Clear();
            return dataReader;
        }
        catch (Exception ex)
        {
            conn.Close();
            throw ex;
        }
    }



    /// <summary>
    /// 执行一个返回单个值的SqlCommand。
    /// </summary>
    public static object ExecuteScalar(string conectionString, string commandText, SqlParameter[] commandParameter)
    {

        SqlCommand command = new SqlCommand();

        using (SqlConnection conn = new SqlConnection(conectionString))
        {
            PrepareCommand(command, conn, null, commandText, commandParameter);
            // Returns the first column of the first row, null when there are no rows, or DBNull
            // when that value is NULL.
            object obj = command.ExecuteScalar();
            command.Parameters.Clear();
            return obj;
        }
    }
    public static object ExecuteTextScalar(string conectionString, string commandText)
    {

        SqlCommand command = new SqlCommand();

        using (SqlConnection conn = new SqlConnection(conectionString))
        {
            // Text-command version of ExecuteScalar with the default timeout.
            PrepareCommandText(command, conn, null, commandText);
            object obj = command.ExecuteScalar();
            command.Parameters.Clear();
            return obj;
        }
    }
    /// <summary>
    /// 执行一个返回datatable对象的SqlCommand。
    /// </summary>
    public static DataTable ExecuteDataTable(string connectionString, string commandtext, SqlParameter[] commandParmeter)
    {
        SqlCommand command = new SqlCommand();
        DataTable table = new DataTable();

        using (SqlConnection conn = new SqlConnection(connectionString))
        {
            PrepareCommand(command, conn, null, commandtext, commandParmeter);
            // CommandTimeout is in seconds. The adapter finds the connection already open and
            // leaves it so, and the using block closes it.
            command.CommandTimeout = 400000;
            SqlDataAdapter dataAdapter = new SqlDataAdapter(command);


            dataAdapter.Fill(table);
            command.Parameters.Clear();
            return table;
        }
    }

    public static DataTable ExecuteTextDataTable(string connectionString, string commandtext)
    {
        SqlCommand command = new SqlCommand();
        DataTable table = new DataTable();

        using (SqlConnection conn = new SqlConnection(connectionString))
        {

            // Both settings are made before PrepareCommandText, which sets CommandType to Text
            // again and opens the connection.
            command.CommandTimeout = 5000000;
            command.CommandType = CommandType.Text;
            PrepareCommandText(command, conn, null, commandtext);
            SqlDataAdapter dataAdapter = new SqlDataAdapter(command);


            dataAdapter.Fill(table);
            command.Parameters.Clear();
            return table;
        }
    }

    public static DataSet ExecuteDataSet(string connectionString, string commandText, SqlParameter[] commandparameter)
    {
        SqlCommand command = new SqlCommand();
        DataSet dataset = new DataSet();

        using (SqlConnection conn = new SqlConnection(connectionString))
        {

            PrepareCommand(command, conn, null, commandText, commandparameter);
            SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
            // Fills one DataTable per result set the procedure returns, using the default command
            // timeout.
            dataAdapter.Fill(dataset);
            command.Parameters.Clear();
            return dataset;
        }
    }



    /// <summary>
    /// 缓存存储过程参数
    /// </summary>
    /// <param name="spName">存储过程名</param>
    /// <param name="parameter">参数</param>
    public static void CacheParameters(string spName, SqlParameter[] parameter)
    {
        // Stores the array itself and replaces any entry under the same name.
        parameterCacheTable[spName] = parameter;
    }

    /// <summary>
    /// 获取缓存的存储过程参数
    /// </summary>
    /// <param name="spName">存储过程名</param>
    public static SqlParameter[] GetCacheParameter(string spName)
    {
        // Returns null when nothing is cached under spName. Otherwise it returns fresh clones, so
        // filling Value on them never alters the stored template or another caller's array.
        SqlParameter[] parameter = (SqlParameter[])parameterCacheTable[spName];
        if (parameter == null)
        {
            return null;
        }
        else
        {
            SqlParameter[] paraCloneResult = new SqlParameter[parameter.Length];

            for (int i = 0; i < parameter.Length; i++)
            {
                paraCloneResult[i] = (SqlParameter)((ICloneable)parameter[i]).Clone();
            }
            return paraCloneResult;
        }
    }
    public static SqlParameter MakeInParameter(string parametername, SqlDbType dbType, int size)
    {
        return MakeParam(parametername, dbType, size, ParameterDirection.Input);
    }
    public static SqlParameter MakeOutParameter(string parametername, SqlDbType dbType, int size)
    {
        return MakeParam(parametername, dbType, size, ParameterDirection.Output);
    }
    /// <summary>
    /// A size of 0 or less leaves the size unset. Direction decides whether the value is sent or
    /// filled in by the server.
    /// </summary>
    private static SqlParameter MakeParam(string parametername, SqlDbType dbType, int size, ParameterDirection direction)
    {

        SqlParameter param;

        if (size > 0)
        {
            param = new SqlParameter(parametername, dbType, size);
        }
        else
        {
            param = new SqlParameter(parametername, dbType);
        }
        param.Direction = direction;

        return param;
    }

    /// <summary>
    /// 检测数据库连接是否正常打开，并为执行Command做准备。
    /// </summary>
    private static void PrepareCommand(SqlCommand command, SqlConnection con, SqlTransaction trans,
        string commandText, SqlParameter[] commandParameter)
    {
        // Opens the connection only if needed, so a connection the caller already opened is used
        // as is.
        if (con.State != ConnectionState.Open)
        {
            con.Open();
        }

        command.Connection = con;
        command.CommandText = commandText;

        if (trans != null)
        {
            command.Transaction = trans;
        }
        // Every command prepared here runs as a stored procedure, so commandText must be a
        // procedure name. A null parameter array adds no parameters.
        command.CommandType = CommandType.StoredProcedure;

        if (commandParameter != null)
        {
            foreach (SqlParameter parameter in commandParameter)
            {
                command.Parameters.Add(parameter);
            }

        }
    }


    #region 执行Transaction

    /// <summary>
    /// 检测数据库连接是否正常打开，并为执行Command做准备。
    /// </summary>
    private static void PrepareCommandText(SqlCommand command, SqlConnection con, SqlTransaction trans, string commandText)
    {
        // Same preparation as PrepareCommand but for raw SQL, and it never adds parameters.
        if (con.State != ConnectionState.Open)
        {
            con.Open();
        }


        command.Connection = con;
        command.CommandText = commandText;

        if (trans != null)
        {
            command.Transaction = trans;
        }
        command.CommandType = CommandType.Text;


    }
    #endregion


}
